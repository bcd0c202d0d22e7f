using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// Base class for all UI elements.
	/// </summary>
	public abstract class NUIElementBase : NUINode, INUIElementBase
	{
		#region Fields

		internal int m_nId;
		internal Guid m_UniqueId = Guid.Empty;

		[NonSerialized, EditorBrowsable(EditorBrowsableState.Never), NReferenceField]
		protected internal INDocument m_Document;

		[NonSerialized, EditorBrowsable(EditorBrowsableState.Never), NReferenceField]
		protected internal NElementHistoryService m_HistoryService;

		[NonSerialized]
		internal object m_Tag;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NUIElementBase() { }

		/// <summary>
		/// Provides a reference to the object of the specified reference type.
		/// </summary>
		/// <param name="referenceType">The type of reference to return.</param>
		/// <returns>An object of the specified reference type.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ProvideReference(Type referenceType)
		{			
			// The element itself satisfies any request for its own type or a base type or
			// interface it implements, so the provider chain is consulted only for other types.
			if(referenceType.IsInstanceOfType(this))
				return this;

			// With no provider attached, requests for foreign types yield null rather than
			// throwing.
			if(m_Provider != null)
				return m_Provider.ProvideReference(referenceType);

			return null;
		}

		/// <summary>
		/// Updates the field references of this node.
		/// This method is called when this node is created or after the 
		/// NReferenceFieldAttribute attribute tagged fields are deserialized.
		/// </summary>
		/// <param name="provider">
		/// Reference provider object to be used to update the references.
		/// </param>
		public override void UpdateReferences(INReferenceProvider provider)
		{
			base.UpdateReferences (provider);

			// A null provider detaches the element: both cached references are cleared so no stale
			// document or history service is kept.
			if(provider == null)
			{
				m_Document = null;
				m_HistoryService = null;
			}
			else
			{
				// The "as" casts leave the field null when the provider returns an object of
				// another type or nothing at all.
				m_Document = provider.ProvideReference(typeof(INDocument)) as INDocument;
				m_HistoryService = provider.ProvideReference(typeof(NElementHistoryService)) as NElementHistoryService;
			}		
		}
		/// <summary>
		/// Implements the ICloneable interface.
		/// 
		/// For internal use only.
		/// </summary>
		/// <returns>
		/// A shallow copy of the object.
		/// </returns>
		public virtual object Clone()
		{
			return null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the local unique Id of the object.
		/// 
		/// For internal use only.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]		
		public int Id
		{
			get
			{				
				return m_nId;
			}
			set
			{
				// Assigning the same id is a no-op; no notification is raised either way.
				if(m_nId == value)
					return;

				m_nId = value;
			}
		}
		/// <summary>
		/// Clones the current UI element and the children of the current UI element recursively.
		/// 
		/// For internal use only.
		/// </summary>

		public virtual INElement CloneWithNewUniqueId(Hashtable mapUIds)
		{
			return null;
		}

		/// <summary>
		/// Gets or sets a generic, untyped peace of user data
		/// that can be attached to this instance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
		{
			get
			{
				return m_Tag;
			}
			set
			{
				m_Tag = value;
			}
		}

		/// <summary>
		/// Replaces foreign unique ids used by the element with unique ids which are offset from the current ones.
		/// This method is used when elements are pasted for example into a document without unique ids.
		/// 
		/// For internal use only.
		/// </summary>
		/// <param name="mapUIds">Maps old unique ids to foreign ones</param>
		/// <param name="makeNotFoundEmpty">Makes unique ids that are not found in the mapping empty ones.</param>
		public void ReplaceForeignUniqueIds(Hashtable mapUIds, bool makeNotFoundEmpty)
		{
		}

		/// <summary>
		/// Gets or sets the unique id of this object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Guid UniqueId
		{
			get
			{				
				return m_UniqueId;
			}
			set
			{
				m_UniqueId = value;
			}
		}

		#endregion
		#region INAttributeContainer Members
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual NAttributeList Attributes
		{
			get
			{
				// A new empty list is returned on every call, so items added to the result are not
				// kept by this element.
				return new NAttributeList();
			}
		}
		public virtual INAttribute GetAttributeByName(string attributeName)
		{
			return NAttributeContainer.FindAttributeByName(attributeName, this.Attributes);
		}
		public virtual string GetAttributeName(INAttribute attribute)
		{
			return string.Empty;
		}
		public virtual void SetAttributeByName(string attributeName, INAttribute attribute)
		{
			NAttributeContainer.SetAttributeByName(this, attributeName, attribute);
		}
		#endregion
		#region INAttributeObserver Members
		/// <summary>
		/// Called before a property of an attribute changes.
		/// </summary>
		/// <returns>true if the property and attribute can be changed.</returns>
		public virtual bool OnAttributePropertyChanging(string attributeFullName, string propertyName, object newValue)
		{
			// The parent is only told of the change; its answer is not consulted, and this element
			// always allows the change.
			NUIElementBase parentElement = m_Parent as NUIElementBase;
			if(null != parentElement)
				parentElement.OnChildAttributePropertyChanging(attributeFullName, propertyName, newValue);
			return true;
		}
		public virtual void OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			// Any attribute change may affect layout and appearance, so both the preferred size
			// and the render cache are marked for recalculation before the parent is notified.
			m_StateFlags[BitIndex.m_iStatePrefferedSizeDirty] = true;
			m_StateFlags[BitIndex.m_iStateRenderCacheDirty] = true;

			NUIElementBase parentElement = m_Parent as NUIElementBase;
			if(null != parentElement)
				parentElement.OnChildAttributePropertyChanged(attributeFullName, propertyName);
		}
		public void OnAttributeChanged(string attributeFullName)
		{
		}
		protected virtual void OnChildAttributePropertyChanging(string attributeFullName, string propertyName, object newValue)
		{
		}
		protected virtual void OnChildAttributePropertyChanged(string attributeFullName, string propertyName)
		{
		}
		protected virtual void OnParentAttributePropertyChanged(string attributeFullName, string propertyName)
		{
		}

		#endregion
		#region Overrides
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			// Every default-initialized element gets a fresh Guid, so two elements created this
			// way never share a unique id.
			m_UniqueId = Guid.NewGuid();
		}
		#endregion
	}
}
