using System;
using System.Collections;
using System.IO;

namespace Nevron.CustomActions
{
	/// <summary>
	/// The custom actions' log. Entries are buffered and written by CommitEntriesToLog to the
	/// console and appended to the file that CUSTOMACTIONS_LOG names (default: a .log beside the
	/// program).
	/// </summary>
	public class NLog
	{
		public static readonly NLog Instance = new NLog();

		private ArrayList m_Entries = new ArrayList();

		public void AddMessage(string message)
		{
			AddEntry("Message", message);
		}

		public void AddError(string error)
		{
			AddEntry("Error", error);
		}

		public void CommitEntriesToLog()
		{
			string path = Environment.GetEnvironmentVariable("CUSTOMACTIONS_LOG");
			if(path == null || path.Length == 0)
				path = Path.ChangeExtension(typeof(NLog).Assembly.Location, ".log");

			string[] entries = (string[])m_Entries.ToArray(typeof(string));
			m_Entries.Clear();

			foreach(string entry in entries)
				Console.WriteLine(entry);

			File.AppendAllLines(path, entries);
		}

		private void AddEntry(string kind, string text)
		{
			m_Entries.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + kind + ": " + text);
		}
	}
}
