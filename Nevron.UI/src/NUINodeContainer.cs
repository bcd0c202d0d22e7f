/*
 * Keeps a node's children in an ArrayList and answers tree queries over them (filtered children,
 * descendants to a depth limit, counts, membership and position), recursing into children that are
 * themselves containers. It also acts as the reference provider for its children: it answers type
 * requests with itself or passes them up its own provider chain, and it resolves an event sink
 * service the same way. Insert, remove and reorder hooks report changes to that service and to the
 * moved child, and NUINodeComposite drives those hooks. Property changes are passed down to direct
 * NUINode children when the tunnel flags are set, and each child container passes them on by its
 * own flags.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
    ///  <summary>
    /// Base class for UI nodes which contain child nodes.
    /// </summary>
    public abstract class NUINodeContainer : 
        NUINode,
        INUINodeContainer
    {
        #region Constructors

        public NUINodeContainer()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Read after each local change and each change arriving from the parent, to decide whether
        /// it is passed on to the children; InitializeDefault sets the defaults.
        /// </summary>
        internal bool m_bTunnelPropertyChanging;
        internal bool m_bTunnelPropertyChanged;

        /// <summary>
        /// Created in InitializeDefault; every query and the swap in SetChildIndex read this list
        /// directly, and NUINodeComposite inserts into and removes from it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal ArrayList m_arrChildren;

        /// <summary>
        /// Resolved from the provider in UpdateReferences and set to null with it; while it is
        /// null, the inserted, removed and index-changed hooks skip the service.
        /// </summary>
        [NonSerialized]
        [NReferenceField]
        internal NNodeEventSinkService m_EventSinkService;

        #endregion

        #region NReferenceProvider Implementation

        /// <summary>
        /// Answers with itself if it matches the requested type, and otherwise defers up the
        /// provider chain; null means nothing matched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object ProvideReference(Type referenceType)
        {
            // Example: a child calling ProvideReference(typeof(INNode)) gets this container, which
            // is how NUINode.UpdateReferences finds its parent.
            if(referenceType.IsInstanceOfType(this))
                return this;
            // In a tree built through InsertChild, each provider is the parent container, so the
            // request climbs the ancestors until one of them matches.
            if(this.m_Provider != null)
                return this.m_Provider.ProvideReference(referenceType);
            return null;
        }

        public override void UpdateReferences(INReferenceProvider provider)
        {
            // The base call sets the parent and provider first; the service lookup then uses the
            // same provider.
            base.UpdateReferences(provider);
            if(provider != null)
            {
                this.m_EventSinkService = provider.ProvideReference(typeof(NNodeEventSinkService)) as NNodeEventSinkService;
            }
            else
            {
                this.m_EventSinkService = null;
            }
        }

        #endregion

        #region INodeContainer Members

        /// <summary>
        /// A null filter returns every child in order; otherwise only the children the filter
        /// accepts, in order.
        /// </summary>
        public NNodeList Children
        (
            INFilter filter
        )
        {
            // The unfiltered case passes the whole child list to the NNodeList constructor instead
            // of looping.
            if(filter == null)
                return new NNodeList(this.m_arrChildren);
            
            NNodeList childList = new NNodeList();

            int iCount = this.m_arrChildren.Count;

            INNode child;
            for(int i = 0; i < iCount; i++)
            {
                child = (INNode)this.m_arrChildren[i];
                if(filter.Filter(child))
                    childList.Add(child);
            }

            return childList;
        }

        public virtual NNodeEnumerator GetEnumerator
        (
            INFilter filter
        )
        {
            // The filter goes to the enumerator; the parameterless overload below is the
            // unfiltered case that foreach uses.
            return new NNodeEnumerator(this, filter);
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new NNodeEnumerator(this, null);
        }

        public int IndexOfChild
        (
            INNode node
        )
        {
            // Returns -1 when the node is not a direct child; entries are matched with Equals.
            return this.m_arrChildren.IndexOf(node);
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so results from several calls add up.
        /// </summary>
        public void AccumulateChildren
        (
            INFilter filter,
            NNodeList list
        )
        {
            // A null list throws even when the container has no children.
            if(list == null)
                throw new ArgumentNullException("list");

            if(filter == null)
            {
                 list.AddRange(this.m_arrChildren);
                 return;
            }

            INNode child;
            int count = this.m_arrChildren.Count;
            for(int i = 0; i < count; i++)
            {
                child = (INNode)this.m_arrChildren[i];
                if(filter.Filter(child))
                    list.Add(child);
            }
        }

        public NNodeList Descendants
        (
            INFilter filter,
            int depth
        )
        {
            // Each call starts a fresh list, so results don't add up here the way they do with
            // AccumulateDescendants.
            NNodeList list = new NNodeList();
            this.AccumulateDescendants(filter, depth, list);
            return list;
        }

        public bool IsChild
        (
            INNode node
        )
        {
            // Checks direct children only; IsDescendant looks deeper.
            return this.m_arrChildren.Contains(node);
        }

        public int ChildrenCount
        (
            INFilter filter
        )
        {
            if(filter == null)
                return this.m_arrChildren.Count;
            
            int iCount = this.m_arrChildren.Count;
            int counter = 0;
            for(int i = 0; i < iCount; i++)
            {
                if(filter.Filter(this.m_arrChildren[i]))
                    counter ++;
            }

            return counter;
        }

        /// <summary>
        /// The two positions are swapped, not shifted: the node trades places with the one at
        /// index. Returns the old index. Example: [A,B,C] with C moved to 0 gives [C,B,A].
        /// </summary>
        public int SetChildIndex
        (
            INNode node,
            int index
        )
        {
            if(!m_arrChildren.Contains(node))
                throw new ArgumentException("The specified node is not a child of this container", "node");
            // Only an existing position is allowed (0..Count-1), so a node cannot be moved to the
            // end slot past the last child.
            if(index < 0 || index > m_arrChildren.Count - 1)
                throw new IndexOutOfRangeException("index");

            int iOld = m_arrChildren.IndexOf(node);
            if(index == iOld)
                return iOld;

            // Example: [A,B,C] with C moved to 0 calls OnIndexChanging(C,2,0), swaps, calls
            // OnIndexChanged(C,0,2) and returns 2. A also moves but gets no hook call.
            this.OnIndexChanging(node, iOld, index);

            object oTmp = m_arrChildren[index];
            m_arrChildren[index] = node;
            m_arrChildren[iOld] = oTmp;
            // The arguments are in (new, old) order, matching the curIndex and oldIndex parameters
            // of OnIndexChanged.
            this.OnIndexChanged(node, index, iOld);

            return iOld;
        }
        
        /// <summary>
        /// The depth is -1 for no limit and 0 for direct children only; each nested level uses up
        /// one.
        /// </summary>
        public bool IsDescendant
        (
            INNode node,
            int depth
        )
        {
            // Direct children are checked before the depth test, so depth 0 still finds them.
            if(m_arrChildren.Contains(node))
                return true;

            if(depth == 0)
                return false;
            // Example: depth 1 does not match a direct child, becomes 0, and each child container
            // then checks only its own children, so depth n searches n+1 levels; -1 passes down
            // unchanged.
            if(depth != -1)
                depth--;

            int iCount = m_arrChildren.Count;
            INNodeContainer cont;
            for(int i = 0; i < iCount; i++)
            {
                // Children that are not containers are leaves and are not searched.
                cont = m_arrChildren[i] as INNodeContainer;
                if(cont != null && cont.IsDescendant(node, depth))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// With depth 0 only direct children are counted; otherwise the filtered children plus each
        /// child container's descendants at depth-1.
        /// </summary>
        public int DescendantsCount
        (
            INFilter filter,
            int depth
        )
        {
            if(depth == 0)
                return ChildrenCount(filter);
            
            if(depth != -1)
                depth --;
            
            // Example: null filter and depth -1, with children A (a container holding two nodes)
            // and B (a leaf): 2 direct children plus A's 2 gives 4.
            int count = this.ChildrenCount(filter);
            
            int iCount = m_arrChildren.Count;
            INNodeContainer cont;
            for(int i = 0; i < iCount; i++)
            {
                cont = m_arrChildren[i] as INNodeContainer;
                if(cont != null)
                    count += cont.DescendantsCount(filter, depth);
            }

            return count;
        }

        public INNode GetChildAt
        (
            int index
        )
        {
            // An index outside 0..Count-1 makes the ArrayList indexer throw
            // ArgumentOutOfRangeException.
            return (INNode)m_arrChildren[index];
        }

        /// <summary>
        /// Adds each child before its descendants (pre-order); the filter decides only what gets
        /// listed, never whether a subtree is searched.
        /// </summary>
        public void AccumulateDescendants
        (
            INFilter filter,
            int depth,
            NNodeList list
        )
        {
            // At depth 0 only direct children are listed, through the same filter.
            if(depth == 0)
            {
                AccumulateChildren(filter, list);
                return;
            }

            if(depth != -1)
                depth --;

            int iCount = m_arrChildren.Count;
            INNode child;
            INNodeContainer cont;
            for(int i = 0; i < iCount; i++)
            {
                // Entries that are not INNode are skipped, with no cast exception.
                child = m_arrChildren[i] as INNode;
                if(child != null)
                {
                    if(filter == null || filter.Filter(child))
                        list.Add(child);
                    
                    cont = child as INNodeContainer;
                    if(cont != null)
                        cont.AccumulateDescendants(filter, depth, list);
                }
            }
        }

        #region Tunneling

        /// <summary>
        /// Empty hook; NUINode.BubblePropertyChanging calls it on the parent when the child's
        /// bubble flag is set.
        /// </summary>
        public virtual void OnChildPropertyChanging(INUINode sender, NPropertyChangingEventArgs e)
        {
            
        }

        /// <summary>
        /// Empty hook, called the same way from NUINode.BubblePropertyChanged.
        /// </summary>
        public virtual void OnChildPropertyChanged(INUINode sender,  NPropertyChangedEventArgs e)
        {
        }

        public virtual void OnChildContextMenuRequested(INUINode sender, NContextMenuEventArgs e)
        {
        }

        #endregion

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Runs before the node is in the list, so queries here still see the old children.
        /// </summary>
        protected virtual void OnInserting(int index, INNode node)
        {
        }
        protected virtual void OnInserted(int index, INNode node)
        {
            if(this.m_EventSinkService != null)
            {
                // When InsertChild calls this, the node is already in the list and its references
                // point at this container.
                this.m_EventSinkService.FireNodeInserted(this, node);
            }

            NUINode uiNode = node as NUINode;
            if(uiNode != null)
            {
                // The child hears of its new parent only after the service has been told;
                // NUINode's own version of this hook does nothing.
                uiNode.OnParentNodeChanged(EventArgs.Empty);
            }
        }
        protected virtual void OnRemoving(INNode node)
        {
        }
        /// <summary>
        /// When RemoveChildAt calls this, the node has left the list and its references are already
        /// null.
        /// </summary>
        protected virtual void OnRemoved(INNode node)
        {
            if(this.m_EventSinkService != null)
            {
                this.m_EventSinkService.FireNodeRemoved(this, node);
            }

            NUINode uiNode = node as NUINode;
            if(uiNode != null)
            {
                uiNode.OnParentNodeChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// RemoveAllChildren calls this before the per-child removals, each of which still fires
        /// OnRemoving and OnRemoved; if a removal throws, OnAbortRemoveAll runs instead of
        /// OnEndRemoveAll.
        /// </summary>
        protected virtual void OnStartRemoveAll()
        {
        }
        protected virtual void OnEndRemoveAll()
        {
        }
        protected virtual void OnAbortRemoveAll()
        {
        }

        /// <summary>
        /// The list has not changed yet: curIndex is where the node is now and newIndex is where it
        /// will go.
        /// </summary>
        protected virtual void OnIndexChanging(INNode node,  int curIndex, int newIndex)
        {
        }
        /// <summary>
        /// Here curIndex is the node's new position; the service receives only the container and
        /// the node.
        /// </summary>
        protected virtual void OnIndexChanged(INNode node,  int curIndex, int oldIndex)
        {
            if(this.m_EventSinkService != null)
            {
                this.m_EventSinkService.FireNodeIndexChanged(this, node);
            }
        }

        #region Tunneling

        /// <summary>
        /// Calls only direct children; a child container tunnels on further if it has its own
        /// tunnel flag set.
        /// </summary>
        public virtual void TunnelPropertyChanging(INNode sender, NPropertyChangingEventArgs e)
        {
            int count = this.m_arrChildren.Count;
            NUINode child;
            for(int i = 0; i < count; i++)
            {
                // Only NUINode children receive the call, because the hook is declared on NUINode;
                // other INNode children are skipped.
                child = this.m_arrChildren[i] as NUINode;
                if(child != null)
                    child.OnParentPropertyChanging(sender, e);
            }
        }

        /// <summary>
        /// The sender is the container where the change started, and it stays the same at every
        /// level because OnParentPropertyChanged passes it on.
        /// </summary>
        public virtual void TunnelPropertyChanged(INNode sender,  NPropertyChangedEventArgs e)
        {
            int count = this.m_arrChildren.Count;
            NUINode child;
            for(int i = 0; i < count; i++)
            {
                child = this.m_arrChildren[i] as NUINode;
                if(child != null)
                    child.OnParentPropertyChanged(sender, e);
            }
        }

        #endregion

        #endregion

        #region INUINodeContainer methods

        protected override void InitializeDefault()
        {
            base.InitializeDefault();
            
            // The list is created here, so every query works on an empty container before anything
            // is inserted.
            this.m_arrChildren = new ArrayList();

            this.m_bTunnelPropertyChanging = false;
            // Changed events tunnel down to children by default and changing events do not.
            this.m_bTunnelPropertyChanged = true;
        }

        #region Event Handling Methods

        protected override void OnPropertyChanging(NPropertyChangingEventArgs e)
        {
            // The base call bubbles and raises the local event first; tunneling then runs whether
            // or not a handler set the cancel flag.
            base.OnPropertyChanging(e);

            if(this.m_bTunnelPropertyChanging)
                this.TunnelPropertyChanging(this, e);
        }
        protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
        {
            // Order of delivery: dirty flags, bubbling to ancestors, local handlers, then
            // children.
            base.OnPropertyChanged(e);

            if(this.m_bTunnelPropertyChanged)
                this.TunnelPropertyChanged(this, e);
        }

        protected internal override void OnParentPropertyChanging(INNode sender, NPropertyChangingEventArgs e)
        {
            // The original sender is passed on, so grandchildren see the container where the
            // change started rather than their direct parent.
            base.OnParentPropertyChanging(sender, e);
            
            if(this.m_bTunnelPropertyChanging)
                this.TunnelPropertyChanging(sender, e);
        }
        protected internal override void OnParentPropertyChanged(INNode sender, NPropertyChangedEventArgs e)
        {
            base.OnParentPropertyChanged(sender, e);

            if(this.m_bTunnelPropertyChanged)
                this.TunnelPropertyChanged(sender, e);
        }

        #endregion

        #endregion

		#region Properties

		public virtual NNodeEventSinkService EventSinkService
		{
			get
			{
				return this.m_EventSinkService;
			}
			set
			{
                // Setting this affects only this container, because ProvideReference never reads
                // this field; children still resolve their own service through the provider chain.
                this.m_EventSinkService = value;
			}
		}

        /// <summary>
        /// Gets or sets a value whether this node will tunnel its property changing event.
        /// </summary>
        public bool ShouldTunnelPropertyChanging
        {
            get
            {
                return this.m_bTunnelPropertyChanging;
            }
            set
            {
                this.m_bTunnelPropertyChanging = value;
            }
        }

        /// <summary>
        /// Gets or sets a value whether this node will tunnel its property changed event.
        /// </summary>
        public bool ShouldTunnelPropertyChanged
        {
            get
            {
                return this.m_bTunnelPropertyChanged;
            }
            set
            {
                this.m_bTunnelPropertyChanged = value;
            }
        }
		#endregion
    }
}
