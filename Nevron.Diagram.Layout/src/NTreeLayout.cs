/*
 * Arranges diagram nodes as trees inside an undoable transaction. Layout filters the nodes down to
 * graph vertices. CreateItems groups them into NTreeLayoutItem objects, one per subtree or one per
 * graph from NGraph.FromShapes depending on Target. Layout then lays out each item with this
 * object passed in. Finally it either lets m_ItemLayout place the trees relative to each other or
 * shifts each tree back so its root keeps its previous center. LoadScheme sets several alignment,
 * resize and compression fields at once.
 */
using System;
using System.ComponentModel;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.Utility;
using Nevron.Diagram.Filters;
using Nevron.Diagram.DataStructures;

namespace Nevron.Diagram.Layout
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// NTreeLayout Class
	//////////////////////////////////////////////////////////////////////////////////////////
	// Represents a tree layout object. Use this class to organize the nodes in a hierarchical layout
	public class NTreeLayout : NLayout
	{
		#region Constructors and Destructors
		// Dummy constructor
		public NTreeLayout() 
		{
            // ConvertMeasurementUnit scales these spacing values when units change. LoadScheme
            // runs last and assigns parent and children alignment, both resizes and span
            // compression, so it decides the ChildrenAlignOrigin value set just above.
            m_Name = "Tree layout";
			m_Target = TreeLayoutTarget.EntireTree;
			m_ChildrenAlignOrigin = TreeLayoutAlign.Center;
			m_fSpanSpacing = 20;
			m_fExpandSpacing = 30;
			
			this.LoadScheme(TreeLayoutScheme.NormalCompressed);
		}
		
		// Constructor
		public NTreeLayout(NDocument document):base(document)
		{
			// Same defaults as the parameterless constructor; keep both in step when changing
			// them.
			m_Name = "Tree layout";
			m_Target = TreeLayoutTarget.EntireTree;
			m_ChildrenAlignOrigin = TreeLayoutAlign.Center;
			m_fSpanSpacing = 20;
			m_fExpandSpacing = 30;
			
			this.LoadScheme(TreeLayoutScheme.NormalCompressed);
		}				
		#endregion	
		
		#region Overrides
		// Converts the measurement units
		public override void ConvertMeasurementUnit(NMeasurementUnitConverter converter,
			NMeasurementUnit from, NMeasurementUnit to)
		{
			// Call the base class method
			base.ConvertMeasurementUnit (converter, from, to);

			// Convert own measurements
			m_fExpandSpacing = converter.ConvertX(from, to, m_fExpandSpacing);
			// Expand spacing goes through ConvertX and span spacing through ConvertY whatever the
			// Expand direction is; both run after the base conversion.
			m_fSpanSpacing = converter.ConvertY(from, to, m_fSpanSpacing);
		}
		// Layouts the specified node list
		public override bool Layout(NNodeList nodes)
		{
			// When CanLayout rejects the nodes, this returns false before the cursor changes or
			// any transaction starts.
			if (!this.CanLayout(nodes))
				return false;

			// The previous cursor is put back on both the success and the failure path, so it is
			// captured before any work begins.
			Cursor save = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			// Start a transaction
			this.StartTransaction(NDLR.TransactionTreeLayout);
            
			// Root centers are saved after CreateItems has read bounds from the DOM and before any
			// item is laid out, since the per-item layout moves the roots.
			try
			{
				// Create layout items
				this.CreateItems(nodes);		
				
				// Save the roots position
				if (m_bPreserveRootsPosition)
					this.SaveTreeRootPositions();

				// Layout each item
				for (int i = 0; i < this.m_Items.Count; i++)
				{
					(this.m_Items[i] as NTreeLayoutItem).Layout(this);
				}
				// Restoring roots and running m_ItemLayout are exclusive. With
				// PreserveRootsPosition each tree is shifted so its root center matches the saved
				// one; otherwise m_ItemLayout places the trees relative to one another.
				if (m_bPreserveRootsPosition)
					this.RestoreTreeRootPositions();
				else
					m_ItemLayout.Layout(this.m_Items);

				// Update the DOM
				this.UpdateDOM();
			}
			catch(Exception ex)
			{
				// Any exception from item creation, layout or the DOM update is shown in a message
				// box. The transaction started above is rolled back, the cursor is restored and
				// false is returned without committing.
				MessageBox.Show("Tree layout failed. Exception was: " + ex.Message);
				this.Rollback();
				Cursor.Current = save;
				return false;
			}

			// Commit layout
			this.Commit();

			Cursor.Current = save;

			return true;
		}
		// Gets the filter that is used to filter nodes
		public override NFilter GetLayoutFilter()
		{
			// Narrows the base filter so only shapes passing NFilters.GraphVertex reach
			// CreateItems.
			NAndFilter res = base.GetLayoutFilter() as NAndFilter;
			res.Add(NFilters.GraphVertex);

			return res;
		}
		#endregion

		#region Properties
		[Category("General")]
		[Description("Defines the target of the tree layout")]
		[DefaultValue(TreeLayoutTarget.EntireTree)]
		public TreeLayoutTarget Target
		{
			get
			{
				return m_Target;
			}
			set
			{
				m_Target = value;
			}
		}
		[DefaultValue(TreeLayoutExpand.TopToBottom)]
		[Category("General")]
		[Description("Specifies the expand direction of the tree layout")]
		public TreeLayoutExpand Expand
		{
			get
			{
				return m_Expand;
			}
			set
			{
				m_Expand = value;
			}
		}		
		[Category("General")]
		[Description("Indicates whether the tree layout must compress the tree in the span direction")]
		[DefaultValue(true)]
		public bool CompressSpan
		{
			get
			{
				return m_bCompressSpan;
			}
			set
			{
				m_bCompressSpan = value;
			}
		}	
		[Description("Specifies whether the tree layout must preserve the positions of the root vertices")]
		[DefaultValue(false)]
		[Category("Position")]
		public bool PreserveRootsPosition
		{
			get
			{
				return m_bPreserveRootsPosition;
			}
			set
			{
				m_bPreserveRootsPosition = value;
			}
		}	
		[Category("Resize")]
		[DefaultValue(TreeLayoutExpandResize.DoNotResize)]
		[Description("Specifies the resize applied by the tree layout in the expand direction")]
		public TreeLayoutExpandResize ExpandResize
		{
			get
			{
				return m_ExpandResize;
			}
			set
			{
				m_ExpandResize = value;
			}
		}		
		[Category("Resize")]
		[Description("Specifies the resize applied by the tree layout in the span direction")]
		[DefaultValue(TreeLayoutSpanResize.DoNotResize)]
		public TreeLayoutSpanResize SpanResize
		{
			get
			{
				return m_SpanResize;
			}
			set
			{
				m_SpanResize = value;
			}
		}		
		[Category("Alignment")]
		[Description("Specifies the origin relative to the parent span size to which children nodes must align")]
		[DefaultValue(TreeLayoutAlign.Center)]
		public TreeLayoutAlign ParentAlignOrigin
		{
			get
			{
				return m_ParentAlignOrigin;
			}
			set
			{
				m_ParentAlignOrigin = value;
			}
		}		
		[Category("Alignment")]
		[Description("Specifies the origin relative to the children span size to which parent nodes must align")]
		[DefaultValue(TreeLayoutAlign.Center)]
		public TreeLayoutAlign ChildrenAlignOrigin
		{
			get
			{
				return m_ChildrenAlignOrigin;
			}
			set
			{
				m_ChildrenAlignOrigin = value;
			}
		}
		[Category("Alignment")]
		[Description("Specifies the origin relative to the level expand direction to which nodes in one level must be aligned")]
		[DefaultValue(TreeLayoutAlign.Center)]
		public TreeLayoutAlign LevelAlignment
		{
			get
			{
				return m_LevelAlignment;
			}
			set
			{
				m_LevelAlignment = value;
			}
		}		
		[Category("Spacing")]
		[Description("Gets/sets the spacing between the nodes in the span direction")]
		public float SpanSpacing
		{
			get
			{
				return m_fSpanSpacing;
			}
			set
			{
				m_fSpanSpacing = value;
			}
		}		
		[Category("Spacing")]
		[Description("Gets/sets the spacing between the nodes (levels) in the expand direction")]
		public float ExpandSpacing
		{
			get
			{
				return m_fExpandSpacing;
			}
			set
			{
				m_fExpandSpacing = value;
			}
		}		
		#endregion		

		#region Public Methods
		// Loads a predefined tree layout scheme
		public virtual void LoadScheme(TreeLayoutScheme scheme)
		{
			// A scheme value not matched by any case leaves every setting unchanged. Explorer
			// aligns parents to Far and children to Near.
			switch (scheme)
			{
				case TreeLayoutScheme.Normal:
					this.m_ParentAlignOrigin = TreeLayoutAlign.Center;
					this.m_ChildrenAlignOrigin = TreeLayoutAlign.Center;
					this.m_SpanResize = TreeLayoutSpanResize.DoNotResize;
					this.m_ExpandResize = TreeLayoutExpandResize.DoNotResize;
					this.m_bCompressSpan = false;
					break;
				case TreeLayoutScheme.NormalCompressed:
					this.m_ParentAlignOrigin = TreeLayoutAlign.Center;
					this.m_ChildrenAlignOrigin = TreeLayoutAlign.Center;
					this.m_SpanResize = TreeLayoutSpanResize.DoNotResize;
					this.m_ExpandResize = TreeLayoutExpandResize.DoNotResize;
					this.m_bCompressSpan = true;
					break;
				// Containment does not assign m_bCompressSpan, so span compression keeps whatever
				// value it had before this call.
				case TreeLayoutScheme.Containment:
					this.m_ParentAlignOrigin = TreeLayoutAlign.Center;
					this.m_ChildrenAlignOrigin = TreeLayoutAlign.Center;
					this.m_SpanResize = TreeLayoutSpanResize.EqualToChildrenSize;
					this.m_ExpandResize = TreeLayoutExpandResize.DoNotResize;
					break;				
				case TreeLayoutScheme.Explorer:
					this.m_ParentAlignOrigin = TreeLayoutAlign.Far;
					this.m_ChildrenAlignOrigin = TreeLayoutAlign.Near;
					this.m_SpanResize = TreeLayoutSpanResize.DoNotResize;
					this.m_ExpandResize = TreeLayoutExpandResize.DoNotResize;
					this.m_bCompressSpan = false;
					break;
			}
		}			
		#endregion

		#region Protected Methods
		// This method creates the layout items
		protected override void CreateItems(NNodeList nodes)
		{
			// Create the layout item collection
			this.m_Items = new NLayoutItemCollection();

			// Create graphs or trees from the shapes
			nodes = nodes.Filter(this.GetLayoutFilter());

			// A target value matched by neither case leaves m_Items empty, and UpdateFromDOM then
			// has nothing to update.
			switch(this.m_Target)
			{
				case TreeLayoutTarget.SubTree:
				{
					foreach(NShape shape in nodes)
					{
						// Check if the shape is already added to a subtree
						bool bAdded = false;

						// A shape already inside an earlier item's tree is skipped. Shapes of one
						// tree therefore yield a single item, built from the first of them in node
						// list order. This search walks all existing items for every shape.
						foreach(NTreeLayoutItem currItem in this.m_Items)
						{
							if (currItem.Tree.ContainsShape(shape))
							{
								bAdded = true;
								break;
							}
						}
						
						// We have already added the node
						if (bAdded)
							continue;

						// Create component of shapes
						NTree tree = NTree.FromShape(shape);

						// Verify that root was created
						if (tree != null)
						{
							// Add the graph to the collection
							this.m_Items.Add(new NTreeLayoutItem(tree));
						}
					}
					
					break;
				}
				// Builds one item per graph returned by NGraph.FromShapes; graphs for which
				// CreateTopoligicalOrderTree returns null produce no item.
				case TreeLayoutTarget.EntireTree:
				{
					// Extract graphs
					NGraph[] graphs = NGraph.FromShapes(nodes);

					foreach (NGraph graph in graphs)
					{
						// Extract the component containing the shape
						NTree tree = graph.CreateTopoligicalOrderTree();

						// Verify that root was created
						if (tree != null)
						{
							// Add the graph to the collection
							this.m_Items.Add(new NTreeLayoutItem(tree));
						}
					}

					break;
				}
			}

			// Update all items
			this.m_Items.UpdateFromDOM();
		}
		#endregion

		#region Internal Members
		/// <summary>
		/// Backing fields for the properties above, kept internal so code elsewhere in the assembly
		/// can use them without going through the properties.
		/// </summary>
		internal TreeLayoutTarget m_Target;			
		internal TreeLayoutExpand m_Expand;			
		internal bool m_bCompressSpan;				
		internal TreeLayoutExpandResize m_ExpandResize;	
		internal TreeLayoutSpanResize m_SpanResize;		
		internal bool m_bPreserveRootsPosition;		
		internal TreeLayoutAlign m_ParentAlignOrigin;
		internal TreeLayoutAlign m_ChildrenAlignOrigin;	
		internal TreeLayoutAlign m_LevelAlignment = TreeLayoutAlign.Center;	
		internal float m_fExpandSpacing;
		internal float m_fSpanSpacing;
		/// <summary>
		/// Stores each item's root vertex center in m_RootPositions at the item's index.
		/// RestoreTreeRootPositions depends on m_Items keeping the same count and order between the
		/// two calls. Each root's Tag must hold NTreeVertexData with its bounds already filled in.
		/// </summary>
		internal void SaveTreeRootPositions()
		{
			int nCount = m_Items.Count;
						
			this.m_RootPositions = new NPointF[nCount];
			
			for (int i = 0; i < nCount; i ++)
			{
				NTreeLayoutItem item = this.m_Items[i] as NTreeLayoutItem;
				
				NTreeVertexData data = item.Tree.Root.Tag as NTreeVertexData;
				
				this.m_RootPositions[i] = data.m_VertexBounds.Center;
			}
		}
		/// <summary>
		/// Moves each whole tree by the saved root center minus the current one. Example: saved
		/// (100, 50) and current (40, 10) give a move of (60, 40), returning the root to (100, 50)
		/// and keeping the tree's shape.
		/// </summary>
		internal void RestoreTreeRootPositions()
		{
			int nCount = m_Items.Count;
						
			for (int i = 0; i < nCount; i ++)
			{
				NTreeLayoutItem item = this.m_Items[i] as NTreeLayoutItem;
				
				NTreeVertexData data = item.Tree.Root.Tag as NTreeVertexData;
				
				// Get the vertex center
				NPointF newCenter = this.m_RootPositions[i];
				
				NPointF currCenter = data.m_VertexBounds.Center;
				
				// Move it to the old position
				item.Translate(newCenter.X - currCenter.X, newCenter.Y - currCenter.Y);
			}
		}
		/// <summary>
		/// Holds positions only between the save and restore within one Layout call, and is left
		/// out of serialization.
		/// </summary>
		[NonSerialized]
		NPointF[] m_RootPositions = null;
		#endregion
	}
}
