using System;
using System.ComponentModel;
using Nevron.Dom;

namespace Nevron.UI
{
	/// <summary>
	/// This is the base class for all input elements that are not mouse input element but can receive input.
	/// </summary>
	public abstract class NInputElement : NMouseInputElement, INInputElement
	{
		#region Fields

		/// <summary>
		/// The cached value is not serialized; UpdateCache refills it from the effective Enabled
		/// value.
		/// </summary>
		[NonSerialized]
		internal bool m_CachedEnabled;
		#endregion

		#region Constructors

		public NInputElement()
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value whether this element is enabled (can receive input).
		/// </summary>
		[Description("Gets or sets a value whether this element is enabled (can receive input).")]
		public virtual bool Enabled
		{
			get
			{
				// Get the cached value
				bool hasValue = false;
				// The Enabled entry holds only a local false; an element with no entry or with true
				// follows its ancestors.
				object val = m_Properties.GetValue(PropertyConstants.Enabled, out hasValue);

				if (hasValue)
				{
					bool enabled = (bool)val;

					// If the value is false return immediately
					if (!enabled)
						return false;
				}
	
				// Check if the parent is an input element and check whether it is enabled as well
				INInputElement inputElement = m_Parent as INInputElement;

				// Enabled is effective only when every input-element ancestor is enabled, so
				// disabling a parent disables the whole subtree without changing children's stored
				// values.
				return inputElement == null || inputElement.Enabled;
			}
			set
			{
				// The comparison uses the local value, so a child disabled under a disabled parent
				// keeps its own false when the parent is enabled again.
				bool hasValue = false;
				object val = m_Properties.GetValue(PropertyConstants.Enabled, out hasValue);
				if ((!hasValue || (bool)val) == value)
					return;

				NPropertyChangingEventArgs ea = new NPropertyChangingEventArgs(PropertyNames.PropEnabled, value);

				// Before
				OnPropertyChanging(ea);

				if (ea.m_bCancel)
					return;

				bool bValue = (bool)ea.m_NewValue;

				// Only a disabled state is stored
				if (bValue)
					m_Properties.Remove(PropertyConstants.Enabled);
				else
					m_Properties.SetValue(PropertyConstants.Enabled, bValue);
	
				// Set the value
				SetEnabled(bValue);

				// Changed callback
				OnEnabledChanged(EventArgs.Empty);

				// After
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropEnabled, PropertyConstants.Enabled));
			}
		}

		/// <summary>
		/// Returns true if the mouse is currently over this element.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ContainsMouse
		{
			get
			{
				return GetContainsMouse();
			}
		}

		/// <summary>
		/// Returns true if the element or one of its decendats has the keyboard focus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool ContainsFocus
		{
			get
			{
				// We have the focus
				if (m_StateFlags[BitIndex.m_iStateFocused])
					return true;

				// GetContainsFocus is consulted only when this element itself is not focused.
				return GetContainsFocus();
			}
		}

		/// <summary>
		/// Returns true if the element or one of its descendants has the mouse capture.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ContainsCapture
		{
			get
			{
				if (m_StateFlags[BitIndex.m_iStateCapture])
					return true;

				return GetContainsCapture();
			}
		}

		/// <summary>
		/// Gets a value indicating whether the element currently has the focus.
		/// </summary>
		public override bool IsFocused
		{
			get
			{
				// A disabled element, including one disabled only through an ancestor, never
				// reports focus even if the base still holds it.
				if (!this.Enabled)
					return false;

				return base.IsFocused;
			}
		}
		#endregion

		#region Methods

		#region Virtuals

		/// <summary>
		/// Enables and disables the element.
		/// </summary>
		/// <param name="value">Specifies whether the element is enabled or not.</param>
		protected virtual void SetEnabled(bool value)
		{
			m_Properties.SetValue(PropertyConstants.Enabled, value);

			// Since we changed the enabled flag, force a redraw
			Invalidate();
		}
		/// <summary>
		/// Called to determine whether the mouse is over this element or one of its descendants.
		/// </summary>
		/// <returns>Whether the mouse is over this element or one of its descendants.</returns>
		protected virtual bool GetContainsMouse()
		{
			// The base type has no way to find the mouse position, so it always answers false; the
			// UI element subclass does the hit test.
			return false;	// Not supported
		}

		/// <summary>
		/// Called to determine whether the element or one of its descendants has the keyboard focus.
		/// </summary>
		/// <returns>Whether the element or one of its descendants has the keyboard focus.</returns>
		protected virtual bool GetContainsFocus()
		{
			// Check the focused flag
			if (m_StateFlags[BitIndex.m_iStateFocused])
				return true;
			
			return false;
		}

		/// <summary>
		/// Called to determine whether captured is acquired on this element or one of its descendants.
		/// </summary>
		/// <returns>Whether captured is acquired on this element or one of its descendants.</returns>
		protected virtual bool GetContainsCapture()
		{
			return m_StateFlags[BitIndex.m_iStateCapture];
		}

		/// <summary>
		/// Called when the element's Enabled property has changed.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected internal virtual void OnEnabledChanged(EventArgs e)
		{
			// Update part's info
			UpdatePartStateInfo();
		}
	
		/// <summary>
		/// Called when the Enabled property value of one of the element ancestors has changed.
		/// </summary>
		/// <param name="sender">The ancestor whose Enabled property has changed.</param>
		protected virtual void OnParentEnabledChanged(INNode sender)
		{
		}
		#endregion

		#region Misc
		/// <summary>
		/// See <see cref="NMouseInputElement.InitializeDefault"/>
		/// </summary>
		protected override void InitializeDefault()
		{
			// Let the base class do its job
			base.InitializeDefault();

			// Input elements start without taking focus on mouse down; set FocusOnMouseDown to
			// turn it on.
			this.FocusOnMouseDown = false;
		}

		/// <summary>
		/// Determines whether the element can be modified by keyboard input.
		/// </summary>
		/// <returns>Whether the element's keyboard input can be modified.</returns>
		protected override bool CanInterceptKeyboardInput()
		{
			// Keyboard input needs both the keyboard flag and the effective Enabled value, so a
			// disabled ancestor blocks it as well.
			return m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled] && this.Enabled;
		}

		/// <summary>
		/// Determines whether the element can be modified by mouse input.
		/// </summary>
		/// <returns>Whether the element's mouse input can be modified.</returns>
		protected override bool CanInterceptMouseInput()
		{
			// Mouse input needs both the mouse flag and the effective Enabled value, so all mouse
			// entry points in the base stop when any ancestor is disabled.
			return m_StateFlags[BitIndex.m_iStateMouseInputEnabled] && this.Enabled;
		}

		/// <summary>
		/// Called when a property on the associated parent has changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Event arguments</param>
		protected internal override void OnParentPropertyChanged(INNode sender, NPropertyChangedEventArgs e)
		{
			base.OnParentPropertyChanged(sender, e);

			// The property name is compared case-insensitively, so any casing of "enabled"
			// notifies OnParentEnabledChanged.
			switch (e.m_PropertyName.ToLower())
			{
				case "enabled":
					OnParentEnabledChanged(sender);
					break;
			}

		}

		/// <summary>
		/// Stores the current cached values to the cache container.
		/// </summary>
		/// <param name="g">Graphics used for resizing.</param>
		protected override void UpdateCache(System.Drawing.Graphics g)
		{
			// Let the base do its job
			base.UpdateCache (g);

			// Update some cached value
			m_CachedEnabled = this.Enabled;
		}
		/// <summary>
		/// Determines what value of the Enabled property should be serialized.
		/// </summary>
		/// <returns>true when the Enabled should be serialized.</returns>
		protected virtual bool ShouldSerializeEnabled()
		{
			// True is the default, so only a local disabled value is serialized; a value inherited
			// from a disabled parent does not count.
			bool hasValue = false;
			object val = m_Properties.GetValue(PropertyConstants.Enabled, out hasValue);
			return hasValue && !(bool)val;
		}
		#endregion

		#endregion
	}
}
