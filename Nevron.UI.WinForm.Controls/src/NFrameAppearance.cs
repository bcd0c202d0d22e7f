using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// Metrics and caption layout of the skinned frame.
internal class NFrameAppearance
{
	// Frame insets: left, right, top (the caption band), bottom.
	internal int LeftInset;
	internal int RightInset;
	internal int TopInset;
	internal int BottomInset;
	// Vertical offset of the client area below the caption.
	internal int ClientTopOffset;
	// Size of a caption button.
	internal Size CaptionButtonSize;
	internal ContentAlignment CaptionImageAlign = ContentAlignment.MiddleLeft;
	internal ImageTextRelation CaptionImageTextRelation = ImageTextRelation.ImageBeforeText;
	internal ContentAlignment CaptionTextAlign = ContentAlignment.MiddleLeft;
	internal bool CaptionTreatAsOneEntity;
	// Whether the window gets the frame's region (rounded top corners).
	internal bool ApplyRegion = true;
	internal Font CaptionFont = SystemFonts.CaptionFont;
	internal TextRenderingHint TextRenderingHint = TextRenderingHint.SystemDefault;
	internal NFormRenderer Renderer = new NFormRenderer();

	internal NFrameAppearance()
	{
		Size border = SystemInformation.FrameBorderSize;
		LeftInset = RightInset = BottomInset = border.Width;
		TopInset = SystemInformation.CaptionHeight + border.Height;
		int button = SystemInformation.CaptionButtonSize.Height - 4;
		CaptionButtonSize = new Size(button + 2, button);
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
