/*
 * Covers single behaviours of elements and controls: the bounds-changed mask and size clamping,
 * suspend counting, transparent background painting, whitespace removal, padding after a binary
 * round trip, and the licence check. Probe records the last mask OnBoundsChanged received, and
 * TestControl exposes the protected background painter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.Utility;
using Xunit;

namespace Nevron.UI.Tests
{
	public class ElementTests
	{
		class Probe : NUIElement
		{
			public BoundsChangedMask Mask;
			protected override void OnBoundsChanged(EventArgs e, BoundsChangedMask mask)
			{
				Mask = mask;
				base.OnBoundsChanged(e, mask);
			}
		}

		class TestControl : NControl
		{
			public void PaintBehind(Graphics g, Rectangle clip) { PaintTransparentBackground(g, clip); }
		}

		[Fact]
		public void BoundsRaiseTheChangedMaskAndClampToMinimumAndMaximum()
		{
			Probe probe = new Probe();
			probe.Bounds = new Rectangle(0, 0, 60, 20);
			probe.Location = new Point(5, 6);
			// Moving from (0,0) to (5,6) changes both left and top, and the mask carries just
			// those two bits.
			Assert.Equal(BoundsChangedMask.Left | BoundsChangedMask.Top, probe.Mask);
			probe.Width = 70;
			Assert.Equal(BoundsChangedMask.Width, probe.Mask);

			probe.MinimumSize = new Size(50, 10);
			probe.MaximumSize = new Size(100, 40);
			probe.Size = new Size(10, 100);
			// Width 10 is raised to the minimum of 50 and height 100 is lowered to the maximum of
			// 40. From 70x20 both sides change, so the mask has Width and Height.
			Assert.Equal(new Size(50, 40), probe.Size);
			Assert.Equal(BoundsChangedMask.Width | BoundsChangedMask.Height, probe.Mask);
		}

		[Fact]
		public void ControlCountsSuspensionsAndPaintsItsParentBehindIt()
		{
			using (Form form = new Form())
			{
				TestControl control = new TestControl();
				control.Bounds = new Rectangle(20, 20, 30, 30);
				form.BackColor = Color.Red;
				form.Controls.Add(control);
				int layouts = 0;
				control.Layout += delegate { layouts++; };

				control.Suspend();
				control.Suspend();
				// Suspensions are counted: two Suspend calls need two Resume calls, and only the
				// last one raises Layout, once.
				control.Resume(true);
				Assert.True(control.IsSuspended);
				Assert.Equal(0, layouts);
				control.Resume(true);
				Assert.False(control.IsSuspended);
				Assert.Equal(1, layouts);
				control.Resume();
				control.Suspend();
				Assert.True(control.IsSuspended);

				using (Bitmap bitmap = new Bitmap(30, 30))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					control.PaintBehind(g, new Rectangle(0, 0, 30, 30));
					// The form's red back colour is what the control paints behind itself at its
					// centre.
					Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(15, 15).ToArgb());
				}
			}
		}

		[Fact]
		public void ExtractWhiteSpacesDropsTheSpaces()
		{
			Assert.Equal("Closethewindow", NUISystem.ExtractWhiteSpaces("Close the  window"));
		}

		[Fact]
		public void PaddingReadBackFromItsBinaryFormTakesChangesAndHandlers()
		{
			Probe probe = new Probe();
			probe.Padding.All = 2;
			NPadding padding;
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				formatter.Serialize(stream, probe.Padding);
				stream.Position = 0;
				padding = (NPadding)formatter.Deserialize(stream);
			}
			// The deserialized padding still raises PropertyChanged. Once it is assigned as the
			// probe's padding, later changes to it show through probe.Padding.
			string changed = null;
			padding.PropertyChanged += delegate(object sender, NPropertyChangedEventArgs e) { changed = e.PropName; };
			padding.Left = 5;
			Assert.Equal("Left", changed);
			probe.Padding = padding;
			padding.All = 3;
			Assert.Equal(3, probe.Padding.Top);
		}

		[Fact]
		public void LicenceIsRefusedAndCachedForLiteAndStandard()
		{
			NUILicenseManager manager = NUILicenseManager.Instance;
			foreach (EditionType edition in new EditionType[] { EditionType.Lite, EditionType.Standard, EditionType.Professional })
			{
				// Each edition is asked twice, the second time after its check has run;
				// Professional is refused as well.
				Assert.False(manager.IsLicensed(typeof(NCaptionElement), edition));
				Assert.False(manager.IsLicensed(typeof(NCaptionElement), edition));
			}
			// The Lite and Standard checked flags, read through reflection, are set after these
			// calls.
			Assert.True(Field(manager, "m_LiteEditionChecked"));
			Assert.True(Field(manager, "m_StandardEditionChecked"));
			Assert.False(NLicenseManager.Instance.UserInterface.LicensedMode);
		}

		static bool Field(object o, string name)
		{
			return (bool)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
		}
	}
}
