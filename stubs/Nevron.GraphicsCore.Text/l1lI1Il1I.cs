// Stand-in for the rich-text engine's text frame (see README). A root frame (made with margins)
// stacks its child frames, one per paragraph, top to bottom, each wrapped to the view width; a
// child frame measures and draws its text with System.Drawing.
using System;
using System.Collections;
using System.Drawing;

namespace Nevron.GraphicsCore.Text.View
{
	public class l1lI1Il1I
	{
		public l1lI1Il1I(NMarginsF margins)
		{
			m_Margins = margins;
		}

		internal l1lI1Il1I(string text, NTextStyle style)
		{
			m_Text = text;
			m_Style = style;
		}

		/// <summary>The size the text is laid out in; a width of 0 or less does not wrap.</summary>
		public NSizeF ViewSize { get; set; }

		public void InsertRange(int index, ICollection frames)
		{
			m_Children.InsertRange(index, frames);
		}

		public void RemoveAllChildren()
		{
			m_Children.Clear();
		}

		public void RecalcLayout(l1lI1l1l1l context)
		{
			Graphics g = context.Graphics;
			float width = ViewSize.Width - m_Margins.Left - m_Margins.Right;
			float y = m_Margins.Top;
			foreach (l1lI1Il1I child in m_Children)
			{
				SizeF size;
				using (Font font = child.m_Style.FontStyle.CreateFont())
				using (StringFormat format = child.CreateFormat())
				{
					// An empty paragraph still takes a line.
					string text = child.m_Text.Length == 0 ? " " : child.m_Text;
					size = width > 0 ? g.MeasureString(text, font, new SizeF(width, float.MaxValue), format) : g.MeasureString(text, font, PointF.Empty, format);
				}
				child.m_Bounds = new NRectangleF(m_Margins.Left, y, child.m_Text.Length == 0 ? 0 : size.Width, size.Height);
				y += size.Height;
			}
		}

		/// <summary>The laid-out area, margins included.</summary>
		public NRectangleF GetBounds()
		{
			NRange1DF x = l11lllII11();
			float bottom = m_Children.Count == 0 ? m_Margins.Top : ((l1lI1Il1I)m_Children[m_Children.Count - 1]).m_Bounds.Bottom;
			return new NRectangleF(m_Bounds.X, m_Bounds.Y, x.GetLength() + m_Margins.Left + m_Margins.Right, bottom + m_Margins.Bottom);
		}

		/// <summary>The horizontal extent of the laid-out text.</summary>
		public NRange1DF l11lllII11()
		{
			float right = 0;
			foreach (l1lI1Il1I child in m_Children)
			{
				right = Math.Max(right, child.m_Bounds.Width);
			}
			return new NRange1DF(0, right);
		}

		/// <summary>Places the frame: the laid-out text is drawn from the rectangle's top-left corner.</summary>
		public void SetBounds(NRectangleF bounds)
		{
			m_Bounds = bounds;
		}

		public void Render(l1lI1l1l1l context)
		{
			Graphics g = context.Graphics;
			Region oldClip = null;
			NRectangleF clip = context.ClipRect;
			if (clip.Width > 0 && clip.Height > 0)
			{
				oldClip = g.Clip;
				g.SetClip(clip.ToRectangleF(), System.Drawing.Drawing2D.CombineMode.Intersect);
			}

			float width = ViewSize.Width - m_Margins.Left - m_Margins.Right;
			foreach (l1lI1Il1I child in m_Children)
			{
				RectangleF r = new RectangleF(m_Bounds.X + child.m_Bounds.X, m_Bounds.Y + child.m_Bounds.Y, width > 0 ? width : child.m_Bounds.Width + 1, child.m_Bounds.Height);
				child.Draw(g, r);
			}

			if (oldClip != null)
			{
				g.Clip = oldClip;
				oldClip.Dispose();
			}
		}

		void Draw(Graphics g, RectangleF r)
		{
			if (m_Text.Length == 0)
				return;

			using (Font font = m_Style.FontStyle.CreateFont())
			using (StringFormat format = CreateFormat())
			{
				NShadowStyle shadow = m_Style.ShadowStyle;
				if (shadow != null && shadow.Type == ShadowType.Solid)
				{
					RectangleF sr = r;
					sr.Offset(shadow.Offset.X, shadow.Offset.Y);
					using (Brush brush = new SolidBrush(shadow.Color))
					{
						g.DrawString(m_Text, font, brush, sr, format);
					}
				}

				NFillStyle fill = m_Style.FillStyle != null ? m_Style.FillStyle : new NColorFillStyle(Color.Black);
				using (Brush brush = fill.CreateBrush(r))
				{
					g.DrawString(m_Text, font, brush, r, format);
				}
			}
		}

		StringFormat CreateFormat()
		{
			return m_Style.StringFormatStyle != null ? m_Style.StringFormatStyle.CreateStringFormat() : new StringFormat(StringFormat.GenericTypographic);
		}

		internal NMarginsF m_Margins;
		internal ArrayList m_Children = new ArrayList();
		internal NRectangleF m_Bounds;
		internal string m_Text;
		internal NTextStyle m_Style;
	}
}
