using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Utility;

namespace Nevron.UI
{
    /// <summary>
    /// NScrollBarElement is used to navigate the content of a view element.
    /// </summary>
	public abstract class NScrollBarElement : NTrackElement
	{
		#region Fields

				#region Instance			

				    #region buttonFirst

					    /// <summary>
					    /// Specifies the first button.
					    /// </summary>
					    internal NScrollBarButtonElement m_FirstButton;

				    #endregion

				    #region buttonSecond

					    /// <summary>
					    /// Specifies the second button.
					    /// </summary>
					    internal NScrollBarButtonElement m_SecondButton;

				    #endregion

				#endregion

		#endregion

		#region Nested Types

				#region TimerCode

	    /// <summary>
	    /// Describes a scroller's state.
	    /// </summary>
	    internal enum TimerCode
	    {
		    /// <summary>
		    /// Scroller's thumb is being tracked.
		    /// </summary>
		    ThumbTrack				= 0,

		    /// <summary>
		    /// Scroller's button is pressed.
		    /// </summary>
		    ButtonPressed			= 1,
	    }

				#endregion

			#endregion

		#region Constructors

				#region Public

				    /// <summary>
				    /// Constructs the scrollbar element.
				    /// </summary>
				    public NScrollBarElement ()
				    {
				    }


				#endregion

		#endregion

		#region Overridden Methods

			#region Public

				#region CanInsertChild

				    /// <summary>
				    /// Determines child node insertion.
				    /// </summary>
				    /// <param name="index"></param>
				    /// <param name="node"></param>
				    /// <returns></returns>
				    public override bool CanInsertChild(int index, Nevron.Dom.INNode node)
				    {
					    // Scrollbars also accept their arrow buttons as children, in addition to
					    // the thumb.
					    if(node is NScrollBarButtonElement)
						    return true;

					    return base.CanInsertChild(index, node);
				    }

				#endregion

			#endregion

		#endregion

		#region Methods

			#region Protected

				#region CreateButtonInstance

		    /// <summary>
		    /// Factory routine for creating a scroller button element. This method is used internally within the
		    /// scope of the constructor and in deserialization.
		    /// </summary>
		    /// <returns>A new NScrollerButton element.</returns>
		    protected virtual NScrollBarButtonElement CreateButtonInstance()
		    {
			    return new NScrollBarButtonElement();
		    }

				#endregion

				#region ButtonSize

				    protected virtual Size ButtonSize
				    {
				        get
				        {
					        // The base scrollbar reports no button size; the orientation-specific
					        // subclasses supply one.
					        return Size.Empty;
				        }
				    }
    

				#endregion             

					#region LayoutButtons

				    /// <summary>
				    /// Called to layout the buttons: the first at the start of the bar, the second at
				    /// its end, both ButtonSize.
				    /// </summary>
				    protected virtual void LayoutButtons()
				    {
					    Rectangle bounds = this.Bounds;
					    Size size = this.ButtonSize;
					    m_FirstButton.Bounds = new Rectangle(bounds.Location, size);
					    m_SecondButton.Bounds = new Rectangle(bounds.Right - size.Width, bounds.Bottom - size.Height, size.Width, size.Height);
				    }

					#endregion

					#region PaintFirstButton

				    /// <summary>
				    /// Called to paint the first scrollbar button.
				    /// </summary>
				    /// <param name="context"></param>
				    protected virtual void PaintFirstButton(NPaintContext context)
				    {
					    Color buttonColor = Color.Yellow;

					    // Any state other than Hot or Pressed keeps the default fill color.
					    switch (this.m_FirstButton.ItemState)
					    {
						    case ItemState.Hot:
							    buttonColor = Color.Silver;
							    break;
						    case ItemState.Pressed:
							    buttonColor = Color.SkyBlue;
							    break;
					    }

					    // The brush is disposed right after use to release the GDI handle; an
					    // exception thrown by FillRectangle would skip the Dispose call.
					    SolidBrush brush = new SolidBrush(buttonColor);
					    context.Graphics.FillRectangle(brush, m_FirstButton.Bounds);
					    brush.Dispose();

				        // Now draw the arrow
					    NGlyphRenderer.DrawArrow (context.Graphics, m_FirstButton.GetArrowRect (),
						    m_FirstButton.m_Direction, Color.Black, true);
				    }

					#endregion

					#region PaintSecondButton

