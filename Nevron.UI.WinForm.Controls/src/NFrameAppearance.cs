using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// Metrics and caption layout of the skinned frame.
internal class NFrameAppearance
{
	// Frame insets: left, right, top (the caption band), bottom.
	internal int l1lIIIll11;
	internal int l1lI111lII;
	internal int lI1I1IlI1;
	internal int l11llIlII1;
	// Vertical offset of the client area below the caption.
	internal int l11ll1llI1;
	// Size of a caption button.
	internal Size lI1lllII1;
	internal ContentAlignment l11llIIl11 = ContentAlignment.MiddleLeft;
	internal ImageTextRelation l11l1ll1II = ImageTextRelation.ImageBeforeText;
	internal ContentAlignment l1llIl1lll = ContentAlignment.MiddleLeft;
	internal bool l11lI11Il1;
	// Whether the window gets the frame's region (rounded top corners).
	internal bool l1lIIIIIIl = true;
	internal Font CaptionFont = SystemFonts.CaptionFont;
	internal TextRenderingHint TextRenderingHint = TextRenderingHint.SystemDefault;
	internal NFormRenderer Renderer = new NFormRenderer();

	internal NFrameAppearance()
	{
		Size border = SystemInformation.FrameBorderSize;
		l1lIIIll11 = l1lI111lII = l11llIlII1 = border.Width;
		lI1I1IlI1 = SystemInformation.CaptionHeight + border.Height;
		int button = SystemInformation.CaptionButtonSize.Height - 4;
		lI1lllII1 = new Size(button + 2, button);
	}

	// The window region: the bounds with the two top corners cut by a 3 px bevel.
	internal Region GetRegion(Rectangle bounds)
	{
		if (bounds.Width <= 6 || bounds.Height <= 6)
			return null;
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddPolygon(new Point[] { new Point(bounds.Left + 3, bounds.Top), new Point(bounds.Right - 3, bounds.Top), new Point(bounds.Right, bounds.Top + 3), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Left, bounds.Bottom), new Point(bounds.Left, bounds.Top + 3) });
			return new Region(path);
		}
	}
}
