using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// An element with child elements. The host gives input and paint to the root element only, so
	/// the container passes them on: mouse input to the child under the pointer (or to the child
	/// holding the capture), keys to the focused child, painting to every visible child. It lays out
	/// its children through PerformLayoutCore, which SuspendLayout/ResumeLayout defer.
	/// </summary>
	public abstract class NUIElementContainer : NContentElement, INUIElementContainer, INLayoutContainer
	{
		#region Fields

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal ArrayList m_arrChildren;

		[NonSerialized]
		internal INLayoutEngine m_LayoutEngine;
		[NonSerialized]
		internal Rectangle m_ContentRect;
		[NonSerialized]
		internal int m_nSuspendCount;
		[NonSerialized]
		internal int m_nLoadCount;
		[NonSerialized]
		internal bool m_bInLayout;
		[NonSerialized]
		internal INMouseInputElement m_MouseOverChild;

		#endregion

		#region Children

		public void AddChild(INNode node)
		{
			InsertChild(m_arrChildren.Count, node);
		}

		public void InsertChild(int index, INNode node)
		{
			if (!CanInsertChild(index, node))
				throw new InvalidOperationException("The specified node cannot be inserted at index: " + index.ToString());

			m_arrChildren.Insert(index, node);

			INReferenceHolder holder = node as INReferenceHolder;
			if (holder != null)
				holder.UpdateReferences(this);

			OnInserted(index, node);
		}

		public void RemoveChild(INNode node)
		{
			int index = m_arrChildren.IndexOf(node);
			if (index == -1)
				throw new ArgumentException("The specified node is not a child of this container", "node");

			if (m_MouseOverChild == node)
				m_MouseOverChild = null;
			m_arrChildren.RemoveAt(index);

			INReferenceHolder holder = node as INReferenceHolder;
			if (holder != null)
				holder.UpdateReferences(null);

			OnRemoved(node);
		}

		public virtual bool CanInsertChild(int index, INNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			return true;
		}

		protected virtual void OnInserted(int index, INNode node)
		{
			NUINode uiNode = node as NUINode;
			if (uiNode != null)
				uiNode.OnParentNodeChanged(EventArgs.Empty);

			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
			Invalidate();
		}

		protected virtual void OnRemoved(INNode node)
		{
			NUINode uiNode = node as NUINode;
			if (uiNode != null)
				uiNode.OnParentNodeChanged(EventArgs.Empty);

			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
			if (AutoLayout)
				PerformLayout();
			Invalidate();
		}

		/// <summary>
		/// The child under the point, the last painted (topmost) first; with deepest, the search goes
		/// on into child containers. Null when no visible child is hit.
		/// </summary>
		public virtual INUIElement ChildFromPoint(Point pt, bool deepest)
		{
			NHitTestContext context = NHitTestContext.Default;
			for (int i = m_arrChildren.Count - 1; i >= 0; i--)
			{
				INUIElement child = m_arrChildren[i] as INUIElement;
				if (child == null || !child.HitTest(pt, context))
					continue;

				INUIElementContainer container = child as INUIElementContainer;
				if (deepest && container != null)
				{
					INUIElement inner = container.ChildFromPoint(pt, true);
					if (inner != null)
						return inner;
				}
				return child;
			}
			return null;
		}

		#endregion

		#region INNodeContainer

		public INNode GetChildAt(int index)
		{
			return (INNode)m_arrChildren[index];
		}

		public int IndexOfChild(INNode node)
		{
			return m_arrChildren.IndexOf(node);
		}

		public int ChildrenCount(INFilter filter)
		{
			if (filter == null)
				return m_arrChildren.Count;

			int count = 0;
			foreach (object child in m_arrChildren)
			{
				if (filter.Filter(child))
					count++;
			}
			return count;
		}

		public NNodeList Children(INFilter filter)
		{
			NNodeList list = new NNodeList();
			foreach (INNode child in m_arrChildren)
			{
				if (filter == null || filter.Filter(child))
					list.Add(child);
			}
			return list;
		}

		public NNodeEnumerator GetEnumerator(INFilter filter)
		{
			return new NNodeEnumerator(this, filter);
		}

		/// <summary>
		/// Whether node is a child (depth 0) or a descendant down to depth more levels (-1: any depth).
		/// </summary>
		public bool IsDescendant(INNode node, int depth)
		{
			if (node == null)
				return false;
			if (m_arrChildren.Contains(node))
				return true;
			if (depth == 0)
				return false;
			if (depth != -1)
				depth--;

			foreach (object child in m_arrChildren)
			{
				INNodeContainer container = child as INNodeContainer;
				if (container != null && container.IsDescendant(node, depth))
					return true;
			}
			return false;
		}

		public int DescendantsCount(INFilter filter, int depth)
		{
			NNodeList list = new NNodeList();
			AccumulateDescendants(filter, depth, list);
			return list.Count;
		}

		public NNodeList Descendants(INFilter filter, int depth)
		{
			NNodeList list = new NNodeList();
			AccumulateDescendants(filter, depth, list);
			return list;
		}

		public void AccumulateDescendants(INFilter filter, int depth, NNodeList list)
		{
			int next = depth == -1 ? -1 : depth - 1;
			foreach (INNode child in m_arrChildren)
			{
				if (filter == null || filter.Filter(child))
					list.Add(child);

				INNodeContainer container = child as INNodeContainer;
				if (depth != 0 && container != null)
					container.AccumulateDescendants(filter, next, list);
			}
		}

		public int SetChildIndex(INNode node, int index)
		{
			int old = m_arrChildren.IndexOf(node);
			if (old == -1)
				throw new ArgumentException("The specified node is not a child of this container", "node");
			if (index < 0 || index >= m_arrChildren.Count)
				throw new IndexOutOfRangeException("index");

			m_arrChildren.RemoveAt(old);
			m_arrChildren.Insert(index, node);
			if (AutoLayout)
				PerformLayout();
			Invalidate();
			return old;
		}

		#endregion

		#region INUINodeContainer: bubbling and tunneling

		/// <summary>
		/// A child's changing notification goes on up the parent chain.
		/// </summary>
		public virtual void OnChildPropertyChanging(INUINode sender, NPropertyChangingEventArgs e)
		{
			if (m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanging])
				BubblePropertyChanging(sender, e);
		}

		/// <summary>
		/// A child's change makes this preferred size dirty and goes on up the parent chain.
		/// </summary>
		public virtual void OnChildPropertyChanged(INUINode sender, NPropertyChangedEventArgs e)
		{
			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
			if (m_StateFlags[BitIndex.m_iStateShouldBubblePropertyChanged])
				BubblePropertyChanged(sender, e);
		}

		/// <summary>
		/// A context menu request a child left unhandled becomes this element's request.
		/// </summary>
		public virtual void OnChildContextMenuRequested(INUINode sender, NContextMenuEventArgs e)
		{
			if (!e.Handled)
				((INMouseInputElement)this).OnContextMenuRequest(e);
		}

		public virtual void TunnelPropertyChanging(INNode sender, NPropertyChangingEventArgs e)
		{
			foreach (object child in m_arrChildren)
			{
				NUINode node = child as NUINode;
				if (node != null)
					node.OnParentPropertyChanging(sender, e);
			}
		}

		public virtual void TunnelPropertyChanged(INNode sender, NPropertyChangedEventArgs e)
		{
			foreach (object child in m_arrChildren)
			{
				NUINode node = child as NUINode;
				if (node != null)
					node.OnParentPropertyChanged(sender, e);
			}
		}

		protected override void OnPropertyChanging(NPropertyChangingEventArgs e)
		{
			base.OnPropertyChanging(e);
			if (!e.m_bCancel && m_StateFlags[BitIndex.m_iStateShouldTunnelPropertyChanging])
				TunnelPropertyChanging(this, e);
		}

		protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (m_StateFlags[BitIndex.m_iStateShouldTunnelPropertyChanged])
				TunnelPropertyChanged(this, e);
		}

		protected internal override void OnParentPropertyChanging(INNode sender, NPropertyChangingEventArgs e)
		{
			base.OnParentPropertyChanging(sender, e);
			if (m_StateFlags[BitIndex.m_iStateShouldTunnelPropertyChanging])
				TunnelPropertyChanging(sender, e);
		}

		protected internal override void OnParentPropertyChanged(INNode sender, NPropertyChangedEventArgs e)
		{
			base.OnParentPropertyChanged(sender, e);
			if (m_StateFlags[BitIndex.m_iStateShouldTunnelPropertyChanged])
				TunnelPropertyChanged(sender, e);
		}

		#endregion

		#region Layout

		/// <summary>
		/// Gets or sets whether the container lays out its children by itself when they change or
		/// when it is resized.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoLayout
		{
			get { return m_StateFlags[BitIndex.m_iStateAutoLayout]; }
			set { m_StateFlags[BitIndex.m_iStateAutoLayout] = value; }
		}

		public override int LayoutSuspendCount
		{
			get { return m_nSuspendCount; }
		}

		/// <summary>
		/// The area the children are laid out in: the bounds less the padding.
		/// </summary>
		[Browsable(false)]
		public Rectangle LayoutRectangle
		{
			get { return GetDisplayRectangle(); }
		}

		/// <summary>
		/// The largest minimum size of the visible children.
		/// </summary>
		[Browsable(false)]
		public virtual Size MinimumContentSize
		{
			get
			{
				Size size = Size.Empty;
				foreach (object child in m_arrChildren)
				{
					NVisualElement element = child as NVisualElement;
					if (element == null || !element.Visible)
						continue;
					Size min = element.MinimumSize;
					size.Width = Math.Max(size.Width, min.Width);
					size.Height = Math.Max(size.Height, min.Height);
				}
				return size;
			}
		}

		public void SuspendLayout()
		{
			m_nSuspendCount++;
		}

		public void ResumeLayout(bool performLayout)
		{
			m_nSuspendCount = Math.Max(0, m_nSuspendCount - 1);
			if (m_nSuspendCount == 0 && performLayout)
				PerformLayout();
		}

		/// <summary>
		/// Lays out the children unless layout is suspended or already running.
		/// </summary>
		public void PerformLayout()
		{
			if (m_nSuspendCount > 0 || m_bInLayout)
				return;

			m_bInLayout = true;
			try
			{
				m_ContentRect = m_Bounds;
				PerformLayoutCore();
			}
			finally
			{
				m_bInLayout = false;
			}
			Invalidate();
		}

		/// <summary>
		/// Places the children; the base uses the layout engine, when there is one.
		/// </summary>
		protected virtual void PerformLayoutCore()
		{
			if (m_LayoutEngine != null)
				m_LayoutEngine.Layout(this, LayoutRectangle);
		}

		void INLayoutContainer.OnLayoutRequested(NUIElement element)
		{
			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
			if (AutoLayout)
				PerformLayout();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (AutoLayout)
				PerformLayout();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (AutoLayout)
				PerformLayout();
		}

		#endregion

		#region Painting

		/// <summary>
		/// Paints the visible children that meet the clip rectangle, in child order.
		/// </summary>
		protected override void PaintContent(NPaintContext context)
		{
			base.PaintContent(context);

			foreach (object child in m_arrChildren)
			{
				INVisualElement element = child as INVisualElement;
				if (element == null || !element.Visible)
					continue;
				if (!context.ClipRect.IsEmpty && !context.ClipRect.IntersectsWith(element.Bounds))
					continue;
				element.Paint(context);
			}
		}

		#endregion

		#region Mouse routing

		INMouseInputElement ChildWithCapture()
		{
			NMouseInputElement capture = NElementManager.sm_CaptureElement;
			if (capture == null || capture == this)
				return null;
			return DirectChildOf(capture);
		}

		/// <summary>
		/// The child that is node or holds node in its subtree.
		/// </summary>
		INMouseInputElement DirectChildOf(INNode node)
		{
			foreach (object child in m_arrChildren)
			{
				if (child == node)
					return child as INMouseInputElement;
				INNodeContainer container = child as INNodeContainer;
				if (container != null && container.IsDescendant(node, -1))
					return child as INMouseInputElement;
			}
			return null;
		}

		void SetMouseOverChild(INMouseInputElement child)
		{
			if (m_MouseOverChild == child)
				return;

			INMouseInputElement old = m_MouseOverChild;
			m_MouseOverChild = child;

			if (old != null)
			{
				if (NElementManager.s_MouseOverElement_ == old)
					NElementManager.s_MouseOverElement_ = null;
				old.OnMouseLeave(EventArgs.Empty);
			}
			if (child != null)
			{
				// set before the child routes on, so the deepest element is the one left in the slot
				NElementManager.s_MouseOverElement_ = child;
				child.OnMouseEnter(EventArgs.Empty);
			}
		}

		protected override void ProcessMouseEnter(EventArgs e)
		{
			base.ProcessMouseEnter(e);
			SetMouseOverChild(ChildFromPoint(ClientMouse, false));
		}

		protected override void ProcessMouseLeave(EventArgs e)
		{
			base.ProcessMouseLeave(e);
			SetMouseOverChild(null);
		}

		/// <summary>
		/// Moves go to the child holding the capture; otherwise they track the child under the
		/// pointer, raising leave on the previous one and enter on the new one.
		/// </summary>
		protected override void ProcessMouseMove(NMouseEventArgs e)
		{
			base.ProcessMouseMove(e);

			INMouseInputElement target = ChildWithCapture();
			if (target == null)
			{
				if (NElementManager.sm_CaptureElement == this)
					return;
				target = ChildFromPoint(new Point(e.NativeArgs.X, e.NativeArgs.Y), false);
				SetMouseOverChild(target);
			}
			if (target != null)
				target.OnMouseMove(e);
		}

		protected override void ProcessMouseDown(NMouseEventArgs e)
		{
			base.ProcessMouseDown(e);

			INMouseInputElement child = ChildFromPoint(new Point(e.NativeArgs.X, e.NativeArgs.Y), false);
			if (child != null)
				child.OnMouseDown(e);
		}

		/// <summary>
		/// The release goes to the child holding the capture.
		/// </summary>
		protected override void ProcessMouseUp(NMouseEventArgs e)
		{
			base.ProcessMouseUp(e);

			INMouseInputElement child = ChildWithCapture();
			if (child != null)
				child.OnMouseUp(e);
		}

		protected override void ProcessMouseWheel(NMouseEventArgs e)
		{
			base.ProcessMouseWheel(e);

			INMouseInputElement child = ChildWithCapture();
			if (child == null)
				child = ChildFromPoint(new Point(e.NativeArgs.X, e.NativeArgs.Y), false);
			if (child != null)
				child.OnMouseWheel(e);
		}

		protected override bool GetContainsCapture()
		{
			return base.GetContainsCapture() || ChildWithCapture() != null;
		}

		#endregion

		#region Keyboard routing

		INKeyboardInputElement FocusedChild()
		{
			INKeyboardInputElement focused = NElementManager.ms_FocusedElement;
			if (focused == null || focused == this)
				return null;
			return DirectChildOf(focused);
		}

		protected override void ProcessKeyDown(KeyEventArgs e)
		{
			base.ProcessKeyDown(e);
			INKeyboardInputElement child = FocusedChild();
			if (child != null)
				child.OnKeyDown(e);
		}

		protected override void ProcessKeyPress(KeyPressEventArgs e)
		{
			base.ProcessKeyPress(e);
			INKeyboardInputElement child = FocusedChild();
			if (child != null)
				child.OnKeyPress(e);
		}

		protected override void ProcessKeyUp(KeyEventArgs e)
		{
			base.ProcessKeyUp(e);
			INKeyboardInputElement child = FocusedChild();
			if (child != null)
				child.OnKeyUp(e);
		}

		protected override bool PreviewKeysCore(Keys keys, ref Message m)
		{
			INKeyboardInputElement child = FocusedChild();
			return child != null && child.PreviewKeys(keys, ref m);
		}

		protected override bool ProcessMnemonicCore(char key)
		{
			foreach (object child in m_arrChildren)
			{
				INKeyboardInputElement element = child as INKeyboardInputElement;
				if (element != null && element.ProcessMnemonic(key))
					return true;
			}
			return false;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The children are attached to this container, which passes the new provider (the host)
		/// on to them.
		/// </summary>
		public override void UpdateReferences(INReferenceProvider provider)
		{
			base.UpdateReferences(provider);

			foreach (object child in m_arrChildren)
			{
				INReferenceHolder holder = child as INReferenceHolder;
				if (holder != null)
					holder.UpdateReferences(this);
			}
		}

		protected override void InitializeDefault()
		{
			m_arrChildren = new ArrayList();
			base.InitializeDefault();

			m_StateFlags[BitIndex.m_iStateAutoLayout] = true;
			m_StateFlags[BitIndex.m_iStateShouldTunnelPropertyChanged] = true;
		}

		protected override void PerformDispose()
		{
			object[] children = m_arrChildren.ToArray();
			m_arrChildren.Clear();
			m_MouseOverChild = null;
			foreach (object child in children)
			{
				IDisposable disposable = child as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
			base.PerformDispose();
		}

		#endregion
	}
}
