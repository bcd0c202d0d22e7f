using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm;
using Xunit;

namespace Nevron.UI.Tests
{
	// Items as a program shows them: each element is the Element of an NUIElementHost on a shown
	// form, and the mouse goes through the host's handlers.
	public class ItemsTests : IDisposable
	{
		// A host that is also the tool strip of its items (as a toolbar control is).
		public class StripHost : HostTests.TestHost, INToolStrip
		{
			public ImageList Images;
			ImageList INToolStrip.ImageList { get { return Images; } }
			NPadding INToolStrip.GetItemPadding(NToolItem item)
			{
				return ((INToolItemContainer)Element).GetItemPadding(item);
			}
			void INToolStrip.UpdateItems(bool measure, bool invalidate)
			{
				((NToolItemContainer)Element).UpdateItems(measure, invalidate);
			}
		}

		public class ToolBar : NToolItemContainer
		{
		}

		readonly Form m_Form = new Form();
		readonly StripHost m_Host = new StripHost();

		public ItemsTests()
		{
			m_Host.Bounds = new Rectangle(10, 10, 240, 60);
			m_Form.Controls.Add(m_Host);
			m_Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			m_Form.Dispose();
		}

		static Bitmap Red(int size)
		{
			Bitmap b = new Bitmap(size, size);
			using (Graphics g = Graphics.FromImage(b))
				g.Clear(Color.Red);
			return b;
		}

		static Point Center(NBoundableElement e)
		{
			Rectangle r = e.Bounds;
			return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
		}

		Bitmap Snapshot()
		{
			Application.DoEvents();
			Bitmap bitmap = new Bitmap(m_Host.Width, m_Host.Height);
			m_Host.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
			return bitmap;
		}

		void Click(NBoundableElement e)
		{
			Point p = Center(e);
			m_Host.Mouse("move", p.X, p.Y);
			m_Host.Mouse("down", p.X, p.Y, MouseButtons.Left);
			m_Host.Mouse("up", p.X, p.Y, MouseButtons.Left);
		}

		[Fact]
		public void ButtonElementsShowTextAndImageAndClickOnReleaseInside()
		{
			foreach (NButtonBaseElement button in new NButtonBaseElement[] { new NButtonElement(), new NCheckBoxElement(), new NRadioButtonElement() })
			{
				button.Text = "Press";
				button.Image = Red(8);
				int clicks = 0;
				button.Click += delegate { clicks++; };
				m_Host.Element = button;

				using (Bitmap b = Snapshot())
				{
					Rectangle image = button.GetImageRenderBounds();
					Assert.Equal(new Size(8, 8), image.Size);
					Assert.Equal(Color.Red.ToArgb(), b.GetPixel(image.Left + 4, image.Top + 4).ToArgb());
					Rectangle text = Rectangle.FromLTRB(image.Right, 0, button.Bounds.Right - 3, button.Bounds.Bottom);
					Assert.True(HostTests.HasPixel(b, text, c => c.GetBrightness() < 0.2f));
				}

				Point p = Center(button);
				m_Host.Mouse("move", p.X, p.Y);
				m_Host.Mouse("move", p.X, p.Y);
				Assert.Equal(ItemState.Hot, button.ItemState);
				m_Host.Mouse("down", p.X, p.Y, MouseButtons.Left);
				Assert.Equal(ItemState.Pressed, button.ItemState);
				m_Host.Mouse("up", p.X, p.Y, MouseButtons.Left);
				Assert.Equal(1, clicks);
				Assert.Equal(ItemState.Hot, button.ItemState);

				// pressed inside, released outside: no click
				m_Host.Mouse("down", p.X, p.Y, MouseButtons.Left);
				m_Host.Mouse("move", -20, -20, MouseButtons.Left);
				Assert.Equal(ItemState.Hot, button.ItemState);
				m_Host.Mouse("up", -20, -20, MouseButtons.Left);
				Assert.Equal(1, clicks);
				Assert.Equal(ItemState.Normal, button.ItemState);
			}
		}

