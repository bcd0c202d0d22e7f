/*
 * Render paints the frame in one pass and a fixed order: it clips out the client area, fills with
 * the caption colour, draws the outline, the gradient caption band, the caption content and then
 * the caption buttons. Each step paints over the ones before, so reordering changes the look.
 * Geometry comes from the controller's WindowBounds and the appearance insets, and colours from
 * the palette. After ClearReferences, Render cannot run until the fields are set again.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// Paints the skinned frame: borders, the caption band with its content and the caption buttons.
// The per-call fields are set by FrameWindowController.RenderFrame under a lock.
internal class NFormRenderer
{
	internal NPalette m_Palette;
	// The caption content's render cache.
	internal Image m_CaptionCache;
	// Whether the frame is active.
	internal bool m_Active;
	internal FrameWindowController m_Controller;
	internal NFrameAppearance m_Appearance;

	internal void Render(Graphics g)
	{
		FrameWindowController controller = m_Controller;
		NFrameAppearance a = m_Appearance;
		Rectangle bounds = controller.WindowBounds;
		// For example, bounds of 400 by 300 with insets 4, 30, 4, 4 give a client area from (4,
		// 30) to (396, 296). Excluding it leaves only the frame to paint.
		Rectangle client = Rectangle.FromLTRB(a.LeftInset, a.TopInset, bounds.Width - a.RightInset, bounds.Height - a.BottomInset);
		g.ExcludeClip(client);
		Color caption = m_Active ? m_Palette.ActiveCaption : m_Palette.InactiveCaption;
		using (SolidBrush brush = new SolidBrush(caption))
			g.FillRectangle(brush, bounds);
		using (Pen pen = new Pen(m_Palette.ControlDark))
			g.DrawRectangle(pen, 0, 0, bounds.Width - 1, bounds.Height - 1);
		Rectangle band = new Rectangle(0, 0, bounds.Width, a.TopInset);
		using (LinearGradientBrush brush = new LinearGradientBrush(band, ControlPaint.Light(caption), caption, LinearGradientMode.Vertical))
			g.FillRectangle(brush, band);
		NUIItem content = controller.CaptionBar.Content;
		Rectangle contentBounds = content.Bounds;
		// A cached image replaces the image and text and is drawn unscaled at the content's
		// top-left.
		if (m_CaptionCache != null)
			g.DrawImage(m_CaptionCache, contentBounds.Location);
		else
		{
			if (content.Image != null)
				g.DrawImage(content.Image, content.GetImageRenderBounds());
			TextRenderer.DrawText(g, content.Text, a.CaptionFont, contentBounds, m_Palette.CaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}
		foreach (INToolItem item in controller.CaptionBar.Items)
		{
			// Only visible NFrameCaptionButton items are drawn; other tool items are skipped.
			if (!(item is NFrameCaptionButton button) || !button.Visible)
				continue;
			ButtonState state = !button.Enabled ? ButtonState.Inactive : button.ItemState == ItemState.Pressed ? ButtonState.Pushed : ButtonState.Normal;
			ControlPaint.DrawCaptionButton(g, button.Bounds, GetCaptionButton(button.Id, controller.WindowState), state);
		}
	}

	/// <summary>
	/// Maps a button Id to a glyph: 8 and 9 show Restore when the window is already minimized or
	/// maximized, 21 shows Help, and any other id shows Close.
	/// </summary>
	static CaptionButton GetCaptionButton(int id, FormWindowState state)
	{
		switch (id)
		{
		case 8:
			return state == FormWindowState.Minimized ? CaptionButton.Restore : CaptionButton.Minimize;
		case 9:
			return state == FormWindowState.Maximized ? CaptionButton.Restore : CaptionButton.Maximize;
		case 21:
			return CaptionButton.Help;
		default:
			return CaptionButton.Close;
		}
	}

	internal void ClearReferences()
	{
		m_Palette = null;
		m_CaptionCache = null;
		m_Controller = null;
		m_Appearance = null;
	}
}
