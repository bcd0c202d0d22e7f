/*
 * Defines the shared machinery for diagram layouts: settings for measurement units, animation and
 * the final item arrangement, plus the steps a concrete layout strings together.
 * NForceDirectedLayout.Layout, for example, calls CanLayout, StartTransaction, CreateItems, its
 * own algorithm on m_Items, UpdateDOM and then Commit or Rollback. CreateItems and GetLayoutFilter
 * decide which nodes take part, and UpdateDOM writes the item results back to the shapes,
 * optionally animating them frame by frame. Transaction, update and refresh calls are skipped when
 * no document is attached.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Nevron.Dom;
using Nevron.Utility;
using Nevron.Diagram.Filters;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// Defines the base abstract class for layout algorithms
	//-----------------------------------------------------------------------------------------------------------
	public abstract class NLayout : ICloneable, INResolution, INMeasurementUnit, INMeasurements
	{
		#region Constructors

		public NLayout()
		{
			m_Document	= null;
			Initialize();
		}

		public NLayout(NDocument document)
		{
			m_Document = document;
			Initialize();
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The document is assigned after the deep clone so the clone works on the same
			// document as the original.
			NLayout newObj = (NLayout)NReflector.DeepClone(this, MemberType.Property, MemberType.FieldOrProperty);
			newObj.m_Document = m_Document;

			return newObj;
		}

		#endregion

		#region Public Abstract Methods

		//-----------------------------------------------------------------------------------------------------------
		// Layout the specified nodes
		//-----------------------------------------------------------------------------------------------------------
		public abstract bool Layout(NNodeList nodes);

		#endregion
 
		#region INMeasurements Implementation

		[Browsable(false)]
		public float Resolution
		{
			get
			{
				return m_Resolution;
			}
			set
			{
				// Changing the resolution converts nothing; it only affects conversions made by
				// later MeasurementUnit changes.
				if (m_Resolution.Equals(value))
					return;
 
				//update own resolution
				m_Resolution = value;
			}
		}
 
		[Browsable(false)]
		public NMeasurementUnit MeasurementUnit
		{
			get
			{
				return m_MeasurementUnit;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException();
				}

				if(m_MeasurementUnit.Equals(value))
				{
					return;
				}
 
				//convert own units
				NMeasurementUnitConverter converter = new NMeasurementUnitConverter(m_Resolution, m_Resolution);
				ConvertMeasurementUnit(converter, m_MeasurementUnit, value);
				m_MeasurementUnit = value;
			}
		}
 
		//-----------------------------------------------------------------------------------------------------------
		// ConvertMeasurementUnit:
		//-----------------------------------------------------------------------------------------------------------
		public virtual void ConvertMeasurementUnit(NMeasurementUnitConverter converter, NMeasurementUnit from, NMeasurementUnit to)
		{
			//convert item layout
			m_ItemLayout.ConvertMeasurementUnit(converter, from, to);
		}

		#endregion

		#region Layout Properties

		[Browsable(false)]
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		[Browsable(false)]
		public NDocument Document
		{
			get
			{
				return m_Document;
			}
			set
			{
				m_Document = value;
			}
		}

		[Category("Position"), Description("Gets/sets the item layout used for the final arrangement of the items")]
		public NItemLayout ItemLayout
		{
			get
			{
				return m_ItemLayout;
			}
			set
			{
				// Null is rejected because ConvertMeasurementUnit and NForceDirectedLayout.Layout
				// call into the item layout without a null check.
				if(value == null)
				{
					throw new ArgumentNullException();
				}

				m_ItemLayout = value;
			}
		}

		[Category("Animation"), DefaultValue(false), Description("Specifies whether the algorithm effect on the layouted nodes must be animated")]
		public bool Animate
		{
			get
			{
				return m_Animate;
			}
			set
			{
				m_Animate = value;
			}
		}

		[Category("Animation"), DefaultValue(20L), Description("Defines the animation frames count, if the Animate property is set to true")]
		public uint AnimationFrames
		{
			get
			{
				return m_AnimationFrames;
			}
			set
			{
				// The animation loop draws frames 1 to AnimationFrames - 1, so the default 20
				// shows 19 intermediate frames at fractions 0.05 to 0.95 before the final
				// positions are written; a value of 1 would draw none.
				if(value <= 1)
					throw new Exception("Value needs to be larger than 1");

				m_AnimationFrames = value;
			}
		}
		#endregion
 
		#region Public Methods
		//-----------------------------------------------------------------------------------------------------------
		// ShowDialog: 
		//-----------------------------------------------------------------------------------------------------------
		public virtual bool ShowDialog(NNodeList nodes)
		{
			// Returns true only when the dialog closes with OK; the form is disposed either way.
			using(NLayoutForm dialog = new NLayoutForm(this, nodes))
			{
				dialog.Text = m_Name;
				dialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;			
				
				return (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK);
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// CanLayout
		//-----------------------------------------------------------------------------------------------------------
		public virtual bool CanLayout(NNodeList nodes)
		{
			if(nodes == null)
			{
				throw new ArgumentNullException("nodes");
			}

			NFilter filter = GetLayoutFilter();

			// True when at least one node passes the filter, so an empty list gives false.
			return nodes.FilterCount(filter) != 0;
		}

		//-----------------------------------------------------------------------------------------------------------
		// GetLayoutFilter: 
		//-----------------------------------------------------------------------------------------------------------
		public virtual NFilter GetLayoutFilter()
		{            
			// A node takes part only if it has valid bounds and may be moved on both X and Y;
			// NForceDirectedLayout adds its own condition to this AND filter.
			NAndFilter andFilter = new NAndFilter();

			andFilter.Add(NFilters.ValidBounds);
			andFilter.Add(NFilters.PermissionMoveX);
			andFilter.Add(NFilters.PermissionMoveY);
			
			return andFilter;
		}

		#endregion
 
		#region Protected Properties

		//-----------------------------------------------------------------------------------------------------------
		// Items
		//-----------------------------------------------------------------------------------------------------------
		protected NLayoutItemCollection Items
		{
			get
			{
				return m_Items;
			}
		}

		#endregion

		#region Protected Methods

		//-----------------------------------------------------------------------------------------------------------
		// CreateItems
		//-----------------------------------------------------------------------------------------------------------
		protected virtual void CreateItems(NNodeList nodes)
		{
			// A fresh collection is built on every call, so items from an earlier run are dropped;
			// each passing node becomes its own NNodeLayoutItem.
			m_Items = new NLayoutItemCollection();

			NFilter filter = GetLayoutFilter();
			nodes = nodes.Filter(filter);

			for(int i = 0, count = nodes.Count; i < count; i++)
			{
				m_Items.Add(new NNodeLayoutItem(nodes[i]));
			}

			//update the items from the DOM
			m_Items.UpdateFromDOM();
		}

		//-----------------------------------------------------------------------------------------------------------
		// UpdateDOM
		//-----------------------------------------------------------------------------------------------------------
		protected virtual void UpdateDOM()
		{
			// First pause history and event sinks
			NDocumentHistoryService historyService = null;
			NDocumentEventSinkService eventSinksService = null;
 			if(m_Document != null)
 			{
 				historyService = m_Document.HistoryService;
				eventSinksService = m_Document.EventSinkService;
 				// BeginUpdate is paired with the EndUpdate after the final write-back below.
 				m_Document.BeginUpdate();
 			}

			if(m_Animate)
			{
				// Pause event sinks
				if(eventSinksService != null)
				{
					// Event sinks are paused so the intermediate frame moves do not raise document
					// events.
					eventSinksService.Pause();
				}
 
				// Start animation
				m_Items.StartAnimation();

				// Start animation in frames.
				for(uint i = 1; i < m_AnimationFrames; i++)
				{
 				
					// Do a single animation step
					float fraqtion = (float)i / m_AnimationFrames;
					// Example: with 20 frames, frame 5 uses the fraction 0.25.
					m_Items.Animate(fraqtion);

					OnAnimationFrame();

					// The history service will begin a transaction 
					// on its first update method call. We need to 
					// pause the history service in order to make 
					// this first frame a part of the current transaction
					if(i == 1 && historyService != null)
					{
						historyService.Pause();
					}

					// Update the views
					if(m_Document != null)
					{
						// Refreshing each frame draws the intermediate position; without a
						// document the frames are computed but not shown.
						m_Document.SmartRefreshAllViews();
					}
				}

				// End animation
				m_Items.EndAnimation();

				// Resume history
				if(historyService != null)
				{
					historyService.Resume();
				}

				// Resume event sinks
				if(eventSinksService != null)
				{
					eventSinksService.Resume();
				}
			}

 			// The final bounds are written here whether or not the shapes were animated, so the
 			// last frame's positions are replaced by the exact results.
 			m_Items.UpdateDOM();
 			if(m_Document != null)
 			{
 				m_Document.EndUpdate();
 			}
			// Runs after EndUpdate, so overrides see the document with the final positions.
			OnFinalizeLayout();
		}

		//-----------------------------------------------------------------------------------------------------------
		// OnAnimationFrame:
		//-----------------------------------------------------------------------------------------------------------
		protected virtual void OnAnimationFrame()
		{
		}

		//-----------------------------------------------------------------------------------------------------------
		// OnFinalizeLayout:
		//-----------------------------------------------------------------------------------------------------------
		protected virtual void OnFinalizeLayout()
		{
		}
		
		//-----------------------------------------------------------------------------------------------------------
		// StartTransaction:
		//-----------------------------------------------------------------------------------------------------------
		protected virtual void StartTransaction(string description)
		{
			// Without a document the layout still runs, but its changes are not grouped in a
			// transaction.
			if(m_Document != null)
			{
				m_Document.StartTransaction(description);
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// Commit:
		//-----------------------------------------------------------------------------------------------------------
		protected virtual bool Commit()
		{
			// Returns false when there is no document to commit to.
			if(m_Document == null)
			{
				return false;
			}

			return m_Document.Commit();
		}

		//-----------------------------------------------------------------------------------------------------------
		// Rollback:
		//-----------------------------------------------------------------------------------------------------------
		protected virtual void Rollback()
		{
			if(m_Document != null)
			{
				m_Document.Rollback();
			}
		}
		
		#endregion

		#region NLayout Members

		//-----------------------------------------------------------------------------------------------------------
		// this method does the dirty work
		//-----------------------------------------------------------------------------------------------------------
		private void Initialize()
		{																			
			// Defaults: pixels at 96 dpi, no animation, 20 frames, and a new NItemLayout for the
			// final arrangement.
			m_ItemLayout			= new NItemLayout();
			m_MeasurementUnit 		= NGraphicsUnit.Pixel;
			m_Resolution			= 96.0f;
			m_Animate				= false;
			m_AnimationFrames		= 20;

			// Every construction asks the license manager for permission to create the type for
			// the Windows platform and the Complete edition.
			NLicenseManager.Instance.Diagram.RequestTypeInstantiationPermission(typeof(NLayout), 
																				PlatformType.Windows,
																				EditionType.Complete);
		}
		#endregion

		#region Fields

		internal NItemLayout							m_ItemLayout;						//the item layout associates with the layout
		internal NMeasurementUnit						m_MeasurementUnit;					//the measurement unit that the layout uses
		internal float									m_Resolution;						//the measurements resolution
		internal bool									m_Animate;							//specifies whether the algorithm effect on the layouted nodes must be animated
		internal uint									m_AnimationFrames;					//the animation frames count, if the m_Animate property is set to true 
		internal string									m_Name;	                             //the name of the layout
		/// <summary>
		/// Rebuilt by CreateItems on every layout run and not serialized.
		/// </summary>
		[NonSerialized()]
		internal NLayoutItemCollection					m_Items;

		/// <summary>
		/// Not serialized and marked as a reference; Clone reattaches it to the copy.
		/// </summary>
		[NonSerialized()]
		[NReferenceField()]
		internal NDocument					m_Document;

		#endregion
	}
}
