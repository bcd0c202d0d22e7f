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
			switch (item.ItemState)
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
				Color fore = item.ItemState == ItemState.Disabled ? SystemColors.GrayText : SystemColors.ControlText;
				NGlyphRenderer.DrawGlyph(g, glyph, button.Glyph, fore, true);
			}
		}

		/// <summary>
		/// A scroll bar button or a thumb: a control-coloured face, raised, or flat when pressed.
		/// </summary>
		public virtual void RenderRaisedPart(Graphics g, Rectangle r, ItemState state)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = SystemColors.Control;
			g.FillRectangle(brush, r);
			if (state != ItemState.Pressed)
			{
				NBorderRenderer.DrawRaisedBorder(g, r, SystemColors.Control, SystemColors.ControlLightLight, SystemColors.ControlDark, SystemColors.ControlDarkDark);
				return;
			}
			Pen pen = NGdiCache.SharedPen;
			pen.Color = SystemColors.ControlDark;
			g.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
		}

		/// <summary>
		/// A scroll bar shaft; the part held down for paging (may be empty) darker.
		/// </summary>
		public virtual void RenderScrollBarShaft(Graphics g, Rectangle shaft, Rectangle pressed)
		{
			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = SystemColors.ScrollBar;
			g.FillRectangle(brush, shaft);
			if (pressed.Width <= 0 || pressed.Height <= 0)
				return;
			brush.Color = SystemColors.ControlDark;
			g.FillRectangle(brush, pressed);
		}

		/// <summary>
		/// The sunken channel a track bar's thumb slides along.
		/// </summary>
		public virtual void RenderTrackBarChannel(Graphics g, Rectangle channel)
		{
			if (channel.Width < 4 || channel.Height < 4)
				return;
			NBorderRenderer.DrawSunkenBorder(g, channel, SystemColors.Control, SystemColors.ControlLightLight, SystemColors.ControlDark, SystemColors.ControlDarkDark);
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
