using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI
{
    using Nevron.GraphicsCore;

    /// <summary>
    /// The NCaptionElement class represents a caption item, that can be used in frames, forms
    /// and other UI elements to display useful information to the user.
    /// It contains content that occupies all of it, and a cluster of buttons in one of its corners,
    /// which allows the user to interact with it.
    /// </summary>
    public class NCaptionElement : NToolItemContainer
    {
        #region Fields

        /// <summary>
        /// Contains the Size of the buttons displayed in the caption.
        /// </summary>
        internal Size m_ButtonSize;
        
        /// <summary>
        /// Contains the orientation of the caption items, i.e whether they should be displayed
        /// side by side (horzontally) or one above another (vertically).
        /// </summary>
        internal Orientation m_Orientation;
        
        /// <summary>
        /// Contains the space between the buttons in the caption.
        /// </summary>
        internal int m_nButtonSpacing;
        
        /// <summary>
        /// Contains the style used to draw the caption.
        /// </summary>
        internal CaptionStyle m_CaptionStyle;
        
        /// <summary>
        /// Contains the ContentAlignment of the buttons.
        /// </summary>
        internal ContentAlignment m_ButtonsAlign;
        
        /// <summary>
        /// Contains the Margins of the buttons.
        /// </summary>
        internal NPadding m_ButtonsMargins;

        /// <summary>
        /// Contains a boolean flag, whether this caption is currently in an Activate state.
        /// </summary>
        [NonSerialized] 
        internal bool m_bActive;

        /// <summary>
        /// Contains the content of this caption.
        /// </summary>
        [NonSerialized]
        private NCaptionContent m_Content;

        private static object EventButtonItemClick;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public NCaptionElement()
        {
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
		static NCaptionElement()
        {
            EventButtonItemClick = new object();
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when a caption button on one of the caption items is clicked.
        /// </summary>
        public event NUIItemEventHandler ButtonItemClick
        {
            add
            {
                m_Events.AddHandler(EventButtonItemClick, value);
            }
            remove
            {
                m_Events.RemoveHandler(EventButtonItemClick, value);
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the minimum size.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                // The buttons and the content sit side by side, so the widths add up and the
                // height is the larger of the two, plus padding.
                Size buttonSize = GetButtonsSize();
                Size size = MinimumContentSize;

                // For example, buttons 40x13 and content 20x16 with padding 4 give width
                // 40+20+8=68 and height 16+8=24.
                int width = buttonSize.Width + size.Width;
                int height = Math.Max(buttonSize.Height, size.Height);

                width += m_Padding.Left + m_Padding.Right;
                height += m_Padding.Top + m_Padding.Bottom;

                return new Size(width, height);
            }
            set
            {
                // The setter stores the value in the base, but this getter ignores it and always
                // computes the size from the buttons and content.
                base.MinimumSize = value;
            }
        }

        #endregion

        #region Behaviour

        /// <summary>
        /// Gets the total size occupied by the buttons of this caption element.
        /// </summary>
        /// <returns>The size occupied by the buttons.</returns>
        public virtual Size GetButtonsSize()
        {
            int nCount = m_arrChildren.Count;
            Size buttonSize = ButtonSize;

            // get the default button size
            int width = 0;
            int height = 0;

            // take into account the margins and the default button size
            bool first = true;
            for (int i = 0; i < nCount; i++)
            {
                // Non-button children such as the content are skipped, as are hidden buttons.
                NCaptionButtonItem item = m_arrChildren[i] as NCaptionButtonItem;

                if (item == null || !item.Visible) continue;

                // Spacing goes between visible buttons, the same rule as LayoutButtons.
                int spacing = first ? 0 : m_nButtonSpacing;
                first = false;

                switch(m_Orientation)
                {
                    case Orientation.Horizontal:
                        width += buttonSize.Width + spacing;
                        // In horizontal layout the widths add up and the height stays one button
                        // high; with no visible buttons both remain 0.
                        height = buttonSize.Height;
                        break;
                    case Orientation.Vertical:
                        width = buttonSize.Width;
                        height += buttonSize.Height + spacing;
                        break;
                }

            }

            // Margins are applied through NLayoutHelper.DeflateSize on the accumulated total.
            return NLayoutHelper.DeflateSize(width, height, m_ButtonsMargins);
        }

        /// <summary>
        /// Gets the total space occupied by the layout of this caption element,
        /// where the buttons of this caption would be placed
        /// </summary>
        /// <returns>The layout space occupied by the buttons of this caption.</returns>
        public virtual Rectangle GetButtonsRect()
        {
            // calculate the total size of the buttons
            Size size = GetButtonsSize();
            Rectangle rc = LayoutRectangle;
            // Under right-to-left the alignment is mirrored first, so a right alignment places the
            // buttons at the left edge.
            ContentAlignment contentAlign = NLayoutHelper.RtlTranslateContent(RightToLeft, m_ButtonsAlign);

            // default left, and top coordinate of the buttons
            int x = 0;
            int y = 0;
            switch(contentAlign)
            {
                case ContentAlignment.TopRight:
                    x = rc.Right  - size.Width;
                    y = rc.Top;
                    break;
                case ContentAlignment.MiddleRight:
                    x = rc.Right  - size.Width;
                    // Centering uses integer division; for example a height of 21 and buttons 13
                    // high give an offset of 4.
                    y = rc.Top + (rc.Height - size.Height) / 2;
                    break;
                case ContentAlignment.BottomRight:
                    x = rc.Right  - size.Width;
                    y = rc.Bottom - size.Height;
                    break;
                case ContentAlignment.TopLeft:
                    x = rc.Left;
                    y = rc.Top;
                    break;
                case ContentAlignment.MiddleLeft:
                    x = rc.Left;
                    y = rc.Top + (rc.Height - size.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                    x = rc.Left;
                    y = rc.Bottom - size.Height;
                    break;
                case ContentAlignment.TopCenter:
                    x = rc.Left + (rc.Width - size.Width) / 2;
                    y = rc.Top;
                    break;
                case ContentAlignment.MiddleCenter:
                    x = rc.Left + (rc.Width  - size.Width) / 2;
                    y = rc.Top + (rc.Height - size.Height) / 2;
                    break;
                case ContentAlignment.BottomCenter:
                    x = rc.Left + (rc.Width  - size.Width) / 2;
                    y = rc.Bottom - size.Height;
                    break;
            }

            // An alignment not listed leaves the rectangle at 0,0 rather than inside the layout
            // rectangle.
            return new Rectangle(x, y, size.Width, size.Height);
        }
        
        /// <summary>
        /// Gets the total space, minus the space occupied by the layout of the buttons, of this caption element, 
        /// where the content of the caption would be placed.
        /// </summary>
        /// <returns>The layout space occupied by the content of the caption.</returns>
        public virtual Rectangle GetContentRect()
        {
            // obtain full layout rect and rect occupied by the buttons
            Rectangle rc       = LayoutRectangle;
            Rectangle rcButton = GetButtonsRect();
            // The same RTL translation as GetButtonsRect must be used here, or the content would
            // overlap the buttons.
            ContentAlignment contentAlign = NLayoutHelper.RtlTranslateContent(RightToLeft, m_ButtonsAlign);

            // default size coordinates
            int x = 0;
            int y = 0;
            int width  = 0;
            int height = 0;

            // we have 9 cases
            switch(contentAlign)
            {
                case ContentAlignment.BottomRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.TopRight:
                    x = rc.Left;
                    y = rc.Top;
                    // For side alignments the content keeps the full height and gives up the
                    // button width on the buttons' side.
                    width = rc.Width - rcButton.Width;
                    height = rc.Height;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.TopLeft:
                    x = rc.Left + rcButton.Width;
                    y = rc.Top;
                    width = rc.Width - rcButton.Width;
                    height = rc.Height;
                    break;
                case ContentAlignment.TopCenter:
                    x = rc.Left;
                    // For TopCenter the content starts below the buttons; for BottomCenter it ends
                    // above them.
                    y = rc.Top + rcButton.Height;
                    width = rc.Width;
                    height = rc.Height - rcButton.Height;
                    break;
                case ContentAlignment.BottomCenter:
                    x = rc.Left;
                    y = rc.Top;
                    width = rc.Width;
                    height = rc.Height - rcButton.Height;
                    break;
                case ContentAlignment.MiddleCenter:
                    // With MiddleCenter the content fills the whole rectangle and the buttons sit
                    // over it.
                    x = rc.Left;
                    y = rc.Top;
                    width = rc.Width;
                    height = rc.Height;
                    break;
            }

            // Widths and heights here are not clamped, so buttons larger than the layout rectangle
            // yield a negative content size.
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Activates this caption element.
        /// </summary>
        public virtual void Activate()
        {
            m_bActive = true;
            Invalidate();
        }

        /// <summary>
        /// Deactivates this caption element.
        /// </summary>
        public virtual void Deactivate()
        {
            m_bActive = false;
            Invalidate();
        }

        /// <summary>
        /// Determines whether a node can be inserted at the passed index
        /// </summary>
        /// <param name="index">Index where to check</param>
        /// <param name="node">Node to check</param>
        /// <returns>True if the node can be inserted, False otherwise</returns>
		public override bool CanInsertChild(int index, Nevron.Dom.INNode node)
		{
            // The content node must be accepted before the type check because it is not a caption
            // button; InitializeDefault adds it through this path.
            if (node == m_Content)
                return true;

            return (node is NCaptionButtonItem);
		}
        #endregion

        #region Overriden Protected Methods

        protected virtual Size DefaultButtonSize
        {
            get { return new Size(13, 13); }
        }

        protected virtual void LayoutButtons()
        {
            Rectangle rc = GetButtonsRect();
            int nCount = m_arrChildren.Count;
            Size bs = ButtonSize;

            // Buttons are placed from the right edge leftwards, in child order, regardless of
            // ButtonsAlign.
            int x = rc.Right - m_ButtonsMargins.Right;
            int y = rc.Top + m_ButtonsMargins.Top;
            bool first = true;

            for(int i = 0; i<nCount; i++)
            {
                NVisualElement item = (NVisualElement)m_arrChildren[i];
                // The content child and hidden buttons get no bounds here.
                if (item == m_Content || !item.Visible) continue;

                switch(m_Orientation)
                {
                    case Orientation.Horizontal:
                        x -= bs.Width;
                        // Spacing goes between visible buttons only.
                        if(!first)
                            x -= m_nButtonSpacing;

                        break;
                    case Orientation.Vertical:
                        // Vertical buttons go from the top down, in one column at the right.
                        x = rc.Right - m_ButtonsMargins.Right - bs.Width;
                        if(!first)
                            y += bs.Height + m_nButtonSpacing;
                        break;
                }

                first = false;
                item.Bounds = new Rectangle(x, y, bs.Width, bs.Height);
            }
        }

        protected internal virtual void OnButtonItemClick(NCaptionButtonItem item)
        {
            NUIItemEventHandler handler = m_Events[EventButtonItemClick] as NUIItemEventHandler;

            // No event args are allocated when nobody is subscribed.
            if (handler == null)
                return;

            NUIItemEventArgs e = new NUIItemEventArgs(item);

            handler(this, e);
        }

        protected override void InitializeDefault()
        {
            base.InitializeDefault ();

            // reset the padding
            m_ButtonsMargins = new NPadding();
            // The new padding must be bound to this element before use, presumably so later
            // changes reach it.
            m_ButtonsMargins.UpdateReferences(this);

            m_CaptionStyle = CaptionStyle.Standard;

            // default caption theme part is caption part
            m_PartStateInfo.ClassId = 2;
            m_PartStateInfo.PartId = 0;
            m_PartStateInfo.StateId = 0;

            m_ButtonsAlign = ContentAlignment.MiddleRight;
            m_Padding.All = 4;

            // create content
            m_Content = new NCaptionContent();
            AddChild(m_Content);

            // ButtonSize is set after AddChild, which triggers a layout via OnInserted while
            // m_ButtonSize may still be empty.
            m_ButtonSize = DefaultButtonSize;
            m_Orientation = Orientation.Horizontal;

            m_nButtonSpacing = 1;
            
        }

        protected override void PerformLayoutCore()
        {
            // Buttons are laid out before the content so that both use the same button rectangle.
            LayoutButtons();

            // align the content element
            m_Content.Bounds = GetContentRect();
        }

        /// <summary>
        /// Called when a child node is inserted
        /// </summary>
        /// <param name="index">Index of the inserted node</param>
        /// <param name="node">Inserted node</param>
		protected override void OnInserted(int index, Nevron.Dom.INNode node)
		{
			base.OnInserted (index, node);

            // realign buttons
            PerformLayout();
		}

        protected override Size CalcPreferredSize()
        {
            Size contentSize = m_Content.PrefferedSize;
            Size buttonSize = GetButtonsSize();

            int width = 0;
            int height = 0;

            switch(m_Orientation)
            {
                case Orientation.Horizontal:

                    // Horizontal captions place content and buttons side by side, so widths add
                    // and heights take the maximum; vertical does the reverse.
                    width = contentSize.Width + buttonSize.Width + m_Padding.Left + m_Padding.Right;
                    height = Math.Max(contentSize.Height, buttonSize.Height) + m_Padding.Top + m_Padding.Bottom;

                    break;

                case Orientation.Vertical:

                    width = Math.Max(contentSize.Width, buttonSize.Width) + m_Padding.Left + m_Padding.Right;
                    height = contentSize.Height + buttonSize.Height + m_Padding.Top + m_Padding.Bottom;

                    break;
            }

            return new Size(width, height);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the size of the buttons contained in the caption.
        /// </summary>
        public virtual Size ButtonSize
        {
            get
            {
                return m_ButtonSize;
            }
            set
            {
                if (m_ButtonSize == value)
                    return;

                m_ButtonSize = value;

                // A new size changes both layout and appearance, so layout runs before the
                // repaint.
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the content of this caption element.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter (typeof (ExpandableObjectConverter))]
        public NUIItem Content
        {
            get
            {
                return m_Content;
            }
        }

        /// <summary>
        /// Gets a boolean flag whether this caption is currently in activated state.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return m_bActive;
            }
        }

        /// <summary>
        /// Gets or sets the style used to draw the caption.
        /// </summary>
        public CaptionStyle CaptionStyle
        {
            get
            {
                return m_CaptionStyle;
            }
            set
            {
                if (m_CaptionStyle == value)
                    return;

                m_CaptionStyle = value;

                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the spacing between the buttons contained in the caption.
        /// </summary>
        public int ButtonSpacing
        {
            get
            {
                return m_nButtonSpacing;
            }
            set
            {
                if (m_nButtonSpacing == value)
                    return;

                m_nButtonSpacing = value;

                // Spacing changes relay out but do not call Invalidate directly.
                PerformLayout();
            }
        }

        /// <summary>
        /// Gets or sets the ContentAlignment that determines how the buttons contained in the caption
        /// are displayed within the content rect of the caption, as illustrated below:
		/// <code>
		/// caption.ButtonsAlign = ContentAlignment.BottomRight;
		/// </code>
		/// 
		/// <para>
		/// The code above shows the frame buttons, when the ButtonsAlign property has been set to ContentAlignment.BottomRight.
		/// </para>
        /// <img src="images/captionbuttonsalignment.gif"/>
        /// </summary>
        public ContentAlignment ButtonsAlign
        {
            get
            {
                return m_ButtonsAlign;
            }
            set
            {
                if (m_ButtonsAlign == value)
                    return;

                NPropertyChangingEventArgs ee = new NPropertyChangingEventArgs(PropertyNames.PropButtonsAlign, value);
                OnPropertyChanging(ee);

                if (ee.Cancel)
                    return;
                // The handler may substitute another alignment; it is stored and laid out, and
                // then the caption is repainted.
                value = (ContentAlignment)ee.NewValue;

                m_ButtonsAlign = value;

                OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropButtonsAlign, PropertyConstants.ButtonsAlign));
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the NPadding object, which controls the inner spacing of the buttons within 
        /// the rect occupied by all of the buttons.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Gets the NPadding object which controls the inner spacing of the buttons within the rect occupied by them.")]
        public NPadding ButtonsMargins
        {
            get
            {
                return m_ButtonsMargins;
            }
        }
        #endregion
    }
}
