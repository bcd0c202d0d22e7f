using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;

using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Utility;

namespace Nevron.UI
{
    /// <summary>
    /// Base class for horizontal and vertical NTrackElement elements.
    /// </summary>
	public abstract class NTrackElement : NRangeElement, INTimerCallBack
	{
		#region Fields

				    /// <summary>
				    /// Internal field used for storing the current orientation of the track element.
				    /// </summary>
				    internal Orientation m_Orientation;

				    #region Instance

			    #region mouseHitCode

                    /// <summary>
                    /// Specifies the current hit test code.
                    /// </summary>
                    [NonSerialized]
		    internal TrackElementMouseHitCode m_MouseHitCode;
	   
		    #endregion

			    #region thumb

				    /// <summary>
				    /// Internal field containing the child thumb element.
				    /// </summary>
				    [NonSerialized]
				    internal NThumbElement m_Thumb;

			    #endregion

			    #region mouseCurrentPos

				    /// <summary>
				    /// Internal field keeping track of the mouse position.
				    /// </summary>
				    [NonSerialized]
				    internal Point m_MouseCurrentPos;

			    #endregion
        
			    #region mouseClickOffset

				    /// <summary>
				    /// Internal field keeping track of the left top coordinate of the thumb with respect to the point where the mouse is clicked.
				    /// </summary>
				    [NonSerialized]
				    internal Point m_MouseClickOffset;

			    #endregion

			    #region minimumThumbSize

				    /// <summary>
				    /// Specifies the minimum size of the thumb.
				    /// </summary>
				    internal int m_MinimumThumbSize;

			    #endregion

					#region Flags

			        /// <summary>
			        /// This field packs in a single 32 bit word all boolean variables used throughout the element life cycle.
			        /// </summary>
						[NonSerialized]
			        internal BitVector32 m_Flags = new BitVector32();

			        #region Shaft Tracking

				        /// <summary>
				        /// Mask of the flag set when the shaft is pressed.
				        /// </summary>
				        internal static int s_TrackingFlag = BitVector32.CreateMask();

				        /// <summary>
				        /// Mask of the flag set when the shaft is pressed before the thumb.
				        /// </summary>
				        internal static int s_DecrementFlag = BitVector32.CreateMask(s_TrackingFlag);

				        /// <summary>
				        /// Mask of the flag set when the shaft is pressed after the thumb.
				        /// </summary>
				        internal static int s_IncrementFlag = BitVector32.CreateMask(s_DecrementFlag);

			        #endregion

			    #endregion

			#endregion

			#region Static

				#region s_FirstTickDelay

				    /// <summary>
				    /// The delay of the first timer tick.
				    /// </summary>
				    internal static int s_FirstTickDelay = 300;

				#endregion

				#region s_TickInterval

				    /// <summary>
				    /// The interval of the timer used for tracking.
				    /// </summary>
				    internal static int s_TickInterval = 30;

				#endregion

				#region Property Indices

				    /// <summary>
				    /// The index of the orientation property.
				    /// </summary>
				    private const int OrientationPropertyIndex = PropertyConstants.Orientation;

				#endregion

			#endregion
    
		#endregion

		#region Constructors

		    /// <summary>
		    /// Creates a new track element.
		    /// </summary>
		    public NTrackElement ()
		    {
		    }

		#endregion

		#region Overridden Methods

			#region Public

				#region CanInsertChild

		    /// <summary>
		    /// Only thumb elements may be inserted as children; derived classes widen this to
		    /// accept their own child types.
		    /// </summary>
		    public override bool CanInsertChild(int index, Nevron.Dom.INNode node)
		    {
                return node is NThumbElement;
		    }

				#endregion

				#region OnTimerTick

