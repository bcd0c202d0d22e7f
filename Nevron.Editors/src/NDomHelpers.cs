namespace Nevron.Editors
{
	using Nevron.Dom;
	using Nevron.Utility;

	public class NDomHelpers
	{
		/// <summary>
		/// The node's own text, or a readable form of its type name ("Rectangle Shape") when it
		/// does not override ToString.
		/// </summary>
		public static string GetDisplayStringForNode(INNode node)
		{
			string text = node.ToString();
			return text == node.GetType().ToString() ? NTypeNameConverter.TypeNameToName(text, false, false) : text;
		}
	}
}
