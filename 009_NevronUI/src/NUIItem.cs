using System;
using System.ComponentModel;
using System.Drawing;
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

		public virtual string Text
		{
			get { return GetSlot(13, null) as string; }
			set { SetSlot(13, value, PropertyNames.PropText, null); }
		}

		public virtual Font Font
		{
			get { return (Font)GetSlot(18, Control.DefaultFont); }
			set { SetSlot(18, value, PropertyNames.PropFont, null); }
		}

		public virtual ItemStyle ItemStyle
		{
			get { return (ItemStyle)GetSlot(9, ItemStyle.ImageAndText); }
			set
			{
				if (ItemStyle == value)
					return;
				SetSlot(9, value, PropertyNames.PropItemStyle, ItemStyle.NotSet);
				OnItemStyleChanged(EventArgs.Empty);
			}
		}

		public virtual ImageList ImageList
		{
			get { return GetSlot(5, null) as ImageList; }
			set { SetSlot(5, value, PropertyNames.PropImageList, null); }
		}

		public virtual TextOrientation TextOrientation
		{
			get { return (TextOrientation)GetSlot(17, TextOrientation.Horizontal); }
			set { SetSlot(17, value, PropertyNames.PropTextOrientation, TextOrientation.NotSet); }
		}

		public virtual ImageTextRelation ImageTextRelation
		{
			get { return (ImageTextRelation)GetSlot(16, ImageTextRelation.ImageBeforeText); }
			set { SetSlot(16, value, PropertyNames.PropImageTextRelation, ImageTextRelation.Automatic); }
		}

		[Browsable(false)]
		public virtual NGdiTextFormat GdiTextFormat
		{
			get { return (NGdiTextFormat)GetSlot(19, NGdiTextFormat.Default); }
			set { SetSlot(19, value, PropertyNames.PropGdiTextFormat, null); }
		}

		void INUIItem.SetSizeDirty(bool dirty)
		{
			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = dirty;
		}

		protected virtual void OnItemStyleChanged(EventArgs e)
		{
		}

		/// <summary>
		/// Draws the text (GDI+) inside the display rectangle, centred, in the control text colour.
		/// </summary>
		protected override void PaintContent(NPaintContext context)
		{
			base.PaintContent(context);

			string text = Text;
			if (string.IsNullOrEmpty(text) || ItemStyle == ItemStyle.Image)
				return;

			Color color = Enabled ? SystemColors.ControlText : SystemColors.GrayText;
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.FormatFlags |= StringFormatFlags.NoWrap;
			NTextRenderer.DrawTextGdiPlus(context.Graphics, Font, GetDisplayRectangle(), text, color, TextOrientation, format);
			format.Dispose();
		}

		protected override Size CalcPreferredSize()
		{
			string text = Text;
			Size size = Size.Empty;
			if (!string.IsNullOrEmpty(text) && ItemStyle != ItemStyle.Image)
				size = Size.Ceiling(NGdiCache.MeasurementGraphics.MeasureString(text, Font));
			NPadding padding = Padding;
			return new Size(size.Width + padding.Left + padding.Right, size.Height + padding.Top + padding.Bottom);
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
