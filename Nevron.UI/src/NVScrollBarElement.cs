using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI
{
#region NVScrollBarElement
/// <summary>
/// NVScrollBarElement is vertical version of the NScrollBarElement.
/// </summary>
public class NVScrollBarElement : NScrollBarElement
{
	#region Constructors
	/// <summary>
	/// Constructor.
	/// </summary>
	public NVScrollBarElement()
	{
	}
	#endregion

	#region Class Methods
	static NVScrollBarElement()
	{
	}
	#endregion

	#region Instance Methods
	/// <summary>
	/// The shaft is the layout rectangle minus one button height at the top and one at the bottom.
	/// For example, a 100 px tall bar with 17 px buttons gives a shaft from Top+17 that is 66 px
	/// tall.
	/// </summary>
	public override Rectangle GetShaftBounds()
	{
		Rectangle layout_rect = this.m_Bounds;
		int button_height = this.ButtonHeight;
		return new Rectangle(layout_rect.Left, layout_rect.Top + button_height, layout_rect.Width, layout_rect.Height - 2 * button_height);
	}
	#endregion

	#region Overridden Methods
	/// <summary>
	/// The base defaults run first so the buttons exist before their arrow directions are set here.
	/// </summary>
	protected override void InitializeDefault()
	{
		base.InitializeDefault();

		this.m_Orientation = Orientation.Vertical;

		this.m_FirstButton.m_Direction = Direction.Top;
		this.m_SecondButton.m_Direction = Direction.Bottom;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the minimum size of the element.
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override Size MinimumSize
	{
		get
		{
			Size base_size = base.MinimumSize;

			// The minimum height fits both buttons, plus the minimum thumb extent when the thumb
			// is shown. The 4 px width is a floor, and the base minimum still wins if it is
			// larger.
			int height = 2 * this.ButtonHeight;
			if (this.m_Thumb.Visible)
				height += this.m_MinimumThumbSize;

			Size size = new Size(4, height);
			size.Width = System.Math.Max(size.Width, base_size.Width);
			size.Height = System.Math.Max(size.Height, base_size.Height);

			return size;
		}
		set
		{
			base.MinimumSize = value;
		}
	}
	protected override Size ButtonSize
	{
		get
		{
			return new Size(this.m_Bounds.Width, this.ButtonHeight);
		}
	}
	/// <summary>
	/// The current value is scaled by shaft height over range. For example, a 66 px shaft, a range
	/// of 0..100 and a value of 50 give Top + 33. The value is measured from the minimum, and a
	/// zero range puts the thumb at the top.
	/// </summary>
	protected override Point GetThumbLocation()
	{
		Rectangle track_rect = this.GetShaftBounds();

		float track_extent = track_rect.Height;
		float range = this.m_Maximum - this.m_Minimum;
		float logical_pos = this.m_Value - this.m_Minimum;

		float ratio = range == 0 ? 0 : track_extent / range;

		int device_pos = (int)System.Math.Round(track_rect.Top + logical_pos * ratio);

		return new Point(track_rect.Left, device_pos);
	}
	/// <summary>
	/// This is the inverse of GetThumbLocation. The grab offset stored when the drag began is
	/// removed, so the thumb does not jump to put its top edge under the cursor.
	/// </summary>
	protected override float GetThumbLogicalPosition(float devicePos)
	{
		Rectangle thumb_track_rect = this.GetShaftBounds();
		RectangleF r = thumb_track_rect;

		devicePos -= (thumb_track_rect.Top + this.m_MouseClickOffset.Y);

		float range = this.m_Maximum - this.m_Minimum;
		float ratio = r.Height / range;

		// get logical position
		return devicePos / ratio + this.m_Minimum;
	}
	/// <summary>
	/// The thumb extent is the visible share of the range. For example, a 66 px shaft, a range of
	/// 100 and a large change of 10 give 6.6 px, which rounds to 7. The result is capped at the
	/// shaft length and then raised to m_MinimumThumbSize, so the minimum wins on a short shaft.
	/// </summary>
	protected override Size GetThumbSize()
	{
		Rectangle thumb_track_rect = this.GetShaftBounds();

		float track_extent = thumb_track_rect.Height;
		float max = this.m_Maximum;
		float min = this.m_Minimum;
		float large_change = this.m_LargeChange;

		float range = (max - min) / large_change;

		// The unrounded extent is kept in m_fThumbExtent, separately from the rounded size
		// returned.
		this.m_fThumbExtent = track_extent / range;

		int proposed_extent = (int)NMathUtility.Round(this.m_fThumbExtent);
		
		// proposed extent is between the EFFECTIVE and ACTUAL ranges
		proposed_extent = System.Math.Min((int)System.Math.Round(track_extent), proposed_extent);
		proposed_extent = System.Math.Max(this.m_MinimumThumbSize, proposed_extent);

		return new Size(this.m_Bounds.Width, proposed_extent);
	}

	/// <summary>
	/// Overridden in order to update the bounds when the button height changes.
	/// </summary>
	protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
	{
		base.OnPropertyChanged (e);

		switch(e.PropId)
		{
			// A button height change moves the shaft and thumb, so the bounds must be recomputed.
			case KeyButtonHeight:
				this.UpdateBounds();
				break;
		}
	}
	#endregion

	#region Properties
	[Description("Gets or sets the height of a single button.")]
	public virtual int ButtonHeight
	{
		get
		{
			// When no override is stored, the height falls back to the system scroll bar arrow
			// height.
			bool bFound;
			object objValue = m_Properties.GetValue (KeyButtonHeight, out bFound);
			if (bFound && objValue is int)
				return (int)objValue;

			return System.Windows.Forms.SystemInformation.VerticalScrollBarArrowHeight;
		}
		set 
		{ 
			// The value is clamped to MinButtonHeight before the equality test, so values below
			// the floor compare as the floor.
			value = System.Math.Max(NVScrollBarElement.MinButtonHeight, value);

			// for performance
			if (this.ButtonHeight == value)
				return;

			// Before event
			NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropButtonHeight, value);
			OnPropertyChanging (e);
            if (e.m_bCancel)
				return;
			// A handler of the Changing event may replace the value. The replacement is cast back
			// to int and is not clamped again.
			value = (int)e.m_NewValue;

            // A value equal to the system default is removed rather than stored, so the getter
            // keeps tracking the system setting.
            if (value == SystemInformation.VerticalScrollBarArrowHeight)
                m_Properties.Remove (KeyButtonHeight);
            else
                m_Properties.SetValue (KeyButtonHeight, value);

			OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropButtonHeight, KeyButtonHeight));
		}
	}

	protected virtual bool ShouldSerializeButtonHeight()
	{
		return m_Properties.Contains (KeyButtonHeight);
	}
	#endregion

	#region Constants
	private const int KeyButtonWidth = PropertyConstants.ButtonWidth;
	private const int KeyButtonHeight = PropertyConstants.ButtonHeight;
	#endregion

    #region Fields
    [NonSerialized]
    internal float m_fThumbExtent;

    internal static int MinButtonHeight = 4;
    #endregion
}
#endregion
}
