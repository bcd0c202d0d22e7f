using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Nevron.StartDExplore.Tests
{
	// Runs Form1.Main as the program runs it, with the help viewer stand-in (stubs/dexplore)
	// registered as InstallDir in the Mono registry that test.sh points MONO_REGISTRY_PATH at.
	public class StartDExploreTests
	{
		const string Key = @"Software\Microsoft\MSDN\8.0";
		static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		readonly string m_Log = Path.Combine(Path.GetTempPath(), "dexplore-" + Guid.NewGuid() + ".log");

		static void RunMain(params string[] args)
		{
			MethodInfo main = typeof(Form1).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			main.Invoke(null, new object[] { args });
		}

		void Register(bool withValue)
		{
			// The key is removed first so no value from an earlier test remains; false means no
			// error when it is missing.
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
			{
				// InstallDir always gets a trailing slash.
				if (withValue)
					key.SetValue("InstallDir", Bin.EndsWith("/") ? Bin : Bin + "/");
			}
			Environment.SetEnvironmentVariable("DEXPLORE_LOG", m_Log);
		}

		string WaitForLog()
		{
			// Polls up to 200 times at 100 ms, about 20 seconds, then sleeps 200 ms more so a log
			// still being written is complete. Null means no viewer started.
			for (int i = 0; i < 200 && !File.Exists(m_Log); i++)
				Thread.Sleep(100);
			Thread.Sleep(200);
			return File.Exists(m_Log) ? File.ReadAllText(m_Log).Trim() : null;
		}

		[Fact]
		public void OneArgumentStartsTheViewerWithTheQuotedFilter()
		{
			Register(true);
			RunMain("My \"Web\" Filter");
			// The quotes inside the argument are dropped, and the whole filter is wrapped in one
			// pair.
			Assert.Equal("/helpcol ms-help://MS.VSCC.v80 /filter \"My Web Filter\"", WaitForLog());
		}

		[Fact]
		public void NoArgumentOrTwoStartNothing()
		{
			Register(true);
			RunMain();
			RunMain("a", "b");
			// There is no log to wait for here, so a fixed pause gives any wrongly started viewer
			// time to write one.
			Thread.Sleep(1500);
			Assert.False(File.Exists(m_Log));
		}

		[Fact]
		public void MissingRegistryValueShowsTheErrorAndStartsNothing()
		{
			Register(false);
			string shown = null;
			// The error appears in a message box, so Main runs on its own STA thread with a
			// WinForms timer. The timer finds the box among the open forms, collects its texts and
			// closes it so Main can return.
			Thread ui = new Thread(() =>
			{
				// The message box runs a modal loop on this thread; the timer reads and closes it.
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form.GetType().Name.Contains("MessageBox"))
						{
							shown = string.Join(" ", GetTexts(form));
							timer.Stop();
							form.Close();
							return;
						}
					}
				};
				timer.Start();
				RunMain("Filter");
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(ui.Join(30000));
			Assert.Contains("Object reference", shown);
			Assert.False(File.Exists(m_Log));
		}

		static string[] GetTexts(Control control)
		{
			// Collects the control's Text and every private string field, then does the same for
			// all child controls, so the message is found wherever the box keeps it.
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string> { control.Text };
			foreach (FieldInfo field in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (field.FieldType == typeof(string))
					texts.Add((string)field.GetValue(control));
			foreach (Control child in control.Controls)
				texts.AddRange(GetTexts(child));
			return texts.ToArray();
		}
	}
}
