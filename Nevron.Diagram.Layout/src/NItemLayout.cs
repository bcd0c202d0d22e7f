/*
 * Holds the settings for arranging a collection of layout items as cells in rows and columns, and
 * runs that arrangement. Layout first resets each item's bounds to its content, then picks an
 * iterator class by SizeMode and hands it this object together with the items, so the iterator
 * reads origin, spacing, alignment and constraint settings from here. ConvertMeasurementUnit
 * rescales every length setting when the measurement unit changes. Clone returns a
 * reflection-based deep copy, so a copy can be edited without touching the original.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using Nevron.GraphicsCore;
using Nevron.Utility;
using Nevron.Editors;

namespace Nevron.Diagram.Layout
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// NItemLayout Class
	//////////////////////////////////////////////////////////////////////////////////////////
	// Specifies the layout parameters for item aggregation
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Editor(typeof(NPositionEditor), typeof(UITypeEditor))]
	public class NItemLayout:ICloneable, INMeasurements
	{
		// Starts with the defaults the properties declare
		public NItemLayout()
		{
			// These starting values match the DefaultValue(4L) attributes on MaxColumnCount and
			// MaxRowCount, and MiddleCenter matches the one on ItemContentAlignment, so a property
			// grid shows them as unchanged defaults.
			m_MaxColumnCount = 4;
			m_nMaxRowCount = 4;
			m_ItemContentAlignment = ContentAlignment.MiddleCenter;
		}

		#region Public Methods
		// Creates a copy of this object
		public object Clone()
		{
			// Deep copy through reflection, so the copy and this object share no mutable state
			// that the reflector copies.
			return Nevron.Utility.NReflector.DeepClone(this);
		}
		// Converts the measurement units
		public virtual void ConvertMeasurementUnit(NMeasurementUnitConverter converter,
			NMeasurementUnit from, NMeasurementUnit to)
		{
			// Convert points
			m_Origin = converter.ConvertPoint(from, to, m_Origin);
			// Horizontal lengths go through ConvertX and vertical lengths through ConvertY, and
			// the origin is converted as a whole point. A new length field has to be added here,
			// or it will keep its old unit after a unit change.
			m_fHorizSpacing = converter.ConvertX(from, to, m_fHorizSpacing);
			m_fVerticalSpacing = converter.ConvertY(from, to, m_fVerticalSpacing);
			m_fMaxWidth = converter.ConvertX(from, to, m_fMaxWidth);
			m_fMaxHeight = converter.ConvertY(from, to, m_fMaxHeight);
		}
		#endregion

		#region Properties
		[Description("Gets/sets the item layout origin (in layout measurement unit)")]
		[Category("Position")]
		[Editor(typeof(NPointFEditor), typeof(UITypeEditor))]
		public NPointF Origin
		{						
			get
			{
				return m_Origin;
			}
			set
			{
				m_Origin = value;
			}
		}	
		/// <summary>
		/// The DefaultValue attribute only affects designer display and serialization. The field
		/// itself starts at the enum's default value, because the constructor does not set it.
		/// </summary>
		[Description("Gets/sets the item layout expand direction")]
		[Category("Cells")]
		[DefaultValue(ItemLayoutExpandMode.Horizontal)]
		public ItemLayoutExpandMode ExpandMode
		{			
			get
			{
				return m_ExpandMode;
			}
			set
			{
				m_ExpandMode = value;
			}
		}						
		[Category("Cells")]
		[Description("Gets/sets the alignment of the item content relative to the item bounds")]
		[DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment ItemContentAlignment
		{			
			get
			{
				return m_ItemContentAlignment;
			}
			set
			{
				m_ItemContentAlignment = value;
			}
		}						
		[Description("Gets/sets the mode in which the item bounds size is determined")]
		[Category("Cells")]
		[DefaultValue(ItemLayoutSizeMode.MinimalTable)]
		public ItemLayoutSizeMode SizeMode
		{			
			get
			{
				return m_SizeMode;
			}
			set
			{
				m_SizeMode = value;
			}
		}						
		[Category("Cells")]
		[Description("Gets/sets the horizontal spacing between the items")]
		public float HorizontalSpacing
		{			
			get
			{
				return m_fHorizSpacing;
			}
			set
			{
				m_fHorizSpacing = value;
			}
		}						
		[Category("Cells")]
		[Description("Gets/sets the vertical spacing between the items")]
		public float VerticalSpacing
		{			
			get
			{
				return m_fVerticalSpacing;
			}
			set
			{
				m_fVerticalSpacing = value;
			}
		}			
		[Description("Specifies the mode in which the item layout expansion is constrained")]
		[Category("Constrains")]
		[DefaultValue(ItemLayoutConstrainMode.Expand)]
		public ItemLayoutConstrainMode ConstrainMode
		{			
			get
			{
				return m_ConstrainMode;
			}
			set
			{
				m_ConstrainMode = value;
			}
		}						
		/// <summary>
		/// The maximum height also goes through ConvertY in ConvertMeasurementUnit, so it is
		/// handled as a vertical length.
		/// </summary>
		[Category("Constrains")]
		[Description("Gets/sets the maximum width expand of the item layout (used if the ExpandMode is set to Horizontal and the ConstrainMode is set to Expand)")]
		public float MaxWidth
		{			
			get
			{
				return m_fMaxWidth;
			}
			set
			{
				m_fMaxWidth = value;
			}
		}						
		[Category("Constrains")]
		[Description("Gets/sets the maximum width expand of the item layout (used if the ExpandMode is set to Vertical and the ConstrainMode is set to Expand)")]
		public float MaxHeight
		{			
			get
			{
				return m_fMaxHeight;
			}
			set
			{
				m_fMaxHeight = value;
			}
		}						
		/// <summary>
		/// The value is unsigned, so zero is the lowest value that can be set.
		/// </summary>
		[Description("Gets/sets the maximum column count of the item layout (used if the ExpandMode is set to Horizontal and the ConstrainMode is set to Dimenision)")]
		[Category("Constrains")]
		[DefaultValue(4L)]
		public uint MaxColumnCount
		{			
			get
			{
				return m_MaxColumnCount;
			}
			set
			{
				m_MaxColumnCount = value;
			}
		}						
		[Category("Constrains")]
		[Description("Gets/sets the maximum row count of the item layout (used if the ExpandMode is set to Vertical and the ConstrainMode is set to Dimenision)")]
		[DefaultValue(4L)]
		public uint MaxRowCount
		{			
			get
			{
				return m_nMaxRowCount;
			}
			set
			{
				m_nMaxRowCount = value;
			}
		}						
		#endregion

		#region Operations
		// Layouts the specified item in the collection
		public virtual void Layout(NLayoutItemCollection items)
		{	
			// Let the item bounds be equal to their contents
			items.InitializeItemBounds();

			// The iterator is created only after InitializeItemBounds has run. This order matters
			// because GetMaxItemSize, used for EqualToMaxItem, then measures the content-sized
			// bounds.
			NLayoutItemIterator iterator = null;

			// Create the item iterator
			switch (m_SizeMode)
			{
				case ItemLayoutSizeMode.MinimalTable:
					iterator = new NMinimalTableLayoutItemIterator(this, items);
					break;
				// EqualToMaxItem is the only mode that gives its iterator an extra size: the
				// largest item size in the collection.
				case ItemLayoutSizeMode.EqualToMaxItem:
					iterator = new NEqualSizeLayoutItemIterator(this, items, items.GetMaxItemSize());
					break;
				case ItemLayoutSizeMode.Minimal:
					iterator = new NLayoutItemIterator(this, items);
					break;
			}

			// Do the layout
			iterator.DoLayout();
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////////////////////
		// Members
		#region Internal Members
		internal NPointF m_Origin;					
		/// <summary>
		/// These fields are internal so that the iterators, which receive this object, can read
		/// them directly. The spacing, maximum size and origin values are in the layout measurement
		/// unit and are rescaled together by ConvertMeasurementUnit.
		/// </summary>
		internal float m_fVerticalSpacing;						
		internal float m_fHorizSpacing;							
		internal ItemLayoutConstrainMode m_ConstrainMode;		
		internal float m_fMaxWidth;						
		internal float m_fMaxHeight;						
		/// <summary>
		/// The column and row limits are plain counts, so ConvertMeasurementUnit leaves them
		/// unchanged.
		/// </summary>
		internal uint m_MaxColumnCount;						
		internal uint m_nMaxRowCount;	
		internal ItemLayoutExpandMode m_ExpandMode;						
		internal ItemLayoutSizeMode m_SizeMode;	
		internal ContentAlignment m_ItemContentAlignment;	
		#endregion
	}
}
