using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// UI element that implements Windows like horizontal scrollbar.
	/// </summary>
	public class NHScrollBarElement : NScrollBarElement
	{
		#region Fields		     

				#region Transient

					#region totalRate

					    /// <summary>
					    /// Internal field keeping the unclamped thumb size.
					    /// </summary>
					    [NonSerialized]
					    internal int m_TotalRate;

					#endregion  

				#endregion

				#region Static

					#region s_MinimumButtonWidth

				    /// <summary>
				    /// Specifies the minimum width of a button.
				    /// </summary>
				    internal static int s_MinimumButtonWidth = 4;

				#endregion

					#region Property Indices

				    /// <summary>
				    /// The index of the button width property.
				    /// </summary>
				    private const int ButtonWidthPropertyIndex = PropertyConstants.ButtonWidth;

					#endregion

			#endregion  
    
		#endregion  

		#region Constructors

				#region Public

				    /// <summary>
				    /// Creates a new horizontal scrollbar instance. 
				    /// </summary>
				    public NHScrollBarElement()
				    {
				    }

				#endregion

		#endregion

		#region Overridden Methods

			#region Public

				#region MinimumSize

				    /// <summary>
				    /// Gets the minimum size for this element.
				    /// </summary>
					[
					EditorBrowsable(EditorBrowsableState.Advanced),
					Browsable(false),
					DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
					]
					public override Size MinimumSize
				    {
				        get
				        {
				            // Get the base implementation
					        Size minSize = base.MinimumSize;

					        // Compute the min size of the buttons
					        int minButtonWidth = 2 * this.ButtonWidth;
					        // The minimum width makes room for the thumb only while the thumb is
					        // visible.
					        if (this.m_Thumb.Visible)
						        minButtonWidth += m_MinimumThumbSize;

					        // Compute the minimum size for the element
					        Size size = new Size(minButtonWidth, 4);

					        // Ensure that the base class dimensions are satisfied
					        size.Width = Math.Max(size.Width, minSize.Width);
					        size.Height = Math.Max(size.Height, minSize.Height);

					        // Return the size
					        return size;
				        }

						set
						{
							base.MinimumSize = value;
						}
				    }

				#endregion

			#endregion

		#endregion

		#region Public Methods

				#region GetShaftBounds
		    /// <summary>
		    /// Gets the content bounds of the track element.
		    /// </summary>
		    /// <returns>The content bounds of the track element.</returns>
		    public override Rectangle GetShaftBounds()
		    {
			    Rectangle bounds = this.Bounds;
			    int buttonWidth = this.ButtonWidth;

			    // Example: bounds X 0, width 120, button width 17 gives a shaft at X 17 with width
			    // 86. When the buttons are wider than the bounds, the width is negative.
			    return new Rectangle(bounds.Left + buttonWidth, bounds.Top, bounds.Width - 2 * buttonWidth, bounds.Height);
		    }

				#endregion

		#endregion

		#region Methods

				#region Protected

					#region InitializeDefault

			    /// <summary>
			    /// IMPL routine for initialization.
			    /// </summary>
			    protected override void InitializeDefault()
			    {
				    // Initialize the parnet
				    base.InitializeDefault();

				    // Init variables
				    m_Orientation = Orientation.Horizontal;
				    // The directions are set after base initialization, because that is where the
				    // buttons are created.
				    m_FirstButton.m_Direction = Direction.Left;
				    m_SecondButton.m_Direction = Direction.Right;
			    }

					#endregion

					#region ButtonSize

				    protected override Size ButtonSize
				    {
				        get
				        {
					        // The buttons take the full height of the element.
					        return new Size (this.ButtonWidth, this.Bounds.Height);
				        }
				    }

					#endregion

				    #region GetThumbLocation

			    /// <summary>
			    /// Query routine for retrieving the recommeneded thumb location.
			    /// </summary>
			    /// <returns></returns>
			    protected override Point GetThumbLocation()
			    {
				    Rectangle rect = GetShaftBounds();

				    float width = rect.Width;
				    float range = m_Maximum - m_Minimum;
				    float logicalPos = m_Value - m_Minimum;
				    // Unlike the base track, the scale uses the full shaft width, because the
				    // thumb length stands for m_LargeChange units. Example: width 100, range 100
				    // gives 1 pixel per unit. A zero range puts the thumb at the left.
				    float devicePerLogical = range == 0 ? 0 : width / range;

				    // If the scale is right to left we need to calculate carefully.
				    if (this.RightToLeft == RightToLeft.Yes)
						logicalPos = (range - logicalPos) - m_LargeChange;

				    // Compute the left
				    int left = (int)Math.Round (rect.Left + (logicalPos * devicePerLogical));
				    
				    // In right-to-left layout the position is mirrored and shifted by the thumb
				    // length, so value 0 puts the thumb at the right end.
				    return new Point (left, this.Bounds.Top);
			    }


				    #endregion

				    #region GetThumbLogicalPosition

			    /// <summary>
			    /// Convert device position to logical position.
			    /// </summary>
			    /// <param name="devicePos"></param>
			    /// <returns></returns>
			    protected override float GetThumbLogicalPosition(float devicePos)
			    {
				    // Get the shaft bounds.
				    Rectangle shaftBounds = GetShaftBounds();
				    RectangleF shaftBoundsF = shaftBounds;

				    // Offset scrolling region from the origin
				    devicePos -= shaftBounds.Left + m_MouseClickOffset.X;

				    // Get the total extent of the device region
				    float deviceRegion = shaftBoundsF.Width;

				    // Compute the range
				    float range = m_Maximum - m_Minimum;

				    // Compute the scale
				    float devicePerLogical = deviceRegion / range;

				    // Example: shaft Left 17, click offset 5, mouse X 72 gives 50 pixels, which at
				    // 1 pixel per unit is 50. A zero range divides by zero.
				    float logicalPos = devicePos / devicePerLogical;

				    if (this.RightToLeft == RightToLeft.Yes)
						logicalPos = (range - logicalPos) - m_LargeChange;

				    return logicalPos + m_Minimum;
			    }

				    #endregion

				    #region GetThumbSize

			    /// <summary>
			    /// Query routine for retrieving the recommeneded thumb size.
			    /// </summary>
			    /// <returns></returns>
			    protected override Size GetThumbSize ()
			    {
				    // Get the shaft bounds.
				    Rectangle shaftBounds = GetShaftBounds();

				    // Cache the deviceRegion and use it for efficiency
				    float deviceRegion = shaftBounds.Width;

				    // Apply the scaling
				    float logicalMax = m_Maximum;
				    float logicalMin = m_Minimum;
				    float lrate = m_LargeChange;

				    // The thumb width is proportional to LargeChange out of the full range.
				    // Example: width 100, range 100, large change 25 gives a scale of 4 and a
				    // thumb 25 pixels wide.
				    float scale = (logicalMax - logicalMin) / lrate;

				    int result = (int)NMathUtility.Round (deviceRegion / scale);


				    // The unclamped size is stored before it is limited to the shaft width and
				    // raised to m_MinimumThumbSize.
				    m_TotalRate = result;
				    result = Math.Min ((int)Math.Round (deviceRegion), result);
				    // The minimum is applied last, so the thumb can be wider than a very narrow
				    // shaft.
				    result = Math.Max (m_MinimumThumbSize, result);

				    return new Size (result, this.Bounds.Height);
			    }

				    #endregion

				#endregion

		#endregion

		#region Properties

				#region Public

					#region ButtonWidth

				    /// <summary>
				    /// Gets or sets the width of a single button.
				    /// </summary>
				    [
				    Description("Gets or sets the width of a single button.")
				    ]
				    public virtual int ButtonWidth
				    {
				        get
				        {
					        bool found = false;
					        // Without a stored value, the system arrow width is returned.
					        object result = m_Properties.GetValue(ButtonWidthPropertyIndex, out found);
					        if (found && result is int)
						        return (int)result;

					        return SystemInformation.HorizontalScrollBarArrowWidth;
				        }
				        set
				        {
					        // Values below s_MinimumButtonWidth (4) are raised to it before
					        // comparison and notification.
					        value = Math.Max(s_MinimumButtonWidth, value);

					        if (this.ButtonWidth == value)
						        return;

					        // Create a new event argument passing in the new value.
					        NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropButtonWidth, value);

					        //Update clients.
					        OnPropertyChanging(e);

					        //Check validity.
					        if (e.Cancel)
						        return;

					        // A listener's replacement value is not re-clamped to the minimum.
					        int newValue = (int)e.NewValue;

					        //Update self.
					        if (newValue == SystemInformation.HorizontalScrollBarArrowWidth)
						        m_Properties.Remove(ButtonWidthPropertyIndex);
					        else
						        m_Properties.SetValue(ButtonWidthPropertyIndex, newValue);

					        // Notify clients(parent, view) of the change.
					        OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropButtonWidth, ButtonWidthPropertyIndex));
				        }
				    }

					#endregion

				#endregion

				#region Protected

					#region ShouldSerializeButtonWidth

				    protected virtual bool ShouldSerializeButtonWidth()
				    {
					    // Only a stored width is serialized; a width equal to the system arrow
					    // width is removed, so it is never stored.
					    return m_Properties.Contains(ButtonWidthPropertyIndex);
				    }

					#endregion

				#endregion
    
		#endregion
    }
}
