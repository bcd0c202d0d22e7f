/*
 * Walks the nodes of an element container and runs every attribute through the converters of the
 * NCompositeConverter base. When a conversion returns a different object, it is put back into the
 * attribute's container under the same name. Node and attribute filters limit which nodes and
 * attributes the walk visits.
 */
using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	public class NNodeTreeAttributeConverter : NCompositeConverter
	{
	#region Constructors
		public NNodeTreeAttributeConverter()
		{
			m_NodeFilter = new NTrueFilter();
			m_AttributeFilter = new NTrueFilter();
			
			// Creating an instance requires professional-edition permission from the license
			// manager.
			NLicenseManager.Instance.GenericProduct.RequestTypeInstantiationPermission(typeof(NNodeTreeAttributeConverter), PlatformType.DotNet, EditionType.Professional);
		}
		#endregion

    #region Public Methods
		 
		public INFilter NodeFilter
		{
			get
			{
				return m_NodeFilter; 
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				m_NodeFilter = value; 
			}
		}

		public INFilter AttributeFilter
		{
			get
			{
				return m_AttributeFilter; 
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				m_AttributeFilter = value; 
			}
		}

		public override object Convert(object obj)
		{
			INElementContainer container = obj as INElementContainer;
			// Objects that are not element containers are returned untouched.
			if (container == null)
				return obj;

			NNodeTreeAttributeEnumerator enumerator = new NNodeTreeAttributeEnumerator(container, m_NodeFilter, -1, TreeTraversalOrder.BreadthFirst, m_AttributeFilter, -1);

			while(enumerator.MoveNext())
			{
				INAttribute attribute = (INAttribute)enumerator.Current;
				INAttribute newAttr = base.Convert(attribute) as INAttribute;
				// A converter that returns the same attribute means no replacement is needed.
				// Attributes without a container cannot be replaced by name and are left as they
				// are.
				if (newAttr != attribute)
				{
					INAttributeContainer attributeContainer = attribute.AttributeContainer;
					if (attributeContainer != null)
					{
						string attributeName = attributeContainer.GetAttributeName(attribute);
						attributeContainer.SetAttributeByName(attributeName, newAttr);
					}
				}
			}
			
			// The conversion changes the tree in place and returns the same root object.
			return obj;
		}
		#endregion

	#region Private Members
		private INFilter m_NodeFilter;
		private INFilter m_AttributeFilter;
		#endregion
	}
}
