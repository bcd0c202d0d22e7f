using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// This is the base class for all elements that can receive mouse input.
	/// </summary>
	public abstract class NMouseInputElement : NKeyboardInputElement, INMouseInputElement
	{
		#region Fields

		internal bool m_FocusOnMouseDown;
		/// <summary>
		/// Only its identity matters: it is the lookup key for Click handlers, shared by all
		/// instances.
		/// </summary>
		private static object EventClick;
		#endregion

		#region Constructors

		public NMouseInputElement()
		{
		}

		/// <summary>
		/// The type initializer creates the single shared key under which every instance stores its
		/// Click handlers in the Events list.
		/// </summary>
		static NMouseInputElement()
		{
			EventClick = new object();
		}
		#endregion

		#region Events

		/// <summary>
		/// Occurs when the element is clicked with the mouse or when the appropriate accelerator is pressed.
		/// </summary>
		public event EventHandler Click
		{
			add
			{
				Events.AddHandler(EventClick, value);
			}
			remove
			{
				Events.RemoveHandler(EventClick, value);
			}
		}

		#endregion

		#region INMouseInputElement Members

		void INMouseInputElement.OnMouseEnter(EventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			// The entered flag is set before ProcessMouseEnter, so an override can read it.
			m_StateFlags[BitIndex.m_iStateMouseEntered] = true;

			ProcessMouseEnter(e);
		}
		void INMouseInputElement.OnMouseLeave(EventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			m_StateFlags[BitIndex.m_iStateMouseEntered] = false;

			ProcessMouseLeave(e);
		}
		void INMouseInputElement.OnMouseDown(NMouseEventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			// Capture is taken, when AllowCapture permits it, before the focus request and before
			// ProcessMouseDown runs, so a derived handler already sees IsMouseCaptured as true and
			// later moves and the release reach this element.
			if (this.AllowCapture)
				SetCaptureCore();

			if (this.m_FocusOnMouseDown)
				this.Focus();

			ProcessMouseDown(e);
		}
		void INMouseInputElement.OnMouseMove(NMouseEventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			ProcessMouseMove(e);
		}
		void INMouseInputElement.OnMouseUp(NMouseEventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			// Capture is released before ProcessMouseUp and before any click is raised, so a Click
			// handler always runs with no element holding capture.
			ReleaseCapture();

			ProcessMouseUp(e);

			// Only the ActionButton raises a click; other buttons still get ProcessMouseUp but
			// nothing more.
			if (e.NativeArgs.Button != ActionButton)
				return;

			Point pt = new Point(e.NativeArgs.X, e.NativeArgs.Y);

			// The release point must still be inside the element, so pressing on it and releasing
			// elsewhere produces no click.
			if (!HitTest(pt, NHitTestContext.Default))
				return;
			// A Clicks count of 1 raises Click, 2 calls OnDoubleClick, and any higher count raises
			// neither.
			if (e.NativeArgs.Clicks == 1)
				OnClick(EventArgs.Empty);
			else if (e.NativeArgs.Clicks == 2)
				OnDoubleClick(EventArgs.Empty);
		}
		void INMouseInputElement.OnMouseWheel(NMouseEventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			ProcessMouseWheel(e);
		}
		void INMouseInputElement.OnContextMenuRequest(NContextMenuEventArgs e)
		{
			if (!CanInterceptMouseInput())
				return;

			ProcessContextMenuRequest(e);
		}

		/// <summary>
		/// Called by the manager to query the cursor from the element.
		/// </summary>
		/// <param name="pt">A point in the parent of this element.</param>
		/// <returns>The cursor if the element can display one for the given point, null otherwise.</returns>
		public virtual System.Windows.Forms.Cursor QueryCursor(Point pt)
		{
			// Return the cursor if hit test passes
			if (HitTest(pt, NHitTestContext.Default))
				return this.Cursor;

			// No cursor here
			return null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the current mouse cursor position relative to the client area of this element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Point ClientMouse
		{
			// Without a host there is no position to report, so the origin is returned;
			// IsMouseOver then hit tests that point.
			get
			{
				return Point.Empty;
			}
		}

		/// <summary>
		/// Sets the capture to this element.
		/// </summary>
		public void SetCapture()
		{
			// Explicit capture obeys the same gate as mouse input, so a disabled element never
			// takes capture.
			if (!this.CanInterceptMouseInput())
				return;

			SetCaptureCore();
		}

		/// <summary>
		/// Gets or sets the cursor to be displayed when the mouse moves over the element.
		/// </summary>
		[Description("Gets or sets the cursor to be displayed when the mouse moves over the element.")]
		public virtual System.Windows.Forms.Cursor Cursor
		{
			get
			{
				bool hasValue = false;
				// The Cursor entry holds the cursor only when it differs from the default; absence
				// means Cursors.Default.
				object val = m_Properties.GetValue(PropertyConstants.Cursor, out hasValue);
				if (hasValue)
					return (System.Windows.Forms.Cursor)val;
				else
					return System.Windows.Forms.Cursors.Default;
			}
			set
			{
				// The comparison is made against the effective value, so setting Default when
				// nothing is stored raises no change events.
				if (this.Cursor == value)
					return;

				NPropertyChangingEventArgs ea = new NPropertyChangingEventArgs(PropertyNames.PropCursor, value);

				// Before
				OnPropertyChanging(ea);

				if (ea.m_bCancel)
					return;

				// A PropertyChanging handler may replace the value, so the stored value comes from
				// the event args, not from the setter argument.
				System.Windows.Forms.Cursor cursor = (System.Windows.Forms.Cursor)ea.m_NewValue;

				// Storing Default removes the entry, keeping the property table sparse and making
				// ShouldSerializeCursor false.
				if (cursor == System.Windows.Forms.Cursors.Default)
					m_Properties.Remove(PropertyConstants.Cursor);
				else
					m_Properties.SetValue(PropertyConstants.Cursor, cursor); 

				// After
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropCursor, PropertyConstants.Cursor));
			}
		}

		/// <summary>
		/// Gets or sets the button which is interpreted as the "Action" one.
		/// The default action button is MouseButtons.Left.
		/// </summary>
		[Description("Gets or sets the button which is interpreted as the \"Action\" one. The default action button is MouseButtons.Left.")]
		public virtual MouseButtons ActionButton
		{
			get
			{
				bool hasValue = false;
				// The ActionButton entry holds an explicit action button; without one the value is
				// inherited from a mouse-input parent, and Left is the root default.
				object val = m_Properties.GetValue(PropertyConstants.ActionButton, out hasValue);
				if (hasValue)
					return (MouseButtons)val;

				INMouseInputElement mie = m_Parent as INMouseInputElement;
				if (mie != null)
					return mie.ActionButton;

				return MouseButtons.Left;
			}
			set
			{
				if (this.ActionButton == value)
					return;
			
				NPropertyChangingEventArgs ea = new NPropertyChangingEventArgs(PropertyNames.PropActionButton, value);

				// Before
				OnPropertyChanging(ea);

				if (ea.m_bCancel)
					return;

				MouseButtons button = (MouseButtons)ea.m_NewValue;

				// Assigning the inherited value (Left without a mouse-input parent) removes the local
				// value, so the element goes back to inheriting from its parent.
				INMouseInputElement mie = m_Parent as INMouseInputElement;
				if (button == (mie != null ? mie.ActionButton : MouseButtons.Left))
					m_Properties.Remove(PropertyConstants.ActionButton);
				else
					m_Properties.SetValue(PropertyConstants.ActionButton, button); 

				// After
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropActionButton, PropertyConstants.ActionButton));
			}
		}

		/// <summary>
		/// Gets a value indicating whether the element has captured the mouse.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool IsMouseCaptured
		{
			get
			{
				return m_StateFlags[BitIndex.m_iStateCapture];
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the element can capture the mouse.
		/// </summary>
		[Description("Gets or sets a value indicating whether the element can capture the mouse.")]
		public virtual bool AllowCapture
		{
			get
			{
				return m_StateFlags[BitIndex.m_iStateAllowCapture];
			}
			set
			{
				if (m_StateFlags[BitIndex.m_iStateAllowCapture] == value)
					return;
				// Only the flag is stored; no change events are raised for this property.
				m_StateFlags[BitIndex.m_iStateAllowCapture] = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the mouse cursor is currently on this element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool IsMouseOver
		{
			get
			{
				Point pt = ClientMouse;

				return HitTest(pt, NHitTestContext.Default);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the mouse input is enabled for this element.
		/// </summary>
		[Description("Gets or sets a value indicating whether the mouse input is enabled for this element.")]
		public virtual bool MouseInputEnabled
		{
			get
			{
				return m_StateFlags[BitIndex.m_iStateMouseInputEnabled];
			}
			set
			{
				// Unlike the other setters, this raises no changing or changed events. Disabling
				// releases an existing capture, since the release would no longer reach the element.
				m_StateFlags[BitIndex.m_iStateMouseInputEnabled] = value;
				if (!value && this.IsMouseCaptured)
					this.ReleaseCapture();
			}
		}

		/// <summary>
		/// Indicates whether the element will focus itself when the left button of the mouse is down on it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool FocusOnMouseDown 
		{
			get { return m_FocusOnMouseDown; }
			set { m_FocusOnMouseDown = value; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Ends the capture initiated with SetCapture().
		/// </summary>
		public virtual void ReleaseCapture()
		{
			// The local flag is always cleared, but the global capture slot is cleared only when
			// this element owns it, so releasing a stale element cannot drop another element's
			// capture.
			m_StateFlags[BitIndex.m_iStateCapture] = false;
			
			// Reset the capture if we are the live one
			if (NElementManager.sm_CaptureElement == this)
				NElementManager.sm_CaptureElement = null;
		}

		#region Processes

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessMouseEnter(EventArgs e)
		{
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessMouseLeave(EventArgs e)
		{
			// The flag is also cleared by the mouse-leave entry point before this runs; clearing
			// it here keeps overrides that call the base consistent.
			m_StateFlags[BitIndex.m_iStateMouseEntered] = false;
		}

		/// <summary>
		/// Called when the mouse button is pressed over the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessMouseDown(NMouseEventArgs e)
		{
		}

		/// <summary>
		/// Called when the mouse is dragged across the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessMouseMove(NMouseEventArgs e)
		{
		}

		/// <summary>
		/// Called when the mouse is released over the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessMouseUp(NMouseEventArgs e)
		{
		}

		/// <summary>
		/// Called when the mouse wheel was scrolled over the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessMouseWheel(NMouseEventArgs e)
		{
		}

		/// <summary>
		/// Called when a context menu is about to be requested for the element.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void ProcessContextMenuRequest(NContextMenuEventArgs e)
		{			
			// Once a handler has marked the request handled it is not passed up to the parent.
			if (e.Handled)
				return;

			// Notify the parent
			INUINodeContainer uiContainer = this.m_Parent as INUINodeContainer;

			// The request goes up only one level, and only to a parent that is a UI node
			// container.
			if (uiContainer == null)
				return;

			// Notify
			uiContainer.OnChildContextMenuRequested(this, e);
		}

		#endregion

		#region Virtuals

		/// <summary>
		/// Called to request the capture to this element.
		/// </summary>
		protected virtual void SetCaptureCore()
		{
			// If there is already a captured element and it is not this element release it
			if (NElementManager.sm_CaptureElement != null && NElementManager.sm_CaptureElement != this)
				NElementManager.sm_CaptureElement.ReleaseCapture();

			// Set the capture flag
			m_StateFlags[BitIndex.m_iStateCapture] = true;
			// At most one element holds capture at a time: any previous holder was released above
			// before this element takes the slot.
			NElementManager.sm_CaptureElement = this;
		}

		/// <summary>
		/// Called when the element responds to a mouse click. 
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void OnClick(EventArgs e)
		{
			// Handlers are looked up on every call, so handlers added or removed between clicks
			// take effect immediately.
			EventHandler eh = this.Events[EventClick] as EventHandler;

			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// Called when the element responds to a double-click.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected virtual void OnDoubleClick(EventArgs e)
		{
		}

		#endregion

		#region Misc

		/// <summary>
		/// Determines whether the element can be modified by mouse input.
		/// </summary>
		/// <returns>Whether the element's mouse input can be modified.</returns>
		protected virtual bool CanInterceptMouseInput()
		{
			// Disabling mouse input turns every entry point into a no-op, including capture, click
			// and context menu routing.
			return m_StateFlags[BitIndex.m_iStateMouseInputEnabled];
		}

		/// <summary>
		/// See <see cref="NNode.InitializeDefault"/>
		/// </summary>
		protected override void InitializeDefault()
		{
			// Let the base initialize
			base.InitializeDefault();

			// Indicates that the element can capture the mouse
			m_StateFlags[BitIndex.m_iStateAllowCapture] = true;

			// Indicates that the element is enabled
			m_StateFlags[BitIndex.m_iStateMouseInputEnabled] = true;

			// Element starts without capture
			m_StateFlags[BitIndex.m_iStateCapture] = false;
		}

		/// <summary>
		/// Called when the element's Visible property has changed.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			// The base runs first; a hidden element then gives up capture so that it cannot keep
			// receiving mouse input.
			base.OnVisibleChanged(e);

			// If an element is not visible releases the mouse capture
			if (this.IsMouseCaptured)
				this.ReleaseCapture();
		}

		/// <summary>
		/// Determines what value of the AllowCapture property should be serialized.
		/// </summary>
		/// <returns>true when the AllowCapture should be serialized.</returns>
		protected virtual bool ShouldSerializeAllowCapture()
		{
			bool defaultValue = true;
			// AllowCapture defaults to true, so only false is written out.
			return m_StateFlags[BitIndex.m_iStateAllowCapture] != defaultValue;
		}
		
		/// <summary>
		/// Determines what value of the ActionButton property should be serialized.
		/// </summary>
		/// <returns>true when the ActionButton should be serialized.</returns>
		protected virtual bool ShouldSerializeActionButton()
		{
			// Only a local value is serialized; a button inherited from the parent is not.
			return ContainsPropEntry(PropertyConstants.ActionButton);
		}

		/// <summary>
		/// Determines what value of the MouseInputEnabled property should be serialized.
		/// </summary>
		/// <returns>true when the MouseInputEnabled should be serialized.</returns>
		protected virtual bool ShouldSerializeMouseInputEnabled()
		{
			bool defaultValue = true;
			return m_StateFlags[BitIndex.m_iStateMouseInputEnabled] != defaultValue;		
		}
		/// <summary>
		/// Determines what value of the Cursor property should be serialized.
		/// </summary>
		/// <returns>true when the Cursor should be serialized.</returns>
		protected virtual bool ShouldSerializeCursor()
		{
			return (this.Cursor != System.Windows.Forms.Cursors.Default);
		}
		#endregion

		#endregion
	}
}
