using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Nevron.StartDExplore
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		const string RegKey_Msdn70 = @"Software\Microsoft\MSDN\7.0";
		const string RegKey_InstallDir = "InstallDir";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "Form1";
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            try
            {
                //Commandline was wrong, exit silently
                if (args.Length != 1)
                {
                    return;
                }
                String filter = args[0];
                // Every double quote is removed and the result wrapped in quotes, so a filter with
                // spaces stays one argument; for example My "Web" Filter becomes "My Web Filter".
                filter = "\"" + filter.Replace("\"", "") + "\"";

                RegistryKey rootkey = null;
                //Either the 1.x runtime (MSDN 7.0) or a later runtime (MSDN 8.0)
                if (Environment.Version.Major == 1)
                {
                    rootkey = Registry.LocalMachine.OpenSubKey(RegKey_Msdn70);
                }
                else
                {
                    // Any runtime other than major version 1, including 4 on .NET 4.5, reads the
                    // MSDN 8.0 key.
                    rootkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\MSDN\8.0");
                }

                //Find installdir of mdsn
                string strRun =  rootkey.GetValue(RegKey_InstallDir).ToString() + "dexplore.exe";

                System.Diagnostics.Process oProcess = new System.Diagnostics.Process();
                // The InstallDir value is joined to the file name with no separator, so it must
                // end with a backslash.
                oProcess.StartInfo.FileName = strRun;

                //Different collection name for each MSDN version
                if (Environment.Version.Major == 1)
                {
                    oProcess.StartInfo.Arguments = @" /helpcol ms-help://MS.VSCC.2003 /filter " + filter; 
                }
                else
                {
                    oProcess.StartInfo.Arguments = @" /helpcol ms-help://MS.VSCC.v80 /filter " + filter;
                }
               
                oProcess.Start();

            }
            catch (Exception e)
            {
                // A missing registry key or viewer executable ends here, as a message instead of a
                // crash.
                MessageBox.Show(e.Message);
            }
		}
	}
}
