using System;
using System.ComponentModel;
using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.Diagram
{
	/// <summary>
	/// Base of the diagram elements: a unique id, a child list kept by the DOM's element composite
	/// (ids, history, node events), and the document and its services found up the parent chain.
	/// </summary>
	[Serializable]
	public abstract class NDiagramElement : INElementComposite, INNodeComposite, INReferenceHolder, INReferenceProvider, ICloneable
	{
		#region Constructors
		public NDiagramElement()
		{
			m_UniqueId = Guid.NewGuid();
			m_Id = -1;
			m_Children = new NElementCompositeImpl();
			m_Children.UpdateReferences(this);
		}
		#endregion

		#region INElement
		[Browsable(false)]
		public int Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}
		[Browsable(false)]
		public Guid UniqueId
		{
			get { return m_UniqueId; }
		}
		[Browsable(false)]
		public INNode ParentNode
		{
			get
			{
				INNode node = m_Provider as INNode;
				if(node != null)
					return node;
				NNodeCompositeImpl impl = m_Provider as NNodeCompositeImpl;
				return impl == null ? null : impl.OwnerNode;
			}
		}
		/// <summary>
		/// Diagram elements keep their state in plain properties, not in DOM attributes.
		/// </summary>
		public virtual INAttribute GetAttributeByName(string name)
		{
			return null;
		}
		/// <summary>
		/// A deep copy that keeps the unique id (the history re-inserts such copies), detached
		/// from any parent.
		/// </summary>
		public virtual object Clone()
		{
			NDiagramElement clone = (NDiagramElement)this.MemberwiseClone();
			clone.m_Provider = null;
			clone.m_Children = (NElementCompositeImpl)m_Children.Clone();
			clone.m_Children.UpdateReferences(clone);
			return clone;
		}
		#endregion

		#region References
		public virtual object ProvideReference(Type referenceType)
		{
			if(referenceType.IsInstanceOfType(this))
				return this;
			return m_Provider == null ? null : m_Provider.ProvideReference(referenceType);
		}
		public virtual void UpdateReferences(INReferenceProvider provider)
		{
			m_Provider = provider;
			m_Children.UpdateReferences(this);
		}
		public virtual void CreateNonSerializedObjects()
		{
			m_Children.CreateNonSerializedObjects();
		}
		public virtual INReferenceProvider GetReferenceProvider()
		{
			return m_Provider;
		}
		/// <summary>
		/// The document this element belongs to (the document itself for a document).
		/// </summary>
		[Browsable(false)]
		public NDocument Document
		{
			get { return m_Children.Document as NDocument; }
		}
		#endregion

		#region Children
		public INNode GetChildAt(int index)
		{
			return (INNode)m_Children[index];
		}
		public int IndexOfChild(INNode node)
		{
			return m_Children.IndexOf(node);
		}
		public virtual bool CanInsertChild(int index, INNode node)
		{
			return m_Children.CanInsertChild(index, node);
		}
		public virtual bool CanRemoveChild(INNode node)
		{
			return m_Children.CanRemoveChild(node);
		}
		public void AddChild(INNode node)
		{
			m_Children.AddChild(node);
		}
		public void InsertChild(int index, INNode node)
		{
			m_Children.InsertChild(index, node);
		}
		public void InsertChild(int index, INElement element)
		{
			m_Children.InsertChild(index, element);
		}
		public void RemoveChild(INNode node)
		{
			m_Children.RemoveChild(node);
		}
		public void RemoveChildAt(int index)
		{
			m_Children.RemoveChildAt(index);
		}
		public void RemoveAllChildren()
		{
			m_Children.RemoveAllChildren();
		}
		public int SetChildIndex(INNode node, int index)
		{
			return m_Children.SetChildIndex(node, index);
		}
		public int ChildrenCount(INFilter filter)
		{
			return m_Children.ChildrenCount(filter);
		}
		public NNodeList Children(INFilter filter)
		{
			return m_Children.Children(filter);
		}
		public bool IsDescendant(INNode node, int depth)
		{
			return m_Children.IsDescendant(node, depth);
		}
		public int DescendantsCount(INFilter filter, int depth)
		{
			return m_Children.DescendantsCount(filter, depth);
		}
		public void AccumulateDescendants(INFilter filter, int depth, NNodeList list)
		{
			m_Children.AccumulateDescendants(filter, depth, list);
		}
		public NNodeList Descendants(INFilter filter, int depth)
		{
			return m_Children.Descendants(filter, depth);
		}
		public NNodeEnumerator GetEnumerator(INFilter filter)
		{
			return m_Children.GetEnumerator(filter);
		}
		public INElement GetChildFromUniqueId(Guid uid)
		{
			return m_Children.GetChildFromUniqueId(uid);
		}
		public INElement GetDescendantFromId(int id, int depth)
		{
			return m_Children.GetDescendantFromId(id, depth);
		}
		public INElement GetDescendantFromUniqueId(Guid uid, int depth)
		{
			return m_Children.GetDescendantFromUniqueId(uid, depth);
		}
		#endregion

		#region Protected
		/// <summary>
		/// Records the current value of a property in the document's history, before it changes.
		/// </summary>
		protected void RecordPropertyChange(string propertyName)
		{
			NElementHistoryService history = m_Children.HistoryService;
			if(history != null)
				history.RecordElementPropertyChange("Change " + propertyName, this, propertyName);
		}
		/// <summary>
		/// Records the current values of fields in the document's history, before they change.
		/// </summary>
		protected void RecordFieldsChange(string description, params string[] fieldNames)
		{
			NElementHistoryService history = m_Children.HistoryService;
			if(history != null)
				history.RecordElementStateChange(description, this, fieldNames, null);
		}
		/// <summary>
		/// Asks the event sink whether the property may change (false: a listener vetoed).
		/// </summary>
		protected bool FirePropertyChanging(string propertyName, object newValue)
		{
			NNodeEventSinkService sink = m_Children.EventSinkService;
			return sink == null || sink.FireNodePropertyChanging(this, propertyName, newValue);
		}
		protected void FirePropertyChanged(string propertyName)
		{
			NNodeEventSinkService sink = m_Children.EventSinkService;
			if(sink != null)
				sink.FireNodePropertyChanged(this, propertyName);
			NDocument document = this.Document;
			if(document != null)
				document.OnContentChanged();
		}
		/// <summary>
		/// The first child of the given type (shapes keep their ports and labels as children).
		/// </summary>
		protected NDiagramElement GetChildOfType(Type type)
		{
			for(int i = 0; i < m_Children.Count; i++)
			{
				if(type.IsInstanceOfType(m_Children[i]))
					return (NDiagramElement)m_Children[i];
			}
			return null;
		}
		#endregion

		#region Fields
		internal Guid m_UniqueId;
		internal int m_Id;
		internal NElementCompositeImpl m_Children;
		[NonSerialized]
		[NReferenceField]
		internal INReferenceProvider m_Provider;
		#endregion
	}
}
