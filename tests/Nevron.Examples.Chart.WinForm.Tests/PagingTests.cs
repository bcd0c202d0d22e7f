/*
 * Shows the axis paging example on a real form and drives its two scroll bars the way a user
 * would, by sending press, move and release mouse messages straight into each bar's WndProc
 * through reflection. It then checks the chart axis's view range. The page-count bar is dragged to
 * its maximum first, then set to 4, so the index bar has four pages to reach.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.Examples.Chart.WinForm;
using Nevron.Examples.Framework.WinForm;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Nevron.Examples.Chart.WinForm.Tests
{
	// The axis paging example on the form the program shows, its scroll bars dragged by mouse
	// messages through their own WndProc.
	public class PagingTests
	{
		/// <summary>
		/// Builds a message aimed at the bar's vertical middle: lParam packs half the bar's height
		/// in the high 16 bits and x in the low ones. Only the release message gets a zero wParam.
		/// </summary>
		static void Send(Control bar, int msg, int x)
		{
			object[] args = { Message.Create(bar.Handle, msg, (IntPtr)(msg == 0x0202 ? 0 : 1), (IntPtr)((bar.Height / 2 << 16) | x)) };
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, args);
		}

		// Presses the thumb and drags it far past the right arrow.
		static void DragToEnd(NHScrollBar bar)
		{
			Send(bar, 0x0201, ((NHScrollBarElement)bar.Element).Thumb.Bounds.X + 2);
			Send(bar, 0x0200, bar.Width + 100);
			Send(bar, 0x0202, bar.Width + 100);
		}

		[Fact]
		public void PageCountReachesTenAndTheLastOfFourPagesIsShown()
		{
			// Seeds the example's random data so every run draws the same chart.
			NExampleUserControl.Random = new Random(7);
			using (Form form = NExamplesProgram.CreateForm("NAxisPagingUC"))
			{
				form.Show();
				Application.DoEvents();
				NExampleBaseUC example = form.Controls.OfType<NExampleBaseUC>().Single();
				// Reads a private instance field of the example by name; the scroll bars and the
				// mode combo box are reached this way.
				Func<string, object> get = name => example.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(example);
				NAxis axis = form.Controls.OfType<NChartControl>().Single().Charts[0].Axis(StandardAxis.PrimaryY);
				NHScrollBar count = (NHScrollBar)get("LPageCount"), index = (NHScrollBar)get("LCurPageIndex");
				((NComboBox)get("LPageMode")).SelectedIndex = 1;

				DragToEnd(count);
				Assert.Equal(10, count.Value);
				count.Value = 4;
				DragToEnd(index);
				Assert.Equal(3, index.Value);
				// The last of four pages (index 3) ends at the data range's end and begins 50
				// below it, compared to six decimal places.
				Assert.Equal(axis.DataRange.End - 50, axis.Ruler.ViewRange.Begin, 6);
				Assert.Equal(axis.DataRange.End, axis.Ruler.ViewRange.End, 6);
			}
		}
	}
}
