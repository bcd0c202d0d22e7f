using Nevron.Chart.WinForm;
using Nevron.Examples.Framework.WinForm;

namespace Nevron.Examples.Chart.WinForm
{
	/// <summary>
	/// Base of the chart examples: the host hands it the chart control and calls Initialize.
	/// </summary>
	public class NExampleBaseUC : NExampleUserControl
	{
		/// <summary>
		/// Starts the example on a clean chart: no labels, series, tools or background.
		/// </summary>
		public virtual void Initialize()
		{
			m_ChartControl.Labels.Clear();
			m_ChartControl.Charts[0].Series.Clear();
			m_ChartControl.Controller.Tools.Clear();
			m_ChartControl.BackgroundStyle.FillStyle = null;
		}

		internal virtual void GetToolbarConfig(NToolbarConfig tbc)
		{
		}

		protected internal NChartControl m_ChartControl;
	}
}
