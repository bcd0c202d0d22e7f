using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// This is the base class for all renderable elements.
	/// </summary>
	public class NUIElement : NInputElement, INUIElement
	{
		#region Fields

		internal NPadding m_Margins;
		internal NPadding m_Padding;

		[NonSerialized]
		internal INUIElementHost m_Host;

		/// <summary>
		/// Only its identity matters: it is the key for LayoutRequested handlers, shared by all
		/// instances.
		/// </summary>
		private static object EventLayoutRequested;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when layout is requested for this element.
		/// </summary>
		public event EventHandler LayoutRequested
		{
			add
			{
				Events.AddHandler(EventLayoutRequested, value);
			}
			remove
			{
				Events.RemoveHandler(EventLayoutRequested, value);
			}
		}
		#endregion

		#region Constructors

		static NUIElement()
		{
			EventLayoutRequested = new object();
		}
		#endregion


		#region INUIElement
	
		#region Methods

		/// <summary>
		/// Updates the child references if any (works in conjunction with NRenderNode.UpdateReferences())
		/// </summary>
		/// <param name="provider">The provider to be used for updating child references.</param>	
		public override void UpdateReferences(Nevron.Utility.INReferenceProvider provider)
		{
			base.UpdateReferences(provider);

			// The host is cached from the reference provider; without a provider the cache is
			// cleared and Host falls back to the parent chain.
			if (m_Provider == null)
				m_Host = null;
			else
				m_Host = m_Provider.ProvideReference(typeof(INUIElementHost)) as INUIElementHost;
		}

		/// <summary>
		/// Refresh the element. This method will force the host to update itself,
		/// after invalidating the area, occupied by the element.
		/// </summary>
		public override void Refresh()
		{
			// Get the host
			INUIElementHost host = this.Host;

			if (host == null)
				return;

			// The area is invalidated before Update so the host repaints this element's bounds
			// right away instead of waiting for a later paint.
			host.OnInvalidateRequested(Bounds);
			host.Update();
		}

		/// <summary>
		/// Sets the location of the element.
		/// </summary>
		/// <param name="location">The new location</param>
		/// <remarks>
		/// This is a convenience method, equavalent to Location = location. 
		/// This method is provided as a convenience for those programming 
		/// languages, which do not support property setters with arguments.
		/// </remarks>
		public void SetLocation(Point location)
		{
			Location = location;
		}
		/// <summary>
		/// Sets the location of the element.
		/// </summary>
		/// <param name="x">The new x coordinate</param>
		/// <param name="y">The new y coordinate</param>
		/// <remarks>
		/// This is a convenience method, equavalent to Location = new Point(x,y). 
		/// This method is provided as a convenience for those programming 
		/// languages, which do not support property setters with arguments.
		/// </remarks>
		public void SetLocation(int x, int y)
		{
			Location = new Point(x, y);
		}
		
		/// <summary>
		/// Sets the size of the element.
		/// </summary>
		/// <param name="size">The new size</param>
		/// <remarks>
		/// This is a convenience method, equavalent to Size = size. 
		/// This method is provided as a convenience for those programming 
		/// languages, which do not support property setters with arguments.
		/// </remarks>
		public void SetSize(Size size)
		{
			Size = size;
		}
		/// <summary>
		/// Sets the size of the element.
		/// </summary>
		/// <param name="width">The new width</param>
		/// <param name="height">The new height</param>
		/// <remarks>
		/// This is a convenience method, equavalent to Size = new Size(width, height). 
		/// This method is provided as a convenience for those programming 
		/// languages, which do not support property setters with arguments.
		/// </remarks>
		public void SetSize(int width, int height)
		{
			Size = new Size(width, height);
		}
		#endregion

		#region Virtuals
		/// <summary>
		/// Requests a layout refresh for this element and all elements that it relies upon
		/// to calculate its bounds.
		/// </summary>
		public virtual void RequestLayout()
		{
			// Do not do anything if we are suspended, or some of our parents is suspended
			if (this.LayoutSuspendCount > 0 || this.IsSuspended)
				return;
			// A suspended ancestor also blocks the request, so layout changes made under a
			// suspended container are not forwarded one by one.
			if (this.GetAnyParentSuspended())
				return;
				
			// If our parent is a layout container (panel, table, comtainer etc.) it must fix the layout anyway
			INLayoutContainer parentContainer = this.m_Parent as INLayoutContainer;
			// A layout container parent takes priority; the host is asked only when there is no
			// such parent, so one request is never sent to both.
			if (parentContainer != null)
				parentContainer.OnLayoutRequested(this);
			else
			{
				// Get our host (control form, document form etc.) and let it fix the layout
				INUIElementHost host = this.Host;
				if (host != null)
					host.OnLayoutRequested();
			}

			// Get the event handler
			EventHandler eh = this.Events[EventLayoutRequested] as EventHandler;
			if(eh != null)
				eh(this, EventArgs.Empty);
		}

		/// <summary>
		/// Gets the rectangle in which the element displays its content (the bounds reduced by the padding).
		/// </summary>
		/// <returns>The display rectangle of the element.</returns>
		public virtual Rectangle GetDisplayRectangle()
		{
			// Example: bounds (10,10,100,50) with padding 5 on every side give (15,15,90,40).
			Rectangle rect = Bounds;
			NPadding padding = Padding;

			rect.X += padding.m_Left;
			rect.Width -= padding.m_Left + padding.m_Right;
			rect.Y += padding.m_Top;
			rect.Height -= padding.m_Top + padding.m_Bottom;

			// Padding larger than the bounds is clamped to zero width or height instead of going
			// negative; X and Y are still shifted.
			rect.Width = Math.Max(0, rect.Width);
			rect.Height = Math.Max(0, rect.Height);

			return rect;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the padding among this element's bounds and the other children of its current container.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the padding among this element's bounds and the other children of its current container.")]
		public NPadding Margins
		{
			get
			{
				return m_Margins;
			}
		}

		/// <summary>
		/// Gets or sets the internal padding for this element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the internal padding for this element.")]
		public virtual NPadding Padding
		{
			get
			{
				return m_Padding;
			}
			set
			{
				// Padding can never be null: layout code reads its sides without checking.
				if (value == null)
					throw new ArgumentNullException("Padding");

				if (value == m_Padding)
					return;

				// Detach the old padding
				if (m_Padding != null)
					m_Padding.UpdateReferences(null);

				m_Padding = value;
				// Attaching the new padding makes its property changes call
				// OnAttributePropertyChanged, which requests a layout.
				m_Padding.UpdateReferences(this);
			}
		}

		/// <summary>
		/// Gets the nearest layout container element in the hierarchy.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual INLayoutContainer LayoutContainer
		{
			get
			{
				// Check for NULL
				if (m_Parent == null)
					return null;

				// Check to see if the parent is a layout container
				if (m_Parent is INLayoutContainer)
					return (INLayoutContainer)m_Parent;

				INLayoutableElement parent = m_Parent as INLayoutableElement;
			
				if (parent == null)
					return null;

				// Get constraints from parent layoutable element
				return parent.LayoutContainer;
			}
		}

		/// <summary>
		/// See <see cref="NNode.GetAttributeName"/>.
		/// </summary>
		public override string GetAttributeName(Nevron.Dom.INAttribute attribute)
		{
			if (attribute == m_Margins)
				return "Margins";

			if (attribute == m_Padding)
				return "Padding";

			return base.GetAttributeName (attribute);
		}
		/// <summary>
		/// See <see cref="NAttributeObserver.OnAttributePropertyChanged"/>.
		/// </summary>
		/// <remarks>
		/// Requests a layout for the element.
		/// </remarks>
		public override void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			base.OnAttributePropertyChanged (attributeFullName, propertyName);

			// Any change to an attached attribute such as Margins or Padding requests a layout,
			// whatever property changed.
			this.RequestLayout();
		}
		/// <summary>
		/// Provides a reference to the INUIElementHost interface.
		/// </summary>
		/// <value>A reference to the INUIElementHost interface.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INUIElementHost Host
		{
			get
			{
				// The host can be set using UpdateReferences
				if (m_Host != null)
					return m_Host;
			
				INUIElement uiElement = m_Parent as INUIElement;

				// Get the host from the ui parent
				if (uiElement != null)
					return uiElement.Host;

				// No host
				return null;
			}
		}

		/// <summary>
		/// Gets the current mouse cursor position relative to the client area of this element.
		/// </summary>
		public override Point ClientMouse
		{
			get
			{
				// Without a host (cached or from the parent chain) the base position is used
				INUIElementHost host = this.Host;

				if (host == null)
					return base.ClientMouse;

				return host.ClientMouse;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the element will display 
		/// focus cues (usually a focused rectangle) when it has the keyboard focus.
		/// </summary>
		[Description("Gets or sets a value indicating whether the element will display focus cues (usually a focused rectangle) when it has the keyboard focus.")]
		public virtual FocusCues FocusCues
		{
			get
			{
				bool bHas = false;
				object val = m_Properties.GetValue(PropertyConstants.FocusCues, out bHas);
				if (bHas)
					return (FocusCues)val;

				// The value is inherited from a UI element parent first, then from the host's
				// DisplayFocusCues, and is Yes with neither.
				NUIElement parent = m_Parent as NUIElement;

				if( parent != null)
					return parent.FocusCues;

				INUIElementHost host = this.Host;

				if( host != null )
				{
					if (!host.DisplayFocusCues)
						return FocusCues.No;
					else
						return FocusCues.Yes;
				}

				return FocusCues.Yes;
			}
			set
			{

				NPropertyChangingEventArgs ea = new NPropertyChangingEventArgs(PropertyNames.PropFocusCues, value);

				// Before
				OnPropertyChanging(ea);

				if (ea.m_bCancel)
					return;

				value = (FocusCues)ea.m_NewValue;
				
				// Only a non-default value is stored
				if (value == FocusCues.Default)
					m_Properties.Remove(PropertyConstants.FocusCues);
				else
					m_Properties.SetValue(PropertyConstants.FocusCues, value); 

				// After
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropFocusCues, PropertyConstants.FocusCues));
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether the content is right-to-left aligned.
		/// </summary>
		[Description("Gets or sets a value specifying whether the content is right-to-left aligned. For example if the element is visualized on a Hebrew language settings system the right-to-left value will be true.")]
		public RightToLeft RightToLeft
		{
			get
			{
				bool bHas = false;
				object val = m_Properties.GetValue(PropertyConstants.Rtl, out bHas);
				if (bHas)
					return (RightToLeft)val;

				// Only a content element parent passes its value down; other parents are skipped
				// and the host value is used.
				NContentElement parent = m_Parent as NContentElement;

				if (parent != null)
					return parent.RightToLeft;

				INUIElementHost host = this.Host;

				if (host != null)
					return host.RightToLeft;

				return RightToLeft.No;
			}
			set
			{
				NPropertyChangingEventArgs ea = new NPropertyChangingEventArgs(PropertyNames.PropRightToLeft, value);

				// Before
				OnPropertyChanging(ea);

				if (ea.m_bCancel)
					return;

				value = (RightToLeft)ea.m_NewValue;

				// An inherited value is not stored
				if (value == RightToLeft.Inherit)
					m_Properties.Remove(PropertyConstants.Rtl);
				else
					m_Properties.SetValue(PropertyConstants.Rtl, value);

				// After
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropRightToLeft, PropertyConstants.Rtl));
			}
		}
		#endregion
	
		#endregion
		#region Methods

		/// <summary>
		/// Ends the capture initiated with SetCapture().
		/// </summary>
		public override void ReleaseCapture()
		{
			base.ReleaseCapture ();

			// Release the manager as well
			INUIElementHost host = this.Host;

			// The host is valid and has the capture
			if( host != null && host.Capture )
				host.Capture = false;
		}

		#region Virtuals
		/// <summary>
		/// Determines whether any of the properies is a layout propert (i.e. cannot be changed without requesting a layout)
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <returns>Whether the property is a layout property.</returns>
		protected virtual bool IsLayoutProperty(int propId)
		{
			// Every property counts as a layout property here, so each change through
			// OnPropertyChanged requests a layout unless a subclass narrows it.
			return true;
		}
		/// <summary>
		/// See <see cref="NNode.InitializeDefault"/>
		/// </summary>
		protected override void InitializeDefault()
		{
			// Let the base initialize
			base.InitializeDefault ();

			// Indicates that the preffered size has to be recalculated because some layout choice has changed
			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;

			// Indicates that the cached image is dirty and has to be updated
			m_StateFlags[BitIndex.m_iStateRenderCacheDirty] = true;

			// Create the various size attribute
			m_Margins = new NPadding();
			m_Padding = new NPadding();

			// Set the references
			m_Margins.UpdateReferences(this);
			m_Padding.UpdateReferences(this);
		}
		
		/// <summary>
		/// See <see cref="NInputElement.GetContainsFocus"/>
		/// </summary>
		protected override bool GetContainsFocus()
		{
			// Just ask the host
			INUIElementHost host = this.Host;

			if (host == null)
				return false;

			return host.ContainsFocus;
		}

		/// <summary>
		/// See <see cref="NInputElement.GetContainsMouse"/>
		/// </summary>
		protected override bool GetContainsMouse()
		{
			// If the host (cached or from the parent chain) is null there is no mouse
			INUIElementHost host = this.Host;

			if (host == null)
				return false;

			// Otherwise ask the hit test of the element
			return HitTest(host.ClientMouse, NHitTestContext.Default);
		}

		/// <summary>
		/// See <see cref="NElement.FocusCore"/>
		/// </summary>
		/// <returns>See <see cref="NElement.FocusCore"/></returns>
		protected override bool FocusCore()
		{
			// Notify the host for the focus request
			INUIElementHost host = this.Host;

			// An element without a host cannot take focus.
			if (host == null)
				return false;
			
			// If the host is not focused, let the host request the focus first
			if (!host.Focused)
				host.OnFocusRequested(this);

			return base.FocusCore ();
		}

		/// <summary>
		/// See <see cref="NMouseInputElement.SetCaptureCore"/>
		/// </summary>
		protected override void SetCaptureCore()
		{
			// Do the base behavior
			base.SetCaptureCore();

			// Capture the mouse to the host at all times!
			INUIElementHost host = this.Host;

			//  The host is valid and does not have the capture
			if (host != null && !host.Capture)
				host.Capture = true;
		}

		/// <summary>
		/// Called when the value of a property has changed.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
		{
			// Do the Base behavior
			base.OnPropertyChanged (e);

			// Request a layout for layout properties
			if (IsLayoutProperty(e.PropId))
				RequestLayout();
		}

		/// <summary>
		/// Called to perform the dispose of this element.
		/// </summary>
		protected override void PerformDispose()
		{
			base.PerformDispose();

			// Remove the cache just in case
			NBitmapCacheManager.Instance.ClearAllEntries(this);
		}

		/// <summary>
		/// See <see cref="NPaintable.InvalidateCore"/>
		/// </summary>
		protected override void InvalidateCore(Rectangle bounds)
		{
			base.InvalidateCore (bounds);

			// Do not invalidate while painting or when hidden
			if (m_StateFlags[BitIndex.m_iStatePainting] || !Visible)
				return;

			INUIElementHost host = this.Host;

			// Inalidate the element's rectangle
			if (host == null)
				return;

			host.OnInvalidateRequested(bounds);
		}

		#endregion

		#region Misc

		/// <summary>
		/// Determines what value of the Margins property should be serialized.
		/// </summary>
		/// <returns>true when the Margins should be serialized.</returns>
		protected virtual bool ShouldSerializeMargins()
		{
			// Margins and Padding are written out only when the helper reports they differ from
			// their defaults.
			return Nevron.UI.NUISystem.ShouldSerializeObject(m_Margins);
		}

		/// <summary>
		/// Determines what value of the Padding property should be serialized.
		/// </summary>
		/// <returns>true when the Padding should be serialized.</returns>
		protected virtual bool ShouldSerializePadding()
		{
			return Nevron.UI.NUISystem.ShouldSerializeObject(m_Padding);
		}

		/// <summary>
		/// Determines what value of the FocusCues property should be serialized.
		/// </summary>
		/// <returns>true when the FocusCues should be serialized.</returns>
		protected virtual bool ShouldSerializeFocusCues()
		{
			// Only a locally stored value is serialized; inherited values are not.
			return m_Properties.Contains(PropertyConstants.FocusCues);
		}

		/// <summary>
		/// Determines whether the RightToLeft property should be serialized
		/// </summary>
		/// <returns>Whether the RightToLeft property should be serialized.</returns>
		protected virtual bool ShouldSerializeRightToLeft()
		{
			return m_Properties.Contains(PropertyConstants.Rtl);
		}
		#endregion

		#endregion
	}
}
