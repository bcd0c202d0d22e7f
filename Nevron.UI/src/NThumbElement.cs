using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{

#region NThumbElement
/// <summary>
/// NThumbElement is an UI element that represents the moving part of the NTrackElement.
/// </summary>
public class NThumbElement : NUIItemBase
{
	#region Constructors
	/// <summary>
	/// Constructor.
	/// </summary>
	public NThumbElement()
	{
	}
	#endregion

	#region Instance Methods
	/// <summary>
	/// Gets the rectangle in which the thumb's gripper is drawn.
	/// </summary>
	/// <returns></returns>
	public virtual Rectangle GetGripperRect()
	{
		// Without a track parent there is no orientation to size the gripper from, so nothing is
		// drawn.
		NTrackElement track = this.m_Parent as NTrackElement;
		if (track == null)
			return Rectangle.Empty;

		// Get the layour rectangle
		Rectangle r = this.m_Bounds;

		int size = 0;
		switch (track.m_Orientation)
		{
			case Orientation.Horizontal:
				// A thumb no longer than 12 px along its axis gets no gripper. Otherwise the
				// gripper is a square of at most 8 px, and 2 px smaller than the cross size.
				if (r.Width <= 2 * 6)
					return Rectangle.Empty;
				size = System.Math.Min(r.Height - 2, 8);
				break;
			case Orientation.Vertical:
				if (r.Height <= 2 * 6)
					return Rectangle.Empty;
				size = System.Math.Min(r.Width - 2, 8);
				break;
		}

		// The gripper square is centred in the thumb.
		return new Rectangle(r.Left + (r.Width - size) / 2, r.Top + (r.Height - size) / 2, size, size);
	}
	#endregion

	#region Message Handlers
	/// <summary>
	/// Override for mouse move handling.
	/// </summary>
	/// <param name="e">The mouse event being processed.</param>
	protected override void ProcessMouseMove (NMouseEventArgs e)
	{
		base.ProcessMouseMove (e);

		NTrackElement track = this.m_Parent as NTrackElement;
		if (track == null)
			return;

		// Drags are honoured only while this thumb holds the mouse capture and the track's action
		// button is the one held down.
		if (!this.IsMouseCaptured)
			return;

		if (e.NativeArgs.Button != track.ActionButton)
			return;

		track.MoveThumb(e);		
	}
	#endregion

	#region Overridden Methods
	/// <summary>
	/// This method can be overriden in orded to customize the way states are handled
	/// by the item.
	/// </summary>
	/// <param name="state">The new state.</param>
	protected override void SetItemState (ItemState state)
	{
		// While the mouse is captured, a Hot state is shown as Pressed, so the thumb stays pressed
		// when the cursor leaves it during a drag.
		if (this.IsMouseCaptured)
		{
			if (state == ItemState.Hot)
				base.SetItemState (ItemState.Pressed);
			else
				base.SetItemState (state);
		}
		else
		{
			base.SetItemState (state);
		}
	}
	#endregion
}
#endregion
}
