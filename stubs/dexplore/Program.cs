// Stand-in for the help viewer (dexplore.exe) that Nevron.StartDExplore starts. It only records
// the arguments it was started with: one line per start (an argument holding a space is written
// in double quotes), appended to the file named by the environment variable DEXPLORE_LOG, or to
// dexplore.log beside this program.
using System;
using System.IO;

namespace DExplore
{
	static class Program
	{
		static void Main(string[] args)
		{
			string log = Environment.GetEnvironmentVariable("DEXPLORE_LOG");
			if (string.IsNullOrEmpty(log))
				log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dexplore.log");
			for (int i = 0; i < args.Length; i++)
				if (args[i].IndexOf(' ') >= 0)
					args[i] = "\"" + args[i] + "\"";
			File.AppendAllText(log, string.Join(" ", args) + Environment.NewLine);
		}
	}
}
