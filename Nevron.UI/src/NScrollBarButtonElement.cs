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
	/// This class encapsulates the look and feel
	/// of the buttons on an NScrollBarElement.
	/// </summary>
	public class NScrollBarButtonElement : NUIItemBase
	{
		#region Fields
        
				#region Instance

				    #region direction

				    /// <summary>
				    /// Specfies the direction of the scroller button.
				    /// </summary>
				    internal Direction m_Direction;

				    #endregion

				    #region owner

				    /// <summary>
				    /// Internal field keeping reference to the owner of the scroller button.
				    /// </summary>
				    internal NScrollBarElement m_Owner;

					#endregion  

				#endregion
    
		#endregion

		#region Constructors

				#region Public

				    /// <summary>
				    /// Creates a new NScrollerButton element.
				    /// </summary>
				    public NScrollBarButtonElement()
				    {
				    }

				#endregion
    
		#endregion Constructors

		#region Overridden Methods

			#region Public

				#region UpdateReferences

				    public override void UpdateReferences(Nevron.Utility.INReferenceProvider provider)
				    {
				        base.UpdateReferences (provider);
				        // The owner is resolved from the parent after references are restored, and
				        // is null when the parent is not a scrollbar.
				        m_Owner = m_Parent as NScrollBarElement;
				    }

				#endregion

			#endregion

		#endregion

		#region Public Methods

				#region GetArrowRect

			    /// <summary>
			    /// Gets the rectangle used for drawing the arrow
			    /// </summary>
			    /// <returns></returns>
			    public virtual Rectangle GetArrowRect()
			    {
				    Rectangle bounds = this.Bounds;

				    // A 1-pixel margin is kept on every side of the arrow.
				    bounds.Inflate (-1, -1);

				    // Init variables
				    Rectangle rect = Rectangle.Empty;
				    int arrowWidth, arrowHeight;

				    switch (m_Direction)
				    {
					    case Direction.Left:
					    case Direction.Right:
						    // The arrow is bounded by half of each side and forced even, so
						    // halving it gives a whole width. Example: inner 15x15 gives 7, which
						    // becomes 6, so the arrow is 3 wide and 6 tall.
						    arrowHeight = bounds.Width / 2;
						    arrowHeight = Math.Min(arrowHeight, bounds.Height / 2);

						    if (arrowHeight % 2 != 0)
							    arrowHeight--;

						    arrowWidth = arrowHeight / 2;

						    if (m_Direction == Direction.Left)
							    rect = new Rectangle(bounds.Left + (bounds.Width - arrowWidth) / 2, bounds.Top + (bounds.Height - 2 * arrowWidth) / 2, arrowWidth, arrowHeight);
						    else
                                rect = new Rectangle(bounds.Left + ((bounds.Width - arrowWidth) / 2) + 1, bounds.Top + (bounds.Height - 2 * arrowWidth) / 2, arrowWidth, arrowHeight);

						    // Both horizontal arrows are shifted 1 pixel left, so the Right arrow
						    // ends up at its centred X and the Left arrow 1 pixel left of it.
						    rect.X -= 1;
						    break;
					    case Direction.Top:
					    case Direction.Bottom:
						    arrowWidth = bounds.Height / 2;
						    arrowWidth = Math.Min(arrowWidth, bounds.Width / 2);

						    if (arrowWidth % 2 != 0)
							    arrowWidth--;

						    arrowHeight = arrowWidth / 2;

						    if (m_Direction == Direction.Top)
							    rect = new Rectangle(bounds.Left + (bounds.Width - arrowWidth) / 2, bounds.Top + (bounds.Height - arrowHeight) / 2, arrowWidth, arrowHeight);
						    else
							    rect = new Rectangle(bounds.Left + (bounds.Width - arrowWidth) / 2, bounds.Top + (bounds.Height - arrowHeight) / 2, arrowWidth, arrowHeight);

						    break;
				    }

				    return rect;
			    }

				#endregion

		#endregion

		#region Methods

				#region Protected

					#region InitializeDefault

			    /// <summary>
			    /// IMPL routine for default initialization.
			    /// </summary>
			    protected override void InitializeDefault()
			    {
				    // Call the parent.
				    base.InitializeDefault();

				    // The direction stays Unknown until the owning scrollbar assigns it; with
				    // Unknown, GetArrowRect returns an empty rectangle.
				    m_Direction = Direction.Unknown;
			    }

					#endregion

					#region ProcessMouseDown

				    /// <summary>
				    /// Catches the mouse down notification.
				    /// </summary>
				    /// <param name="e">Mouse event arguments.</param>
				    protected override void ProcessMouseDown(NMouseEventArgs e)
				    {
					    // Notify the parent.
					    base.ProcessMouseDown(e);

					    // Ensure some things are initialized.
					    if (m_Owner == null || e.NativeArgs.Button != this.ActionButton)
						    return;

					    // Notify the track element.
					    m_Owner.OnButtonPressed(this);
				    }

					#endregion

					#region ProcessMouseUp

				    /// <summary>
				    /// Catches the mouse up notification.
				    /// </summary>
				    /// <param name="e">Mouse event arguments.</param>
				    protected override void ProcessMouseUp(NMouseEventArgs e)
				    {
					    // Notify the parent.
					    base.ProcessMouseUp(e);

					    // Ensure some things are initialized.
					    if (m_Owner == null)
						    return;

					    // Notify the track element.
					    m_Owner.OnButtonReleased(this);
				    }

					#endregion

				#endregion

		#endregion

		#region Properties

				#region Public

		    #region Direction

				    /// <summary>
				    /// Gets the direction of the scrolling.
				    /// </summary>
					[
					DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
					Browsable(false)
					]
					public Direction Direction
				    {
				        get
				        {
					        return m_Direction;
				        }
				    }

				#endregion

			    #region Owner

				    /// <summary>
				    /// Gets the owner of the element.
				    /// </summary>
					[
					Browsable(false),
					DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
					]
					public NScrollBarElement Owner
				    {
				        get
				        {
					        return m_Owner;
				        }
				    }

					#endregion

				#endregion
    
		#endregion
	}
}
