using System;
using System.Drawing;
using System.ComponentModel;

using Nevron.GraphicsCore;
using Nevron.GraphicsCore.Shapes;
using Nevron.Utility;
using Nevron.Dom;

namespace Nevron.UI
{
	#region NVisualElement

	/// <summary>
	/// NVisualElement is the base class for all visual elements.
	/// </summary>
	public abstract class NVisualElement : NHitTestableElement, INVisualElement
	{
		#region Constructors

		public NVisualElement()
		{
		}

		static NVisualElement()
		{
			// Every full-element invalidation grows the paint rectangle by this many pixels on
			// each side, so a 100x20 rectangle at (10,10) invalidates 104x24 at (8,8).
			sm_InvalidationOffset = 2; 
			EventInvalidated = new object();
		}

		#endregion
		#region Public Methods


		/// <summary>
		/// Paints the element on the specified NPaintContext.
		/// </summary>
		/// <param name="context">NPaintContext on which the element will be painted.</param>
		public virtual void Paint(NPaintContext context)
		{
			// BeginPaint sets the painting flag and fills the style cache; EndPaint must run
			// afterwards to clear both, or Invalidate stays suppressed for this element and its
			// children.
			BeginPaint(context.Graphics);

			if (context.PaintBackground)
				PaintBackground(context);

			if (context.PaintContent)
				PaintContent(context);

			EndPaint();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the renderer that will be responsible for painting this element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual INUIRenderer Renderer 
		{
			get 
			{
				// A null cache means "not yet resolved", so every setter or handler that nulls
				// m_CachedRenderer forces the next read to resolve the renderer again.
				if (m_CachedRenderer == null)
					m_CachedRenderer = CacheCurrentRenderer();

				return m_CachedRenderer;
			}
			set
			{ 
				if (m_Renderer == value)
					return; 

				m_Renderer	= value; 
				// Only the resolved renderer is dropped; the cached theme stays valid because the
				// explicit renderer does not take part in theme lookup.
				m_CachedRenderer		= null;

				Invalidate();
			}
		}
		#endregion
		
		#region Public Invalidation Methods

		/// <summary>
		/// Updates the whole paint rectangle of the element.
		/// </summary>
		public void Invalidate()
		{
			// Rectangle is a struct, so inflating the local copy leaves m_PaintRectangle
			// unchanged.
			Rectangle paintRectangle = m_PaintRectangle;
			paintRectangle.Inflate(sm_InvalidationOffset, sm_InvalidationOffset);

			Invalidate(paintRectangle);
		}
		/// <summary>
		/// Updates the specified area of the element.
		/// </summary>
		/// <param name="bounds">Area inside the paint rectangle to update.</param>
		public void Invalidate(Rectangle bounds)
		{
			// Cannot invalidate if currently painting or invisible
			if (Painting || !Visible)
				return;

			// Requests made while this element or any ancestor is painting are dropped rather than
			// queued, so state changed during painting is not repainted until something else
			// invalidates.
			InvalidateCore(bounds);
		}
		/// <summary>
		/// Updates the element. This method is useful when the element is bound
		/// to the content of a NContainer element that is suspended. In such situations
		/// when the container is suspended, the Invalidate() method call will not
		/// force the element to update.
		/// </summary>
		public virtual void Refresh()
		{

		}

		#endregion

		#region Overrides

		#region NVisualElement Methods

		/// <summary>
		/// Gets the current render style for the element.
		/// </summary>
		/// <returns>Current render style.</returns>
		public virtual NUIStyle GetRenderStyle()
		{
			// Check if there is a predefined style
			if (m_Style != null)
				return m_Style;
			// Check if there is a cached style
			if (m_CachedStyle != null)
				return m_CachedStyle;
			// If the theme is not cached - cache it now
			if (m_CachedTheme == null)
				m_CachedTheme = CacheCurrentTheme();

			// Without a theme there is no style
			if (m_CachedTheme == null)
				return null;

			// Return the style from the theme if it exists
			NUIStyle style = m_CachedTheme.GetStyle(m_PartStateInfo);
			// A theme that has no style for this part and state falls back to the default theme's
			// style, which may also be null.
			if (style != null)
				return style;

			// Return the default style
			return NThemeManager.Instance.DefaultTheme.GetStyle(m_PartStateInfo);
		}
		/// <summary>
		/// This method can be used to obtain the current paint rectangle. The difference
		/// between this method and the implicitly supplied PaintRectangle property is that
		/// the PaintRectangle property is used for positioning the element, while this
		/// method returns the area that might be used by the renderer to paint the background
		/// of the element and therefor should not be populated by other elements.
		/// </summary>
		/// <returns>Current paint rectangle of the element.</returns>
		public virtual Rectangle GetPaintRect()
		{
			return m_PaintRectangle;
		}
		/// <summary>
		/// Gets a rectangle that might not entirely accommodate the painted shape 
		/// of the element, but still inside which the element can be painted.
		/// </summary>
		/// <returns>A rectangle that might not entirely inside of which 
		/// the element can be painted.</returns>
		public virtual Rectangle GetShapePaintRect()
		{
			return m_PaintRectangle;
		}
		/// <summary>
		/// Snaps the element to a bitmap.
		/// </summary>
		/// <returns>Returns bitmap of the element.</returns>
		public virtual Bitmap GetBitmap()
		{
			return GetBitmap(NPaintContext.Default);
		}
		/// <summary>
		/// Paints the element into a new bitmap of its size, through the given context.
		/// </summary>
		public virtual Bitmap GetBitmap(NPaintContext context)
		{
			Rectangle bounds = m_Bounds;
			Bitmap bitmap = new Bitmap(Math.Max(1, bounds.Width), Math.Max(1, bounds.Height));
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.TranslateTransform(-bounds.X, -bounds.Y);
				context.Initialize(g, bounds);
				Paint(context);
				context.Reset();
			}
			return bitmap;
		}
		#endregion