		[Fact]
		public void ToolItemsLayOutFindAndRunTheirCommands()
		{
			ToolBar bar = new ToolBar();
			NButtonItem one = new NButtonItem(), two = new NButtonItem();
			one.Text = "One";
			two.Text = "Two";
			bar.AddChild(one);
			bar.AddChild(two);
			m_Host.Element = bar;
			bar.PerformLayout();

			// the strip's item padding: 3 around, 5 on the right when there is text
			Assert.Equal(3, one.Padding.Left);
			Assert.Equal(5, one.Padding.Right);

			// horizontal flow by default; a narrow bar wraps the second item to a new row
			Assert.Equal(ItemLayout.HorizontalFlow, bar.ItemLayout);
			Assert.Equal(one.Right, two.Left);
			Assert.Equal(one.Top, two.Top);
			bar.Width = one.Width + 2;
			Assert.Equal(one.Left, two.Left);
			Assert.Equal(one.Bottom, two.Top);

			bar.Width = 240;
			bar.ItemLayout = ItemLayout.VerticalStack;
			Assert.Equal(one.Bottom, two.Top);
			Assert.Equal(one.Left, two.Left);
			bar.ItemLayout = ItemLayout.HorizontalStack;
			Assert.Equal(one.Right, two.Left);
			Assert.Equal(bar.PrefferedSize.Width, one.Width + two.Width);

			Assert.Same(two, bar.ItemFromPoint(Center(two)));
			Point p = Center(two);
			m_Host.Mouse("move", p.X, p.Y);
			m_Host.Mouse("move", p.X, p.Y);
			Assert.Same(two, bar.FindItem(ItemState.Hot));

			// an item bound to a button command executes it; AutoCheck toggles Checked once
			NButtonCommand command = new NButtonCommand();
			command.AutoCheck = true;
			object executedWith = null;
			command.Executing += delegate(object s, CancelEventArgs e) { executedWith = "pending"; };
			command.Executed += delegate { executedWith = "done"; };
			((INToolItem)one).OnCommandAssigned(command);
			Click(one);
			Assert.Equal("done", executedWith);
			Assert.True(command.Checked);
			Assert.True(one.Checked);

			// without a command the item keeps the check itself
			two.AutoCheck = true;
			Click(two);
			Assert.True(two.Checked);
			Click(two);
			Assert.False(two.Checked);

			// a disabled item ignores clicks (here through its command)
			int clicks = 0;
			one.Click += delegate { clicks++; };
			command.Enabled = false;
			executedWith = null;
			Click(one);
			Assert.Equal(0, clicks);
			Assert.Null(executedWith);
			Assert.True(command.Checked);
		}

		[Fact]
		public void CaptionPlacesContentAndButtonsByAlignAndRightToLeft()
		{
			NCaptionElement caption = new NCaptionElement();
			NCaptionButtonItem close = new NCaptionButtonItem(), maximize = new NCaptionButtonItem(), minimize = new NCaptionButtonItem();
			caption.AddChild(close);
			caption.AddChild(maximize);
			caption.AddChild(minimize);
			caption.Content.Text = "Title";
			m_Host.Element = caption;
			caption.PerformLayout();

			// buttons from the right in child order, 1 pixel apart; the content takes the rest
			Rectangle layout = caption.LayoutRectangle;
			Rectangle buttons = caption.GetButtonsRect();
			Assert.Equal(new Size(3 * 13 + 2, 13), buttons.Size);
			Assert.Equal(layout.Right, close.Right);
			Assert.Equal(close.Left - 1, maximize.Right);
			Assert.Equal(buttons.Left, minimize.Left);
			Assert.Equal(Rectangle.FromLTRB(layout.Left, layout.Top, buttons.Left, layout.Bottom), caption.Content.Bounds);

			// a hidden button takes no room and no spacing, the last one too
			minimize.Visible = false;
			caption.PerformLayout();
			Assert.Equal(2 * 13 + 1, caption.GetButtonsSize().Width);
			Assert.Equal(caption.GetButtonsRect().Left, maximize.Left);
			Assert.Equal(close.Left - 1, maximize.Right);
			minimize.Visible = true;

			// right to left mirrors the alignment: buttons at the left, content after them
			caption.RightToLeft = RightToLeft.Yes;
			caption.PerformLayout();
			Assert.Equal(layout.Left, minimize.Left);
			Assert.Equal(close.Right, caption.Content.Left);
			caption.RightToLeft = RightToLeft.No;
			caption.ButtonsAlign = ContentAlignment.TopCenter;
			Assert.Equal(layout.Top, close.Top);
			Assert.Equal(close.Bottom, caption.Content.Top);

			// preferred size: content and buttons side by side; minimum: the larger of them
			Size content = caption.Content.PrefferedSize, size = caption.GetButtonsSize();
			Assert.Equal(content.Width + size.Width + 8, caption.PrefferedSize.Width);
			Assert.Equal(Math.Max(content.Height, size.Height) + 8, caption.PrefferedSize.Height);
			Assert.Equal(new Size(Math.Max(size.Width, caption.Content.MinimumSize.Width) + 8, Math.Max(size.Height, caption.Content.MinimumSize.Height) + 8), caption.MinimumSize);
		}