				    /// <summary>
				    /// Called to paint the second scrollbar button.
				    /// </summary>
				    /// <param name="context"></param>
				    protected virtual void PaintSecondButton(NPaintContext context)
				    {
					    Color buttonColor = Color.Yellow;

					    switch (this.m_SecondButton.ItemState)
					    {
						    case ItemState.Hot:
							    buttonColor = Color.Silver;
							    break;
						    case ItemState.Pressed:
							    buttonColor = Color.SkyBlue;
							    break;
					    }

					    SolidBrush brush = new SolidBrush(buttonColor);
					    context.Graphics.FillRectangle(brush, m_SecondButton.Bounds);
					    brush.Dispose();

				        // Now draw the arrow				        
					    NGlyphRenderer.DrawArrow (context.Graphics, m_SecondButton.GetArrowRect (), 
						    m_SecondButton.m_Direction, Color.Black, true);
				    }

					#endregion

				    #region OnButtonPressed

			    /// <summary>
			    /// Called internally whenever the specified button has been pressed.
			    /// </summary>
			    /// <param name="button"></param>
			    protected internal virtual void OnButtonPressed(NScrollBarButtonElement button)
			    {
				    // If the direction is not one of the four handled cases, the request goes out
				    // with None and a value of -1.
				    ValueUpdateCode updateCode = ValueUpdateCode.None;
				    int newValue = -1;

				    RightToLeft rtl = this.RightToLeft;
				    switch (button.m_Direction)
				    {
					    case Direction.Left:
					    case Direction.Top:
						    // Right-to-left layout reverses only horizontal buttons: Left
						    // increases the value while Top still decreases it.
						    if(rtl == RightToLeft.No)
						    {
							    newValue = Value - m_SmallChange;
							    updateCode = ValueUpdateCode.SmallChangeDecrement;
						    }
						    else
						    {
							    if(button.m_Direction == Direction.Left)
							    {
								    newValue = Value + m_SmallChange;
								    updateCode = ValueUpdateCode.SmallChangeIncrement;
							    }
							    else
							    {
								    newValue = Value - m_SmallChange;
								    updateCode = ValueUpdateCode.SmallChangeDecrement;
							    }
						    }

						    break;

					    case Direction.Right:
					    case Direction.Bottom:
						    // Right-to-left layout reverses Right to a decrease; Bottom always
						    // increases the value.
						    if(rtl == RightToLeft.No)
						    {
							    newValue = Value + m_SmallChange;
							    updateCode = ValueUpdateCode.SmallChangeIncrement;
						    }
						    else
						    {
							    if(button.m_Direction == Direction.Right)
							    {
								    newValue = Value - m_SmallChange;
								    updateCode = ValueUpdateCode.SmallChangeDecrement;
							    }
							    else
							    {
								    newValue = Value + m_SmallChange;
								    updateCode = ValueUpdateCode.SmallChangeIncrement;
							    }
						    }
						    break;
				    }


				    NValueUpdateEventArgs args = new NValueUpdateEventArgs(updateCode, newValue);
				    // The timer tick calls back into this method, so the guard below keeps repeats
				    // from stacking up extra timers.
				    OnValueUpdateRequested(args);

				    // Do not attach the timer twice.
				    if (NTimerManager.Instance.HasStartedTimer(this))
					    return;

				    // start the timer after mouse is pressed for 300 ms.
				    NTimerManager.Instance.StartTimer(this, NTrackElement.s_FirstTickDelay, (int)TimerCode.ButtonPressed, null);
			    }

				    #endregion

					#region OnButtonReleased

					/// <summary>
					/// Called internally to handle button release notification.
					/// </summary>
					/// <param name="button">Button which release notification was reported for.</param>
					protected internal virtual void OnButtonReleased(NScrollBarButtonElement button)
					{
						// Stop the timer
						NTimerManager.Instance.StopAll(this);
					}

					#endregion

					#region InitializeDefault

			    /// <summary>
			    /// IMPL routine for initialization.
			    /// </summary>
			    protected override void InitializeDefault()
			    {
				    // Initialize the parnet
				    base.InitializeDefault();

				    // Add children
				    m_FirstButton = CreateButtonInstance();
				    // Both buttons are created through the same factory; the subclass assigns
				    // their directions afterwards.
				    m_SecondButton = CreateButtonInstance();

				    // The buttons are added after the thumb, which the base class added first.
				    this.AddChild(m_FirstButton);
				    this.AddChild(m_SecondButton);
			    }

				    #endregion                                    

				    #region PerformLayoutCore

