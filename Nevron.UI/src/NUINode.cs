/*
 * Base node for the UI tree. It tracks its parent and reference provider, a suspend counter,
 * per-node state bits and a property storage, and raises property-change notifications. A node
 * gets its parent when a container calls UpdateReferences with itself as provider, and ancestry
 * walks such as RootNode and GetAnyParentSuspended then follow ParentNode links upward.
 * Property-change events first bubble to an INUINodeContainer parent and then go to local handlers
 * kept in the inherited event list. Disposal clears the references and the property storage.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// The node is a base class for all controls and managers.
	/// </summary>
	public abstract class NUINode : 
        NDisposableObject, 
        Nevron.UI.INUINode, 
        Nevron.UI.INSuspendable
    {
        #region Constructors

		public NUINode()
		{
		}

        #endregion

        #region Static Fields

        /// <summary>
        /// These static key objects identify the two events in the shared EventHandlerList, so each
        /// instance keeps one list entry per event instead of separate delegate fields.
        /// </summary>
        private static readonly object s_PropertyChangingKey = new object();
        private static readonly object s_PropertyChangedKey = new object();

        #endregion

		#region Not Serialized Fields

		/// <summary>
		/// Holds per-node booleans addressed by BitIndex masks; defaults are set in
		/// InitializeDefault.
		/// </summary>
		[NonSerialized]
        internal BitVector32 m_StateFlags;

        /// <summary>
        /// Created in InitializeDefault, queried by ContainsPropEntry and emptied by
        /// PerformDispose.
        /// </summary>
        [NonSerialized]
        protected internal Nevron.Dom.NSequentialPropertyStorage m_Properties;

		/// <summary>
		/// Nesting counter: each Suspend adds one and each Resume subtracts one, clamped so it
		/// never goes below zero.
		/// </summary>
		[NonSerialized]
		internal int m_iSuspendState;

        /// <summary>
        /// Set only through UpdateReferences, from the provider's INNode reference, and reset to
        /// null when the provider is null.
        /// </summary>
        [NonSerialized]
        [NReferenceField()]
        internal Nevron.Dom.INNode m_Parent;

        [NonSerialized]
        [NReferenceField]
        internal INReferenceProvider m_Provider;

		#endregion

        #region INReferenceHolder Implementation

        /// <summary>
        /// The provider is stored for GetReferenceProvider and asked for the parent; passing null
        /// detaches the node, as RemoveChildAt and PerformDispose do.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void UpdateReferences(INReferenceProvider provider)
        {
            this.m_Provider = provider;
            if(provider != null)
            {
                this.m_Parent = provider.ProvideReference(typeof(INNode)) as INNode;
            }
            else
            {
                this.m_Parent = null;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void CreateNonSerializedObjects()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Nevron.Utility.INReferenceProvider GetReferenceProvider()
        {
            return this.m_Provider;
        }

        #endregion

        #region INUINode Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Nevron.Dom.INNode ParentNode
        {
            get
            {
                return this.m_Parent;
            }
        }

        /// <summary>
        /// Returns the topmost ancestor, not this node. For a chain this → A → B where B has no
        /// parent, the loop returns B; a node with no parent returns null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Nevron.Dom.INNode RootNode
        {
            get
            {
                Nevron.Dom.INNode parent = this.m_Parent;
                while(parent != null)
                {
                    Nevron.Dom.INNode newParent = parent.ParentNode;
                    if(newParent == null)
                        return parent;

                    parent = newParent;
                }

                return null;
            }
        }

        /// <summary>
        /// Checks ancestors only, not this node, and stops at the first parent that is not an
        /// INUINode.
        /// </summary>
        public virtual bool GetAnyParentSuspended()
        {
            INUINode parent = this.m_Parent as INUINode;
            while(parent != null)
            {
                if(parent.IsSuspended)
                    return true;
                parent = parent.ParentNode as INUINode;
            }
            return false;
        }

        /// <summary>
        /// The argument is a BitVector32 bit mask, such as a BitIndex constant, not a bit position.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool GetState(int mask)
        {
            return this.m_StateFlags[mask];
        }

        public virtual bool ContainsPropEntry(int propConstant)
        {
            return this.m_Properties.Contains(propConstant);
        }

        #endregion

        #region INSuspendable Implementation

        public virtual void Suspend()
        {
            this.m_iSuspendState++;
        }

        public virtual void Resume()
        {
            this.Resume(false);
        }

        /// <summary>
        /// Example: after two Suspend calls, the first Resume(true) leaves the count at one and
        /// returns, and the second reaches zero and calls UpdateAfterResume. A Resume at zero is
        /// clamped back to zero and, with update set, still calls UpdateAfterResume.
        /// </summary>
        public virtual void Resume(bool update)
        {
            this.m_iSuspendState--;
            this.m_iSuspendState = Math.Max(0, this.m_iSuspendState);

            if(this.m_iSuspendState != 0)
                return;

            if(update)
                this.UpdateAfterResume();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSuspended
        {
            get
            {
                return !(m_iSuspendState == 0);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property is about to change.
        /// </summary>
        public event NPropertyChangingEventHandler PropertyChanging
        {
            // Handlers are stored under s_PropertyChangingKey in the inherited event list that
            // InitializeDefault creates.
            add
            {
                this.Events.AddHandler(s_PropertyChangingKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(s_PropertyChangingKey, value);
            }
        }

        /// <summary>
        /// Occurs when a property has been changed.
        /// </summary>
        public event NPropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this.Events.AddHandler(s_PropertyChangedKey, value);
            }

            remove
            {
                this.Events.RemoveHandler(s_PropertyChangedKey, value);
            }
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Forwards the original sender unchanged, so the container receives the node where the
        /// change started; nothing happens when the parent is not an INUINodeContainer.
        /// </summary>
        public virtual void BubblePropertyChanging(INUINode sender,  NPropertyChangingEventArgs e)
        {
            INUINodeContainer parent = this.m_Parent as INUINodeContainer;
            if(parent != null)
                parent.OnChildPropertyChanging(sender, e);
        }
        public virtual void BubblePropertyChanged(INUINode sender, NPropertyChangedEventArgs e)
        {
            INUINodeContainer parent = this.m_Parent as INUINodeContainer;
            if(parent != null)
                parent.OnChildPropertyChanged(sender, e);
        }

        #endregion

        #region Methods - Public 

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void SetNodeState(int key, bool value)
        {
            m_StateFlags[key] = value;
        }

        #endregion

		#region Methods - Protected 

        /// <summary>
        /// Runs from the NDisposableObject constructor, before derived constructor bodies. A new
        /// BitVector32 has every bit cleared, so only ShouldBubblePropertyChanged starts true,
        /// which matches the DefaultValue attributes below.
        /// </summary>
        protected override void InitializeDefault()
        {
		    base.InitializeDefault();

 		    this.m_StateFlags = new BitVector32();
            this.m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanged] = true;
            this.m_Properties = new Nevron.Dom.NSequentialPropertyStorage();
		}

        #region Methods - Event Handling

        protected internal virtual void OnParentPropertyChanging(Nevron.Dom.INNode sender,  NPropertyChangingEventArgs e)
        {
        }
        protected internal virtual void OnParentPropertyChanged(Nevron.Dom.INNode sender,  NPropertyChangedEventArgs e)
        {
        }
        protected internal virtual void OnParentNodeChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Bubbling runs before the local handlers, so an ancestor can set the cancel flag; when it
        /// does, this node's PropertyChanging handlers are skipped.
        /// </summary>
        protected virtual void OnPropertyChanging(NPropertyChangingEventArgs e)
        {
            //propagate the event upwards
            if(this.m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanging])
                this.BubblePropertyChanging(this, e);

            //expose the event if needed, unless the cancelation flag has been set
            if(e.m_bCancel)
                return;

            NPropertyChangingEventHandler pch = this.Events[s_PropertyChangingKey] as NPropertyChangingEventHandler;
            if(pch != null)
                pch(this, e);
        }

        /// <summary>
        /// Unlike the changing path, there is no cancel check. The preferred-size and render-cache
        /// bits are always marked dirty, then the event bubbles if enabled, and then the local
        /// handlers run.
        /// </summary>
        protected virtual void OnPropertyChanged(NPropertyChangedEventArgs e)
        {
            //indicate that the pref size and the render cache are invalid
            this.m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
            this.m_StateFlags[BitIndex.m_iStateRenderCacheDirty] = true;

            //propagate the event upwards
            if(this.m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanged])
                this.BubblePropertyChanged(this, e);

            NPropertyChangedEventHandler pch = this.m_Events[s_PropertyChangedKey] as NPropertyChangedEventHandler;
            if(pch != null)
                pch(this, e);
        }

        #endregion

        #region Methods - Transition Events

        /// <summary>
        /// Hook that Resume(true) calls once the suspend count reaches zero; it is empty here.
        /// </summary>
        protected virtual void UpdateAfterResume()
        {
        }
        #endregion

        #region Dispose

        /// <summary>
        /// The base call disposes the event list and sets it to null first. Then
        /// UpdateReferences(null) clears the parent and provider, and the property storage is
        /// emptied. Disposed handlers have already run, because Dispose raises that event before
        /// PerformDispose.
        /// </summary>
        protected override void PerformDispose()
        {
            base.PerformDispose();
			
			// Clear references.
			this.UpdateReferences(null);

			// Clear contents of the collection.
			m_Properties.Clear();
		}

		#endregion

		#endregion

		#region Properties 

        /// <summary>
        /// Gets or sets a value whether this node will bubble its property changing 
        /// event up in the parent chain.
        /// </summary>
        [Description("Gets or sets a value whether this node will bubble its property changing event up in the parent chain.")]
        [DefaultValue(false)]
        public bool ShouldBubblePropertyChanging
        {
            // Stored in the state bits and starts false, because InitializeDefault leaves this bit
            // cleared.
            get
            {
                return m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanging];
            }
            set
            {
                m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanging] = value;
            }
        }

		/// <summary>
        /// Gets or sets a value whether this node will bubble its property changed 
		/// event up in the parent chain.
		/// </summary>
        [Description("Gets or sets a value whether this node will bubble its property changed event up in the parent chain.")]
        [DefaultValue(true)]
        public bool ShouldBubblePropertyChanged
		{
			// Starts true from InitializeDefault. When it is false, OnPropertyChanged still raises
			// the local handlers but does not call BubblePropertyChanged.
			get
			{
				return this.m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanged];
			}
			set
			{
				this.m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanged] = value;
			}
		}
		#endregion
    }
}
