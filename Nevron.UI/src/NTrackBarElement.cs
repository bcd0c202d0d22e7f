using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.UI
{
#region NTrackBarElement
/// <summary>
/// An UI element as the standard Microsoft Windows track bar control.
/// </summary>
public class NTrackBarElement : NTrackElement
{
	#region Constructors
	/// <summary>
	/// Constructor.
	/// </summary>
	public NTrackBarElement():base()
	{
	}
	#endregion

	#region Instance Methods
	/// <summary>
	/// Gets the bounding rectangle of the shaft.
	/// </summary>
	public override Rectangle GetShaftBounds()
	{
		Size shaft_size = this.CalcShaftSize();
		Rectangle r = this.LayoutRectangle;
			
		int x = 0;
		int y = 0;

		switch(m_Orientation)
		{
			case Orientation.Horizontal:
				// Half the thumb's along-axis size plus the margin is left at the start, so the
				// thumb centre can reach the shaft ends. The vertical case also uses
				// thumbSize.Width because the thumb size is swapped when vertical.
				x = r.Left + thumbSize.Width / 2 + m_iMargin;
				y = System.Math.Max(r.Top, r.Top + (r.Height - shaft_size.Height) / 2);
				break;
			case Orientation.Vertical:
				x = System.Math.Max(r.Left, r.Left + (r.Width - shaft_size.Width) / 2);
				y = r.Top + thumbSize.Width / 2 + m_iMargin;
				break;
		}

		return new Rectangle(new Point(x, y), shaft_size);
	}
	/// <summary>
	/// Gets the portion of the areas that is used to move the Thumb.
	/// </summary>
	public override Rectangle GetThumbTrackRect()
	{
		if(m_Orientation == Orientation.Horizontal)
			return base.GetThumbTrackRect();

		Rectangle shaft = this.GetShaftBounds();
		Rectangle thumb = this.m_Thumb.m_Bounds;
		Rectangle r = Rectangle.Empty;
        
		// For vertical bars, the paging area depends on where the last press hit. Any other hit
		// code yields an empty rectangle.
		switch(this.m_MouseHitCode)
		{
			case TrackElementMouseHitCode.ShaftAfterThumb :
				r = new Rectangle(shaft.Left, shaft.Top, shaft.Width, thumb.Top - shaft.Top);
				break;
			case TrackElementMouseHitCode.ShaftBeforeThumb :
				r = new Rectangle(shaft.Left, thumb.Bottom, shaft.Width, shaft.Bottom - thumb.Bottom);
				break;
		}

		return r;
	}

	/// <summary>
	/// Calculates the location of the element's thumb.
	/// </summary>
	/// <returns></returns>
	protected override Point GetThumbLocation()
	{
		Rectangle track_rect = this.GetShaftBounds();
		RectangleF track_r = track_rect;

		// get the range of the scroll bar
		float range = this.m_Maximum - this.m_Minimum;

		// the logical position of the element
        float logical_pos = this.m_Value - this.m_Minimum;

		float track_extent = 0;
		float ratio = 0;

		int x = 0;
		int y = 0;
		switch(m_Orientation)
		{
			case Orientation.Horizontal:
				// The travel is the shaft length minus the thumb length, so the thumb never
				// extends past the shaft at the maximum value.
				track_extent = track_r.Width - thumbSize.Width;
				ratio = track_extent / range;

				// In right-to-left layout the position is mirrored, so the minimum sits at the
				// right.
				if(this.RightToLeft == RightToLeft.Yes)
					logical_pos = range - logical_pos;

				x = (int)NMathUtility.Round(track_rect.Left + logical_pos * ratio);
				switch(m_TickStyle)
				{
					case TickStyle.BottomRight :
					case TickStyle.None :
						y = track_rect.Top + m_iMargin;
						break;
					case TickStyle.Both :
					case TickStyle.TopLeft :
						// Tick marks above or to the left push the thumb past the tick band and an
						// extra margin.
						y = track_rect.Top + m_iTickHeight + 2 * m_iMargin;
						break;
				}
				break;
			case Orientation.Vertical :
				track_extent = track_r.Height - thumbSize.Width;
				ratio = track_extent / range;

				// got form Bottom to top
				logical_pos = range - logical_pos;

				y = (int)NMathUtility.Round(track_rect.Top + logical_pos * ratio);
				switch(m_TickStyle)
				{
					case TickStyle.BottomRight :
					case TickStyle.None :
						x = track_rect.Left + m_iMargin;
						break;
					case TickStyle.Both :
					case TickStyle.TopLeft :
						x = track_rect.Left + m_iTickHeight + 2 * m_iMargin;
						break;
				}
				break;
		}
		
		return new Point(x, y);
	}
	/// <summary>
	/// Calculates the size of the element's thumb.
	/// </summary>
	/// <remarks/>
	protected override Size GetThumbSize()
	{
		int width = 0;
		int height = 0;

		switch(m_Orientation)
		{
			case Orientation.Horizontal :
				width = thumbSize.Width;
				height = thumbSize.Height;
				break;
			case Orientation.Vertical :
				// The stored size describes a horizontal thumb, so width and height swap when
				// vertical.
				width = thumbSize.Height;
				height = thumbSize.Width;
				break;
		}

		return new Size(width, height);
	}
	#endregion

	#region Overridden Methods

	/// <summary>
	/// The defaults the ShouldSerialize methods assume.
	/// </summary>
	protected override void InitializeDefault()
	{
		base.InitializeDefault();

		thumbSize = new Size(11, 22);
		m_TickStyle = TickStyle.BottomRight;
		m_iTickHeight = 3;
		m_iTickFrequency = 1;
		m_ThumbStyle = ThumbStyle.TickDependent;
		m_ShaftStyle = ShaftStyle.Default;
		m_Padding.m_Left = m_Padding.m_Top = m_Padding.m_Right = m_Padding.m_Bottom = 4;
		m_AutoSizeMask = AutoSizeMask.Both;
		m_Maximum = 10;
		m_LargeChange = 5;
	}
	/// <summary>
	/// The shaft, and so the preferred size, is measured in the proposed bounds: the bar keeps the
	/// proposed length and takes its thickness from the thumb, the ticks and the padding.
	/// </summary>
	protected override void ClampBounds(ref int left, ref int top, ref int width, ref int height)
	{
		m_ContentRect = new Rectangle(left, top, width, height);
		m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
		base.ClampBounds(ref left, ref top, ref width, ref height);
	}

	/// <summary>
	/// This method is implemented by deriving classes in order to
	/// determine the natural size of the UI element. The return value is in layout pixels.
	/// </summary>
	protected override Size CalcPreferredSize()
	{
		Size size = this.CalcShaftSize();

		switch(m_Orientation)
		{
			case Orientation.Horizontal :
				// The preferred length adds back the thumb length and margins that CalcShaftSize
				// removed, plus the padding.
				size.Width += thumbSize.Width + 2 * m_iMargin;
				break;
			case Orientation.Vertical :
				size.Height += thumbSize.Width + 2 * m_iMargin;
				break;
		}

		size.Width += m_Padding.Left + m_Padding.Right;
		size.Height += m_Padding.Top + m_Padding.Bottom;

		return size;
	}
	/// <summary>
	/// Overriden in order to paint the element's shaft.
	/// </summary>
	/// <param name="context"></param>
	protected override void PaintShaft(NPaintContext context)
	{
		Rectangle shaft = this.GetShaftBounds();
		context.Graphics.FillRectangle(Brushes.Red,shaft);
		PaintTicks(context);
	}
	protected virtual void PaintTicks(NPaintContext context)
	{
		if (m_TickStyle == TickStyle.None || m_Maximum <= m_Minimum)
			return;

		bool horizontal = m_Orientation == Orientation.Horizontal;
		Rectangle shaft = this.GetShaftBounds();
		Rectangle thumb = this.m_Thumb.m_Bounds;
		float range = this.m_Maximum - this.m_Minimum;
		float ratio = ((horizontal ? shaft.Width : shaft.Height) - thumbSize.Width) / range;
		int before = (horizontal ? thumb.Top : thumb.Left) - m_iMargin - m_iTickHeight;
		int after = (horizontal ? thumb.Bottom : thumb.Right) + m_iMargin;

		for (int value = m_Minimum; ; value = System.Math.Min(value + m_iTickFrequency, m_Maximum))
		{
			// as in GetThumbLocation: mirrored in right-to-left layout, from the bottom when vertical
			float logical_pos = value - m_Minimum;
			if (!horizontal || this.RightToLeft == RightToLeft.Yes)
				logical_pos = range - logical_pos;
			int pos = (int)NMathUtility.Round((horizontal ? shaft.Left : shaft.Top) + logical_pos * ratio + thumbSize.Width / 2f);

			if (m_TickStyle != TickStyle.BottomRight)
				this.ThemeRenderer.RenderTick(context.Graphics, horizontal ? new Rectangle(pos, before, 1, m_iTickHeight) : new Rectangle(before, pos, m_iTickHeight, 1));
			if (m_TickStyle != TickStyle.TopLeft)
				this.ThemeRenderer.RenderTick(context.Graphics, horizontal ? new Rectangle(pos, after, 1, m_iTickHeight) : new Rectangle(after, pos, m_iTickHeight, 1));
			if (value == m_Maximum)
				break;
		}
	}
	/// <summary>
	/// Overriden in order to paint the element's thumb.
	/// </summary>
	/// <param name="context"></param>
	protected override void PaintThumb(NPaintContext context)
	{
		Rectangle thumb = this.m_Thumb.m_Bounds;
		context.Graphics.FillRectangle(Brushes.Black ,thumb);
	}
	/// <summary>
	/// Clamps the thumb size within the graphical limits of the element's shaft.
	/// </summary>
	/// <param name="proposed">Specifies the proposed size of the element.</param>
	protected override void ClampThumbSize(ref System.Drawing.Size proposed)
	{
		return;
	}
	/// <summary>
	/// Clamps the thumb location within the graphical limits of the element's shaft.
	/// </summary>
	/// <param name="proposed">Specifies the proposed location of the element.</param>
	/// <param name="final">Specifies the final size of the element.</param>
	protected override void ClampThumbLocation(ref System.Drawing.Point proposed, Size final)
	{
		Rectangle shaft = this.GetShaftBounds();

		int offset = 0;
		switch(m_Orientation)
		{
			case Orientation.Horizontal :
				// The thumb may overhang each shaft end by half its own length, which matches the
				// half-thumb inset in GetShaftBounds.
				offset = (int)NMathUtility.Round(final.Width / 2f);
				proposed.X = System.Math.Max(shaft.X - offset, proposed.X);
				proposed.X = System.Math.Min(shaft.Right - offset, proposed.X);
				break;
			case Orientation.Vertical :
				offset = (int)NMathUtility.Round(final.Height / 2f);
				proposed.Y = System.Math.Max(shaft.Y - offset, proposed.Y);
				proposed.Y = System.Math.Min(shaft.Bottom - offset, proposed.Y);
				break;
		}
	}

	/// <summary>
	/// Performs the element's background paiting.
	/// </summary>
	/// <param name="context"></param>
	protected override void PaintBackground(NPaintContext context)
	{
		context.Graphics.FillRectangle(Brushes.SlateBlue, this.m_Bounds);
	}

	/// <summary>
	/// Gets a TrackElementMouseHitCode that specifies the location of the mouse.
	/// </summary>
	/// <param name="e"></param>
	/// <returns></returns>
	protected override TrackElementMouseHitCode GetMouseHitTestCode(NMouseEventArgs e)
	{
		if(m_Orientation == Orientation.Horizontal)
			return base.GetMouseHitTestCode(e);

		Point p = new Point(e.NativeArgs.X, e.NativeArgs.Y);
		
		// if we are on the track, return
		if(this.m_Thumb.HitTest(p, NHitTestContext.Default))
			return TrackElementMouseHitCode.Thumb;

		// check if we are on the track rect
		Rectangle track_rect = this.GetShaftBounds();
		if(!track_rect.Contains(p))
			return TrackElementMouseHitCode.Nowhere;

		Rectangle thumb_rect = this.m_Thumb.m_Bounds;
		// Vertical values grow upward, so a point below the thumb's top counts as before the
		// thumb.
		bool before = (p.Y > thumb_rect.Y);

		if(!before)
			return TrackElementMouseHitCode.ShaftAfterThumb;
		else
			return TrackElementMouseHitCode.ShaftBeforeThumb;
	}

	/// <summary>
	/// Overridden in order to update the layout when the thumb size, tick style or tick height changes.
	/// </summary>
	protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
	{
		base.OnPropertyChanged (e);

		
		switch(e.PropId)
		{
			case KeyThumbStyle:
				break;
			case KeyThumbSize:
			case KeyTickStyle:
            case KeyTickHeight:
				PerformLayout();
				break;
		}
	}

	/// <summary>
	/// Overriden in order to handle arrow keys.
	/// </summary>
	/// <param name="e">Keyboard information.</param>
	protected override void ProcessKeyDown(KeyEventArgs e)
	{
		// Keys other than the arrows and page keys leave the code as None and the value
		// unchanged, and raise no update request.
		ValueUpdateCode code = ValueUpdateCode.None;
		int newPos = this.m_Value;

		bool bRTL = this.RightToLeft == RightToLeft.Yes;
        
		switch(m_Orientation)
		{
			case Orientation.Horizontal:   
				switch(e.KeyCode)
				{
					case Keys.Left:
					case Keys.Up:
						// In right-to-left layout the horizontal arrows are reversed. Left and Up
						// then increase the value.
						if(bRTL)
						{
							code = ValueUpdateCode.SmallChangeIncrement;
							newPos += m_SmallChange;
						}
						else
						{
							code = ValueUpdateCode.SmallChangeDecrement;
							newPos -= m_SmallChange;	
						}
						break;

					case Keys.Right:
					case Keys.Down:
						if(bRTL)
						{
							code = ValueUpdateCode.SmallChangeDecrement;
							newPos -= m_SmallChange;
						}
						else
						{
							code = ValueUpdateCode.SmallChangeIncrement;
							newPos += m_SmallChange;
						}
						break;

					case Keys.PageUp:
					case Keys.PageDown:
						// The page keys move like Up and Down, by LargeChange.
						code = ((e.KeyCode == Keys.PageDown) != bRTL) ? ValueUpdateCode.LargeChangeIncrement : ValueUpdateCode.LargeChangeDecrement;
						newPos += (code == ValueUpdateCode.LargeChangeIncrement) ? m_LargeChange : -m_LargeChange;
						break;

					default :
						// pass message for default processing
						break;
				}
				break;

			case Orientation.Vertical :
				switch(e.KeyCode)
				{
					case Keys.Left:
					case Keys.Up:
						// Vertical values grow upward, so Up and Left increase the value.
						code = ValueUpdateCode.SmallChangeIncrement;
						newPos += m_SmallChange;
						break;

					case Keys.Right:
					case Keys.Down:
						code = ValueUpdateCode.SmallChangeDecrement;
						newPos -= m_SmallChange;	
						break;

					case Keys.PageUp:
					case Keys.PageDown:
						code = (e.KeyCode == Keys.PageUp) ? ValueUpdateCode.LargeChangeIncrement : ValueUpdateCode.LargeChangeDecrement;
						newPos += (code == ValueUpdateCode.LargeChangeIncrement) ? m_LargeChange : -m_LargeChange;
						break;
                    default :
						// pass message for default processing
						break;
				}				
				break;
		}

		// Only a request is raised, and newPos is not clamped here. Handlers may change or reject
		// NewValue.
		NValueUpdateEventArgs valUpdArgs = new NValueUpdateEventArgs(code, newPos);
		if (code != ValueUpdateCode.None)
			OnValueUpdateRequested(valUpdArgs);

		// Always give the base class a chance
		base.ProcessKeyDown(e);
	}

	/// <summary>
	/// Overriden in order to keep the arrow keys, which the host would use to move the focus.
	/// </summary>
	protected override bool PreviewKeysCore(Keys keys, ref Message m)
	{
		return keys == Keys.Left || keys == Keys.Right || keys == Keys.Up || keys == Keys.Down
			|| base.PreviewKeysCore(keys, ref m);
	}

	/// <summary>
	/// Overriden because the track bar takes keys, so it keeps the focus while allowed.
	/// </summary>
	protected override bool GetCanFocus()
	{
		return AllowFocus && CanInterceptKeyboardInput();
	}

	protected virtual Size CalcShaftSize()
	{
		int width = 0;
		int height = 0;

		Rectangle r = this.m_ContentRect;
		r = NLayoutHelper.ApplyPadding(r, m_Padding);

		switch(m_Orientation)
		{
			case Orientation.Horizontal:
				// The shaft length is the padded content length less one thumb length and two
				// margins. The cross size stacks the thumb, one tick band per tick side, and a
				// margin between each part and at the edges. For example, a thumb height of 22,
				// tick height 3 and margin 2 give 22 + 3 + 6 = 31 for a single tick side.
				width = r.Width - thumbSize.Width - 2 * m_iMargin;
				switch(this.m_TickStyle)
				{
					case TickStyle.None :
						height = thumbSize.Height + 2 * m_iMargin;
						break;
					case TickStyle.TopLeft :
					case TickStyle.BottomRight :
						height = thumbSize.Height + m_iTickHeight + 3 * m_iMargin;
						break;
					case TickStyle.Both :
						height = thumbSize.Height + 2 * m_iTickHeight + 4 * m_iMargin;
						break;
				}
				break;
			case Orientation.Vertical :
				height = r.Height - thumbSize.Width - 2 * m_iMargin;
				switch(this.m_TickStyle)
				{
					case TickStyle.None :
						width = thumbSize.Height + 2 * m_iMargin;
						break;
					case TickStyle.TopLeft :
					case TickStyle.BottomRight :
						width = thumbSize.Height + m_iTickHeight + 3 * m_iMargin;
						break;
					case TickStyle.Both :
						width = thumbSize.Height + 2 * m_iTickHeight + 4 * m_iMargin;
						break;
				}
				break;
		}

		return new Size(width, height);
	}

	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the width(height) of the thumb. If this value is
	/// acceptable it will be used. Otherwise automatic value will be calculated.
	/// </summary>
	[Description("Gets or sets the width(height) of the thumb. If this value is acceptable it will be used. Otherwise automatic value will be calculated.")]
	public virtual Size ThumbSize
	{
		get
		{ 
			return thumbSize;
		}
		set
		{
			// Both sides are raised to m_MinimumThumbSize before comparing. A replacement value
			// from a Changing handler is not clamped.
			value.Width = System.Math.Max(value.Width, m_MinimumThumbSize);
			value.Height = System.Math.Max(value.Height, m_MinimumThumbSize);

			if (thumbSize == value)
				return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropThumbSize, 
				value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			// An exception is thrown if a Changing handler stores a value that is not a Size.
			thumbSize = (Size)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropThumbSize, KeyThumbSize));
		}
	}

	/// <summary>
	/// Gets or sets the style of the ticks displayed by the element.
	/// </summary>
	[Description("Gets or sets the style of the ticks displayed by the element.")]
	public virtual TickStyle TickStyle
	{
		get
		{ 
			return m_TickStyle;
		}
		set
		{ 
			if (m_TickStyle == value) return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropTickStyle, 
				value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			m_TickStyle = (TickStyle)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropTickStyle, KeyTickStyle));
		}
	}

	/// <summary>
	/// Gets or sets the style of the element's thumb.
	/// </summary>
	[Description("Gets or sets the style of the element's thumb.")]
	public virtual ThumbStyle ThumbStyle
	{
		get
		{ 
			return m_ThumbStyle;
		}
		set
		{ 
			if (m_ThumbStyle == value) return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropThumbStyle, 
				value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			m_ThumbStyle = (ThumbStyle)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropThumbStyle, KeyThumbStyle));
		}
	}

	/// <summary>
	/// Gets or sets the style of the element's shaft line.
	/// </summary>
	[Description("Gets or sets the style of the element's shaft line.")]
	public virtual ShaftStyle ShaftStyle
	{
		get
		{
            return m_ShaftStyle;
		}
		set
		{
			if (m_ShaftStyle == value) return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropShaftStyle, 
				value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			m_ShaftStyle = (ShaftStyle)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropShaftStyle, KeyShaftStyle));
		}
	}

	/// <summary>
	/// Gets or sets the height of a single tick in the element.
	/// </summary>
	[Description("Gets or sets the height of a single tick in the element.")]
	public virtual int TickHeight
	{
		get
		{
			return m_iTickHeight;
		}
		set
		{
			// never go below 1
			value = System.Math.Max(1, value);

			if (m_iTickHeight == value) return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropTickHeight, 
				value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			m_iTickHeight = (int)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropTickHeight, KeyTickHeight));
		}
	}

	/// <summary>
	/// Gets or sets the frequency of the ticks.
	/// </summary>
	[Description("Gets or sets the frequency of the ticks.")]
	public virtual int TickFrequency
	{
		get
		{
			return m_iTickFrequency;
		}
		set
		{
			value = System.Math.Max(1, value);

			if (m_iTickFrequency == value) return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropTickFrequency, 
				value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			m_iTickFrequency = (int)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropTickFrequency, KeyTickFrequency));

		}
	}
	#endregion

	#region Property Persistence Methods
	/// <summary>
	/// This method is used to determine if the ThumbSize property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected virtual bool ShouldSerializeThumbSize()
	{
        // The default thumb is 11 by 22, so only other sizes are serialized.
        return thumbSize.Width != 11 || thumbSize.Height != 22;
	}
	/// <summary>
	/// This method is used to determine if the TickStyle property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected virtual bool ShouldSerializeTickStyle()
	{
		return m_TickStyle != TickStyle.BottomRight;
	}
	/// <summary>
	/// This method is used to determine if the TickHeight property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected virtual bool ShouldSerializeTickHeight()
	{
		return m_iTickHeight != 3;
	}
	/// <summary>
	/// This method is used to determine if the TickFrequency property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected virtual bool ShouldSerializeTickFrequency()
	{
		return m_iTickFrequency != 1;
	}
	/// <summary>
	/// This method is used to determine if the ThumbStyle property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected virtual bool ShouldSerializeThumbStyle()
	{
		return this.m_ThumbStyle != ThumbStyle.TickDependent;
	}
	/// <summary>
	/// This method is used to determine if the ShaftStyle property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected virtual bool ShouldSerializeShaftStyle()
	{
		return this.m_ShaftStyle != ShaftStyle.Default;
	}
	/// <summary>
	/// This method is used to determine if the Padding property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected override bool ShouldSerializePadding()
	{
		// A uniform padding of 4 is this element's default and is never serialized.
		if (this.m_Padding.All == 4)
			return false;
		return base.ShouldSerializePadding ();
	}
	/// <summary>
	/// This method is used to determine if the AutoSizeMask property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected override bool ShouldSerializeAutoSizeMask()
	{
		return this.m_AutoSizeMask != AutoSizeMask.Both;
	}
	/// <summary>
	/// This method is used to determine if the Maximum property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected override bool ShouldSerializeMaximum()
	{
		return this.m_Maximum != 10;
	}
	/// <summary>
	/// This method is used to determine if the LargeChange property should be serialized.
	/// </summary>
	/// <returns>False if the property is set to its default value, otherwise true.</returns>
	protected override bool ShouldSerializeLargeChange()
	{
		return this.m_LargeChange != 5;
	}
	#endregion

	#region Constants
	private const int KeyThumbSize = PropertyConstants.ThumbSize;
	private const int KeyTickStyle = PropertyConstants.TickStyle;
	private const int KeyThumbStyle = PropertyConstants.ThumbStyle;
	private const int KeyTickHeight = PropertyConstants.TickHeight;
	private const int KeyTickFrequency = PropertyConstants.TickFrequency;
	private const int KeyShaftStyle = PropertyConstants.ShaftStyle;
	#endregion

	#region Fields
	internal int m_iTickFrequency;
	internal int m_iTickHeight;
	internal ShaftStyle m_ShaftStyle;
	internal Size thumbSize;
	internal TickStyle m_TickStyle;
	internal ThumbStyle m_ThumbStyle;

	/// <summary>
	/// This margin is shared by every instance, so changing it affects all track bars.
	/// </summary>
	internal static int m_iMargin = 2;
	#endregion
}
#endregion
}
