using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI
{
	#region NKeyboardInputElement

	/// <summary>
	/// NKeyboardInputElement is an abstract base class for all nodes that can process keyboard input.
	/// </summary>
	public abstract class NKeyboardInputElement : NVisualElement, INKeyboardInputElement
	{
		#region Constructors

		public NKeyboardInputElement()
		{
		}

		#endregion



		#region INKeyboardInputElement Implementation
		/// <summary>
		/// Called when a key down event occurrs in a particular form.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		void INKeyboardInputElement.OnKeyDown(KeyEventArgs e)
		{
			// Each entry point checks KeyboardInputEnabled (or an override of
			// CanInterceptKeyboardInput) first, so a disabled element ignores every key, mnemonic,
			// preview and focus request.
			if (!CanInterceptKeyboardInput())
				return;

			ProcessKeyDown(e);
		}
		/// <summary>
		/// Called when a key press event occurrs in a particular form.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		void INKeyboardInputElement.OnKeyPress(KeyPressEventArgs e)
		{
			if (!CanInterceptKeyboardInput())
				return;

			ProcessKeyPress(e);
		}
		/// <summary>
		/// Called when a key up event occurrs in a particular form.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		void INKeyboardInputElement.OnKeyUp(KeyEventArgs e)
		{
			if (!CanInterceptKeyboardInput())
				return;

			ProcessKeyUp(e);
		}
		/// <summary>
		/// Called to process a mnemonic character.
		/// </summary>
		/// <param name="key">EventArgs Char entered.</param>
		bool INKeyboardInputElement.ProcessMnemonic(char key)
		{
			if (!CanInterceptKeyboardInput())
				return false;

			// Mnemonics need both keyboard input and UseMnemonic to be enabled; otherwise the
			// character is reported as not handled.
			if (!m_StateFlags[BitIndex.m_iStateUseMnemonic])
				return false;

			return ProcessMnemonicCore(key);
		}
		/// <summary>
		/// Called to preview keys before they are processed.
		/// </summary>
		/// <param name="keys">EventArgs Char entered.</param>
		/// <param name="m">Message object.</param>
		bool INKeyboardInputElement.PreviewKeys(Keys keys, ref Message m)
		{
			if (!CanInterceptKeyboardInput())
				return false;

			return PreviewKeysCore(keys, ref m);
		}
		#endregion
		#region IKeyboardInputSink Implementation
		#region Implementation

		/// <summary>
		/// Handler for the focus event of an IKeyboardInputSink derived class.
		/// </summary>
		public bool Focus()
		{
			if (!CanInterceptKeyboardInput ())
				return false;

			// AllowFocus and CanFocus are not checked here; only keyboard input enablement gates
			// focusing.
			return FocusCore();
		}
		/// <summary>
		/// Kills focus of an item.
		/// </summary>
		public void KillFocus()
		{			
			// Clears only this element's flag; the global focused element is released in
			// OnLostFocus, and only if it is this one.
			m_StateFlags[BitIndex.m_iStateFocused] = false;

			// Call the overridable
			OnLostFocus(EventArgs.Empty);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this element is focused.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool IsFocused
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateFocused];
			}
		}
		#endregion

		#endregion
		
		#region NKeyboardInputElement Members

		#region Properties
		/// <summary>
		/// Gets whether keyboard focus can be kept by the item at this moment.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool CanFocus
		{
			get 
			{
				// The base GetCanFocus always returns false, so derived classes must override it
				// before CanFocus reports true.
				return GetCanFocus();
			}
		}
		/// <summary>
		/// Gets or sets a value whether the element will check mnemonics.
		/// </summary>
		[Description("Gets or sets a value whether the element will check mnemonics.")]
		public virtual bool UseMnemonic
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateUseMnemonic];
			}
			set
			{
				if (m_StateFlags[BitIndex.m_iStateUseMnemonic] == value)
					return;

				m_StateFlags[BitIndex.m_iStateUseMnemonic] = value;
			}
		}
		/// <summary>
		/// Gets or sets a value whether the element allows receiving focus.
		/// </summary>
		[Description("Gets or sets a value whether the element allows receiving focus.")]
		public virtual bool AllowFocus
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateAllowFocus];
			}
			set
			{
				if (m_StateFlags[BitIndex.m_iStateAllowFocus] == value)
					return;

				m_StateFlags[BitIndex.m_iStateAllowFocus] = value;
			}
		}
		/// <summary>
		/// Gets or sets a value whether keyboard input is enabled for this element.
		/// </summary>
		[Description("Gets or sets a value whether keyboard input is enabled for this element.")]
		public virtual bool KeyboardInputEnabled
		{
			get 
			{
				return m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled];
			}
			set
			{
				if (m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled] == value)
					return;

				m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled] = value;
			}
		}
		#endregion

		#region Virtual Methods
		/// <summary>
		/// Raises the GotFocus eevent.
		/// </summary>
		/// <param name="e">EventArgs object.</param>
		public virtual void OnGotFocus(EventArgs e)
		{
			// Records this element as the single globally focused element; FocusCore has already
			// killed the previous one.
			NElementManager.ms_FocusedElement = this;
			Invalidate();
		}
		/// <summary>
		/// Raises the LostFocus event.
		/// </summary>
		/// <param name="e">EventArgs object.</param>
		public virtual void OnLostFocus(EventArgs e)
		{
			// The guard keeps an element that lost focus from clearing a newer focus owner.
			if (NElementManager.ms_FocusedElement == this)
				NElementManager.ms_FocusedElement = null;

			Invalidate();
		}

		#endregion

		#endregion

		#region Implementation

		#region GetCanFocus

		/// <summary>
		/// Engine for the GetCanFocus function. This simply returns false because
		/// keyboard input handling is not the only requirement for the focus.
		/// </summary>
		/// <returns>Returns false.</returns>
		protected virtual bool GetCanFocus()
		{
			return false;
		}
		#endregion

		#region FocusCore

		/// <summary>
		/// Engine for the focus function.
		/// </summary>
		protected virtual bool FocusCore()
		{
			try
			{
				// The flag is set before the old element is killed, so for a moment two elements
				// report IsFocused.
				m_StateFlags[BitIndex.m_iStateFocused] = true;

				// Kill the current focus
				INKeyboardInputElement oldFocused = NElementManager.ms_FocusedElement;
				// Killing itself would clear the flag just set, so refocusing the current element
				// skips KillFocus.
				if (oldFocused != this && oldFocused != null)
					oldFocused.KillFocus();

				// Call the overridable
				OnGotFocus(EventArgs.Empty);

				return true;
			}
			catch
			{
				// Any exception in KillFocus or OnGotFocus reports failure, but the focused flag
				// set above stays true.
				return false;
			}
		}
		#endregion

		#region Keyboard Input

		/// <summary>
		/// Called when the key down event occurs.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		protected virtual void ProcessKeyDown(KeyEventArgs e)
		{
		}
		/// <summary>
		/// Called when the key press event occurs.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		protected virtual void ProcessKeyPress(KeyPressEventArgs e)
		{
		}
		/// <summary>
		/// Called when the key up event occurs.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		protected virtual void ProcessKeyUp(KeyEventArgs e)
		{
		}
		/// <summary>
		/// Called to preview keys before they are processed.
		/// </summary>
		/// <param name="keys">EventArgs char entered.</param>
		/// <param name="m">Message object.</param>
		protected virtual bool PreviewKeysCore(Keys keys, ref Message m)
		{
			return false;
		}
		/// <summary>
		/// Called to process a mnemonic character.
		/// </summary>
		/// <param name="key">EventArgs char entered.</param>
		protected virtual bool ProcessMnemonicCore(char key)
		{
			return false;
		}
		/// <summary>
		/// Determines whether keyboard input events will be intercepted by the node.
		/// </summary>
		/// <returns>True if keyboard input will be intercepted, False otherwise.</returns>
		protected virtual bool CanInterceptKeyboardInput()
		{
			return m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled];
		}

		#endregion

		#region NNode Implementation
			
		/// <summary>
		/// Initializes default property values.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();

			// Keyboard input, focus and mnemonics start enabled, so the matching ShouldSerialize
			// methods write only values that were turned off.
			m_StateFlags[BitIndex.m_iStateAllowFocus] = true;
			m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled] = true;
			m_StateFlags[BitIndex.m_iStateFocused] = false;
			m_StateFlags[BitIndex.m_iStateUseMnemonic] = true;
		}
		#endregion
		#endregion

		#region Attributes Serialization

		/// <summary>
		/// Determines whether to serialize UseMnemonic
		/// </summary>
		protected virtual bool ShouldSerializeUseMnemonic()
		{
			bool defValue = true;
			return m_StateFlags[BitIndex.m_iStateUseMnemonic] != defValue;
		}
		/// <summary>
		/// Determines whether to serialize AllowFocus
		/// </summary>
		protected virtual bool ShouldSerializeAllowFocus()
		{
			bool defValue = true;
			return m_StateFlags[BitIndex.m_iStateAllowFocus] != defValue;
		}
		/// <summary>
		/// Determines whether to serialize KeyboardInputEnabled
		/// </summary>
		protected virtual bool ShouldSerializeKeyboardInputEnabled()
		{
			bool defValue = true;
			return m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled] != defValue;
		}

		#endregion
	}

	#endregion
}
