namespace Nevron.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.Utility;
	
	#region NToolItem
	/// <summary>
	/// NToolItem implements all functionality common to all NToolStrip items.
	/// </summary>
	public abstract class NToolItem : NUIItem, INToolItem
	{
		#region Fields
		[NonSerialized]
		internal INCommand		m_Command;
		[NonSerialized]
		[NReferenceFieldAttribute]
		internal INToolStrip				m_Strip;
		[NonSerialized]
		[NReferenceFieldAttribute]
		internal INToolItemContainer m_Container;

		#endregion

		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NToolItem()
		{
		}
		#endregion

		#region Overrides
		/// <summary>
		/// MinimumSize property
		/// </summary>
		public override System.Drawing.Size MinimumSize
		{	
			get
			{
				// The container's ItemSize acts as a floor per dimension. For example, a minimum
				// of 16x40 with an ItemSize of 24x24 gives 24x40.
				Size minSize = base.MinimumSize;
				
				if(m_Container == null)
					return minSize;

				Size itemSize = m_Container.ItemSize;
				
				int cx = Math.Max(minSize.Width, itemSize.Width);
				int cy = Math.Max(minSize.Height, itemSize.Height);

				return new Size(cx, cy);
			}
			set
			{
				base.MinimumSize = value;
			}
		}

        /// <summary>
        /// Resolves all references to items
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void UpdateReferences(INReferenceProvider provider)
		{
			base.UpdateReferences(provider);

            // The container is derived from the parent alone. The strip comes from the provider
            // and is cleared when there is none.
            m_Container = m_Parent as INToolItemContainer;
			if(provider != null)
                m_Strip = provider.ProvideReference(typeof(INToolStrip)) as INToolStrip;
			else
				m_Strip = null;
		}

		/// <summary>
		/// Overriden Visible property
		/// </summary>
		public override bool Visible
		{
			get
			{
				// An overflown item reports itself invisible even when base.Visible is true.
				// IsOverflown tells "hidden by overflow" apart from "hidden by user".
				if(m_StateFlags[BitIndex.m_iStateOverflown])
					return false;

				return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets the item style of this tool item.
		/// </summary>
		public override ItemStyle ItemStyle
		{
			get
			{
				ItemStyle commandStyle;

				// Step 1: Check if the value of this property is the default value.
				bool found;
				// If the ItemStyle slot is unset, the getter looks at the
				// command, then the container, then falls back to ImageAndText. A command value of
				// NotSet counts as unset, so lookup goes on to the container.
				object stored = m_Properties.GetValue(PropertyConstants.ItemStyle, out found);

				// Step 2: If we have the default value, we need to return resolved value
				if(!found)
				{
					// Check the command in which we belong
					if(m_ItemCommand != null)
					{
						object commandValue = m_ItemCommand.GetProperty(PropertyConstants.ItemStyle);

						if(commandValue is ItemStyle)
						{
							commandStyle = (ItemStyle)commandValue;
                            if (commandStyle != ItemStyle.NotSet)
                                return commandStyle;
						}
					}

					// The command does not return a resolved value,
					// so check the container in which this item belongs
					if(m_Container != null)
						return m_Container.DefaultItemStyle;

					// We have the default value and no parent is available so return default value
					return ItemStyle.ImageAndText;
				}

				// Step 3: The value of this property is set explicitly so return it
				return (ItemStyle)stored;
			}
			set
			{
				// The comparison uses the resolved value. Setting a value equal to the inherited
				// one is therefore a no-op and never stores an explicit entry.
				if(value == this.ItemStyle)
					return ;

				// First call the OnPropertyChanging method
				NPropertyChangingEventArgs args = new NPropertyChangingEventArgs(PropertyNames.PropItemStyle, value);
				this.OnPropertyChanging(args);
				
				// Check for cancel
				if(args.Cancel)
					return;

				// Get the new index value after the event
				value = (ItemStyle)args.NewValue;
				
				// NotSet removes the explicit entry, which restores inheritance from the command
				// or container. Storing NotSet would instead shadow that inheritance. The same
				// rule applies to the other slots: TextOrientation uses NotSet, ImageList uses null
				// and OverflowVisibility uses AsNeeded.
				if(value == ItemStyle.NotSet)
					m_Properties.Remove(PropertyConstants.ItemStyle);
				else
					m_Properties.SetValue(PropertyConstants.ItemStyle, value);

				// Call the OnItemStyleChanged method and fire the ItemStyleChanged event
				this.OnItemStyleChanged(EventArgs.Empty);

				// Call the OnPropertyChanged method
				this.OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropItemStyle, PropertyConstants.ItemStyle));
			}
		}
		#endregion

		#region INToolItem Implementation
		/// <summary>
		/// Called when a command is assigned to the item
		/// </summary>
		void INToolItem.OnCommandAssigned(INCommand comm)
		{
			// The base CanAssignCommand always returns false, so assigning a command throws unless
			// a subclass allows that command type.
			if(!this.CanAssignCommand(comm))
				throw new ArgumentException("The specified command may not be assigned to this item!");

			// Hold the new command
			this.OnCommandAssignedCore(comm);
		}

		/// <summary>
		/// Sets the overflown state of the item
		/// </summary>
		void INToolItem.SetOverflown(bool overflown)
		{
			// Hidden items never take an overflown state. Because the test reads base.Visible
			// rather than Visible, an item that is already overflown can still be un-overflown.
			if(!base.Visible)
				return ;

			this.SetOverflownCore(overflown);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Updates the visual state of an item based on the command to which it is assigned.
		/// </summary>
		public virtual void UpdateFromCommand()
		{	
			if(m_Command == null)
				return;

			// Get the current enabled state of this item and the state of the command
			bool bCommandEnabled = m_Command.CanExecute();
			// Only Disabled counts as disabled. Hot and Pressed count as enabled, so they are not
			// reset to Normal while the command can execute.
			bool bThisEnabled = (m_ItemState == ItemState.Disabled) ? false : true;

			// If they differ, update the theme state
			if(bCommandEnabled != bThisEnabled)
				this.SetItemState(bCommandEnabled ? ItemState.Normal : ItemState.Disabled);
		}

		/// <summary>
		/// IsOverflown property
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsOverflown
		{
			get { return m_StateFlags[BitIndex.m_iStateOverflown]; }
		}

		/// <summary>
		/// Strip property. Gets the NToolStrip object in which this item resides.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INToolStrip Strip
		{
			get { return this.m_Strip; }
		}

		/// <summary>
		/// Command property
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INCommand Command
		{
			get { return this.m_Command; }
		}

		/// <summary>
		/// Overriden Enabled property
		/// </summary>
		public override bool Enabled
		{
			get
			{
				// We are disabled if the strip in which we reside is disabled
				if(m_Strip != null && !this.m_Strip.Enabled)
					return false;

				// We are enabled if the command is in the enabled state
				if(m_Command != null)
					return m_Command.CanExecute();

				// No commands, determine using the state
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Requests the item to update. Typically this is done when the item
		/// or its super object changes and the item should adapt to the changes.
		/// </summary>
		public virtual void RequestItemUpdate()
		{
			if(m_Strip == null)
				return;

			// No-op while the item is not in a strip.
			m_Strip.UpdateItems(true, true);
		}
		#endregion

		#region Virtual Methods
		/// <summary>
		/// Performs specific processing when item is overflown
		/// </summary>
		protected virtual void SetOverflownCore(bool overflown)
		{
			m_StateFlags[BitIndex.m_iStateOverflown] = overflown;
		}

		/// <summary>
		/// Determines if a specified command can be assigned to this item
		/// </summary>
		protected virtual bool CanAssignCommand(INCommand comm)
		{
			return false;
		}

		/// <summary>
		/// Assigns the command and subscribes to changes
		/// </summary>
		protected virtual void OnCommandAssignedCore(INCommand comm)
		{
			// Keep the new tool command
			m_Command = comm;
			
			// Keep the new Nevron command
			m_ItemCommand = comm;

			// Runs after both command fields are set, so the enabled state syncs immediately with
			// the new command.
			this.UpdateFromCommand();
		}
		#endregion

		#region NUIItem Overrides
		/// <summary>
		/// Initializes fields and properties of this class to their default value.
		/// </summary>
		protected override void InitializeDefault()
		{
			// Call the base method.
			base.InitializeDefault();

			// Set new AutoSizeMask value
			m_AutoSizeMask = AutoSizeMask.Both;

			// Initialize states
			m_StateFlags[BitIndex.m_iStateOverflown] = false;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Orientation property
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Windows.Forms.Orientation Orientation
		{
			get
			{
				if(m_Container == null)
					return Orientation.Horizontal;

				Orientation orient = Orientation.Horizontal;
				
				switch(m_Container.ItemLayout)
				{
					case ItemLayout.VerticalStack:
					case ItemLayout.VerticalFlow:
						orient = Orientation.Vertical;
						break;
				}
				
				return orient;
			}
		}

		/// <summary>
		/// Gets or sets the padding.
		/// </summary>
		public override NPadding Padding
		{
			get 
			{ 
				// A padding modified on the item wins. Otherwise the strip supplies a per-item
				// padding, and the stored padding is used only when there is no strip.
				if(m_Padding.IsModified)
					return m_Padding;

				if(m_Strip != null)
					return this.m_Strip.GetItemPadding(this);

				return m_Padding;
			}
			set 
			{
				base.Padding = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the image list from which to get images for this item.
		/// </summary>
		public override System.Windows.Forms.ImageList ImageList
		{
			get
			{
				bool found;
				// Resolution order is an explicit value, then the command, then the strip. When a
				// command is assigned, its answer is final, even if null, and the strip's
				// ImageList is not consulted.
				object stored = m_Properties.GetValue(PropertyConstants.ImageList, out found);

				// The property is set explicitly, so return it
				if(found)
					return (System.Windows.Forms.ImageList)stored;

				// Check the command in which we belong
				if(m_ItemCommand != null)
					return m_ItemCommand.GetProperty(PropertyConstants.ImageList) as System.Windows.Forms.ImageList;
				
				// The command does not set the property, so check the strip
				if(m_Strip != null)
					return m_Strip.ImageList;
				
				// We have the default value and there is no parent so return default value
				return null;
			}
			set
			{
				if(this.ImageList == value)
					return;

				// First call the OnPropertyChanging method
				NPropertyChangingEventArgs args = new NPropertyChangingEventArgs(PropertyNames.PropImageList, value);
				this.OnPropertyChanging(args);
				
				// Check for cancel
				if(args.Cancel)
					return;

				// Get the new index value after the event
				value = args.NewValue as System.Windows.Forms.ImageList;
				
				// A null value removes the explicit entry, so the item falls back to the command's
				// or strip's ImageList rather than holding "no list".
				if(value == null)
					m_Properties.Remove(PropertyConstants.ImageList);
				else
					m_Properties.SetValue(PropertyConstants.ImageList, value);

				// Call the OnPropertyChanged method
				this.OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropImageList, PropertyConstants.ImageList));
			}
		}

		/// <summary>
		/// Gets or sets the text orientation.
		/// </summary>
		public override TextOrientation TextOrientation
		{
			get
			{
				// Step 1: Check if the value of this property is the default value.
				bool found;
				// Only VerticalStack turns text to Vertical90. VerticalFlow keeps horizontal text,
				// even though Orientation reports Vertical for both layouts.
				object stored = m_Properties.GetValue(PropertyConstants.TextOrientation, out found);

				// Step 2: If we have the default value, we need to return resolved value
				if(!found)
				{
					// Check the command in which we belong
					if(m_ItemCommand != null)
					{
						object commandValue = m_ItemCommand.GetProperty(PropertyConstants.TextOrientation);

						if(commandValue is TextOrientation)
						{
							TextOrientation commandOrientation = (TextOrientation)commandValue;
							if(commandOrientation != TextOrientation.NotSet)
								return commandOrientation;
						}
					}

					// The command does not set the property, so check the container
					if(m_Container == null)
						return TextOrientation.Horizontal;
				
					TextOrientation eText = TextOrientation.Horizontal;
					switch(m_Container.ItemLayout)
					{
						case ItemLayout.VerticalStack:
							eText = TextOrientation.Vertical90;
							break;
					}
				
					return eText;
				}

				// Step 3: The value of this property is set explicitly so return it
				return (TextOrientation)stored;
			}
			set
			{
				if(this.TextOrientation == value)
					return;

				// First call the OnPropertyChanging method
				NPropertyChangingEventArgs args = new NPropertyChangingEventArgs(PropertyNames.PropTextOrientation, value);
				this.OnPropertyChanging(args);
				
				// Check for cancel
				if(args.Cancel)
					return;

				// Get the new index value after the event
				value = (TextOrientation)args.NewValue;
				
				if(value == TextOrientation.NotSet)
					m_Properties.Remove(PropertyConstants.TextOrientation);
				else
					m_Properties.SetValue(PropertyConstants.TextOrientation, value);

				// Call the OnPropertyChanged method
				this.OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropTextOrientation, PropertyConstants.TextOrientation));
			}
		}

		/// <summary>
		/// Gets or sets the image text relation
		/// </summary>
		public override ImageTextRelation ImageTextRelation
		{
			get
			{
				// Step 1: Check if the value of this property is the default value.
				bool found;
				// A command value of Automatic counts as unset. With no container or command
				// answer, ImageBeforeText is used, and VerticalStack gives ImageAboveText.
				object stored = m_Properties.GetValue(PropertyConstants.ImageTextRelation, out found);

				// Step 2: If we have the default value, we need to return resolved value
				if(!found)
				{
					// Check the command in which we belong
					if(m_ItemCommand != null)
					{
						object commandValue = m_ItemCommand.GetProperty(PropertyConstants.ImageTextRelation);

						if(commandValue is ImageTextRelation)
						{
							ImageTextRelation commandRelation = (ImageTextRelation)commandValue;
							
							if(commandRelation != ImageTextRelation.Automatic)
								return commandRelation;
						}
					}

					// The command does not set the property, so check the container
					// and return the relation for its layout
					if(m_Container == null)
						return ImageTextRelation.ImageBeforeText;
					
					ImageTextRelation relation = ImageTextRelation.ImageBeforeText;
					switch(m_Container.ItemLayout)
					{
						case ItemLayout.VerticalStack:
							relation = ImageTextRelation.ImageAboveText;
							break;
					}

					return relation;
				}
				
				// Step 3: The value of this property is set explicitly so return it
				return (ImageTextRelation)stored;
			}
			set
			{
				// Setting goes to the base implementation. The getter reads the ImageTextRelation
				// slot directly, so the base setter must store into that slot for the value to be
				// seen.
				base.ImageTextRelation = value;
			}
		}

		/// <summary>
		/// Gets or sets the overflow visibility.
		/// </summary>
		public virtual OverflowVisibility OverflowVisibility
		{
			get
			{
				// Step 1: Check if the value of this property is the default value.
				bool found;
				// Unlike the other resolved properties, this one takes any OverflowVisibility the
				// command returns, and never consults the container. AsNeeded is the default, and
				// storing AsNeeded clears the slot.
				object stored = m_Properties.GetValue(PropertyConstants.OverflowVisibility, out found);

				// Step 2: If we have the default value, we need to return resolved value
				if(!found)
				{
					// Check the command in which we belong
					if(m_ItemCommand != null)
					{
						object commandValue = m_ItemCommand.GetProperty(PropertyConstants.OverflowVisibility);

						if(commandValue is OverflowVisibility)
							return (OverflowVisibility)commandValue;
					}

					// We have the default value and no command is available so return default value
					return OverflowVisibility.AsNeeded;
				}

				// Step 3: The value of this property is set explicitly so return it
				return (OverflowVisibility)stored;
			}
			set
			{
				if(this.OverflowVisibility == value)
					return;

				// First call the OnPropertyChanging method
				NPropertyChangingEventArgs args = new NPropertyChangingEventArgs(PropertyNames.PropOverflowVisibility, value);
				this.OnPropertyChanging(args);
				
				// Check for cancel
				if(args.Cancel)
					return;

				// Get the new index value after the event
				value = (OverflowVisibility)args.NewValue;
				
				// AsNeeded doubles as the "unset" marker, so an item can't pin AsNeeded explicitly
				// against a command that says otherwise.
				if(value == OverflowVisibility.AsNeeded)
					m_Properties.Remove(PropertyConstants.OverflowVisibility);
				else
					m_Properties.SetValue(PropertyConstants.OverflowVisibility, value);

				// Call the OnPropertyChanged method
				this.OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropOverflowVisibility, PropertyConstants.OverflowVisibility));
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Determines whether the OverflowVisibility property should be serialized
		/// </summary>
		protected virtual bool ShouldSerializeOverflowVisibility()
		{
			// This reads the resolved value, so a value that comes from the command alone still
			// counts as non-default and is serialized.
			return this.OverflowVisibility != OverflowVisibility.AsNeeded;
		}

		/// <summary>
		/// Determines whether the AutoSizeMask property should be serialized
		/// </summary>
		protected override bool ShouldSerializeAutoSizeMask()
		{
			return m_AutoSizeMask != AutoSizeMask.Both;
		}
		#endregion
	}
	#endregion

	#region NButtonItem
	/// <summary>
	/// NButtonItem is a NToolItem that can execute commands and can have different checked
	/// states and react to mouse clicks.
	/// </summary>
	public class NButtonItem : NToolItem
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NButtonItem()
		{
		}
		#endregion

		#region Overrides
		/// <summary>
		/// The InitializeDefault method initializes fields and properties of this class
		/// to their default value.
		/// </summary>
		protected override void InitializeDefault()
		{
			// Call the base method.
			base.InitializeDefault();

			// Initialize states
			m_StateFlags[BitIndex.m_iStateAutoCheck] = false;
			m_StateFlags[BitIndex.m_iStateChecked]	= false;

			m_PartStateInfo.ClassId = 1;
			m_PartStateInfo.PartId = 3;
			m_PartStateInfo.StateId = 0;
		}

		/// <summary>
		/// The ProcessMouseUp method is called when the NEventRouter recieves a MouseUp
		/// event from the mouse and wants to pass it to the item.
		/// </summary>
		/// <param name="e">NMouseEventArgs that containst the event arguments.</param>
		protected override void ProcessMouseUp(NMouseEventArgs e)
		{
			// Call the base class method.
			base.ProcessMouseUp(e);

			// Check if the mouse button is the action button
			if(e.NativeArgs.Button != this.ActionButton)
				return;

			// Check if we are auto-check item
			if(!AutoCheck)
				return;

			// Check that we have been clicked.
			Point pointAbs = new Point(e.NativeArgs.X, e.NativeArgs.Y);
			// The toggle happens only if the release point is still over the item, so dragging off
			// the item before releasing cancels the check.
			bool bChecked = HitTest(pointAbs, NHitTestContext.Default);		
			
			// If the mouse is still over us, check
			if(bChecked)
				this.Checked = !this.Checked;
		}

		/// <summary>
		/// The OnClick method fires the Click event.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			NButtonCommand comm = m_Command as NButtonCommand;

			// The command is notified before the Click event fires.
			if(comm != null)
				comm.OnItemClick(this, e);
	
			base.OnClick(e);
		}

		/// <summary>
		/// The CanAssignCommand method determines if a command is of correct type
		/// </summary>
		protected override bool CanAssignCommand(INCommand comm)
		{
			return (comm is NButtonCommand);
		}


		/// <summary>
		/// The StateIdFromItemState method determines the theme state id
		/// for a specified item state, in the color theme of the NToolItem.
		/// </summary>
		/// <param name="state">The item state to determine the state id from.</param>
		protected override int StateIdFromItemState(ItemState state)
		{
			// If we are checked, we have diffeent state ids
			bool bChecked = this.Checked;

			// Determine and return state id
			int iStateId = -1;

			switch(state)
			{
				case ItemState.Disabled:
					iStateId = (int)ToolItemButtonState.Disabled;
					break;
			
				case ItemState.Normal:
					// Checked selects distinct Normal and Hot theme states. Pressed and Disabled
					// ignore Checked. Any other ItemState yields -1.
					iStateId = bChecked ?  (int)ToolItemButtonState.Checked : (int)ToolItemButtonState.Normal;
					break;

				case ItemState.Hot:
					iStateId = bChecked ? (int)ToolItemButtonState.CheckedHot : (int)ToolItemButtonState.Hot;
					break;

				case ItemState.Pressed:
					iStateId = (int)ToolItemButtonState.Pressed;
					break;
			}
			
			// In this method you should return the theme state id from a particular object
			return iStateId;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Checked property. Gets or sets if this item is checked. When the item
		/// is bound to a command, the state of the command is used.
		/// </summary>
		public virtual bool Checked
		{
			get
			{
				NButtonCommand buttonComm = m_Command as NButtonCommand;
				if(buttonComm != null)
					return buttonComm.Checked;
				
				return m_StateFlags[BitIndex.m_iStateChecked];
			}
			set
			{
				if(this.Checked == value)
					return;

				// this is a button item that supports different check states, set the check state
				NButtonCommand buttonComm = m_Command as NButtonCommand;
				// With a button command, the command owns the checked state. The item's own flag
				// and visual state are left untouched here.
				if(buttonComm != null)
				{
					buttonComm.Checked = value;
					return;
				}
				
				// no command, so store the value in the item
				m_StateFlags[BitIndex.m_iStateChecked] = value;
				// Without a command, the theme state is refreshed so the checked look appears at
				// once.
				this.SetState(this.StateIdFromItemState(m_ItemState));
			}
		}

		/// <summary>
		/// AutoCheck property. Gets or sets if this item's checked state
		/// is automatically toggled when the user clicks it.
		/// </summary>
		public virtual bool AutoCheck
		{
			get
			{
				NButtonCommand buttonComm = m_Command as NButtonCommand;
				if(buttonComm != null)
					return buttonComm.AutoCheck;
				
				return m_StateFlags[BitIndex.m_iStateAutoCheck];
			}
			set
			{
				// This compares against the stored flag, not the resolved value. The write is
				// dropped while a button command is assigned, because the command's AutoCheck is
				// then returned.
				if(m_StateFlags[BitIndex.m_iStateAutoCheck] == value)
					return;

				// when a command is assigned, the command determines the value
				NButtonCommand buttonComm = m_Command as NButtonCommand;
				if(buttonComm != null)
					return;

				// store the value only when no command is set
				m_StateFlags[BitIndex.m_iStateAutoCheck] = value;
			}
		}
		#endregion
	}
	#endregion

	#region NCaptionButtonItem
	/// <summary>
	/// NCaptionButton is a Nevron tool item that represents a button that can
	/// be used as a minimize, maximize or close button for a Nevron window capion.
	/// </summary>
	public class NCaptionButtonItem : NButtonItem
	{
		#region Fields
		internal NCaptionElement m_Caption;

		internal CommonGlyphs m_eCommonGlyph;
		internal NUIItemImageSet m_ImageSet;
		internal Size m_GlyphSize;
		#endregion

		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NCaptionButtonItem()
		{
		}
		#endregion

		#region NToolItem Overrides
		/// <summary>
		/// Resolves all references to items
		/// </summary>
		public override void UpdateReferences(INReferenceProvider provider)
		{
			base.UpdateReferences(provider);

			// Must run after the base call, so the caption is resolved from the same parent the
			// container uses.
			m_Caption = m_Parent as NCaptionElement;
		}

		/// <summary>
		/// The CacheCurrentRenderer method gets the renderer of our parent
		/// NUIItemContainer object. This method is called when the current renderer is null
		/// and so we need to get a new one.
		/// </summary>
		protected override INUIRenderer CacheCurrentRenderer()
		{
			if(m_Caption == null)
				return null;
			return m_Caption.Renderer;
		}

		/// <summary>
		/// Overriden PaintContent method
		/// </summary>
		protected override void PaintContent(NPaintContext context)
		{
		}
		#endregion

		#region NUIItem Overrides
		/// <summary>
		/// CalcPreferredSize method
		/// </summary>
		protected override Size CalcPreferredSize()
		{
			if(m_Caption == null)
				return Size.Empty;
				
			// All caption buttons share the caption's button size. Without a caption the preferred
			// size is empty.
			return m_Caption.m_ButtonSize;
		}

		/// <summary>
		/// PerformDispose method
		/// </summary>
		protected override void PerformDispose()
		{		
			base.PerformDispose();
		}

		/// <summary>
		/// OnClick method
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// The caption is notified after the base click, which means after any command has also
			// been notified.
			if(m_Caption != null)
				m_Caption.OnButtonItemClick(this);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// ImageSet property
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NUIItemImageSet ImageSet
		{
			get { return m_ImageSet; }
		}

		/// <summary>
		/// Gets or sets the common glyph of this button
		/// </summary>
		public CommonGlyphs Glyph
		{	
			get { return m_eCommonGlyph; }
			set 
			{
				m_eCommonGlyph = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the glyph
		/// </summary>
		public Size GlyphSize
		{
			get
			{
				return m_GlyphSize;
			}
			set
			{
				m_GlyphSize = value;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Determines whether the OverflowVisibility property should be serialized
		/// </summary>
		protected override bool ShouldSerializeOverflowVisibility()
		{
			// Caption buttons never serialize OverflowVisibility, whatever its value.
			return false;
		}
		#endregion
	}
	#endregion

	#region NCaptionContent
	/// <summary>
	/// The NCaptionContent class is the class to which the caption text
	/// will be bound.
	/// </summary>
	public class NCaptionContent : NToolItem
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NCaptionContent()
		{
		}
		#endregion

		#region NToolItem Overrides
		/// <summary>
		/// The CacheCurrentRenderer method gets the renderer of our parent
		/// NUIItemContainer object. This method is called when the current renderer is null
		/// and so we need to get a new one.
		/// </summary>
		protected override INUIRenderer CacheCurrentRenderer()
		{
			// The renderer comes from the parent visual element. With no such parent, the result
			// is null.
			NVisualElement vis = m_Parent as NVisualElement;
			if(vis == null)
				return null;

			return vis.Renderer;
			
		}

		#endregion

		#region NUIItem Overrides
		/// <summary>
		/// The InitializeDefault method initializes fields and properties of this class
		/// to their default value.
		/// </summary>
		protected override void InitializeDefault()
		{
			// Call the base method.
			base.InitializeDefault();

			// Modify the states
			m_StateFlags[BitIndex.m_iStateKeyboardInputEnabled] = false;
			// Caption content takes neither keyboard nor mouse input, so it never becomes hot or
			// pressed.
			m_StateFlags[BitIndex.m_iStateMouseInputEnabled] = false;


			// The text is kept to one line, with an ellipsis at the end when it is too long.
			NGdiTextFormat textFormat = new NGdiTextFormat(0);
			textFormat.EndEllipsis = true;
			textFormat.SingleLine = true;
			textFormat.WordBreak = false;
			textFormat.ExpandTabs = true;

			this.GdiTextFormat = textFormat;

			m_PartStateInfo.ClassId = 2;
			m_PartStateInfo.PartId = 1;
			m_PartStateInfo.StateId = 0;	

			// Unlike other tool items, the caption content does not auto-size in either direction.
			m_AutoSizeMask = AutoSizeMask.None;
		}
		#endregion
	}
	#endregion
}
