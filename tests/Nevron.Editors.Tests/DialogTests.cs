using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using Nevron.Diagram.Layout;
using Xunit;

namespace Nevron.Editors.Tests
{
	public class DialogTests
	{
		// Presses and releases the left mouse button at the control's centre, through its own message path.
		static void MouseClick(Control control)
		{
			MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			IntPtr at = (IntPtr)((control.Height / 2 << 16) | control.Width / 2);
			foreach(int msg in new[] { 0x201, 0x202 })
				wndProc.Invoke(control, new object[] { Message.Create(control.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), at) });
		}

		[Fact]
		public void ItemLayoutDialogHasOkAndCancelInsideAndTheyApplyOrKeepTheEdit()
		{
			NItemLayout layout = new NItemLayout { HorizontalSpacing = 1 };
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetEditor(layout, typeof(UITypeEditor));
			foreach(bool ok in new[] { true, false })
			{
				Rectangle client = Rectangle.Empty, button = Rectangle.Empty;
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += delegate
				{
					foreach(Form form in Application.OpenForms)
					{
						NEditorObjectInputOutput dialog = form as NEditorObjectInputOutput;
						if(dialog == null || !dialog.Visible)
							continue;
						timer.Dispose();
						Control target = ok ? dialog.OKButton : (Control)dialog.CancelButton;
						client = dialog.ClientRectangle;
						button = dialog.RectangleToClient(target.RectangleToScreen(target.ClientRectangle));
						((NItemLayout)dialog.m_ObjectOut).HorizontalSpacing = 5;
						MouseClick(target);
						return;
					}
				};
				timer.Start();
				NItemLayout result = (NItemLayout)editor.EditValue(null, null, layout);
				Assert.True(client.Contains(button), button + " outside " + client);
				Assert.Equal(ok ? 5f : 1f, result.HorizontalSpacing);
			}
			Assert.Equal(1f, layout.HorizontalSpacing);
		}
	}
}
