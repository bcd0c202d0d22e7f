/*
 * Tests thumb dragging on the horizontal scroll bar, with real mouse messages passed through the
 * control's own WndProc, and tests that changing Sizable on a tool-window NForm keeps it a tool
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Nevron.UI.WinForm.Controls.Tests
{
	public class ScrollFormTests
	{
		class InputBar : NHScrollBar
		{
			// A mouse message at x, on the bar's middle line, through the control's own WndProc.
			internal void Send(int msg, int x)
			{
				// wParam 1 marks the left button as held for press and move, and is 0 on release;
				// lParam packs y into the high word and x into the low word.
				Message m = Message.Create(Handle, msg, (IntPtr)(msg == 0x0202 ? 0 : 1), (IntPtr)((Height / 2 << 16) | x));
				WndProc(ref m);
			}
		}

		[Fact]
		public void NHScrollBarThumbDraggedToTheEndReachesMaximumMinusLargeChangePlusOne()
		{
			using (Form form = new Form())
			{
				InputBar bar = new InputBar { Width = 200, Maximum = 10, LargeChange = 3 };
				form.Controls.Add(bar);
				form.Show();
				Application.DoEvents();
				// The shaft is read before the drag, and the thumb's final width and right edge
				// are checked against it.
				Rectangle shaft = bar.m_ScrollBar.GetShaftBounds();

				bar.Send(0x0201, bar.m_ScrollBar.Thumb.Bounds.X + 2); // WM_LBUTTONDOWN on the thumb
				bar.Send(0x0200, bar.Width + 100); // WM_MOUSEMOVE far past the right arrow
				bar.Send(0x0202, bar.Width + 100); // WM_LBUTTONUP

				// The drag runs past the end and is clamped at 10 - 3 + 1 = 8.
				Assert.Equal(8, bar.Value);
				// The thumb covers LargeChange out of the 11 positions 0 to 10, so its width is
				// 3/11 of the shaft.
				Assert.Equal((int)Math.Round(shaft.Width * 3 / 11f), bar.m_ScrollBar.Thumb.Bounds.Width);
				Assert.Equal(shaft.Right, bar.m_ScrollBar.Thumb.Bounds.Right);
			}
		}

		[Fact]
		public void NFormSizableKeepsAToolWindowAToolWindow()
		{
			using (NForm form = new NForm { FormBorderStyle = FormBorderStyle.FixedToolWindow, Sizable = false })
			{
				form.Show();
				Assert.Equal(FormBorderStyle.FixedToolWindow, form.FormBorderStyle);
				Assert.True(((INFrameControl)form).ToolWindow);
				// Turning on Sizable changes only the border's sizing and leaves the tool-window
				// style in place.
				form.Sizable = true;
				Assert.Equal(FormBorderStyle.SizableToolWindow, form.FormBorderStyle);
			}
		}
	}
}
