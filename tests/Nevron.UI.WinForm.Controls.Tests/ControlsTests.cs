/*
 * Tests for the Nevron WinForms controls that drive them without a user: protected handlers such
 * as OnMouseDown, OnMouseMove and OnDrawItem are called directly, and the results are read back as
 * property values, event counts, pixels or tooltip text. Small helpers turn the input into one
 * call. Click sends a press and a release at one point. Solid makes single-colour images, so one
 * pixel shows which image was drawn. Center gives the point to click or sample. The palette test
 * changes the global NUIManager.Palette and puts it back afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Nevron.UI.WinForm.Controls.Tests
{
	public class ControlsTests
	{
		/// <summary>
		/// Its names are what FillFromEnum is expected to list, in declaration order.
		/// </summary>
		enum Mode { First, Second, Third }

		/// <summary>
		/// A dialog that cancels itself: once shown it handles Escape, which presses the Cancel
		/// button set as CancelButton, so ShowDialog returns Cancel with no user input.
		/// </summary>
		class TestForm : NForm
		{
			internal NButton CancelBtn = new NButton { DialogResult = DialogResult.Cancel, Text = "Cancel" };

			internal TestForm(bool sizable)
			{
				Controls.Add(CancelBtn);
				CancelButton = CancelBtn;
				ShowCaptionImage = false;
				Sizable = sizable;
				Shown += delegate { ProcessDialogKey(Keys.Escape); };
			}
		}

		/// <summary>
		/// Exposes the protected OnDrawItem so an item can be painted onto any Graphics, with black
		/// text on a white background.
		/// </summary>
		class TestListBox : NListBox
		{
			internal void Draw(Graphics g, int index, Rectangle bounds)
			{
				OnDrawItem(new DrawItemEventArgs(g, Font, bounds, index, DrawItemState.None, Color.Black, Color.White));
			}
		}

		/// <summary>
		/// Calls the protected mouse handlers through reflection, so no window messages or handle
		/// are needed; a press followed by a release at the same point acts as one left click.
		/// </summary>
		static void Click(Control control, Point p)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// Each image is 16 by 16 and one flat colour, so any pixel inside it identifies it.
		/// </summary>
		static Bitmap Solid(Color color)
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(color);
			return bitmap;
		}

		[Fact]
		public void NFormSizableChoosesTheBorderAndEscapeCancels()
		{
			foreach (bool sizable in new[] { false, true })
			{
				using (TestForm form = new TestForm(sizable))
				{
					Assert.Equal(sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog, form.FormBorderStyle);
					Assert.Equal(sizable, form.Sizable);
					Assert.Equal(DialogResult.Cancel, form.ShowDialog());
				}
			}
		}

		[Fact]
		public void NHScrollBarRightArrowStepsAndValueIsClamped()
		{
			using (NHScrollBar bar = new NHScrollBar { Size = new Size(100, 17), Maximum = 50, LargeChange = 10 })
			{
				// The handle and layout must exist before the click, or the arrow has no bounds to
				// hit.
				bar.CreateControl();
				bar.PerformLayout();
				int changes = 0;
				bar.ValueChanged += delegate { changes++; };
				// Three pixels in from the right edge falls inside the right arrow; one click
				// moves Value from 0 to 1 and raises ValueChanged once.
				Click(bar, new Point(bar.Width - 3, bar.Height / 2));
				Assert.Equal(1, bar.Value);
				Assert.Equal(1, changes);
				bar.Value = 1000;
				// Value is capped at Maximum minus LargeChange plus one: 50 - 10 + 1 = 41.
				Assert.Equal(41, bar.Value);
				bar.Value = -5;
				Assert.Equal(0, bar.Value);
			}
		}

		[Fact]
		public void NToolbarRaisesCommandClickForEnabledButtonsAndShowsImagesAndTooltips()
		{
			using (Form form = new Form())
			using (NToolbar toolbar = new NToolbar { Dock = DockStyle.Top })
			{
				ImageList images = new ImageList();
				images.Images.Add(Solid(Color.Red));
				images.Images.Add(Solid(Color.Blue));
				NCommand first = new NCommand(), second = new NCommand();
				first.Properties.ImageIndex = 0;
				first.Properties.TooltipText = "First";
				second.Properties.ImageIndex = 1;
				second.Properties.TooltipText = "Second";
				toolbar.ImageList = images;
				toolbar.Commands.AddRange(new NCommand[] { first, second });
				second.Enabled = false;
				// Four pixels on top of the preferred height keep both buttons fully inside the
				// toolbar.
				toolbar.Height = toolbar.PrefferedSize.Height + 4;
				form.Controls.Add(toolbar);
				form.Show();
				// Lets the shown form create handles and lay out the buttons before their bounds
				// are read.
				Application.DoEvents();

				NCommand clicked = null;
				int clicks = 0;
				toolbar.CommandClick += (s, e) => { clicked = e.Command; clicks++; };
				Rectangle[] bounds = new Rectangle[2];
				for (int i = 0; i < 2; i++)
					bounds[i] = ((NBoundableElement)toolbar.m_Container.GetChildAt(i)).Bounds;
				Click(toolbar, Center(bounds[0]));
				Assert.Same(first, clicked);
				// The second command is disabled, so this click must not raise CommandClick and
				// the count stays at 1.
				Click(toolbar, Center(bounds[1]));
				Assert.Equal(1, clicks);

				using (Bitmap bitmap = new Bitmap(toolbar.Width, toolbar.Height))
				{
					toolbar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, toolbar.Size));
					Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(Center(bounds[0]).X, Center(bounds[0]).Y).ToArgb());
					// The second button has the blue image and is disabled, so its centre must not
					// read red.
					Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(Center(bounds[1]).X, Center(bounds[1]).Y).ToArgb());
				}
				string[] tips = new string[2];
				for (int i = 0; i < 2; i++)
				{
					// Hovering over each button centre should give that button's tooltip, even for
					// the disabled one.
					typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(toolbar, new object[] { new MouseEventArgs(MouseButtons.None, 0, Center(bounds[i]).X, Center(bounds[i]).Y, 0) });
					tips[i] = toolbar.m_ToolTip.GetToolTip(toolbar);
				}
				Assert.Equal(new[] { "First", "Second" }, tips);
			}
		}

		static Point Center(Rectangle r)
		{
			return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
		}

		[Fact]
		public void NComboBoxFillFromEnumListsNamesAndKeepsNoSelection()
		{
			using (NComboBox combo = new NComboBox())
			{
				int changes = 0;
				combo.SelectedIndexChanged += delegate { changes++; };
				combo.FillFromEnum(typeof(Mode));
				Assert.Equal(new object[] { "First", "Second", "Third" }, combo.Items.Cast<object>().ToArray());
				Assert.Equal(-1, combo.SelectedIndex);
				Assert.Equal(0, changes);
			}
		}

		[Fact]
		public void NListBoxDrawsTextAndImageInTheImageColumn()
		{
			ImageList images = new ImageList();
			images.Images.Add(Solid(Color.Red));
			foreach (bool left in new[] { true, false })
			{
				using (TestListBox list = new TestListBox { ImageList = images, ColumnOnLeft = left })
				using (Bitmap bitmap = new Bitmap(200, 20))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					list.Items.Add(new NListBoxItem { Text = "Item", ImageIndex = 0 });
					g.Clear(Color.White);
					list.Draw(g, 0, new Rectangle(0, 0, 200, 20));
					// The 16-pixel image sits at the left or right end of the 200-pixel row, so x
					// 10 or x 190 falls inside it.
					int imageX = left ? 10 : 190;
					Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(imageX, 10).ToArgb());
					bool text = false;
					// The search skips the image column, and any pixel with brightness below 0.5
					// counts as drawn text.
					int from = left ? 22 : 0, to = left ? 200 : 178;
					for (int x = from; x < to && !text; x++)
						for (int y = 0; y < 20 && !text; y++)
							text = bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
					Assert.True(text);
				}
			}
		}

		[Fact]
		public void StandardControlsBehaveAsTheirCallersUseThem()
		{
			NButton button = new NButton { DialogResult = DialogResult.OK };
			int clicks = 0;
			button.Click += delegate { clicks++; };
			((IButtonControl)button).PerformClick();
			Assert.Equal(1, clicks);

			NCheckBox check = new NCheckBox();
			bool checkedChanged = false;
			check.CheckedChanged += delegate { checkedChanged = true; };
			check.Checked = true;
			Assert.True(checkedChanged);

			NNumericUpDown upDown = new NNumericUpDown();
			((ISupportInitialize)upDown).BeginInit();
			upDown.DecimalPlaces = 1;
			upDown.Increment = 0.5m;
			upDown.Minimum = 0;
			upDown.Maximum = 2;
			((ISupportInitialize)upDown).EndInit();
			decimal changed = -1;
			upDown.ValueChanged += delegate { changed = upDown.Value; };
			upDown.UpButton();
			Assert.Equal(0.5m, changed);

			NTabControl tabs = new NTabControl { Selectable = true };
			tabs.TabPages.Add(new NTabPage { Text = "A" });
			tabs.TabPages.Add(new NTabPage { Text = "B" });
			tabs.SelectedIndex = 1;
			Assert.Equal("B", tabs.SelectedTab.Text);
			tabs.Selectable = false;
			Assert.False(tabs.Selectable);
			tabs.TabPages.Clear();
			Assert.Equal(0, tabs.TabCount);
		}

		[Fact]
		public void ApplyPaletteColoursTheControlAndItsChildren()
		{
			// The palette is shared by the whole process, so it is restored in finally even when
			// an assertion fails.
			NPalette saved = NUIManager.Palette;
			try
			{
				NUIManager.Palette = new NPalette { Control = Color.Khaki, ControlText = Color.Navy, Window = Color.Ivory, WindowText = Color.Maroon };
				using (Panel panel = new Panel())
				{
					NButton button = new NButton();
					TextBox text = new TextBox();
					GroupBox group = new NGroupBox();
					NCheckBox inner = new NCheckBox();
					group.Controls.Add(inner);
					panel.Controls.AddRange(new Control[] { button, text, group });
					NUIManager.ApplyPalette(panel);
					foreach (Control c in new Control[] { panel, button, group, inner })
					{
						Assert.Equal(Color.Khaki, c.BackColor);
						Assert.Equal(Color.Navy, c.ForeColor);
					}
					// TextBox takes the Window and WindowText pair, while the other controls take
					// Control and ControlText.
					Assert.Equal(Color.Ivory, text.BackColor);
					Assert.Equal(Color.Maroon, text.ForeColor);
				}
			}
			finally
			{
				NUIManager.Palette = saved;
			}
		}
	}
}
