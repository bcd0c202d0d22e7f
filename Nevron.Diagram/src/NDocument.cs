using System;
using System.Collections;
using System.ComponentModel;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// The root of a diagram: it indexes its elements by id and unique id, owns the history and
	/// the event sink services that its elements find through their parent chain, groups
	/// changes in transactions and refreshes the views that show it.
	/// </summary>
	[Serializable]
	public abstract class NDocument : NDiagramElement, INDocument
	{
		#region Constructors
		public NDocument()
		{
			m_Index = new NElementIndex();
			m_Services = new NServiceManager();
			m_Services.AddService(new NDocumentHistoryService(this));
			m_Services.AddService(new NDocumentEventSinkService());
			m_Views = new ArrayList();
			m_Settings = new NDocumentSettings();
			m_Resolution = 96;
			m_MeasurementUnit = NGraphicsUnit.Pixel;
			// attach the children again, now that the services exist
			m_Children.UpdateReferences(this);
		}
		#endregion

		#region INDocument
		public INElement GetElementFromId(int id)
		{
			return m_Index.GetElementFromId(id);
		}
		/// <summary>
		/// The element with the unique id, the document itself included.
		/// </summary>
		public INElement GetElementFromUniqueId(Guid uid)
		{
			if(uid == m_UniqueId)
				return this;
			return m_Index.GetElementFromUniqueId(uid);
		}
		public void RegisterElement(INElement element)
		{
			m_Index.RegisterElement(element);
		}
		public void UnregisterElement(INElement element)
		{
			m_Index.UnregisterElement(element);
		}
		public override object ProvideReference(Type referenceType)
		{
			if(referenceType.IsInstanceOfType(this))
				return this;
			// null while the base constructor attaches the children
			INService service = m_Services == null ? null : m_Services.GetServiceOfType(referenceType);
			if(service != null)
				return service;
			return base.ProvideReference(referenceType);
		}
		/// <summary>
		/// After deserialization: makes the index, the services and the view list again, then
		/// attaches and indexes the children.
		/// </summary>
		public override void CreateNonSerializedObjects()
		{
			m_Index = new NElementIndex();
			m_Services = new NServiceManager();
			m_Services.AddService(new NDocumentHistoryService(this));
			m_Services.AddService(new NDocumentEventSinkService());
			m_Views = new ArrayList();
			base.CreateNonSerializedObjects();
			m_Children.UpdateReferences(this);
			for(int i = 0; i < ChildrenCount(null); i++)
				RegisterElement((INElement)GetChildAt(i));
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public NDocumentHistoryService HistoryService
		{
			get { return (NDocumentHistoryService)m_Services.GetServiceOfType(typeof(NDocumentHistoryService)); }
		}
		[Browsable(false)]
		public NDocumentEventSinkService EventSinkService
		{
			get { return (NDocumentEventSinkService)m_Services.GetServiceOfType(typeof(NDocumentEventSinkService)); }
		}
		public NDocumentSettings Settings
		{
			get { return m_Settings; }
		}
		public float Resolution
		{
			get { return m_Resolution; }
			set { m_Resolution = value; }
		}
		public NMeasurementUnit MeasurementUnit
		{
			get { return m_MeasurementUnit; }
			set
			{
				if(value == null)
					throw new ArgumentNullException("value");
				m_MeasurementUnit = value;
			}
		}
		[Browsable(false)]
		public bool IsUpdating
		{
			get { return m_UpdateCount > 0 || m_InitCount > 0; }
		}
		#endregion

		#region Transactions
		public void StartTransaction(string description)
		{
			this.HistoryService.StartTransaction(description);
		}
		public bool Commit()
		{
			return this.HistoryService.Commit();
		}
		public void Rollback()
		{
			this.HistoryService.Rollback();
		}
		#endregion

		#region Update and init
		/// <summary>
		/// Defers the refresh of the views until the matching EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			m_UpdateCount++;
		}
		public void EndUpdate()
		{
			if(m_UpdateCount == 0)
				throw new InvalidOperationException("BeginUpdate - EndUpdate pairs must match");
			m_UpdateCount--;
			if(!this.IsUpdating && m_Changed)
				SmartRefreshAllViews();
		}
		/// <summary>
		/// Starts building the document: until the matching EndInit the views are not refreshed
		/// and nothing is recorded in the history.
		/// </summary>
		public void BeginInit()
		{
			m_InitCount++;
			this.HistoryService.Pause();
		}
		public void EndInit()
		{
			if(m_InitCount == 0)
				throw new InvalidOperationException("BeginInit - EndInit pairs must match");
			m_InitCount--;
			this.HistoryService.Resume();
			if(!this.IsUpdating && m_Changed)
				SmartRefreshAllViews();
		}
		/// <summary>
		/// Refreshes every view of the document.
		/// </summary>
		public void SmartRefreshAllViews()
		{
			m_Changed = false;
			for(int i = 0; i < m_Views.Count; i++)
				((NView)m_Views[i]).SmartRefresh();
		}
		/// <summary>
		/// Called by the elements when they change: the views are refreshed at once, or when the
		/// update or init ends.
		/// </summary>
		public void OnContentChanged()
		{
			m_Changed = true;
			if(!this.IsUpdating)
				SmartRefreshAllViews();
		}
		#endregion

		#region Events
		[field: NonSerialized]
		public event NodeViewEventHandler Click;
		/// <summary>
		/// Raised by a view when a node of the document is clicked.
		/// </summary>
		public virtual void OnClick(NNodeViewEventArgs args)
		{
			if(Click != null)
				Click(args);
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal NElementIndex m_Index;
		[NonSerialized]
		internal NServiceManager m_Services;
		[NonSerialized]
		internal ArrayList m_Views;
		internal NDocumentSettings m_Settings;
		internal float m_Resolution;
		internal NMeasurementUnit m_MeasurementUnit;
		internal int m_UpdateCount;
		internal int m_InitCount;
		internal bool m_Changed;
		#endregion
	}
}
