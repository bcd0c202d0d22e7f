/*
 * Defines the base for units that a layout moves as a whole: an item reports the bounds of its
 * content, can be translated, and syncs with the diagram through UpdateFromDOM and UpdateDOM.
 * ItemBounds is a separate rectangle assigned to the item, and AlignContentToItemBounds moves the
 * content inside it according to a ContentAlignment. The animation hooks do nothing by default, so
 * an item that does not override them jumps straight to its final position when UpdateDOM runs.
 */
using System.Drawing;
using Nevron.GraphicsCore;
using Nevron.Diagram.DataStructures;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// NLayoutItem is a base abstract class that represents a layout item. A layout item is used by the framework 
	// for setting a collection of nodes bounds
	//-----------------------------------------------------------------------------------------------------------
	public abstract class NLayoutItem
	{
		/// <summary>
		/// The slot assigned to this item, distinct from ContentBounds; AlignContentToItemBounds
		/// places the content within it.
		/// </summary>
		internal NRectangleF m_ItemBounds;
		#region Constructors

		public NLayoutItem()
		{
		}

		#endregion

		#region Abstract Methods

		//-----------------------------------------------------------------------------------------------------------
		// UpdateFromDOM: Updates the internal bounds from the nodes DOM
		//-----------------------------------------------------------------------------------------------------------
		public abstract void UpdateFromDOM();

		//-----------------------------------------------------------------------------------------------------------
		// UpdateDom: Updates the internal DOM from the item bounds
		//-----------------------------------------------------------------------------------------------------------
		public abstract void UpdateDOM();

		//-----------------------------------------------------------------------------------------------------------
		// Translate: Translates the items by the specified offset
		//-----------------------------------------------------------------------------------------------------------
		public abstract void Translate(float dx, float dy);

		//-----------------------------------------------------------------------------------------------------------
		// ContentBounds: returns the bounds of the content represented by this layout item
		//-----------------------------------------------------------------------------------------------------------
		public abstract NRectangleF ContentBounds
		{
			get;
		}

		#endregion

		#region Virtual Methods

		//-----------------------------------------------------------------------------------------------------------
		// StartAnimation: Starts animation at the current items state
		//-----------------------------------------------------------------------------------------------------------
		public virtual void StartAnimation()
		{
		}

		//-----------------------------------------------------------------------------------------------------------
		// Animate: Does the remaining animation
		//-----------------------------------------------------------------------------------------------------------
		public virtual void Animate(float percent)
		{
		}

		//-----------------------------------------------------------------------------------------------------------
		// EndAnimation:
		//-----------------------------------------------------------------------------------------------------------
		public virtual void EndAnimation()
		{
		}

		//-----------------------------------------------------------------------------------------------------------
		// AlignContentToItemBounds: 
		//-----------------------------------------------------------------------------------------------------------
		public virtual void AlignContentToItemBounds(ContentAlignment alignment)
		{
			NPointF item = NPointF.Empty;
			// ContentBounds is read once, before any translation, so every case computes against
			// the same rectangle.
			NRectangleF contentBounds = ContentBounds;

			// Each case computes the target top-left corner of the content inside m_ItemBounds; a
			// value matched by no case leaves the target at NPointF.Empty.
			switch(alignment)
			{
				case ContentAlignment.BottomCenter:
					item = new NPointF(
						m_ItemBounds.X + (m_ItemBounds.Width - contentBounds.Width) / 2,
						m_ItemBounds.Bottom - contentBounds.Height
					);
					break;
				case ContentAlignment.BottomLeft:
					item = new NPointF(
						m_ItemBounds.X,
						m_ItemBounds.Bottom - contentBounds.Height
						);
					break;
				case ContentAlignment.BottomRight:
					item = new NPointF(
						m_ItemBounds.Right - contentBounds.Width,
						m_ItemBounds.Bottom - contentBounds.Height
						);
					break;
				// Example: item bounds at (0, 0) sized 200 by 100 and content at (30, 40) sized 50
				// by 20 give a target of (75, 40).
				case ContentAlignment.MiddleCenter:
					item = new NPointF(
						m_ItemBounds.X + (m_ItemBounds.Width - contentBounds.Width) / 2,
						m_ItemBounds.Y + (m_ItemBounds.Height - contentBounds.Height) / 2
						);
					break;
				case ContentAlignment.MiddleLeft:
					item = new NPointF(
						m_ItemBounds.X,
						m_ItemBounds.Y + (m_ItemBounds.Height - contentBounds.Height) / 2
						);
					break;
				case ContentAlignment.MiddleRight:
					item = new NPointF(
						m_ItemBounds.Right - contentBounds.Width,
						m_ItemBounds.Y + (m_ItemBounds.Height - contentBounds.Height) / 2
						);
					break;
				case ContentAlignment.TopCenter:
					item = new NPointF(
						m_ItemBounds.X + (m_ItemBounds.Width - contentBounds.Width) / 2,
						m_ItemBounds.Y
						);
					break;
				case ContentAlignment.TopLeft:
					item = new NPointF(
						m_ItemBounds.X,
						m_ItemBounds.Y
						);
					break;
				case ContentAlignment.TopRight:
					item = new NPointF(
						m_ItemBounds.Right - contentBounds.Width,
						m_ItemBounds.Y
						);
					break;
			}

			// The content moves by the target minus its current corner, which is (45, 0) in the
			// example above; content larger than the item bounds overhangs them, since nothing is
			// clipped or scaled.
			Translate(item.X - contentBounds.X, item.Y - contentBounds.Y);
		}

		//-----------------------------------------------------------------------------------------------------------
		// ItemBounds
		//-----------------------------------------------------------------------------------------------------------
		public NRectangleF ItemBounds
		{
			get
			{
				return m_ItemBounds;
			}
			set
			{
				m_ItemBounds = value;
			}
		}

		#endregion
	}
}
