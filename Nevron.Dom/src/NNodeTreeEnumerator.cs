/*
 * Produces the container and every node under it, one per MoveNext call, in breadth-first,
 * depth-first pre-order or depth-first post-order, fixed at construction. Reset seeds a queue
 * (breadth-first) or a stack (both depth-first orders) with the container, and each MoveNext
 * advances the walk only as far as the next node the filter accepts, storing it for Current. With
 * any depth other than -1, a node's children are not added once its depth from the container
 * reaches that value. A node the filter rejects is skipped, but its children are still walked.
 */
using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NNodeTreeEnumerator
	/// <summary>
	/// Represents enumerator that enumerates the nodes in a node tree.
	/// </summary>
	public class NNodeTreeEnumerator : IEnumerator
	{
		#region Construction
		public NNodeTreeEnumerator(INNodeContainer container, TreeTraversalOrder order)
		{
			Initialize(container, null, -1, order);
		}
		public NNodeTreeEnumerator(INNodeContainer container, INFilter	filter, int depth, TreeTraversalOrder order)
		{
			Initialize(container, filter, depth, order);
		}
		#endregion
		#region IEnumerator Members
		#region Public Methods
		/// <summary>
		/// Move to the next element in the enumeration.
		/// </summary>
		public bool MoveNext()
		{
			// An order outside the three handled values makes every call return false.
			switch(m_TreeTraversalOrder)
			{
				case TreeTraversalOrder.BreadthFirst:
					return MoveNextBreadthFirst();

				case TreeTraversalOrder.DepthFirstPostOrder:
					return MoveNextDepthFirstPostOrder();

				case TreeTraversalOrder.DepthFirstPreOrder:
					return MoveNextDepthFirstPreOrder();
			}
			return false;
		}

		/// <summary>
		/// Resets the enumerator.
		/// </summary>
		public void Reset()
		{
			// Rebuilds the walk state from the container, so enumeration can restart; post-order
			// also gets an empty set of already-returned nodes.
			switch(m_TreeTraversalOrder)
			{
				case TreeTraversalOrder.BreadthFirst:
					m_NodeQueue = new Queue();
					m_NodeQueue.Enqueue(m_Container);
					break;

				case TreeTraversalOrder.DepthFirstPreOrder:
					m_NodeStack = new Stack();
					m_NodeStack.Push(m_Container);
					break;

				case TreeTraversalOrder.DepthFirstPostOrder:
					m_NodeStack = new Stack();
					m_NodeStack.Push(m_Container);
					m_Traversed = new Hashtable();
					break;
			}

			m_CurrentNode = null;
		}
		#endregion
		#region Public Properties
		public Object Current
		{
			get
			{
				if(m_CurrentNode != null)
					return m_CurrentNode;

				// m_CurrentNode is null until a node has been produced; an empty queue or stack at
				// that point means the walk ended without the filter accepting anything, while a
				// non-empty one still holds the seeded container.
				switch(m_TreeTraversalOrder)
				{
					case TreeTraversalOrder.BreadthFirst:
						if(m_NodeQueue.Count == 0)
							throw (new System.InvalidOperationException("Enum Ended"));
						break;
					case TreeTraversalOrder.DepthFirstPostOrder:
					case TreeTraversalOrder.DepthFirstPreOrder:
						if(m_NodeStack.Count == 0)
							throw (new System.InvalidOperationException("Enum Ended"));
						break;
				}
	
				throw (new System.InvalidOperationException("Enum Not Started"));
			}
		}
		#endregion
		#endregion
		#region Private
		#region Construction
		private void Initialize(INNodeContainer container, INFilter filter,  int depth, TreeTraversalOrder order)
		{
			if(container == null)
				throw new ArgumentNullException("container");

			m_Container		= container;
			m_Filter		= filter;
			m_Depth			= depth;
			m_TreeTraversalOrder = order;

			Reset();
		}
		#endregion
		#region Implementation
		/// <summary>
		/// Children are enqueued in their own order, so nodes come out level by level, first
		/// sibling first; R with children A and B, where A has child C, yields R, A, B, C.
		/// </summary>
		private bool MoveNextBreadthFirst()
		{
			INNode node;
			do
			{
				if(m_NodeQueue.Count == 0)
					return false;
				node = m_NodeQueue.Dequeue() as INNode;

				INNodeContainer container = node as INNodeContainer;
				if(container != null)
				{
					bool enqueueChildren = true;
					if(m_Depth != -1)
					{
						// The limit only stops expansion: a node at the limit is still returned,
						// but its children are never enqueued.
						int currentDepth = NNodeTree.DepthFromAncestor(m_Container, node);
						if(currentDepth >= m_Depth)
							enqueueChildren = false;
					}
				
					if(enqueueChildren)
					{
						NNodeList	children = container.Children(null);
						int			count = children.Count;
						for(int i = 0; i < count; i++)
							m_NodeQueue.Enqueue(children[i]);
					}
				}
			}while(m_Filter != null && !m_Filter.Filter(node));
			m_CurrentNode = node;
			return true;
		}
		private bool MoveNextDepthFirstPreOrder()
		{
			INNode node;
			do
			{
				if(m_NodeStack.Count == 0)
					return false;

				node = m_NodeStack.Pop() as INNode;

				INNodeContainer container = node as INNodeContainer;
				if(container != null)
				{
					bool pushChildren = true;
					if(m_Depth != -1)
					{
						int currentDepth = NNodeTree.DepthFromAncestor(m_Container, node);
						if(currentDepth >= m_Depth)
							pushChildren = false;
					}
						
					if(pushChildren)
					{
						NNodeList children = container.Children(null);
						// Pushing children last to first leaves the first child on top, so R with
						// children A and B yields R, then all of A's subtree, then B.
						for(int i = children.Count - 1; i >= 0; i--)
							m_NodeStack.Push(children[i]);
					}
				}
			}
			while(m_Filter != null && !m_Filter.Filter(node));
			m_CurrentNode = node;
			return true;
		}
		/// <summary>
		/// Emits a node only after all its children; R with children A and B yields A, then B, then
		/// R, because R stays on the stack until both children are marked traversed.
		/// </summary>
		private bool MoveNextDepthFirstPostOrder()
		{
			INNode node;
			do
			{
				if(m_NodeStack.Count == 0)
					return false;

				// peek the top of the stack
				node = m_NodeStack.Peek() as INNode;

				// push children on the stack (while we can)
				bool found;
				INNodeContainer container;
				// Descends from the top node by pushing its first child not yet traversed,
				// repeating from that child until reaching a non-container, the depth limit, or a
				// container whose children are all done; the node then on top is the one to emit.
				do
				{
					// if not container - do nothing until we hit a container
					container = node as INNodeContainer;
					if(container == null)
						break;

					// see whether we can continue to push children on the stack
					if(m_Depth != -1)
					{
						int currentDepth = NNodeTree.DepthFromAncestor(m_Container, node);
						if(currentDepth >= m_Depth)
							break;
					}
				
					// Push child on the stack - if not traversed yet
					NNodeList children = container.Children(null);
					int count = children.Count;
					found = false;
					for(int i = 0; i < count; i++)
					{
						node = children[i];
						
						if(m_Traversed.ContainsKey(node))
							continue;

						m_NodeStack.Push(node);
						found = true;
						break;
					}
				}
				while(found);

				// pop node from the stack
				node = m_NodeStack.Pop() as INNode;
			
				// mark it as traversed
				m_Traversed.Add(node, null);
			}
			while(m_Filter != null && !m_Filter.Filter(node));
			// update current node
			m_CurrentNode = node;
			return true;
		}
		#endregion
		#region Private Members
		internal INFilter				m_Filter;
		internal int					m_Depth;
		internal TreeTraversalOrder		m_TreeTraversalOrder;
		internal INNodeContainer		m_Container;
		internal INNode					m_CurrentNode;
		internal Stack					m_NodeStack;
		/// <summary>
		/// Records every node already emitted in post-order, which is how the descent knows which
		/// children are finished; the other orders leave it unused.
		/// </summary>
		internal Hashtable				m_Traversed;
		internal Queue					m_NodeQueue;
		#endregion
		#endregion
	}
	#endregion
}
