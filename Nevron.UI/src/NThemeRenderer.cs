using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI
{
	/// <summary>
	/// Paints element backgrounds with System.Drawing in the system colours: the caption bar (class
	/// 2) as a gradient that follows its active state, tool and caption buttons (class 1) by their
	/// item state with the caption buttons' glyphs, and any other element as a control-coloured face.
	/// </summary>
	public class NThemeRenderer : INUIRenderer
	{
		public virtual void Render(NPaintContext context, NVisualElement element)
		{
			Graphics g = context.Graphics;
			Rectangle r = element.GetPaintRect();
			if (g == null || r.Width <= 0 || r.Height <= 0)
				return;

			NCaptionElement caption = element as NCaptionElement;
			if (caption != null)
			{
				bool active = caption.IsActive;
				using (LinearGradientBrush brush = new LinearGradientBrush(r,
					active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption,
					active ? SystemColors.GradientActiveCaption : SystemColors.GradientInactiveCaption,
					LinearGradientMode.Horizontal))
					g.FillRectangle(brush, r);
				return;
			}

			NUIItemBase item = element as NUIItemBase;
			if (item != null && element.m_PartStateInfo.ClassId == 1)
			{
				RenderButton(g, r, item);
				return;
			}

			if (element.m_PartStateInfo.ClassId == 2)
				return;

			SolidBrush face = NGdiCache.SharedBrush;
			face.Color = SystemColors.Control;
			g.FillRectangle(face, r);
		}

		protected virtual void RenderButton(Graphics g, Rectangle r, NUIItemBase item)
		{
			Color back = Color.Empty;
			// a checked item (the Checked and CheckedHot state ids) looks pressed
			switch (item.m_PartStateInfo.StateId >= (int)ToolItemButtonState.Checked ? ItemState.Pressed : item.ItemState)
			{
				case ItemState.Hot:
					back = SystemColors.ControlLightLight;
					break;
				case ItemState.Pressed:
					back = SystemColors.ControlDark;
					break;
			}

			if (!back.IsEmpty)
			{
				SolidBrush brush = NGdiCache.SharedBrush;
				brush.Color = back;
				g.FillRectangle(brush, r);
				Pen pen = NGdiCache.SharedPen;
				pen.Color = SystemColors.ControlDarkDark;
				g.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}

			NCaptionButtonItem button = item as NCaptionButtonItem;
			if (button != null)
			{
				Rectangle glyph = r;
				glyph.Inflate(-2, -2);
				if (!button.GlyphSize.IsEmpty)
					glyph = new Rectangle(r.Left + (r.Width - button.GlyphSize.Width) / 2, r.Top + (r.Height - button.GlyphSize.Height) / 2, button.GlyphSize.Width, button.GlyphSize.Height);
				Color fore = item.ItemState == ItemState.Disabled ? SystemColors.GrayText : SystemColors.ControlText;
				NGlyphRenderer.DrawGlyph(g, glyph, button.Glyph, fore, true);
			}
		}

		/// <summary>
		/// One tick mark of a track bar.
		/// </summary>
		public virtual void RenderTick(Graphics g, Rectangle tick)
		{
			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = SystemColors.ControlText;
			g.FillRectangle(brush, tick);
		}
	}
}
