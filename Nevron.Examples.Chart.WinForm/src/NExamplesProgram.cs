using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Chart.WinForm;

namespace Nevron.Examples.Chart.WinForm
{
	/// <summary>
	/// The start: shows the example named on the command line beside a chart control.
	/// </summary>
	public static class NExamplesProgram
	{
		[STAThread]
		public static int Main(string[] args)
		{
			Form form = args.Length == 1 ? CreateForm(args[0]) : null;
			if (form == null)
			{
				Console.Error.WriteLine("usage: Nevron.Examples.Chart.WinForm.exe NAxisPagingUC|NLightsGeneralUC");
				return 1;
			}
			Application.Run(form);
			return 0;
		}

		/// <summary>
		/// A form with a chart control and the named example docked on its right, initialized on
		/// that chart control; null when no example has that name.
		/// </summary>
		public static Form CreateForm(string example)
		{
			Type type = typeof(NExampleBaseUC).Assembly.GetType(typeof(NExampleBaseUC).Namespace + "." + example, false);
			if (type == null || !type.IsSubclassOf(typeof(NExampleBaseUC)))
				return null;

			NExampleBaseUC uc = (NExampleBaseUC)Activator.CreateInstance(type);
			NChartControl chartControl = new NChartControl();
			chartControl.Dock = DockStyle.Fill;
			uc.Dock = DockStyle.Right;

			Form form = new Form();
			form.Text = example;
			form.ClientSize = new Size(800, 600);
			form.Controls.Add(chartControl);
			form.Controls.Add(uc);

			uc.m_ChartControl = chartControl;
			uc.Initialize();
			return form;
		}
	}
}
