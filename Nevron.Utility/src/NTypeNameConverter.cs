using System.Text;

namespace Nevron.Utility
{
	public class NTypeNameConverter
	{
		/// <summary>
		/// Turns a type name into a display name: "Nevron.Diagram.NRectangleShape" gives
		/// "Rectangle Shape". keepNamespace keeps "Nevron.Diagram." in front; keepPrefix keeps
		/// the "N" prefix.
		/// </summary>
		public static string TypeNameToName(string typeName, bool keepNamespace, bool keepPrefix)
		{
			int start = typeName.LastIndexOfAny(new char[] { '.', '+' }) + 1;
			string name = typeName.Substring(start);

			if(!keepPrefix && name.Length > 1 && name[0] == 'N' && char.IsUpper(name[1]))
				name = name.Substring(1);

			// A word starts at a capital after a small letter or digit, or at the last capital of
			// an acronym ("NURBSCurve" gives "NURBS Curve").
			StringBuilder words = new StringBuilder(keepNamespace ? typeName.Substring(0, start) : "");
			for(int i = 0; i < name.Length; i++)
			{
				if(i > 0 && char.IsUpper(name[i]) && (!char.IsUpper(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]))))
					words.Append(' ');
				words.Append(name[i]);
			}
			return words.ToString();
		}
	}
}
