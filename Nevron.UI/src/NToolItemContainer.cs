using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Nevron.UI
{
	using Nevron.GraphicsCore;
	
    /// <summary>
    /// Abstract base class for all item container based elemnets.
    /// </summary>
	public abstract class NToolItemContainer : NUIElementContainer,
		INToolItemContainer
	{
		#region Fields

		internal ItemLayout m_ItemLayout;
		internal Size m_ItemSize;
		internal ItemStyle m_DefaultItemStyle;
		protected internal NPadding m_ItemPadding;
		private static object EventItemUpdate;

		#endregion

		#region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
		public NToolItemContainer()
		{
		}

        /// <summary>
        /// Static constructor.
        /// </summary>
		static NToolItemContainer()
		{
			EventItemUpdate = new object();
		}
		#endregion

		#region Properties

        /// <summary>
        /// Gets an collection of the child NToolItem objects.
        /// </summary>
		public INToolItem[] Items
		{
			get
			{
				// ToArray with the element type yields a typed snapshot; it throws
				// InvalidCastException if any child is not an INToolItem, which CanInsertChild is
				// meant to prevent.
				return (INToolItem[])m_arrChildren.ToArray(typeof(INToolItem));
			}
		}

		#endregion

		#region FindItem

        /// <summary>
        /// Finds the NToolItem object, whose ItemState is equal to the passed value.
        /// </summary>
        /// <param name="state">NToolItem state to search for.</param>
        /// <returns>NToolItem with the passed ItemState if such exists otherwise null.</returns>
		public virtual INToolItem FindItem(ItemState state)
		{
			int nCount = m_arrChildren.Count;
			
            #region Search for an item in the specified state
			INToolItem nt;
			for(int i = 0; i < nCount; i++)
			{
				nt = (INToolItem)m_arrChildren[i];

				// Nested containers are searched depth-first and are never matched themselves, so
				// a container whose own ItemState equals the requested state is skipped.
				if(nt is INToolItemContainer)
				{	
					INToolItemContainer parent = (INToolItemContainer)nt;
					INToolItem result = parent.FindItem(state);
					
                    if(result != null)
						return result;
				}
				else
				{
					if( nt.ItemState == state )
						return nt;
				}
			}
            #endregion

			// Returns null when there are no children or no leaf item is in the requested state;
			// the first match in child order wins.
			return null;
		}

		#endregion

		#region ItemFromPoint
     
        /// <summary>
        /// Returns the item at a specified point.
        /// </summary>
        /// <param name="pt">point at which to lookup/</param>
        /// <returns>The item at the specified point if any, otherwise null.</returns>
		public virtual INToolItem ItemFromPoint(Point pt)
		{
			int nCount = m_arrChildren.Count;
			
            #region Search for item at point
			INToolItem nt;
            // One hit-test context is shared by every child and every nested container tested in
            // this call.
            NHitTestContext ctx = NHitTestContext.Default;

			for(int i = 0; i < nCount; i++)
			{
				nt = (INToolItem)m_arrChildren[i];

				// A container child is never returned itself; only a leaf inside it can be the
				// hit, so a point on the container's empty area falls through to the next sibling.
				if(nt is INToolItemContainer)
				{	
					INToolItemContainer itemContainer = (INToolItemContainer)nt;
					INToolItem result = itemContainer.ItemFromPoint(pt);

					if(result != null)
						return result;
				}
				else
                {
                    // Leaf items must also implement INHitTestableElement, otherwise this cast
                    // throws.
                    INHitTestableElement hitTestable = (INHitTestableElement)nt;

					if(hitTestable.HitTest(pt, ctx))
						return nt;
				}
			}
            #endregion

			return null;
		}
		#endregion

		#region UpdateItems

        /// <summary>
        /// Updates the items to reflect changes in their properties.
        /// </summary>
        /// <param name="measure">
        /// Specifies whether the items should be measured, 
        /// i.e. PerformLayout will be called on this item container.
        /// </param>
        /// <param name="invalidate"> 
        /// Specifies whether the items should be invalidated,
        /// i.e. Invalidate will be called.
        /// </param>
        public virtual void UpdateItems(bool measure, bool invalidate)
        {
            // Do not update while suspended or loading
            if( m_nSuspendCount > 0 ||
                m_nLoadCount > 0 )
                return;
                
            // Always mark as size dirty even if measure is false
            m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;

        	// Marking the items dirty before PerformLayout makes each item recompute its size
        	// rather than reuse a cached one.
        	if(measure)
			{
				// Measure the items
				MarkItemsDirty();

				PerformLayout();
			}

			if(invalidate)
				Invalidate();

			// Fire the ItemUpdate event
			EventHandler handler = m_Events[EventItemUpdate] as EventHandler;

			// The ItemUpdate event is raised even when neither measure nor invalidate is
			// requested, but not while suspended or loading.
			if(handler != null)
				handler(this, EventArgs.Empty);
		 }
		#endregion

		#region GetItemPadding
        /// <summary>
        /// INToolItemContainer interface implementation.
        /// </summary>
        NPadding INToolItemContainer.GetItemPadding(INToolItem item)
		{
            // The same padding instance is reset and returned on every call, so a caller must copy
            // the values before asking again for another item.
            if (item == null)
                throw new ArgumentNullException("Item");

            // obtain all important information
            ItemStyle style = item.ItemStyle;
            Orientation orientation = Orientation;

            // reset
            m_ItemPadding.Reset();

            // all items get the default padding
            m_ItemPadding.All = 3;

            // obtain whether their is any text to be displayed, because we need padding also between 
            // the image and the text of the items
            bool showText = item.Text != null && style != ItemStyle.Image;

            // if there is no text to display return immediately
            if (!showText)
                return m_ItemPadding;

            // calculate the addition padding
            switch (orientation)
            {
                // With text shown, the result is 3 on every side except Right, which becomes 5,
                // giving room between image and text.
                case Orientation.Horizontal:
                    m_ItemPadding.Right = 5;
                    break;
                case Orientation.Vertical:
                    m_ItemPadding.Bottom = 5;
                    break;
            }

			return m_ItemPadding;
		}
		#endregion

        /// <summary>
        /// Gets or sets the default size (in pixels) of the individual child items.
        /// </summary>
		public Size ItemSize
		{
			get
			{
				return m_ItemSize;
			}
			set
			{
				// Setting the same size does nothing and raises no events.
				if(value == m_ItemSize)
					return;

                NPropertyChangingEventArgs ee = new NPropertyChangingEventArgs(PropertyNames.PropDefaultItemSize, value);
                OnPropertyChanging(ee);

                if (ee.Cancel)
                    return;
                // A PropertyChanging handler may replace the value, so the value stored is the one
                // it leaves in NewValue, which must still be a Size.
                value = (Size)ee.NewValue;

				m_ItemSize = value;

				OnItemSizeChanged(EventArgs.Empty);
                OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropDefaultItemSize, PropertyConstants.DefaultItemSize));
			}
		}
		
        /// <summary>
        /// Gets or sets the Orientation of individual items (horizontal or vertical).
        /// </summary>
		public virtual ItemLayout ItemLayout
		{
			get
			{
				return m_ItemLayout;
			}
			set
			{
				if(value == m_ItemLayout)
					return;

				// The engine is rebuilt for every change; flow layouts get a null engine from
				// GetLayoutEngineFromItemLayout.
				m_ItemLayout = value;
                
                // reset the layout engine according to the ItemLayout
				m_LayoutEngine = GetLayoutEngineFromItemLayout(value);

				// notify
				OnItemLayoutChanged(EventArgs.Empty);
			}
		}
		
        /// <summary>
        /// Gets or sets the default ItemStyle to be applied automatically on all items,
        /// whose ItemStyle property is not set explicitly.
        /// </summary>
		public virtual ItemStyle DefaultItemStyle
		{
			get
			{
				// Default is reported as ImageAndText, so setting ImageAndText while the field is
				// Default is treated as no change.
				if(m_DefaultItemStyle == ItemStyle.Default)
					return ItemStyle.ImageAndText;
				else
					return m_DefaultItemStyle;
			}
			set
			{
				if(value == DefaultItemStyle)
					return;

                NPropertyChangingEventArgs ee = new NPropertyChangingEventArgs(PropertyNames.PropDefaultItemStyle, value);
                OnPropertyChanging(ee);

                if (ee.Cancel)
                    return;
                // The stored style comes from NewValue after handlers run, and may differ from the
                // value that was passed in.
                value = (ItemStyle)ee.NewValue;

				m_DefaultItemStyle = value;

				OnDefaultItemStyleChanged(EventArgs.Empty);
                OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropDefaultItemStyle, PropertyConstants.DefaultItemStyle));
			}
		}

		#region CanInsertChild
        /// <summary>
        /// Determines whether a node can be inserted at the passed index
        /// </summary>
        /// <param name="index">Index where to check</param>
        /// <param name="node">Node to check</param>
        /// <returns>True if the node can be inserted, False otherwise</returns>
		public override bool CanInsertChild(int index, Nevron.Dom.INNode node)
		{
			// Only INToolItem nodes may be children, which keeps the INToolItem casts in this
			// class valid.
			return (node is INToolItem);
		}
		#endregion

		#region Events

        /// <summary>
        /// Occurs when the ItemContainer updates its items and schedules a redraw.
        /// This events notifies the user, that this is happening.
        /// </summary>
		public event EventHandler ItemUpdate
		{
			add
			{
				m_Events.AddHandler(EventItemUpdate, value);
			}
			remove
			{
				m_Events.RemoveHandler(EventItemUpdate, value);
			}
		}
		#endregion

		#region OnItemLayoutChanged
        /// <summary>
        /// Called when the value of the ItemLayout property has changed.
        /// </summary>
        /// <param name="e">EventArgs that contains the event data.</param>
		protected virtual void OnItemLayoutChanged(EventArgs e)
		{
			UpdateItems(true, true);
		}
		#endregion

		#region LayoutImpl
        /// <summary>
        /// Marks all items as dirty, so that they will be forced to recalculate
        /// their sizes the nex time NToolItem.OnLayout is called.
        /// </summary>
		protected virtual void MarkItemsDirty()
		{
            // mark all items as dirty
			INToolItem nt;
			int nCount = m_arrChildren.Count;

			for(int i = 0; i < nCount; i++)
			{
				// Each item is suspended while flagged dirty and resumed with false, so marking
				// does not trigger a layout or update per item.
				nt = (INToolItem)m_arrChildren[i];

                ((INSuspendable)nt).Suspend();
                ((INUIItem)nt).SetSizeDirty(true);
				
                ((INSuspendable)nt).Resume(false);
			}
		}
		#endregion

		#region ItemLayout
        /// <summary>
        /// Returns a LayoutEngine and/or style manager object
        /// from an item layout enum value.
        /// </summary>
        /// <param name="layout">
        /// layout technique (flow or stack which Orientation
        /// is needed horizontal or vertical.
        /// </param>
        /// <returns>
        /// Concrete LayoutEngine implementing the required algorithm.
        /// </returns>
		protected virtual INLayoutEngine GetLayoutEngineFromItemLayout(ItemLayout layout)
		{
            // create the appropriate layout engine according to the ItemLayout
            INLayoutEngine engine = null;

            // Only the stack layouts get an engine; HorizontalFlow, VerticalFlow and any other
            // value return null.
            switch(layout)
            {
                case ItemLayout.HorizontalStack:
                    engine = new NStackLayoutEngine(Orientation.Horizontal);
                    break;
                case ItemLayout.VerticalStack:
                    engine = new NStackLayoutEngine(Orientation.Vertical);
                    break;
            } 
          	return engine;
		}

        /// <summary>
        /// Gets the default layout of the items.
        /// </summary>
		protected virtual ItemLayout DefaultItemLayout
		{
			get
			{
				return ItemLayout.HorizontalFlow;
			}
		}
		#endregion

		#region Initialization and flow layout
		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			m_ItemPadding = new NPadding();
			m_ItemLayout = DefaultItemLayout;
			m_LayoutEngine = GetLayoutEngineFromItemLayout(m_ItemLayout);
		}

		/// <summary>
		/// Stack layouts go to their engine. Flow layouts (no engine) place the items at their
		/// preferred size along the orientation and wrap to a new row (column) when the next item
		/// would cross the layout rectangle.
		/// </summary>
		protected override void PerformLayoutCore()
		{
			if (m_LayoutEngine != null)
			{
				base.PerformLayoutCore();
				return;
			}

			Rectangle r = LayoutRectangle;
			bool horizontal = Orientation == Orientation.Horizontal;
			int pos = horizontal ? r.Left : r.Top;
			int line = horizontal ? r.Top : r.Left;
			int lineSize = 0;
			foreach (object child in m_arrChildren)
			{
				NUIElement item = child as NUIElement;
				if (item == null || !item.Visible)
					continue;

				Size size = GetItemLayoutSize(item);
				if (lineSize > 0 && pos + (horizontal ? size.Width : size.Height) > (horizontal ? r.Right : r.Bottom))
				{
					pos = horizontal ? r.Left : r.Top;
					line += lineSize;
					lineSize = 0;
				}
				item.Bounds = horizontal ? new Rectangle(pos, line, size.Width, size.Height) : new Rectangle(line, pos, size.Width, size.Height);
				pos += horizontal ? size.Width : size.Height;
				lineSize = Math.Max(lineSize, horizontal ? size.Height : size.Width);
			}
		}

		/// <summary>
		/// The visible items in one row (column) and the padding.
		/// </summary>
		protected override Size CalcPreferredSize()
		{
			bool horizontal = Orientation == Orientation.Horizontal;
			int along = 0, across = 0;
			foreach (object child in m_arrChildren)
			{
				NUIElement item = child as NUIElement;
				if (item == null || !item.Visible)
					continue;
				Size size = GetItemLayoutSize(item);
				along += horizontal ? size.Width : size.Height;
				across = Math.Max(across, horizontal ? size.Height : size.Width);
			}
			return NLayoutHelper.DeflateSize(horizontal ? along : across, horizontal ? across : along, m_Padding);
		}

		static Size GetItemLayoutSize(NUIElement item)
		{
			Size size = item.PrefferedSize;
			Size min = item.MinimumSize;
			return new Size(Math.Max(size.Width, min.Width), Math.Max(size.Height, min.Height));
		}
		#endregion

		#region OnDefaultItemStyleChanged
        /// <summary>
        /// Called when the value of the DefaultItemStyle property has changed.
        /// </summary>
        /// <param name="e">EventArgs that contains the event data.</param>
		protected virtual void OnDefaultItemStyleChanged(EventArgs e)
		{
			UpdateItems(true, true);
		}
		#endregion

		#region OnItemSizeChanged
        /// <summary>
        /// Called when the value of the ItemSize property has changed.
        /// </summary>
        /// <param name="e">EventArgs that contains the event data.</param>
		protected virtual void OnItemSizeChanged(EventArgs e)
		{
			UpdateItems(true, true);
		}
		#endregion

		#region Orientation

        /// <summary>
        /// Gets the Orientation of this tool item container.
        /// </summary>
		public Orientation Orientation
		{
			get
			{
                // Any layout other than the two vertical ones, including flow defaults, reports
                // Horizontal.
                switch(m_ItemLayout)
                {
                    case ItemLayout.VerticalStack:
                    case ItemLayout.VerticalFlow:
                    return Orientation.Vertical;

                    default:
                        return Orientation.Horizontal;
                }
			}
		}
		#endregion
    }
}
