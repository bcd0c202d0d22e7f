using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using Nevron.Utility;
using Nevron.Dom;

namespace Nevron.UI
{
	/// <summary>
	/// Base class for all UI elements that have bounds.
	/// </summary>
	public abstract partial class NBoundableElement : NUIElementBase, INBoundableElement
	{
		#region Fields

		internal Rectangle m_Bounds;
		internal Size m_MinimumSize = Size.Empty;
		internal Size m_MaximumSize = Size.Empty;
		internal AutoSizeMask m_AutoSizeMask = AutoSizeMask.None;

		[NonSerialized]
		internal Rectangle m_PrevBounds = Rectangle.Empty;
		[NonSerialized]
		internal Rectangle m_ProposedBounds = Rectangle.Empty;
		[NonSerialized]
		internal Rectangle m_LastBounds = Rectangle.Empty;

		[NonSerialized, EditorBrowsable(EditorBrowsableState.Never)]
		public Size m_PrefferedSize = Size.Empty;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NBoundableElement() { }

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the value of the "proposed" bounds and sets the actual bounds to the result 
		/// after the OnBoundsChanging function is applied
		/// </summary>
		/// <param name="bounds">The new bounds</param>
		public virtual void SetBounds(Rectangle bounds)
		{
			this.SetBoundsCore(
				bounds.Left,
				bounds.Top,
				bounds.Width,
				bounds.Height);
		}
		/// <summary>
		/// Sets the value of the "proposed" bounds and sets the actual bounds to the result 
		/// after the OnBoundsChanging function is applied
		/// </summary>
		/// <param name="left">The left side value of the bounds</param>
		/// <param name="top">The top side value of the bounds</param>
		/// <param name="width">The width of the bounds</param>
		/// <param name="height">The height of the bounds</param>
		public virtual void SetBounds(int left, int top, int width, int height)
		{
			this.SetBoundsCore(
				left,
				top,
				width,
				height);
		}
		/// <summary>
		/// Calls the SetBounds function with the current values.
		/// </summary>
		public virtual void UpdateBounds()
		{
			this.SetBoundsCore(
				m_Bounds.Left,
				m_Bounds.Top,
				m_Bounds.Width,
				m_Bounds.Height);
		}

		#endregion

		#region Properties

		/// <summary>
		/// For internal use only.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle ProposedBounds
		{
			get
			{
				return m_ProposedBounds;
			}
			set
			{
				m_ProposedBounds = value;
				// A new proposal invalidates the cached preferred size, which the next
				// PrefferedSize read recomputes.
				m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
			}
		}

