using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// An item with text and image content. Properties are kept in the sparse property slots of
	/// PropertyConstants; unset slots give the defaults below.
	/// </summary>
	public abstract class NUIItem : NUIItemBase, INUIItem
	{
		[NonSerialized]
		internal INCommand m_ItemCommand;
		[NonSerialized]
		internal Bitmap m_RenderCache;

		public virtual string Text
		{
			get { return GetSlot(PropertyConstants.Text, null) as string; }
			set { SetSlot(PropertyConstants.Text, value, PropertyNames.PropText, null); }
		}

		public virtual Font Font
		{
			get { return (Font)GetSlot(PropertyConstants.Font, Control.DefaultFont); }
			set { SetSlot(PropertyConstants.Font, value, PropertyNames.PropFont, null); }
		}

		public virtual ItemStyle ItemStyle
		{
			get { return (ItemStyle)GetSlot(PropertyConstants.ItemStyle, ItemStyle.ImageAndText); }
			set
			{
				if (ItemStyle == value)
					return;
				SetSlot(PropertyConstants.ItemStyle, value, PropertyNames.PropItemStyle, ItemStyle.NotSet);
				OnItemStyleChanged(EventArgs.Empty);
			}
		}

		public virtual ImageList ImageList
		{
			get { return GetSlot(PropertyConstants.ImageList, null) as ImageList; }
			set { SetSlot(PropertyConstants.ImageList, value, PropertyNames.PropImageList, null); }
		}

		public virtual TextOrientation TextOrientation
		{
			get { return (TextOrientation)GetSlot(PropertyConstants.TextOrientation, TextOrientation.Horizontal); }
			set { SetSlot(PropertyConstants.TextOrientation, value, PropertyNames.PropTextOrientation, TextOrientation.NotSet); }
		}

		public virtual ImageTextRelation ImageTextRelation
		{
			get { return (ImageTextRelation)GetSlot(PropertyConstants.ImageTextRelation, ImageTextRelation.ImageBeforeText); }
			set { SetSlot(PropertyConstants.ImageTextRelation, value, PropertyNames.PropImageTextRelation, ImageTextRelation.Automatic); }
		}

		[Browsable(false)]
		public virtual NGdiTextFormat GdiTextFormat
		{
			get { return (NGdiTextFormat)GetSlot(PropertyConstants.GdiTextFormat, NGdiTextFormat.Default); }
			set { SetSlot(PropertyConstants.GdiTextFormat, value, PropertyNames.PropGdiTextFormat, null); }
		}

		public virtual Image Image
		{
			get { return GetSlot(PropertyConstants.Image, null) as Image; }
			set { SetSlot(PropertyConstants.Image, value, PropertyNames.PropImage, null); }
		}

		/// <summary>
		/// The index of the image in ImageList, used when Image is not set; -1 for none.
		/// </summary>
		public virtual int ImageIndex
		{
			get { return (int)GetSlot(PropertyConstants.ImageIndex, -1); }
			set { SetSlot(PropertyConstants.ImageIndex, value, PropertyNames.PropImageIndex, -1); }
		}

		/// <summary>
		/// The size the image is drawn at; empty draws it at its own size.
		/// </summary>
		public virtual Size ImageSize
		{
			get { return (Size)GetSlot(PropertyConstants.ImageSize, Size.Empty); }
			set { SetSlot(PropertyConstants.ImageSize, value, PropertyNames.PropImageSize, Size.Empty); }
		}

		public virtual ContentAlignment ImageAlign
		{
			get { return (ContentAlignment)GetSlot(PropertyConstants.ImageAlign, ContentAlignment.MiddleCenter); }
			set { SetSlot(PropertyConstants.ImageAlign, value, PropertyNames.PropImageAlign, ContentAlignment.MiddleCenter); }
		}

		public virtual ContentAlignment TextAlign
		{
			get { return (ContentAlignment)GetSlot(PropertyConstants.TextAlign, ContentAlignment.MiddleCenter); }
			set { SetSlot(PropertyConstants.TextAlign, value, PropertyNames.PropTextAlign, ContentAlignment.MiddleCenter); }
		}

		/// <summary>
		/// When true the image and the text are aligned together, as one block, by TextAlign;
		/// otherwise the image is aligned by ImageAlign in its own cell and the text by TextAlign in
		/// the rest.
		/// </summary>
		public virtual bool TreatAsOneEntity
		{
			get { return (bool)GetSlot(PropertyConstants.TreatAsOneEntity, false); }
			set { SetSlot(PropertyConstants.TreatAsOneEntity, value, PropertyNames.PropTreatAsOneEntity, false); }
		}

		public virtual TextRenderingHint TextRenderingHint
		{
			get { return (TextRenderingHint)GetSlot(PropertyConstants.TextRenderingHint, TextRenderingHint.SystemDefault); }
			set { SetSlot(PropertyConstants.TextRenderingHint, value, PropertyNames.PropTextRenderingHint, TextRenderingHint.SystemDefault); }
		}

		void INUIItem.SetSizeDirty(bool dirty)
		{
			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = dirty;
		}

		protected virtual void OnItemStyleChanged(EventArgs e)
		{
		}

		/// <summary>
		/// The bounds (in the element's coordinates) the image is drawn in; empty without an image.
		/// </summary>
		public Rectangle GetImageRenderBounds()
		{
			Rectangle image, text;
			LayoutContent(out image, out text);
			return image;
		}

		/// <summary>
		/// A bitmap of the bounds' size with the image and text painted on a transparent ground; it
		/// is rebuilt when a property or the size changed. Null when the item has no area.
		/// </summary>
		public Image GetRenderCache(Graphics g)
		{
			Rectangle bounds = Bounds;
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return null;
			if (m_RenderCache != null && m_RenderCache.Size == bounds.Size && !m_StateFlags[BitIndex.m_iStateRenderCacheDirty])
				return m_RenderCache;

			if (m_RenderCache != null)
				m_RenderCache.Dispose();
			m_RenderCache = new Bitmap(bounds.Width, bounds.Height, g);
			using (Graphics cache = Graphics.FromImage(m_RenderCache))
			{
				cache.TranslateTransform(-bounds.X, -bounds.Y);
				PaintImageAndText(cache);
			}
			m_StateFlags[BitIndex.m_iStateRenderCacheDirty] = false;
			return m_RenderCache;
		}

		protected override void PaintContent(NPaintContext context)
		{
			base.PaintContent(context);
			PaintImageAndText(context.Graphics);
		}

		void PaintImageAndText(Graphics g)
		{
			Rectangle imageRect, textRect;
			LayoutContent(out imageRect, out textRect);

			Image image = GetImageToRender();
			if (image != null && !imageRect.IsEmpty)
			{
				NImageRenderInfo info = new NImageRenderInfo(image, Rectangle.Empty);
				info.ImageSizeMode = ImageSizeMode.Stretch;
				info.Disabled = !Enabled;
				info.DrawImage(g, imageRect);
			}

			if (textRect.IsEmpty)
				return;
			TextRenderingHint hint = g.TextRenderingHint;
			g.TextRenderingHint = TextRenderingHint;
			using (StringFormat format = CreateStringFormat())
				NTextRenderer.DrawTextGdiPlus(g, Font, textRect, Text, Enabled ? SystemColors.ControlText : SystemColors.GrayText, TextOrientation, format);
			g.TextRenderingHint = hint;
		}

		protected override Size CalcPreferredSize()
		{
			Size size = GetContentSize(GetImageSize(), GetTextSize());
			NPadding padding = Padding;
			return new Size(size.Width + padding.Left + padding.Right, size.Height + padding.Top + padding.Bottom);
		}

		protected override void PerformDispose()
		{
			if (m_RenderCache != null)
				m_RenderCache.Dispose();
			m_RenderCache = null;
			base.PerformDispose();
		}

		/// <summary>
		/// Image, else the ImageIndex entry of ImageList.
		/// </summary>
		Image GetImageToRender()
		{
			Image image = Image;
			if (image != null)
				return image;
			ImageList list = ImageList;
			int index = ImageIndex;
			return list != null && index >= 0 && index < list.Images.Count ? list.Images[index] : null;
		}

		Size GetImageSize()
		{
			Image image = GetImageToRender();
			if (image == null)
				return Size.Empty;
			Size size = ImageSize;
			return size.IsEmpty ? image.Size : size;
		}

		/// <summary>
		/// The measured text, turned for vertical text; empty when the style shows no text.
		/// </summary>
		Size GetTextSize()
		{
			string text = Text;
			if (string.IsNullOrEmpty(text) || ItemStyle == ItemStyle.Image)
				return Size.Empty;
			Size size;
			using (StringFormat format = CreateStringFormat())
				size = Size.Ceiling(NGdiCache.MeasurementGraphics.MeasureString(text, Font, int.MaxValue, format));
			return TextOrientation == TextOrientation.Vertical90 || TextOrientation == TextOrientation.Vertical270 ? new Size(size.Height, size.Width) : size;
		}

		bool ImageAboveText
		{
			get { return ImageTextRelation == ImageTextRelation.ImageAboveText; }
		}

		Size GetContentSize(Size image, Size text)
		{
			if (ImageAboveText)
				return new Size(Math.Max(image.Width, text.Width), image.Height + text.Height);
			return new Size(image.Width + text.Width, Math.Max(image.Height, text.Height));
		}

		/// <summary>
		/// Places the image and the text in the display rectangle: the image in a cell before or
		/// above the text (per ImageTextRelation), or both as one block (TreatAsOneEntity). Right to
		/// left mirrors the result.
		/// </summary>
		void LayoutContent(out Rectangle imageRect, out Rectangle textRect)
		{
			Rectangle r = GetDisplayRectangle();
			Size image = GetImageSize();
			Size text = GetTextSize();
			bool above = ImageAboveText;

			if (TreatAsOneEntity)
				r = NLayoutHelper.GetContentBounds(r, GetContentSize(image, text), TextAlign);

			Rectangle imageCell = above ? new Rectangle(r.X, r.Y, r.Width, image.Height) : new Rectangle(r.X, r.Y, image.Width, r.Height);
			Rectangle textCell = above ? Rectangle.FromLTRB(r.Left, imageCell.Bottom, r.Right, r.Bottom) : Rectangle.FromLTRB(imageCell.Right, r.Top, r.Right, r.Bottom);
			ContentAlignment imageAlign = TreatAsOneEntity ? ContentAlignment.MiddleCenter : ImageAlign;

			imageRect = image.IsEmpty ? Rectangle.Empty : NLayoutHelper.GetContentBounds(imageCell, image, imageAlign);
			textRect = text.IsEmpty || textCell.Width <= 0 || textCell.Height <= 0 ? Rectangle.Empty :
				NLayoutHelper.GetContentBounds(textCell, new Size(Math.Min(text.Width, textCell.Width), Math.Min(text.Height, textCell.Height)), TextAlign);

			if (RightToLeft != RightToLeft.Yes)
				return;
			Rectangle d = GetDisplayRectangle();
			if (!imageRect.IsEmpty)
				imageRect.X = d.Left + d.Right - imageRect.Right;
			if (!textRect.IsEmpty)
				textRect.X = d.Left + d.Right - textRect.Right;
		}

		/// <summary>
		/// The GDI+ form of GdiTextFormat: no wrapping unless WordBreak, ellipsis, hot-key prefix.
		/// </summary>
		StringFormat CreateStringFormat()
		{
			NGdiTextFormat gdi = GdiTextFormat;
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			if (!gdi.WordBreak)
				format.FormatFlags |= StringFormatFlags.NoWrap;
			if (gdi.EndEllipsis)
				format.Trimming = StringTrimming.EllipsisCharacter;
			format.HotkeyPrefix = gdi.NoPrefix ? HotkeyPrefix.None : gdi.HidePrefix ? HotkeyPrefix.Hide : HotkeyPrefix.Show;
			return format;
		}

		object GetSlot(int key, object defaultValue)
		{
			bool found;
			object value = m_Properties.GetValue(key, out found);
			return found ? value : defaultValue;
		}

		/// <summary>
		/// Raises the changing event (which may cancel or replace the value), stores the value (the
		/// unset value removes the slot) and raises the changed event.
		/// </summary>
		void SetSlot(int key, object value, string name, object unsetValue)
		{
			bool found;
			object old = m_Properties.GetValue(key, out found);
			if (found && object.Equals(old, value))
				return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs(name, value);
			OnPropertyChanging(args);
			if (args.Cancel)
				return;

			value = args.NewValue;
			if (value == null || object.Equals(value, unsetValue))
				m_Properties.Remove(key);
			else
				m_Properties.SetValue(key, value);

			OnPropertyChanged(new NPropertyChangedEventArgs(name, key));
		}
	}
}