		#endregion

		#region INPaintable Implementation

		/// <summary>
		/// This method returns whether the element is currently painting.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool Painting 
		{
			get 
			{
				// Check if the element itself is painting
				if (m_StateFlags[BitIndex.m_iStatePainting]) 
					return true; 

				// Check if the parent is painting
				INVisualElement parentElement = m_Parent as INVisualElement;
				if (parentElement == null)
					return false;

				// The walk stops at the first parent that is not an INVisualElement, which counts
				// as not painting.
				return parentElement.Painting;
			}
		}

		#endregion

		#region INVisualElement Implementation

		#region Properties
		/// <summary>
		/// Gets or sets a value whether this element is visible.
		/// </summary>
		[Description("Gets or sets a value whether this element is visible.")]
		public virtual bool Visible
		{
			get 
			{
				// First check this value
				bool visible = m_StateFlags[BitIndex.m_iStateVisible];
				
				if (!visible)
					return false;

				// Now check if the parent is visible if there is a parent
				INVisualElement parentVisualElement = m_Parent as INVisualElement;
				if (parentVisualElement == null)
					return visible;

				return parentVisualElement.Visible;
			}
			set 
			{ 
				// Check if equal to the current state
				if (m_StateFlags[BitIndex.m_iStateVisible] == value)
					return;

				// Raise the property changing event and call the OnPropertyChanging
				// overridable before actually changing the property value
				NPropertyChangingEventArgs peChanging = new NPropertyChangingEventArgs(PropertyNames.PropVisible, value);
				OnPropertyChanging(peChanging);
				// A handler may cancel the change or replace the value through NewValue, so the
				// value stored below can differ from the one assigned.
				if (peChanging.Cancel)
					return;

				// Set the visible state
				bool visibleValue = (bool)peChanging.NewValue;

				// The state is already stored when OnVisibleChanged runs, so overrides see the new
				// value.
				m_StateFlags[BitIndex.m_iStateVisible] = visibleValue;

				// Call the virtual handler
				OnVisibleChanged(EventArgs.Empty);

				// Raise the property changed event and call the OnPropertyChanged
				// overridable
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropVisible, PropertyConstants.Visible));
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the element will 
		/// automatically invalidate itself when resized.
		/// </summary>
		[Description("Gets or sets a value indicating whether the element will automatically invalidate itself when resized.")]
		public virtual bool InvalidateOnResize
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateInvalidateOnResize];
			}
			set 
			{
				m_StateFlags[BitIndex.m_iStateInvalidateOnResize] = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the element will 
		/// automatically invalidate itself when its location is changed.
		/// </summary>
		[Description("Gets or sets a value indicating whether the element will automatically invalidate itself when its location is changed.")]
		public virtual bool InvalidateOnLocationChanged
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateInvalidateOnLocationChanged];
			}
			set
			{
				m_StateFlags[BitIndex.m_iStateInvalidateOnLocationChanged] = value;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the element forces an invalidation.
		/// </summary>
		public event EventHandler Invalidated
		{
			add 
			{
				Events.AddHandler(EventInvalidated, value);
			}
			remove 
			{
				Events.RemoveHandler(EventInvalidated, value);
			}
		}

		#endregion
		#endregion
		
		#region INThemable Implementation

		#region NVisualElement Properties

		#region Public

		/// <summary>
		/// Gets or sets the default theme of this element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual INTheme Theme
		{
			get 
			{
				return m_Theme;
			}
			set 
			{
				if (m_Theme == value)
					return;

				m_Theme = value;
				// OnThemeChanged already invalidates, so setting a theme invalidates twice.
				OnThemeChanged(EventArgs.Empty);

				Invalidate();
			}
		}
		/// <summary>
		/// Gets the current element theme.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual INTheme CurrentTheme
		{
			get 
			{
				if (m_CachedTheme == null)
					m_CachedTheme = CacheCurrentTheme();

				return m_CachedTheme;
			}
		}
		/// <summary>
		/// Gets or sets a value whether to ask the parent element for its theme or not.
		/// </summary>
		[Description("Gets or sets a value whether to ask the parent element for its theme or not.")]
		public bool ComposeTheme
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateComposeTheme];
			}
			set 
			{
				// Turning composition on or off changes where CacheCurrentTheme looks, so the
				// cached theme and renderer are reset here.
				if (m_StateFlags[BitIndex.m_iStateComposeTheme] == value)
					return;

				m_StateFlags[BitIndex.m_iStateComposeTheme] = value;
				m_CachedTheme		= null;
				m_CachedRenderer	= null;

				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the part state info object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual NPartStateInfo PartStateInfo
		{
			get 
			{
				return m_PartStateInfo;
			}
			set
			{
				// Reference comparison only; changing a field of the same NPartStateInfo instance
				// does not invalidate here.
				if (m_PartStateInfo == value)
					return;

				m_PartStateInfo = value;
				Invalidate();
			}
		}

		#endregion

		#endregion

		#region NVisualElement Methods

		#region Public

		/// <summary>
		/// Sets the specified state to the specified value.
		/// </summary>
		/// <param name="stateId">Id of the state.</param>
		public virtual void SetState(int stateId)
		{
			// Changes the state in place on this element's own part state object.
			if (m_PartStateInfo.StateId == stateId)
				return;

			m_PartStateInfo.StateId = stateId;

			Invalidate();
		}
		/// <summary>
		/// Handles the OnThemeChanged event.
		/// </summary>
		/// <param name="e">EventArgs associated with the event.</param>
		public virtual void OnThemeChanged(EventArgs e)
		{
			// Both caches are cleared together because the renderer is resolved from the cached
			// theme.
			m_CachedTheme		= null;
			m_CachedRenderer	= null;

			Invalidate();
		}

		#endregion

		#endregion

		#endregion

		#region INStyleable Implementation

		#region Properties
		/// <summary>
		/// Gets or sets the style of this element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NUIStyle Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				// Check for no change
				if (value == m_Style)
					return;

				// Raise the property changing event and call the virtual property changing as well
				NPropertyChangingEventArgs propChanging = new NPropertyChangingEventArgs(PropertyNames.PropStyle, value);
				OnPropertyChanging(propChanging);
				// A handler may cancel the change or substitute another style through NewValue.
				if (propChanging.Cancel)
					return;

				// Unregister from the old style if it exists
				if (m_Style != null)
					m_Style.UpdateReferences(null);

				// Set the style
				m_Style = (NUIStyle)propChanging.NewValue;

				// Register with the new style
				if (m_Style != null)
					m_Style.UpdateReferences(this);

				// Reset the cache
				m_CachedTheme		= null;
				// The theme and renderer caches are reset, but the element is not invalidated
				// here; a repaint depends on IsRefreshProperty or on the caller.
				m_CachedRenderer	= null;

				// Raise the property changed event and call the virtual property changed as well
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropStyle, PropertyConstants.Style));
			}
		}
		/// <summary>
		/// Gets the style cached while painting.
		/// </summary>
		NUIStyle INThemable.CachedStyle
		{
			get
			{
				return m_CachedStyle;
			}
		}
		#endregion

		#endregion


		#region Overrides

		#region NVisualElement Methods

		/// <summary>
		/// Invalidates the part state info.
		/// </summary>
		public virtual void UpdatePartStateInfo()
		{
			Invalidate();
		}

		#endregion

		#region INodeBase Members2
		/// <summary>
		/// The element's attributes, with its style when it has one.
		/// </summary>
		public override NAttributeList Attributes
		{
			get
			{
				NAttributeList list = base.Attributes;
				list.AddNoNull(m_Style);
				return list;
			}
		}
		/// <summary>
		/// Gets the localized name of an attribute
		/// </summary>
		/// <param name="attribute">Attribute whos localized name to get</param>
		/// <returns>Localized name of an attribute</returns>
		public override string GetAttributeName(INAttribute attribute)
		{
			// Reference comparison: only the exact style instance held by this element is named
			// "Style".
			if (attribute == m_Style)
				return "Style";
			return base.GetAttributeName (attribute);
		}
		/// <summary>
		/// Called when a property changes on some attribute
		/// </summary>
		/// <param name="attributeFullName">Full attribute name</param>
		/// <param name="propertyName">Name of the property that changed</param>
		public override void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			base.OnAttributePropertyChanged (attributeFullName, propertyName);

			m_CachedTheme					= null;
			// Any attribute property change, not only style changes, drops the cached theme and
			// renderer.
			m_CachedRenderer				= null;	
		}
		#endregion

		#region NHitTestableElement

		/// <summary>
		/// HitTest function that performs a hit test on the element.
		/// </summary>
		/// <param name="pt">Point to test.</param>
		/// <param name="context">NHitTestContext object.</param>
		/// <returns>True if the point hits the element, else False.</returns>
		public override bool HitTest(Point pt, NHitTestContext context)
		{
			// Hidden elements, including those hidden through an ancestor, never hit.
			if (!Visible)
				return false;
			
			return base.HitTest(pt, context);
		}
		/// <summary>
		/// HitTest function that performs a hit test on the element.
		/// </summary>
		/// <param name="bounds">Bounds to test.</param>
		/// <param name="context">NHitTestContext object.</param>
		/// <returns>True if the bounds hits the element, else False.</returns>
		public override bool HitTest(Rectangle bounds, NHitTestContext context)
		{
			if (!Visible)
				return false;
			
			return base.HitTest(bounds, context);
		}

		#endregion

		#region NBoundableElement

		/// <summary>
		/// Gets the preffered size of this element.
		/// </summary>
		public override Size PrefferedSize
		{
			get 
			{
				// A hidden element asks for no space in layout.
				if (!Visible)
					return Size.Empty;

				return base.PrefferedSize;
			}
		}
		#endregion

		#endregion

		#region Implementation

		#region NVisualElement Methods

		/// <summary>
		/// Called when the visibility of the element changes.
		/// </summary>
		/// <param name="e">Event arg object.</param>
		protected virtual void OnVisibleChanged(EventArgs e)
		{
		}
		/// <summary>
		/// Gets the current theme by querying the element themselves.
		/// </summary>
		/// <returns>Current theme.</returns>
		protected virtual INTheme CacheCurrentTheme()
		{
			// Check if the element has a predefined theme set
			if (m_Theme != null)
				return m_Theme;

			// Check if we should ask our parent for the theme
			if (!m_StateFlags[BitIndex.m_iStateComposeTheme])
				return NThemeManager.Instance.DefaultTheme;

			// With composition on, a parent that is not INThemable leaves no theme; callers then
			// fall back to the default theme or return no style.
			INThemable parentThemable = m_Parent as INThemable;
			if (parentThemable != null)
				return parentThemable.CurrentTheme;

			return null;
		}
		/// <summary>
		/// Caches the current renderer based on the current state.
		/// </summary>
		/// <returns>Current renderer.</returns>
		protected virtual INUIRenderer CacheCurrentRenderer()
		{
			INUIRenderer renderer;

			if (m_Renderer != null)
				return m_Renderer;

			// The theme is resolved first because the renderer is looked up by class id in it.
			if (m_CachedTheme == null)
				m_CachedTheme = CacheCurrentTheme();

			// If we have cached theme - use it to obtain a renderer for our class id
			if (m_CachedTheme != null)
			{
				renderer = m_CachedTheme.GetRenderer(m_PartStateInfo.ClassId);
				if (renderer != null)
					return renderer;
			}

			// Return the renderer of the default theme
			renderer = NThemeManager.Instance.DefaultTheme.GetRenderer(m_PartStateInfo.ClassId);
			if (renderer != null)
				return renderer;

			// Return the default renderer
			return NTheme.DefaultRenderer;
		}
		/// <summary>
		/// Called before painting to setup painting flags, and caches the theme, renderer and style.
		/// </summary>
		/// <param name="g">Graphics to paint on.</param>
		protected virtual void BeginPaint(Graphics g)
		{
			// Indicate painting is in progress
			m_StateFlags[BitIndex.m_iStatePainting] = true;

			// The cache is resolved before graphics options are applied because the options come
			// from the cached style.
			UpdateCache(g);
	
			// If there is no style - just return
			if (m_CachedStyle == null)
				return;

			NGraphicsOptions graphicsOptions = m_CachedStyle.GraphicsOptions;

			// Check if there are graphics options
			if (graphicsOptions != null)
				graphicsOptions.Apply(g);
		}
		/// <summary>
		/// Called after painting.
		/// </summary>
		protected virtual void EndPaint()
		{
			// Indicate painting is done
			m_StateFlags[BitIndex.m_iStatePainting] = false;
			
			// Reset the cached style
			m_CachedStyle	= null;
		}
		/// <summary>
		/// Checks and update all cached members.
		/// </summary>
		/// <param name="g">Graphics to compare to the cached Graphics.</param>
		protected virtual void UpdateCache(Graphics g)
		{
			// Once set, the validity flags keep the cached theme and renderer instead of resolving
			// them again on each paint; ResetCache clears them, and a nulled cache is resolved again.
			if (!m_StateFlags[BitIndex.m_iStateCachedThemeValid] || m_CachedTheme == null)
			{
				// Update the cached theme
				m_CachedTheme = CacheCurrentTheme();
				m_StateFlags[BitIndex.m_iStateCachedThemeValid] = true;
			}

			if (!m_StateFlags[BitIndex.m_iStateCachedRendererValid] || m_CachedRenderer == null)
			{
				// Update the cached renderer
				m_CachedRenderer = CacheCurrentRenderer();
				m_StateFlags[BitIndex.m_iStateCachedRendererValid] = true;
			}

			// Update the cached style
			m_CachedStyle = GetRenderStyle();
		}
		/// <summary>
		/// Resets the elements' cache.
		/// </summary>
		protected virtual void ResetCache()
		{
			// The flags are cleared together with the cached values so that UpdateCache resolves
			// them again on the next paint.
			m_StateFlags[BitIndex.m_iStateCachedThemeValid] = false;
			m_StateFlags[BitIndex.m_iStateCachedRendererValid] = false;

			m_CachedTheme		= null;
			m_CachedRenderer	= null;
			m_CachedStyle = null;
		}
		/// <summary>
		/// Paints the background of the element.
		/// </summary>
		/// <param name="context">NPaintContext.</param>
		protected virtual void PaintBackground(NPaintContext context)
		{
			// If there is a renderer - use it to draw the background; the default renderer gives
			// way to a style
			if (m_CachedRenderer != null && (m_CachedRenderer != NTheme.DefaultRenderer || m_CachedStyle == null))
			{
				// A renderer takes over background painting completely, and the style shape is
				// then ignored.
				m_CachedRenderer.Render(context, this);
				return;
			}

			// If there is no style - return
			if (m_CachedStyle == null)
				return;
			
			// If there is a shape property set - use it to paint the background
			IN2DShape shape = m_CachedStyle.Shape;

			// Without a shape in the style, a predefined box is painted over the paint rectangle.
			if (shape == null)
				shape = PredefinedShapes.GetShape((int)PredefinedShapes.Shapes.Rectangle);

			// The shape is painted through the shared NGdiCache device, attached to the context's
			// graphics and given the style's fill and stroke for the call.
			l11lIlIIll device = NGdiCache.Device;
			device.Attach(context.Graphics);
			device.FillStyle = m_CachedStyle.FillStyle;
			device.StrokeStyle = m_CachedStyle.StrokeStyle;
			shape.Paint(device, new NRectangleF(m_PaintRectangle));
			device.FillStyle = null;
			device.StrokeStyle = null;
			device.Detach();
		}
		/// <summary>
		/// Handler for painting the element's content.
		/// </summary>
		/// <param name="context">Paint context.</param>
		protected virtual void PaintContent(NPaintContext context)
		{
		}
		/// <summary>
		/// Engine for the invalidation of the specified area of the element.
		/// </summary>
		/// <param name="bounds">Area to invalidate.</param>
		protected virtual void InvalidateCore(Rectangle bounds)
		{
		}
		/// <summary>
		/// Function that determines if a property identified by its id will trigger invalidation.
		/// </summary>
		/// <param name="propId">Id of the property.</param>
		/// <returns>True if updating the property will trigger invalidation, False otherwise.</returns>
		protected virtual bool IsRefreshProperty(int propId)
		{
			return false;
		}
		#endregion

		#region NNode Implementation
			
		/// <summary>
		/// Initializes default property values.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();

			m_StateFlags[BitIndex.m_iStateVisible] = true;
			m_StateFlags[BitIndex.m_iStateInvalidateOnLocationChanged] = false;
			m_StateFlags[BitIndex.m_iStateInvalidateOnResize] = false;

			m_Style			= null;
			m_Renderer		= null;
			m_Theme			= null;
			m_PartStateInfo = new NPartStateInfo();
		}
		/// <summary>
		/// Handler when the parent has a changed a property.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">NPropertyChangedEventArgs.</param>
		protected internal override void OnParentPropertyChanged(INNode sender, NPropertyChangedEventArgs e)
		{
			base.OnParentPropertyChanged(sender, e);

			// Check to see if the "Theme" property has changed - in this case reset our cache
			if (e.PropName != "Theme")
				return;

			// The parent's theme is not read again here; it is resolved lazily on the next access.
			m_CachedTheme	 = null;
			m_CachedRenderer = null;
		}
		
		#endregion

		#region NBoundableElement

		/// <summary>
		/// Handles the Location property changed event.
		/// </summary>
		/// <param name="e">EventArg object.</param>
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged (e);

			// If not set to automatically invalidate, return
			if (!m_StateFlags[BitIndex.m_iStateInvalidateOnLocationChanged])
				return;

			// Both rectangles are invalidated because the render rectangle may extend beyond the
			// paint rectangle.
			Invalidate(m_RenderRectangle);
			Invalidate(m_PaintRectangle);
		}
		/// <summary>
		/// Handles the SizeChanged event.
		/// </summary>
		/// <param name="e">EventArg object.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// If not set to automatically invalidate, return
			if (!m_StateFlags[BitIndex.m_iStateInvalidateOnResize])
				return;

			// If the render rectangle is not contained
			// invalidate it first
			if (!m_PaintRectangle.Contains(m_RenderRectangle))
			{
				Invalidate(m_RenderRectangle);
			}

			// Invalidate the paint rect
			Invalidate(m_PaintRectangle);
		}
		/// <summary>
		/// Handles the PropertyChanged event.
		/// </summary>
		/// <param name="e">EventArg object.</param>
		protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged (e);

			// If this is a refresh property - invalidate the element
			if (IsRefreshProperty(e.PropId))
				Invalidate();
		}

		#endregion

		#endregion

		#region Attributes Serialization

		/// <summary>
		/// Determines whether to serialize Visible
		/// </summary>
		protected virtual bool ShouldSerializeVisible()
		{
			bool defValue = true;
			// Uses the element's own flag, so a visible element under a hidden parent is not
			// serialized as hidden.
			return m_StateFlags[BitIndex.m_iStateVisible] != defValue;
		}
		/// <summary>
		/// Determines whether to serialize the compose theme flag
		/// </summary>
		protected virtual bool ShouldSerializeComposeTheme()
		{
			bool defValue = false;
			return m_StateFlags[BitIndex.m_iStateComposeTheme] != defValue;
		}
		/// <summary>
		/// Determines whether to serialize InvalidateOnResize
		/// </summary>
		protected virtual bool ShouldSerializeInvalidateOnResize()
		{
			bool defValue = false;
			return m_StateFlags[BitIndex.m_iStateInvalidateOnResize] != defValue;
		}
		/// <summary>
		/// Determines whether to serialize InvalidateOnLocationChanged
		/// </summary>
		protected virtual bool ShouldSerializeInvalidateOnLocationChanged()
		{
			bool defValue = false;
			return m_StateFlags[BitIndex.m_iStateInvalidateOnLocationChanged] != defValue;
		}

		#endregion

		#region Fields


		/// <summary>
		/// Part and state information used to look up styles and renderers.
		/// </summary>
		internal NPartStateInfo					m_PartStateInfo;
		/// <summary>
		/// Provides the themes for this element.
		/// </summary>
		internal INTheme						m_Theme;
		/// <summary>
		/// Style object that can change colors and shapes.
		/// </summary>
		internal NUIStyle						m_Style;
		/// <summary>
		/// Renderer that is responsible for painting the element.
		/// </summary>
		[NonSerialized]
		internal INUIRenderer					m_Renderer;

		/// <summary>
		/// Cached theme manager.
		/// </summary>
		[NonSerialized]
		protected INTheme						m_CachedTheme;
		/// <summary>
		/// Cached renderer.
		/// </summary>
		[NonSerialized]
		internal INUIRenderer					m_CachedRenderer;
		/// <summary>
		/// Cached style.
		/// </summary>
		[NonSerialized]
		protected NUIStyle						m_CachedStyle;


		/// <summary>
		/// Object for holding events
		/// </summary>
		private static object					EventInvalidated;
		/// <summary>
		/// This offsets the invalidation despite the fact that there is no
		/// difference between the render and paint rectangles and some children
		/// are not contained by the element's paint rectangle.
		/// </summary>
		internal static int						sm_InvalidationOffset;
		#endregion
	}

	#endregion
}