		/// <summary>
		/// Gets or sets the bounds of the element.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle Bounds
		{
			get
			{
				return m_Bounds;
			}
			set
			{
				// Equal bounds return before the changing event, so listeners see no event for a
				// no-op assignment.
				if(m_Bounds == value)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropBounds, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				// Listeners may replace the value in the changing event; the replaced value, not
				// the assigned one, is applied.
				value = (Rectangle)e.NewValue;

				// SetBoundsCore may still clamp the result, so Bounds afterwards can differ from
				// the value that was set.
				this.SetBoundsCore(
					value.Left,
					value.Top,
					value.Width,
					value.Height);
				
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropBounds, PropertyConstants.Bounds));
			}
		}
		/// <summary>
		/// Gets or sets the location of the element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Point Location
		{
			get
			{
				return m_Bounds.Location;
			}
			set
			{
				if(value == m_Bounds.Location)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropLocation, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				value = (Point)e.NewValue;

				// Only the location changes; the current width and height are passed through
				// unchanged.
				this.SetBoundsCore(
					value.X,
					value.Y,
					m_Bounds.Width,
					m_Bounds.Height);

				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropLocation, PropertyConstants.Location));
			}
		}
		/// <summary>
		/// Gets or sets the size of the element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Size Size
		{
			get
			{
				return m_Bounds.Size;
			}
			set
			{
				if(value == m_Bounds.Size)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropSize, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				value = (Size)e.NewValue;

				// Only the size changes; the current left and top are kept.
				this.SetBoundsCore(
					m_Bounds.Left,
					m_Bounds.Top,
					value.Width,
					value.Height);

				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropSize, PropertyConstants.Size));
			}
		}
		/// <summary>
		/// Gets or sets the minimum allowed size for this instance. 
		/// If set to Size.Empty (the default one) this value will not be considered.
		/// </summary>
		[Description("Gets or sets the minimum allowed size for this instance. " +
			"If set to Size.Empty (the default one) this value will not be considered.")]
		public virtual Size MinimumSize
		{
			get
			{
				return m_MinimumSize;
			}
			set
			{
				// This hook runs before the equality check, so the value is compared only after
				// negative components have been raised to zero; a vetoed change returns here.
				if(!OnMinimumSizeChanging(ref value))
					return;

				if(value == m_MinimumSize)
					return;

				// A second changing event is raised here under PropMinimumSize, after the hook
				// already raised one under "MinimumSize", and either can cancel.
				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropMinimumSize, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				//	new value
				m_MinimumSize = (Size)e.NewValue;

				// Only the stored limit changes; current bounds are not re-clamped here.
				OnMinimumSizeChanged();

				OnPropertyChanged( new NPropertyChangedEventArgs(PropertyNames.PropMinimumSize, PropertyConstants.MinimumSize) );
			}
		}
		/// <summary>
		/// Gets or sets the maximum allowed size for this instance. 
		/// If set to Size.Empty (the default one) this value will not be considered.
		/// </summary>
		[Description("Gets or sets the maximum allowed size for this instance. "+
			"If set to Size.Empty (the default one) this value will not be considered.")]
		public virtual Size MaximumSize
		{
			get
			{
				return m_MaximumSize;
			}
			set
			{
				// Negative components are raised to zero by the hook before the equality check, so
				// e.g. (-5, 10) is compared as (0, 10).
				if(!OnMaximumSizeChanging(ref value))
					return;

				if(value == m_MaximumSize)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropMaximumSize, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				//	new value
				m_MaximumSize = (Size)e.NewValue;

				OnMaximumSizeChanged();

				OnPropertyChanged( new NPropertyChangedEventArgs(PropertyNames.PropMaximumSize, PropertyConstants.MaximumSize) );
			}
		}
		/// <summary>
		/// Gets the preffered size of this control.
		/// For internal use only.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Size PrefferedSize
		{
			get 
			{
				// The cached value is returned until something marks it dirty, such as an
				// attribute change or a new ProposedBounds.
				if(!m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty])
					return m_PrefferedSize;

				m_PrefferedSize = this.CalcPreferredSize();
				m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = false;

				return m_PrefferedSize;
			}
		}
		/// <summary>
		/// Returns the preffered size of this element
		/// </summary>
		/// <param name="availableSize">
		/// The size, given by the parent as a location constraint 
		/// for which the preffered size should be calculated.
		/// </param>
		/// <returns>The preffered size of this instance.</returns>
		public virtual Size GetPrefferedSize(Size availableSize)
		{
			return Size.Empty;
		}

		/// <summary>
		/// Gets the left side of the bounds
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Left
		{
			get
			{
				return m_Bounds.Left;
			}
			set
			{
				if(value == m_Bounds.Left)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropLeft, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				value = (int)e.NewValue;

				this.SetBoundsCore(
					value,
					m_Bounds.Top,
					m_Bounds.Width,
					m_Bounds.Height);

				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropLeft, PropertyConstants.Left));
			}
		}
		/// <summary>
		/// Gets the top side of the bounds
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Top
		{
			get
			{
				return m_Bounds.Top;
			}
			set
			{
				if(value == m_Bounds.Top)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropTop, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				value = (int)e.NewValue;

				this.SetBoundsCore(
					m_Bounds.Left,
					value,
					m_Bounds.Width,
					m_Bounds.Height);
				

				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropTop, PropertyConstants.Top));
			}
		}
		/// <summary>
		/// Gets the right side of the bounds.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Right
		{
			get
			{
				return m_Bounds.Right;
			}
		}
		/// <summary>
		/// Gets the bottom side of the bounds.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Bottom
		{
			get
			{
				return m_Bounds.Bottom;
			}
		}
		
		/// <summary>
		/// Gets or sets the width of the bounds
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Width
		{
			get
			{
				return m_Bounds.Width;
			}
			set
			{
				if(value == m_Bounds.Width)
					return;

				// Unlike the other setters, Width and Height raise no PropertyChanged notification
				// after the change.
				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs("Width", value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				value = (int)e.NewValue;

				this.SetBoundsCore(
					m_Bounds.Left,
					m_Bounds.Top,
					value,
					m_Bounds.Height);
			}
		}
		/// <summary>
		/// Gets or sets the height of the bounds
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Height
		{
			get
			{
				return m_Bounds.Height;
			}
			set
			{
				if(value == m_Bounds.Height)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs("Height", value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				value = (int)e.NewValue;

				this.SetBoundsCore(
					m_Bounds.Left,
					m_Bounds.Top,
					m_Bounds.Width,
					value);
			}
		}
		/// <summary>
		/// Gets or sets a value whether the element will autosize its bounds to fit the preffered size.
		/// </summary>
		[Description("Gets or sets a value whether the element will autosize its bounds to fit the preffered size.")]
		public virtual AutoSizeMask AutoSizeMask
		{
			get{return m_AutoSizeMask;}
			set
			{
				if(m_AutoSizeMask == value)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropAutoSizeMask, value);
				OnPropertyChanging(e);
				if(e.Cancel)
					return;

				m_AutoSizeMask = (AutoSizeMask)e.NewValue;
			
				// Switching the mask re-applies the preferred size at once; setting it back to
				// None leaves the current bounds as they are.
				this.PerformAutoSize();

				this.OnAutoSizeMaskChanged( EventArgs.Empty );

				OnPropertyChanged( new NPropertyChangedEventArgs(PropertyNames.PropAutoSizeMask, PropertyConstants.AutoSizeMask) );
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the current bounds according to the auto size settings.
		/// </summary>
		public virtual void PerformAutoSize()
		{
			// With no auto-size flags the current bounds stay as they are and no preferred size is
			// computed.
			if(m_AutoSizeMask == AutoSizeMask.None)
				return;

			Size preffered = PrefferedSize;
			int width;
			// Each axis is taken from the preferred size only if its flag is set; e.g. mask Width
			// with preferred 80x20 and bounds 50x30 gives 80x30.
			if((AutoSizeMask.Width & m_AutoSizeMask) == AutoSizeMask.Width)
				width = preffered.Width;
			else 
				width = m_Bounds.Width;

			int height;
			if((AutoSizeMask.Height & m_AutoSizeMask) == AutoSizeMask.Height)
				height = preffered.Height;
			else 
				height = m_Bounds.Height;

			// The result still passes through SetBoundsCore, so minimum and maximum limits apply
			// afterwards.
			SetBoundsCore(m_Bounds.X, m_Bounds.Y, width, height);
		}

		#endregion

		#region INAttributeObserver Members

		public override void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			base.OnAttributePropertyChanged (attributeFullName, propertyName);

			// Auto-sized elements re-run the bounds pipeline so the new preferred size takes
			// effect immediately.
			if(m_AutoSizeMask != AutoSizeMask.None)
				this.UpdateBounds();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Clamps the specified bounds according to the auto size settings and the minimum and maximum sizes.
		/// </summary>
		/// <param name="left">Left edge.</param>
		/// <param name="top">Top edge.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		protected virtual void ClampBounds(ref int left, ref int top, ref int width, ref int height) 
		{
			// Negative sizes are raised to zero before any other rule.
			width = Math.Max(width, 0);
			height = Math.Max(height, 0);

			// Order matters: auto-size first, then minimum, then maximum, so the maximum wins;
			// e.g. preferred width 300, minimum 50, maximum 200 yields 200.
			if(m_AutoSizeMask != AutoSizeMask.None)
			{
				SetAutoSize(ref width, ref height);
			}

			Size size = MinimumSize;
			// A zero component means no limit on that axis, so Size.Empty disables both limits.
			if(size.Width > 0)
				width = Math.Max(width, size.Width);
			if(size.Height > 0)
				height = Math.Max(height, size.Height);

			size = MaximumSize;
			if(size.Width > 0)
				width = Math.Min(width, size.Width);
			if(size.Height > 0)
				height = Math.Min(height, size.Height);
		}
		/// <summary>
		/// For internal use only
		/// Override to change the size returned by the PrefferedSize
		/// </summary>
		protected virtual Size CalcPreferredSize()
		{
			return Size.Empty;
		}
		/// <summary>
		/// For internal use only
		/// Overridable bounds changed.
		/// </summary>
		/// <param name="mask"><see cref="BoundsChangedMask"/></param>
		protected virtual void OnBoundsChanged(EventArgs e, BoundsChangedMask mask)
		{
			// Location listeners run before resize listeners when both the position and the size
			// changed.
			if ((mask & BoundsChangedMask.Left) == BoundsChangedMask.Left ||
				(mask & BoundsChangedMask.Top) == BoundsChangedMask.Top)
				OnLocationChanged(e);

			if((mask & BoundsChangedMask.Width) == BoundsChangedMask.Width ||
				(mask & BoundsChangedMask.Height) == BoundsChangedMask.Height)
				OnResize(e);
		}
		/// <summary>
		/// Called when the location is changed.
		/// </summary>
		/// <param name="e">Not used.</param>
		protected virtual void OnLocationChanged(EventArgs e)
		{
		}
		/// <summary>
		/// Called when the width or the height is changed.
		/// </summary>
		/// <param name="e">Not used.</param>
		protected virtual void OnResize(EventArgs e)
		{
		}
		/// <summary>
		/// Determines if the MinimumSize property can be changed to the specified value.
		/// </summary>
		/// <param name="value">The value to check against.</param>
		/// <returns>True if the value can be changed; otherwise false.</returns>
		protected virtual bool OnMinimumSizeChanging(ref Size value)
		{
			// Negative components become zero, which the clamping code treats as "no minimum".
			value.Width = Math.Max(0, value.Width);
			value.Height = Math.Max(0, value.Height);

			// fire the event
			NPropertyChangingEventArgs e = new NPropertyChangingEventArgs("MinimumSize", value);
			OnPropertyChanging(e);
			return !e.Cancel;
		}
		protected virtual void OnMinimumSizeChanged()
		{
		}
		/// <summary>
		/// Determines if the MaximumSize property can be changed to the specified value.
		/// </summary>
		/// <param name="value">The value to check against.</param>
		/// <returns>True if the value can be changed; otherwise false.</returns>
		protected virtual bool OnMaximumSizeChanging(ref Size value)
		{
			// Negative components become zero, which the clamping code treats as "no maximum".
			value.Width = Math.Max(0, value.Width);
			value.Height = Math.Max(0, value.Height);

			// fire the event
			NPropertyChangingEventArgs e = new NPropertyChangingEventArgs("MaximumSize", value);
			OnPropertyChanging(e);
			return !e.Cancel;
		}
		protected virtual void OnMaximumSizeChanged()
		{
		}

		/// <summary>
		/// Overridable default size
		/// </summary>
		protected virtual Size DefaultSize
		{
			get
			{
				return Size.Empty;
			}
		}
		/// <summary>
		/// For internal use only
		/// Sets the width and height according to autosize settings.
		/// </summary>
		protected virtual void SetAutoSize(ref int width, ref int height)
		{
			Size size = PrefferedSize;
			// An empty preferred size leaves width and height untouched rather than shrinking the
			// element to zero.
			if(Size.Empty == size)
				return;

			if((m_AutoSizeMask & AutoSizeMask.Width) == AutoSizeMask.Width)
				width = size.Width;
			if((m_AutoSizeMask & AutoSizeMask.Height) == AutoSizeMask.Height)
				height = size.Height;
		}
		/// <summary>
		/// For internal use only
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/></param>
		protected virtual void OnAutoSizeMaskChanged(EventArgs e)
		{
		}

		/// <summary>
		/// For internal use only
		/// </summary>
		protected virtual AutoSizeMask DefaultAutoSizeMask
		{
			get
			{
				return AutoSizeMask.None;
			}
		}
		/// <summary>
		/// For internal use only
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeAutoSizeMask()
		{
			return m_AutoSizeMask != this.DefaultAutoSizeMask;
		}
		/// <summary>
		/// For internal use only
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeMaximumSize()
		{
			// Size.Empty is the default that means no limit, so only a real limit is persisted.
			return m_MaximumSize != Size.Empty;
		}
		/// <summary>
		/// For internal use only
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeMinimumSize()
		{
			return m_MinimumSize != Size.Empty;
		}

		#region Overrides
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();
			// The default mask must be set before the default size so that later bounds updates
			// see the right auto-size flags.
			m_AutoSizeMask = this.DefaultAutoSizeMask;
			// Only the size is assigned directly, bypassing clamping and change events; location
			// stays at its default.
			m_Bounds.Size = this.DefaultSize;
		}
		#endregion
		#endregion
	}
}