		    /// <summary>
		    /// Reports that the specified tick has been processed.
		    /// </summary>
		    /// <param name="sender">The object which started the timer.</param>
		    /// <param name="e"></param>
		    void INTimerCallBack.OnTimerTick(object sender, EventArgs e)
		    {
			    // The sender is assumed to be the NTimer that this element started; any other
			    // sender type throws an invalid cast.
			    NTimer timer = (NTimer)sender;
			    ProcessTimerTick(timer);
			    // The first tick arrives after s_FirstTickDelay (300 ms); resetting the interval
			    // here makes every later tick repeat every s_TickInterval (30 ms), which gives the
			    // held-button auto-repeat.
			    timer.Interval = s_TickInterval;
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
		    public virtual Rectangle GetShaftBounds()
		    {
			    // The base shaft covers the whole element; scrollbars override this to exclude the
			    // arrow buttons.
			    return this.Bounds;
		    }

				#endregion

				#region ThemeRenderer

		    /// <summary>
		    /// The theme renderer the shaft, thumb and buttons are painted with: the element's own,
		    /// or the default one.
		    /// </summary>
		    internal NThemeRenderer ThemeRenderer
		    {
			    get { return (this.Renderer as NThemeRenderer) ?? (NThemeRenderer)NTheme.DefaultRenderer; }
		    }

				#endregion

				#region GetThumbTrackRect

		    /// <summary>
		    /// Returns the track rectangle of the thumb. 
		    /// </summary>
		    /// <returns></returns>
		    public virtual Rectangle GetThumbTrackRect()
		    {
				// Returns the part of the shaft between the thumb and the shaft edge on the
				// pressed side, so auto-repeat can stop once the thumb has moved past the mouse.
				// When the hit code is neither shaft side, the result is Rectangle.Empty.
				Rectangle shaft = GetShaftBounds();
			    Rectangle thumb = m_Thumb.Bounds;
			    Rectangle rect = Rectangle.Empty;

				    RightToLeft rtl = this.RightToLeft;

				    switch (m_Orientation)
				    {
					    case Orientation.Horizontal:
						    switch (m_MouseHitCode)
						    {
							    case TrackElementMouseHitCode.ShaftBeforeThumb:
								    // In right-to-left layout, "before" the thumb lies to its
								    // right, so the horizontal rectangles swap sides; the vertical
								    // case does not depend on RightToLeft.
								    if(rtl == RightToLeft.No)
									    rect = new Rectangle(shaft.Left, shaft.Top, thumb.Left - shaft.Left, shaft.Height);
								    else
									    rect = new Rectangle(thumb.Right, shaft.Top, shaft.Right - thumb.Right, shaft.Height);
								    break;
							    case TrackElementMouseHitCode.ShaftAfterThumb:
								    if(rtl == RightToLeft.No)
									    rect = new Rectangle(thumb.Right, shaft.Top, shaft.Right - thumb.Right, shaft.Height);
								    else
									    rect = new Rectangle(shaft.Left, shaft.Top, thumb.Left - shaft.Left, shaft.Height);
								    break;
						    }
						    break;
					    case Orientation.Vertical:
						    switch (m_MouseHitCode)
						    {
							    case TrackElementMouseHitCode.ShaftBeforeThumb:
								    rect = new Rectangle(shaft.Left, shaft.Top, shaft.Width, thumb.Top - shaft.Top);
								    break;
							    case TrackElementMouseHitCode.ShaftAfterThumb:
								    rect = new Rectangle(shaft.Left, thumb.Bottom, shaft.Width, shaft.Bottom - thumb.Bottom);
								    break;
						    }
						    break;
				    }
				    return rect;
		    }

				#endregion

		#endregion

		#region Methods

				#region Protected

					#region CreateThumbInstance

		    /// <summary>
		    /// Creates a new thumb instance for this track element. This method is used internally within the
		    /// scope of the constructor and in deserialization.
		    /// </summary>
		    /// <returns></returns>
		    protected virtual NThumbElement CreateThumbInstance()
		    {
			    return new NThumbElement();
		    }

					#endregion

					#region PaintShaft

		    /// <summary>
		    /// Paints the shaft.
		    /// </summary>
		    /// <param name="context"></param>
		    protected virtual void PaintShaft(NPaintContext context)
		    {
		    }

					#endregion

					#region PaintThumb

		    /// <summary>
		    /// Paints the thumb.
		    /// </summary>
		    /// <param name="context"></param>
		    protected virtual void PaintThumb(NPaintContext context)
		    {
		    }

					#endregion

					#region OnOrientationChanged

		    /// <summary>
		    /// Called every time the orientation has changed. The default implementation is empty.
		    /// </summary>
		    /// <param name="e"></param>
		    protected virtual void OnOrientationChanged(EventArgs e)
		    {
		    }

					#endregion    
        
					#region GetThumbSize

		    /// <summary>
		    /// Query routine for retrieving the recommeneded thumb size.
		    /// </summary>
		    /// <returns></returns>
		    protected virtual Size GetThumbSize ()
		    {
			    return Size.Empty;
		    }

					#endregion

					#region GetThumbLocation

		    /// <summary>
		    /// Query routine for retrieving the recommeneded thumb location.
		    /// </summary>
		    /// <returns></returns>
		    protected virtual Point GetThumbLocation ()
		    {
			    return Point.Empty;
		    }

					#endregion

					#region GetThumbLogicalPosition

		    /// <summary>
		    /// Called to convert device position to thumb logical position.
		    /// </summary>
		    /// <param name="devicePos">The current device position.</param>
		    /// <returns>The result logical position.</returns>
		    protected virtual float GetThumbLogicalPosition(float devicePos)
		    {
			    // Get the shaft bounds.
			    Rectangle shaftBounds = GetShaftBounds();
			    // Float copies keep the scale division below from truncating to whole pixels.
			    RectangleF shaftBoundsF = shaftBounds;

			    // Get the thumb bounds.
			    RectangleF thumbBoundsF = m_Thumb.Bounds;

			    // The extent of the device region.
			    float logicalValue;

			    // Compute the range.
			    float range = m_Maximum - m_Minimum - 0;

			    // Both values stay 0 for any orientation other than Horizontal or Vertical, so
			    // such an element always maps to position 0.
			    float devicePerLogical = 0;
			    float logicalPos = 0;

			    switch (m_Orientation)
			    {
				    case Orientation.Horizontal:
					    // Offset scrolling region from the origin
					    devicePos -= shaftBounds.Left + m_MouseClickOffset.X;

					    // Get the total extent of the device region
					    logicalValue = shaftBoundsF.Width - thumbBoundsF.Width;

					    // Compute the scale
					    devicePerLogical = logicalValue / range;

					    // Worked example: shaft 100 wide, thumb 20, range 50 gives 80/50 = 1.6
					    // device pixels per unit, so a 40-pixel offset maps to 25. Where a thumb as
					    // wide as the shaft, or a zero range, makes the division yield infinity or
					    // NaN, the value stays as it is (below).
					    logicalPos = devicePos / devicePerLogical + 0;

					    if (this.RightToLeft == RightToLeft.Yes)
						    logicalPos = range - logicalPos;
					    break;
				    case Orientation.Vertical:
					    devicePos -= shaftBounds.Top + m_MouseClickOffset.Y;
					    // Get the total extent of the device region
					    logicalValue = shaftBoundsF.Height - thumbBoundsF.Height;
					    // Compute the scale
					    devicePerLogical = logicalValue / range;
					    // The vertical result is measured from the bottom, so moving the mouse
					    // down lowers the logical position.
					    logicalPos = range - devicePos / devicePerLogical - 0;
					    break;
			    }
			    if (float.IsNaN(logicalPos) || float.IsInfinity(logicalPos))
				    return m_Value;
			    return logicalPos + m_Minimum;
		    }

					#endregion

					#region GetValue

				    /// <summary>
				    /// Called to convert device position to logical position.
				    /// </summary>
				    /// <param name="devicePos">The current device position.</param>
				    /// <returns>The logical position.</returns>
				    protected virtual int GetValue(float devicePos)
				    {
					    // The base class has no mapping; -1 means "no value".
					    return -1;
				    }


					#endregion

					#region ClampValue

				    #region ClampThumbSize

					    #region Orientation 1.1

				    /// <summary>
				    /// Clamps the proposed size here.
				    /// </summary>
				    /// <param name="proposed">The size proposed for the thumb.</param>
				    protected virtual void ClampThumbSize(ref Size proposed)
				    {
					    // The thumb always fills the cross axis of the shaft and never exceeds the
					    // shaft along the travel axis.
					    Rectangle shaft = GetShaftBounds();

				        switch (m_Orientation)
				        {
							#region Default

				            default:
				                return;

							#endregion

							#region Horizontal

				            case Orientation.Horizontal:
					            proposed.Height = shaft.Height;

					            proposed.Width = Math.Min (proposed.Width, shaft.Width);
					            return;

							#endregion

							#region Vertical

				            case Orientation.Vertical:
					            proposed.Width = shaft.Width;
					            proposed.Height = Math.Min(proposed.Height, shaft.Height);
				                return;

							#endregion
				        }
				    }

					    #endregion

				    #endregion         
                
				    #region ClampThumbLocation

					    #region Orientation 1.1

				    /// <summary>
				    /// Clamps the proposed location to the valid range.
				    /// </summary>
				    /// <param name="proposed">
				    /// The location proposed for the track element.
				    /// </param>
				    /// <param name="final">
				    /// The final size of the thumb.</param>
				    protected virtual void ClampThumbLocation(ref Point proposed, Size final)
				    {
						// Must run after ClampThumbSize, because the upper bound uses the final
						// thumb size. With shaft X 16, Right 116 and thumb width 20, X is kept
						// within 16..96.
						Rectangle shaft = GetShaftBounds();
				        switch (m_Orientation)
				        {
							#region Default

				            default:
				                return;

							#endregion

							#region Horizontal

								case Orientation.Horizontal:
							// The Min is applied last, so when the thumb is wider than the shaft
							// the right-edge limit wins over the shaft's left edge.
							proposed.X = Math.Max(shaft.X, proposed.X);
							proposed.X = Math.Min(shaft.Right - final.Width, proposed.X);
							return;

							#endregion

							#region Vertical

				            case Orientation.Vertical:
							proposed.Y = Math.Max(shaft.Y, proposed.Y);
							proposed.Y = Math.Min(shaft.Bottom - final.Height, proposed.Y);
				                return;

							#endregion
				        }
				    }

					    #endregion

				    #endregion

					#endregion

					#region MoveThumb

						#region Orientation 1.1

				    /// <summary>
				    /// Is supposed to be called when the thumb is to be moved.
				    /// </summary>
				    /// <param name="e">Mouse event arguments.</param>
				    protected internal virtual void MoveThumb(NMouseEventArgs e)
				    {
					    Rectangle shaft = GetShaftBounds();
					    // Positions come from the native mouse arguments, in the same coordinates
					    // as the shaft and thumb bounds.
					    Point pos = new Point (e.NativeArgs.X, e.NativeArgs.Y);
					    Rectangle rect = m_Thumb.Bounds;

					    int newPos = -1;
				        switch (m_Orientation)
				        {
							#region Horizontal

				            case Orientation.Horizontal:
					            // Only movement along the travel axis produces a new value;
					            // movement across the axis leaves newPos at -1.
					            if (pos.X != m_MouseCurrentPos.X)
					            {
						            newPos = (int)Math.Round (GetThumbLogicalPosition (pos.X));
					            }

					            break;

							#endregion

							#region Vertical

				            case Orientation.Vertical:
					            if (pos.Y != m_MouseCurrentPos.Y)
					            {
						            newPos = (int)Math.Round (GetThumbLogicalPosition (pos.Y));
					            }
					            break;

							#endregion
				        }

					    // Update the previous position of the mouse to the current position.
					    m_MouseCurrentPos = pos;

				        // A result of -1 is also used to mean "no change", so a computed logical
				        // position of exactly -1 is dropped as well. An unchanged value raises no
				        // request.
				        if ((newPos == -1) || (newPos == Value))
				        {
				            return;
				        }
            
				        // Request the new value.
				        NValueUpdateEventArgs args = new NValueUpdateEventArgs (ValueUpdateCode.MouseMove, newPos);

				        OnValueUpdateRequested (args);     
				    }
						#endregion

					#endregion

					#region OnShaftBeforeThumbMouseDown

				    /// <summary>
				    /// A press on the shaft before the thumb requests one large-step decrease right
				    /// away, then starts the repeat timer with code 0, which ProcessTimerTick
				    /// routes by hit code.
				    /// </summary>
				    protected virtual void OnShaftBeforeThumbMouseDown(NMouseEventArgs e)
				    {
					    // A hidden thumb means the shaft is too small or the element is disabled,
					    // so no paging happens.
					    if (!m_Thumb.Visible)
						    return;

                    m_Flags[s_TrackingFlag] = true;
                    m_Flags[s_DecrementFlag] = true;

					    // The requested value is not clamped here; the value update handler is
					    // expected to clamp it.
					    NValueUpdateEventArgs args = new NValueUpdateEventArgs(ValueUpdateCode.LargeChangeDecrement, Value - m_LargeChange);

					    OnValueUpdateRequested(args);

					    NTimerManager.Instance.StartTimer(this, s_FirstTickDelay, 0, null);
				    }

					#endregion

					#region OnShaftAfterThumbMouseDown

				    /// <summary>
				    /// This mirrors OnShaftBeforeThumbMouseDown, but with a large-step increase.
				    /// </summary>
				    protected virtual void OnShaftAfterThumbMouseDown(NMouseEventArgs e)
				    {
					    if (!m_Thumb.Visible)
						    return;

					    m_Flags[s_TrackingFlag] = true;
					    m_Flags[s_IncrementFlag] = true;

					    NValueUpdateEventArgs args = new NValueUpdateEventArgs(ValueUpdateCode.LargeChangeIncrement, Value + m_LargeChange);

					    OnValueUpdateRequested(args);

					    NTimerManager.Instance.StartTimer(this, s_FirstTickDelay, 0, null);
				    }

					#endregion

					#region GetMouseHitTestCode

				    /// <summary>
				    /// Returns the current mouse test code.
				    /// </summary>
				    /// <param name="e"></param>
				    /// <returns></returns>
				    protected virtual TrackElementMouseHitCode GetMouseHitTestCode (NMouseEventArgs e)
				    {
					    // With the thumb hidden, every point reports Nowhere, so no shaft paging
					    // can start.
					    if (!m_Thumb.Visible)
						    return TrackElementMouseHitCode.Nowhere;

					    // Get the mouse position
					    Point pos = new Point (e.NativeArgs.X, e.NativeArgs.Y);

					    // Test for thumb
					    if (m_Thumb.HitTest (pos, NHitTestContext.Default))
						    return TrackElementMouseHitCode.Thumb;

					    // Test whether the point is even within the contents rectangle for the track element.
					    Rectangle shaftBounds = GetShaftBounds();

					    // The thumb is tested first, so a thumb lying partly outside the shaft
					    // bounds can still be hit.
					    if (!shaftBounds.Contains (pos))
						    return TrackElementMouseHitCode.Nowhere;

					    // At this point we know that we're in the shaft but not over the thumb.
					    Rectangle thumbRect = m_Thumb.Bounds;
					    bool beforeThumb = false;
					    RightToLeft rtl = this.RightToLeft;

					    switch (m_Orientation)
					    {
						    case Orientation.Horizontal:
							    // In right-to-left layout, points to the right of the thumb count
							    // as "before", matching GetThumbTrackRect.
							    beforeThumb = ((rtl == RightToLeft.No) ? (pos.X < thumbRect.X) : (pos.X > thumbRect.X));
							    break;
						    case Orientation.Vertical:
							    beforeThumb = pos.Y < thumbRect.Y;
							    break;
					    }

					    return beforeThumb ? TrackElementMouseHitCode.ShaftBeforeThumb : TrackElementMouseHitCode.ShaftAfterThumb;
				    }

					#endregion

					#region ShouldMoveThumbOnTracking

				    /// <summary>
				    /// Called whenever the mouse moves to determine if the thumb should be moved.
				    /// </summary>
				    /// <returns></returns>
				    protected virtual bool ShouldMoveThumbOnTracking()
				    {
					    // Without a recorded mouse position the repeat stops.
					    if (this.LastMouseArgs == null)
						    return false;

					    Rectangle trackRect = GetThumbTrackRect();
					    // Paging continues only while the mouse stays in the gap between the thumb
					    // and the shaft end, so the thumb stops under the cursor.
					    return trackRect.Contains (this.LastMouseArgs.ClientMouse);
				    }

					#endregion

					#region GetThumbVisibile

				    /// <summary>
				    /// Called internally to update the visibility of the thumb.
				    /// </summary>
				    /// <returns>
				    /// True if the thumb element should be visible, false otherwise.
				    /// </returns>
				    protected virtual bool GetThumbVisibile()
				    {
					    // A disabled element never shows its thumb.
					    if (!this.Enabled)
						    return false;

					    Rectangle bounds = GetShaftBounds();
					    bool visible = false;

					    switch (m_Orientation)
					    {
						    case Orientation.Horizontal:
							    // The shaft must be strictly larger than m_MinimumThumbSize; an
							    // equal size hides the thumb.
							    visible = bounds.Width > m_MinimumThumbSize;
							    break;
						    case Orientation.Vertical:
							    visible = bounds.Height > m_MinimumThumbSize;
							    break;
					    }

					    return visible;
				    }

					#endregion

					#region ProcessTimerTick

					/// <summary>
					/// Called internally to process timer ticks.
					/// </summary>
					/// <param name="timer"></param>
					protected virtual void ProcessTimerTick(NTimer timer)
					{
						// A press on the thumb, or no hit, does nothing on a tick; dragging is
						// handled by MoveThumb.
						switch (m_MouseHitCode)
						{
							#region ShaftBeforeThumb

							case TrackElementMouseHitCode.ShaftBeforeThumb:
								if(!this.ShouldMoveThumbOnTracking())
									return;
                            
								NValueUpdateEventArgs updateArgs = new NValueUpdateEventArgs(ValueUpdateCode.LargeChangeDecrement, Value - m_LargeChange);
								OnValueUpdateRequested(updateArgs);
								break;
							
							#endregion

							#region Thumb

							case TrackElementMouseHitCode.Thumb:
							break;

							#endregion

							#region ShaftAfterThumb

							case TrackElementMouseHitCode.ShaftAfterThumb:
								if (!this.ShouldMoveThumbOnTracking())
									return;

								updateArgs = new NValueUpdateEventArgs(ValueUpdateCode.LargeChangeIncrement, Value + m_LargeChange);
								OnValueUpdateRequested(updateArgs);
								break;
							#endregion
						}
					}

					#endregion

					#region InitializeDefault

			    /// <summary>
			    /// IMPL routine for initialization
			    /// </summary>
			    protected override void InitializeDefault()
			    {
				    // Initialize the parnet
				    base.InitializeDefault();

				    // Initialize miscellaneous
				    m_MinimumThumbSize = 8;
				    // All tracking flags are reset to false.
				    m_Flags = new BitVector32 ();
				    m_MouseHitCode = TrackElementMouseHitCode.Nowhere;

				    // Add children
				    m_Thumb = CreateThumbInstance();
				    // The thumb is created through the virtual factory so derived classes can
				    // supply their own thumb type.
				    this.AddChild(m_Thumb);
			    }

					#endregion

					#region PerformDispose

			    /// <summary>
			    /// IMPL routine for disposing the object.
			    /// </summary>
			    protected override void PerformDispose()
			    {
				    base.PerformDispose ();
				    // Stops any auto-repeat timer so it cannot call back into a disposed element.
				    NTimerManager.Instance.StopAll(this);
			    }

					#endregion

					#region PaintContent

			    /// <summary>
			    /// IMPL paint routine.
			    /// </summary>
			    /// <param name="context">
			    /// The context of the painting.
			    /// </param>
			    protected override void PaintContent(NPaintContext context)
			    {
				    // The shaft is painted first so the thumb draws over it.
				    PaintShaft(context);

				    // Draw the thumb
				    if (m_Thumb.Visible)
					    PaintThumb (context);
			    }

					#endregion

					#region ProcessMouseDown

			    /// <summary>
			    /// The press goes on to the child under it (thumb, buttons) first; then a press on the
			    /// thumb records the drag offset and a press on the shaft starts paging.
			    /// </summary>
			    protected override void ProcessMouseDown(NMouseEventArgs e)
			    {
				    base.ProcessMouseDown(e);

				    if (e.NativeArgs.Button != this.ActionButton)
					    return;

				    m_MouseHitCode = GetMouseHitTestCode(e);
				    Point pos = new Point(e.NativeArgs.X, e.NativeArgs.Y);

				    switch (m_MouseHitCode)
				    {
					    case TrackElementMouseHitCode.Thumb:
						    m_MouseCurrentPos = pos;
						    m_MouseClickOffset = new Point(pos.X - m_Thumb.Left, pos.Y - m_Thumb.Top);
						    break;
					    case TrackElementMouseHitCode.ShaftBeforeThumb:
						    OnShaftBeforeThumbMouseDown(e);
						    Invalidate(GetShaftBounds());
						    break;
					    case TrackElementMouseHitCode.ShaftAfterThumb:
						    OnShaftAfterThumbMouseDown(e);
						    Invalidate(GetShaftBounds());
						    break;
				    }
			    }

					#endregion

					#region ProcessMouseUp

			    /// <summary>
			    /// IMPL routine for processing the mouse up notification.
			    /// </summary>
			    protected override void ProcessMouseUp(NMouseEventArgs e)
			    {
				    // Releasing the mouse ends any auto-repeat started by a shaft or button press.
				    NTimerManager.Instance.StopAll(this);

				    // Reset the mouse positions
				    m_MouseCurrentPos = Point.Empty;

				    // The hit code is read before it is reset; only a shaft press needs the shaft
				    // repainted.
				    bool invalidate = ((m_MouseHitCode == TrackElementMouseHitCode.ShaftAfterThumb) || (m_MouseHitCode == TrackElementMouseHitCode.ShaftBeforeThumb));

				    m_MouseHitCode = TrackElementMouseHitCode.Nowhere;

				    if(invalidate)
					    Invalidate(this.GetShaftBounds());

				    base.ProcessMouseUp(e);
			    }

					#endregion

					#region OnPropertyChanged

			    /// <summary>
			    /// OnPropertyChanged override.
			    /// </summary>
			    /// <param name="e"></param>
			    protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
			    {
				    // Notify the parent.
				    base.OnPropertyChanged(e);

				    // Dispatch the event.
				    switch (e.PropId)
				    {
					    // Only orientation changes are dispatched here; other indices are handled
					    // by the base class alone.
					    case OrientationPropertyIndex:
						    OnOrientationChanged(EventArgs.Empty);
						    break;
				    }
			    }

					#endregion

					#region PerformLayoutCore

			    /// <summary>
			    /// IMPL layout routine for layouting element's children and its caption.
			    /// </summary>
			    protected override void PerformLayoutCore()
			    {
				    // Layout the thumb
				    Point thumbLocation = GetThumbLocation ();
				    // The size is clamped before the location, because the location clamp needs
				    // the final size.
				    Size thumbSize = GetThumbSize ();

				    ClampThumbSize (ref thumbSize);
				    ClampThumbLocation (ref thumbLocation, thumbSize);

				    m_Thumb.Bounds = new Rectangle (thumbLocation, thumbSize);
			    }

					#endregion

					#region OnBoundsChanged

			    /// <summary>
			    /// IMPL routine for query notofication for bounds change.
			    /// </summary>
			    protected override void OnBoundsChanged(EventArgs e, BoundsChangedMask mask)
			    {
				    // Thumb visibility depends on the shaft size, so it is recomputed after every
				    // bounds change.
				    base.OnBoundsChanged(e, mask);

				    // Update the visibility
				    m_Thumb.Visible = GetThumbVisibile();
			    }

					#endregion

					#region OnEnabledChanged

				    protected internal override void OnEnabledChanged(EventArgs e)
				    {
					    base.OnEnabledChanged(e);

					    // Update the visibility
					    m_Thumb.Visible = GetThumbVisibile();
				    }

					#endregion

				#endregion

		#endregion

		#region Properties

				#region Public

					#region Orientation

				    /// <summary>
				    /// Gets or sets the orientation of the track element.
				    /// </summary>
				    [
				    Description ("Gets or sets the orientation of the track element.")
				    ]
					public virtual Orientation Orientation
				    {
				        get
				        {
					        return m_Orientation;
				        }
				        set
				        {
					        // Listeners may cancel the change or replace the value through
					        // e.NewValue; the stored value is the possibly replaced one.
					        if (this.Orientation == value)
						        return;

					        // Create a new event argument passing in the new value.
					        NPropertyChangingEventArgs e = new NPropertyChangingEventArgs (PropertyNames.PropOrientation, value);

					        //Update clients.
					        OnPropertyChanging (e);

							// Check validity.
					        if (e.Cancel)
						        return;
            
					        // A replacement value that is not an Orientation throws an invalid
					        // cast.
					        Orientation orientation = (Orientation)e.NewValue;

					        //Update self.
					        m_Orientation = orientation;

							// Notify clients(parent, view) of the change.
					        OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropOrientation, OrientationPropertyIndex));
				        }
				    }

					#endregion

					#region Thumb

				    /// <summary>
				    /// Gets a thumb instance.
				    /// </summary>
					[
					Browsable(false),
					DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
					]
					public NThumbElement Thumb
				    {
				        get
				        {
					        return m_Thumb;
				        }
				    }

					#endregion

				#endregion

				#region Protected

					#region ShouldSerializeOrientation

				    protected virtual bool ShouldSerializeOrientation()
				    {
					    // Horizontal is the default value and is not serialized.
					    return m_Orientation != Orientation.Horizontal;
				    }

					#endregion

				#endregion

		#endregion
	}
}