			    /// <summary>
			    /// IMPL layout routine for layouting element's children and its caption.
			    /// </summary>
			    protected override void PerformLayoutCore()
			    {
				    // Layout the buttons
				    LayoutButtons();

				    // Layout the track element
				    base.PerformLayoutCore();
			    }

				    #endregion

					#region PaintShaft

				    /// <summary>
				    /// Paints the shaft
				    /// </summary>
				    /// <param name="context"></param>
				    protected override void PaintShaft(NPaintContext context)
				    {
					    SolidBrush brush = new SolidBrush(Color.Red);
					    context.Graphics.FillRectangle (brush, this.GetShaftBounds());
					    brush.Dispose();
				    }

					#endregion

					#region PaintThumb

				    /// <summary>
				    /// Paints the thumb
				    /// </summary>
				    /// <param name="context"></param>
				    protected override void PaintThumb(NPaintContext context)
				    {
					    // Select thumb color
					    Color thumbColor = Color.Black;
					    switch (m_Thumb.ItemState)
					    {
						    case ItemState.Hot:
							    thumbColor = Color.Blue;
							    break;
						    case ItemState.Pressed:
							    thumbColor = Color.BlueViolet;
							    break;
					    }

					    // Paint the thumb
					    SolidBrush brush = new SolidBrush(thumbColor);
					    context.Graphics.FillRectangle(brush, m_Thumb.Bounds);
					    brush.Dispose();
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
				    // Call the parent for painting the shaft and the thumb.
				    base.PaintContent(context);

				    // Paint the buttons
				    PaintFirstButton (context);
				    PaintSecondButton (context);
			    }

					#endregion

					#region ProcessTimerTick

			    /// <summary>
			    /// Called internally to process timer ticks.
			    /// </summary>
			    /// <param name="timer">The timer that is putting the messages.</param>
			    protected override void ProcessTimerTick(NTimer timer)
			    {
				    // Button repeats are identified by the ButtonPressed code; shaft repeats use
				    // code 0 and are handled by the base class.
				    switch (timer.Code)
				    {
					    case (int)TimerCode.ButtonPressed:
						    // The repeat fires only while the mouse is still over a scrollbar
						    // button, so sliding off a held button pauses scrolling.
						    NScrollBarButtonElement pressed = NElementManager.s_MouseOverElement_ as NScrollBarButtonElement;
						    if (pressed == null)
							    return;

						    if (!pressed.ContainsMouse)
							    return;

						    OnButtonPressed(pressed);
						    break;
					    default:
						    base.ProcessTimerTick(timer);
						    break;
				    }
			    }

					#endregion

					#region ClampValue

			    /// <summary>
			    /// Clamps the specified value to the current minimum and maximum as defined by the current Maximum, Minimum, LargeChange property values.
			    /// </summary>
			    /// <param name="value">The value to clamp.</param>
			    protected override void ClampValue(ref int value)
			    {
				    // The maximum reachable value is m_Maximum - m_LargeChange, which is where the
				    // thumb's right edge meets the end of the shaft. Example: min 0, max 100,
				    // large change 10 clamps values to 0..90. Max is applied last, so the minimum
				    // wins when large change exceeds the range.
				    value = Math.Min (m_Maximum - m_LargeChange, value);
				    value = Math.Max (m_Minimum, value);
			    }

					#endregion

				#endregion

		#endregion

		#region Properties

			#region Public

				#region Orientation

				/// <summary>
				/// Gets the orientation of the scrollbar. The orientation cannot be changed.
				/// </summary>
				[
				Browsable(false),
				EditorBrowsable(EditorBrowsableState.Never),
				DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
				]
				public override Orientation Orientation
				{
					get
					{
						return m_Orientation;
					}
					// The setter does nothing on purpose, so each scrollbar keeps the orientation
					// fixed by its subclass.
					set
					{
					}
				}

				#endregion

				#region FirstButton

				/// <summary>
				/// Gets the first button of the scrollbar.
				/// </summary>
				[
				Browsable(false),
				DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
				]
				public NScrollBarButtonElement FirstButton
				{
					get
					{
						return m_FirstButton;
					}
				}

				#endregion

				#region SecondButton

				/// <summary>
				/// Gets the second button of the scrollbar.
				/// </summary>
				[
				Browsable(false),
				DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
				]
				public NScrollBarButtonElement SecondButton
				{
					get
					{
						return m_SecondButton;
					}
				}

				#endregion
        
			#endregion

		#endregion
	}

}