		[Fact]
		public void ItemPlacesImageAndTextAndCachesTheirRendering()
		{
			NCaptionElement caption = new NCaptionElement();
			m_Host.Element = caption;
			NUIItem content = caption.Content;
			content.Text = "Title";
			content.Image = Red(16);
			content.ImageSize = new Size(10, 10);
			caption.PerformLayout();
			Rectangle display = content.GetDisplayRectangle();

			// own cells: the image by ImageAlign before the text
			content.ImageAlign = ContentAlignment.MiddleLeft;
			Rectangle image = content.GetImageRenderBounds();
			Assert.Equal(new Rectangle(display.Left, display.Top + (display.Height - 10) / 2, 10, 10), image);

			// one entity: image and text centred together by TextAlign
			content.TreatAsOneEntity = true;
			image = content.GetImageRenderBounds();
			Assert.True(image.Left > display.Left + 10);
			content.TextAlign = ContentAlignment.MiddleLeft;
			Assert.Equal(display.Left, content.GetImageRenderBounds().Left);

			// right to left mirrors it
			caption.RightToLeft = RightToLeft.Yes;
			caption.PerformLayout();
			display = content.GetDisplayRectangle();
			image = content.GetImageRenderBounds();
			Assert.Equal(display.Right, image.Right);

			// the render cache: the content's size, the image in it, kept until a change
			using (Graphics g = m_Host.CreateGraphics())
			{
				Bitmap cache = (Bitmap)content.GetRenderCache(g);
				Assert.Equal(content.Bounds.Size, cache.Size);
				Assert.Equal(Color.Red.ToArgb(), cache.GetPixel(image.Left - content.Left + 5, image.Top - content.Top + 5).ToArgb());
				Assert.Same(cache, content.GetRenderCache(g));
				content.Text = "Other";
				Assert.NotSame(cache, content.GetRenderCache(g));
			}
		}

		[Fact]
		public void CommandExecutionCanBeCancelledAndPropertiesResolveThroughIt()
		{
			NCommand command = new NCommand();
			string log = "";
			bool cancel = true;
			command.Executing += delegate(object s, CancelEventArgs e) { log += "ing "; e.Cancel = cancel; };
			command.Executed += delegate { log += "ed "; };
			Assert.False(command.Execute());
			Assert.Equal("ing ", log);
			cancel = false;
			Assert.True(command.Execute());
			Assert.Equal("ing ing ed ", log);

			// an item without its own value takes the command's, through INPropertyMaster
			NButtonCommand buttonCommand = new NButtonCommand();
			((INPropertyMaster)buttonCommand).SetProperty(PropertyConstants.ItemStyle, ItemStyle.Image);
			NButtonItem item = new NButtonItem();
			Assert.Equal(ItemStyle.ImageAndText, item.ItemStyle);
			((INToolItem)item).OnCommandAssigned(buttonCommand);
			Assert.Equal(ItemStyle.Image, item.ItemStyle);
			Assert.Equal(ItemStyle.Image, buttonCommand.GetProperty(PropertyConstants.ItemStyle));
			Assert.Throws<ArgumentException>(() => ((INToolItem)new NButtonItem()).OnCommandAssigned(command));
		}
	}
}
