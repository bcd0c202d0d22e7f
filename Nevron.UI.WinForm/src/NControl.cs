/*
 * Provides a WinForms base control that joins a node tree through reference providers, counts
 * nested suspensions, and passes window and timer events to virtual hooks. UpdateReferences stores
 * the provider and gets the parent node from it. It then passes this control down as the provider
 * of every child that holds references, so ProvideReference can answer a type request from the
 * nearest object in the chain. The constructor calls the virtual InitializeDefault, so overrides
 * of it run before any derived constructor body.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI.WinForm
{
	public class NControl : Control, INReferenceProvider, INUINode, INReferenceHolder, INSuspendable, INAttributeContainer, INAttributeObserver, INTimerCallBack
	{
		[NonSerialized]
		internal int SuspendCount = 0;

		[NonSerialized]
		[NReferenceField]
		internal INNode ParentNodeRef;

		[NonSerialized]
		[NReferenceField]
		protected internal INReferenceProvider m_Provider;

		public NControl()
		{
			InitializeDefault();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ProvideReference(Type referenceType)
		{
			if (referenceType.IsInstanceOfType(this))
				return this;
			if (m_Provider != null)
				return m_Provider.ProvideReference(referenceType);
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateReferences(INReferenceProvider provider)
		{
			m_Provider = provider;
			if (provider != null)
				ParentNodeRef = provider.ProvideReference(typeof(INNode)) as INNode;
			else
				ParentNodeRef = null;
			// Each child that holds references gets this control as its provider, so the child's
			// own ProvideReference requests fall back to this control and then up the chain.
			for (int i = 0, l = Controls.Count; i < l; i++)
			{
				INReferenceHolder holder = Controls[i] as INReferenceHolder;
				if (holder != null)
					holder.UpdateReferences(this);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			for (int i = 0, l = Controls.Count; i < l; i++)
			{
				INReferenceHolder holder = Controls[i] as INReferenceHolder;
				if (holder != null)
					holder.CreateNonSerializedObjects();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INReferenceProvider GetReferenceProvider()
		{
			return m_Provider;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public INNode ParentNode
		{
			get { return ParentNodeRef; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual INNode RootNode
		{
			get
			{
				INNode parent = ParentNodeRef;
				while (parent != null)
				{
					INNode new_parent = parent.ParentNode;
					if (new_parent == null)
						break;
					parent = new_parent;
				}
				return parent;
			}
		}

		public virtual bool GetAnyParentSuspended()
		{
			// Stops at the first ancestor that is not an INUINode, so suspended nodes above that
			// ancestor are not seen.
			for (INUINode parent = ParentNode as INUINode; parent != null; parent = parent.ParentNode as INUINode)
				if (parent.IsSuspended)
					return true;
			return false;
		}

		bool INUINode.GetState(int mask)
		{
			return false;
		}

		void INUINode.SetNodeState(int key, bool value)
		{
		}

		bool INUINode.ContainsPropEntry(int mask)
		{
			return false;
		}

		public virtual void Suspend()
		{
			SuspendCount++;
			SuspendLayout();
		}

		public virtual void Resume()
		{
			Resume(false);
		}

		public virtual void Resume(bool update)
		{
			// Extra Resume calls clamp the count at zero. Example: after two Suspend calls,
			// Resume(true) leaves 1 and skips the update; the next call reaches 0 and runs
			// UpdateAfterResume.
			SuspendCount--;
			SuspendCount = Math.Max(0, SuspendCount);
			ResumeLayout(false);
			if (SuspendCount != 0)
				return;
			if (update)
				UpdateAfterResume();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsSuspended
		{
			get { return SuspendCount != 0; }
		}

		[XmlIgnore]
		[Browsable(false)]
		public virtual NAttributeList Attributes
		{
			// Each read builds a new list, so changes made to the returned list are not kept by
			// this control.
			get { return new NAttributeList(); }
		}

		public virtual INAttribute GetAttributeByName(string attributeName)
		{
			return NAttributeContainer.FindAttributeByName(attributeName, Attributes);
		}

		public virtual string GetAttributeName(INAttribute attribute)
		{
			return string.Empty;
		}

		public virtual void SetAttributeByName(string attributeName, INAttribute attribute)
		{
			NAttributeContainer.SetAttributeByName(this, attributeName, attribute);
		}

		public virtual bool OnAttributePropertyChanging(string attributeFullName, string propertyName, object newValue)
		{
			return true;
		}

		public virtual void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
		}

		public void OnAttributeChanged(string attributeFullName)
		{
		}

		void INTimerCallBack.OnTimerTick(object sender, EventArgs e)
		{
			NTimer t = sender as NTimer;
			if (t == null)
				return;
			ProcessTimerTick(t);
		}

		protected override void Dispose(bool disposing)
		{
			PerformDispose(disposing);
			base.Dispose(disposing);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			OnLoad(EventArgs.Empty);
		}

		protected override void WndProc(ref Message m)
		{
			// Only message number 123 is offered to OnWMContextMenu first; when it reports the
			// message handled, the base window procedure never sees it.
			if (m.Msg == 123)
				if (OnWMContextMenu(ref m))
					return;
			base.WndProc(ref m);
		}

		protected virtual void PaintTransparentBackground(Graphics g, Rectangle clip)
		{
			Control parent = Parent;
			if (parent == null)
				return;
			// The clip moves into parent coordinates and the drawing is shifted back by Location.
			// For example, at Location (10,20) a clip at (0,0) becomes (10,20) for the parent,
			// whose pixel (10,20) lands at (0,0) here. The saved state puts the transform back
			// afterwards.
			Point p = Location;
			clip.Offset(p);
			PaintEventArgs e = new PaintEventArgs(g, clip);
			GraphicsState state = g.Save();
			g.TranslateTransform(-p.X, -p.Y);
			InvokePaintBackground(parent, e);
			InvokePaint(parent, e);
			g.Restore(state);
		}

		protected virtual void UpdateAfterResume()
		{
			PerformLayout();
		}

		protected virtual void InitializeDefault()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected virtual void OnLoad(EventArgs e)
		{
		}

		protected virtual void PerformDispose(bool disposing)
		{
		}

		protected virtual bool OnWMContextMenu(ref Message m)
		{
			return false;
		}

		protected virtual void ProcessTimerTick(NTimer timer)
		{
		}
	}
}
