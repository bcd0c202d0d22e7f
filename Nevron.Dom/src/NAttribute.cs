/*
 * Base class for attributes that are linked into a document through an INReferenceProvider.
 * UpdateReferences stores the provider and caches the history service, attribute container and
 * observer it supplies. It then passes itself down as the provider to any child attributes, so one
 * call links a whole attribute tree. Subclass setters report changes to the observer through
 * OnPropertyChanging, OnPropertyChanged and OnChanged, and record undo entries through the history
 * helpers, all keyed by the dotted full attribute name. Each helper skips its work when the
 * service it needs is missing, so a detached attribute can still be changed.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Nevron.Utility;

namespace Nevron.Dom
{
	[Serializable]
	public abstract class NAttribute : INReferenceHolder, 
										INReferenceProvider,
										INAttribute, 
										ICloneable, 
										INHistoryCallback
	{
	#region Constructors
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NAttribute()
		{
			m_Provider = null;
		}

		/// <summary>
		/// The copy starts detached like a new attribute; it is linked only once UpdateReferences
		/// is called on it.
		/// </summary>
		public NAttribute(NAttribute source)
		{
			m_Provider = null;
		}
		#endregion

	#region ICloneable Overrides
		public virtual object Clone()
		{
			return NReflector.DeepClone(this);
		}
		#endregion

	#region INReferenceHolder Overrides
		/// <summary>
		/// The attribute answers the request itself when it is an instance of the requested type.
		/// Otherwise it defers to its provider, so for nested attributes the request passes through
		/// each parent attribute in turn. A detached attribute returns null.
		/// </summary>
		public virtual object ProvideReference(Type referenceType)
		{
			if (referenceType.IsInstanceOfType(this))
				return this; 

			if (m_Provider != null)
				return m_Provider.ProvideReference(referenceType);
			else
				return null; 
		}

		/// <summary>
		/// Passing null detaches the attribute and clears all three cached references. Because the
		/// cached fields are non-serialized, this must run again after deserialization or cloning
		/// before the notification and history helpers do anything.
		/// </summary>
		public virtual void UpdateReferences(INReferenceProvider provider)
		{
			m_Provider = provider; 

			if (provider != null)
			{
				m_HistoryService = provider.ProvideReference(typeof(NElementHistoryService)) as NElementHistoryService;
				m_AttributeContainer = provider.ProvideReference(typeof(INAttributeContainer)) as INAttributeContainer;
				m_AttributeObserver = provider.ProvideReference(typeof(INAttributeObserver)) as INAttributeObserver;
			}
			else
			{
				m_HistoryService = null;
				m_AttributeContainer = null;
				m_AttributeObserver = null;
			}

			// A container attribute becomes the provider of its children, so their reference
			// requests are first checked against this attribute and then continue to its provider.
			if (this is INAttributeContainer)
			{
				NAttributeList list = ((INAttributeContainer)this).Attributes;

				if (list != null)
				{
					int count = list.Count;

					for(int i  = 0; i < count; i++)
					{
						INReferenceHolder holder = list[i] as INReferenceHolder;

						if (holder != null)
							holder.UpdateReferences(this);
					}
				}
			}
		}
		public virtual void CreateNonSerializedObjects()
		{
			NReflector.CreateNonSerializedObjects(this);
		}
		public virtual INReferenceProvider GetReferenceProvider()
		{
			return m_Provider; 
		}

		#endregion	
	
	#region INAttribute Members
		[XmlIgnore]
		[Browsable(false)]
		public string AttributeName
		{
			get
			{
				// An attribute without a container has the empty name, so FullAttributeName is
				// empty as well.
				INAttributeContainer container = this.AttributeContainer;
				if(container == null)
					return ""; 

				return container.GetAttributeName(this);
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string FullAttributeName
		{
			get
			{
				// The name is built by recursing through containers that are themselves
				// attributes. For example, a container whose full name is "Style.Fill" and an
				// attribute named "Color" give "Style.Fill.Color".
				string name = AttributeName; 
				INAttribute attr = AttributeContainer as INAttribute;

				if(attr != null)
					return attr.FullAttributeName + "." + name; 
				else
					return name; 
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public INAttributeContainer AttributeContainer
		{
			get
			{
				return m_AttributeContainer; 
			}
		}
		#endregion

	#region INHistoryCallback Members
		public virtual void OnStateChangingFromHistory(string hint)
		{

		}
		public virtual void OnStateChangedFromHistory(string hint)
		{
			// After undo or redo restores the state, the stored provider is passed to
			// NReflector.UpdateReferences again so that the reference fields are re-linked.
			NReflector.UpdateReferences(this, m_Provider);
		}
		public virtual void OnHistoryAction(string action)
		{ 
		
		}

		[XmlIgnore]
		[Browsable(false)]
		public NElementHistoryService HistoryService
		{
			get
			{
				return m_HistoryService; 
			}
		}
		#endregion

	#region Public Members
		[XmlIgnore]
		[Browsable(false)]
		public INAttributeObserver AttributeObserver
		{
			get
			{
				return m_AttributeObserver; 
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public INElement OwnerElement
		{
			get
			{
				// The owner element is looked up through the provider chain on every access, not
				// cached.
				if (m_Provider == null)
					return null; 

				return m_Provider.ProvideReference(typeof(INElement)) as INElement; 
			}
		}

		/// <summary>
		/// Called to notify that one a property must be changed.
		/// </summary>
		protected virtual bool OnPropertyChanging(string propertyName, object newValue)
		{
			// Without an observer the change is always allowed; otherwise the observer's answer
			// decides whether the caller should go on.
			INAttributeObserver observer = AttributeObserver;

			return (observer == null) || observer.OnAttributePropertyChanging(FullAttributeName, propertyName, newValue);
		}
		/// <summary>
		/// Called to notify that one a property has been changed.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			INAttributeObserver observer = AttributeObserver;

			if (observer != null)
				observer.OnAttributePropertyChanged(FullAttributeName, propertyName);
		}

		/// <summary>
		/// Notifies the attribute observer that the attribute has changed
		/// </summary>
		protected virtual void OnChanged()
		{
			INAttributeObserver observer = AttributeObserver;

			if(observer != null)
				observer.OnAttributeChanged(FullAttributeName);
		}
		protected virtual void StartTransaction(string description)
		{
			if(m_HistoryService != null)
				m_HistoryService.StartTransaction(description); 
		}
		protected virtual bool Commit()
		{
			// Returns false when no history service is attached, as well as when the service
			// reports that the commit failed.
			return m_HistoryService != null && m_HistoryService.Commit();
		}
		protected virtual void Rollback()
		{
			if(m_HistoryService != null)
				m_HistoryService.Rollback(); 
		}
		protected virtual void RecordOperation(NOperation operation)
		{
			if(m_HistoryService != null)
				m_HistoryService.RecordOperation(operation);
		}
		protected virtual void RecordProperty(string propertyName)
		{
			// No entry is recorded unless both a history service and an owner element are
			// available, because the entry is stored against that element under the full attribute
			// name.
			if(m_HistoryService == null)
				return;

			INElement ownerElement = this.OwnerElement; 

			if (ownerElement == null)
				return;

			string name = this.FullAttributeName; 
			string description = string.Format(NFR.HistoryFormatAttributePropertyChange, propertyName, name);

			m_HistoryService.RecordAttributePropertyChange(description, ownerElement, name, propertyName); 
		}

		protected virtual void StartProperty(string propertyName)
		{
			// StartProperty records the property and then pauses the history service, so every
			// call must be paired with EndProperty to resume it.
			RecordProperty(propertyName); 

			if(m_HistoryService != null)
				m_HistoryService.Pause(); 
		}

		protected virtual void EndProperty()
		{
			if(m_HistoryService != null)
				m_HistoryService.Resume();
		}
		/// <summary>
		/// Same guards as RecordProperty; the hint is stored with the state change.
		/// </summary>
		protected virtual void RecordState(string description, string hint)
		{
			if(m_HistoryService == null)
				return;

			INElement ownerElement = this.OwnerElement; 

			if (ownerElement == null)
				return;

			string name = this.FullAttributeName;

			m_HistoryService.RecordAttributeStateChange(description, ownerElement, name, hint);
		}
		protected virtual void RecordState(string description, string[] fields, string hint)
		{
			if(m_HistoryService == null)
				return;

			INElement ownerElement = this.OwnerElement; 

			if (ownerElement == null)
				return;

			string name = this.FullAttributeName;

			m_HistoryService.RecordAttributeStateChange(description, ownerElement, name, fields, hint);
		}
		protected virtual void RecordAction(string description)
		{
			if(m_HistoryService == null)
				return;

			INElement ownerElement = this.OwnerElement; 

			if (ownerElement == null)
				return;

			string name = this.FullAttributeName;

			m_HistoryService.RecordAttributeAction(description, ownerElement, name);
		}
		protected virtual void PauseHistoryService()
		{
			if(m_HistoryService != null)
				m_HistoryService.Pause();
		}
		protected virtual void ResumeHistoryService()
		{
			if(m_HistoryService != null)
				m_HistoryService.Resume();
		}
		#endregion

	#region Non-Serialized Members
		/// <summary>
		/// These references are runtime links only and are not saved. They are filled in by
		/// UpdateReferences and reset to null on a detach.
		/// </summary>
		[NonSerialized]
		[NReferenceField]
		internal NElementHistoryService m_HistoryService;
		[NonSerialized]
		[NReferenceField]
		internal INAttributeObserver m_AttributeObserver;
		[NonSerialized]
		[NReferenceField]
		internal INAttributeContainer m_AttributeContainer;
		[NonSerialized]
		[XmlIgnore]
		[NReferenceField]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public INReferenceProvider m_Provider;
		#endregion
	}
}
