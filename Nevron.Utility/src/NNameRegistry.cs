using System.Collections;

namespace Nevron.Utility
{
	/// <summary>
	/// Gives each name a process-wide number; the same name always gets the same number.
	/// </summary>
	public sealed class NNameRegistry
	{
		private NNameRegistry()
		{
		}

		public static int RegisterName(string name)
		{
			lock (m_Names)
			{
				object id = m_Names[name];
				if (id != null)
					return (int)id;

				int newId = m_Names.Count;
				m_Names[name] = newId;
				return newId;
			}
		}

		private static readonly Hashtable m_Names = new Hashtable();
	}
}
