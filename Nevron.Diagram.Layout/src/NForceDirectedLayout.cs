/*
 * Lays out the filtered nodes of a diagram as one or more graphs by simulating springs along edges
 * and electrical repulsion between vertices. Layout checks the nodes, opens a document
 * transaction, has CreateItems turn the nodes into one NGraphLayoutItem per graph, and lets each
 * item run its force loop with the settings held here. It then optionally arranges the items with
 * the inherited item layout and writes the result back through UpdateDOM. NGraphLayoutItem reads
 * the internal fields directly during its loop, and any exception rolls the transaction back so
 * Layout returns false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.Utility;
using Nevron.Dom;
using Nevron.Editors;
using Nevron.Diagram.DataStructures;
using Nevron.Diagram;
using Nevron.Diagram.Filters;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// Defines a force directed layout algorithm
	//-----------------------------------------------------------------------------------------------------------
	public class NForceDirectedLayout: NLayout
	{
		#region Constructors

		//-----------------------------------------------------------------------------------------------------------
		//NForceDirectedLayout
		//-----------------------------------------------------------------------------------------------------------
		public NForceDirectedLayout()
		{
		}

		//-----------------------------------------------------------------------------------------------------------
		// NForceDirectedLayout
		//-----------------------------------------------------------------------------------------------------------
		public NForceDirectedLayout(NDocument document):base(document)
		{
		}

		#endregion

		#region Overridden Methods

		//-----------------------------------------------------------------------------------------------------------
		// ConvertMeasurementUnit:
		//-----------------------------------------------------------------------------------------------------------
		public override void ConvertMeasurementUnit(NMeasurementUnitConverter converter, NMeasurementUnit from, NMeasurementUnit to)
		{
			// The base converts the item layout; the lines below convert only the length-like
			// settings, leaving the stiffness, the magnitude factor and the iteration count as
			// they are.
			base.ConvertMeasurementUnit (converter, from, to);

			//convert all properties
			m_SpringLength		= converter.ConvertX(from, to, m_SpringLength);
			m_ElectricalRepulsion= converter.ConvertX(from, to, m_ElectricalRepulsion);
			m_MinDelta			= converter.ConvertX(from, to, m_MinDelta);
			// StopForce and MaxForce are compared per axis, so both components are converted as a
			// point.
			m_StopForce			= converter.ConvertPoint(from, to, m_StopForce);
			m_MaxForce			= converter.ConvertPoint(from, to, m_MaxForce);
			m_RandomArea		= converter.ConvertX(from, to, m_RandomArea);
		}


		//-----------------------------------------------------------------------------------------------------------
		// Layout: 
		//-----------------------------------------------------------------------------------------------------------
		public override bool Layout(NNodeList nodes)
		{
			// CanLayout throws for a null list and returns false when no node passes
			// GetLayoutFilter; in that case nothing is changed and no transaction is opened.
			if(!CanLayout(nodes))
			{
				return false;
			}

			// The current cursor is kept so both the success path and the failure path can restore
			// it.
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// All moves below are grouped in one document transaction, committed on success or
			// rolled back in the catch block; without a document these calls do nothing.
			StartTransaction(NDLR.TransactionForceDirectedLayout);
		
			try
			{
				// Build the graphs
				//-----------------------------------------------------------------------------------------------------------
				CreateItems(nodes);

				// Layout each graph layout item
				// We can safely iterate over the m_Items here because we have filtered each node 
				// before adding it to the items list
				//-----------------------------------------------------------------------------------------------------------
				for(int i = 0; i < m_Items.Count; i++)
				{
					// The cast cannot yield null here because CreateItems adds only
					// NGraphLayoutItem instances.
					NGraphLayoutItem graphLayoutItem = m_Items[i] as NGraphLayoutItem;	
					// Each graph runs its own force loop, and repulsion is summed only over the
					// vertices of one graph, so vertices of different graphs do not push each
					// other.
					graphLayoutItem.Layout(this);
				}

				// When positions are preserved the item layout step is skipped, so the graphs are
				// not shifted as whole blocks and the locked nodes stay where they were.
				if(!m_PreserveNodesPositions)
				{
					// Perform the final items layout
					//-----------------------------------------------------------------------------------------------------------
					m_ItemLayout.Layout(m_Items);
				}

				// Update the DOM
				//-----------------------------------------------------------------------------------------------------------
				UpdateDOM();
			}
			catch(Exception exception)
			{
				// The error is shown to the user instead of being rethrown, so callers see only
				// the false result.
				MessageBox.Show("Force directed layout failed. Exception was: " + exception.Message);

				Rollback();

				Cursor.Current = cursor;
				
				return false;
			}

			// The result of Commit is not checked; success is reported once the DOM update
			// finished without an exception.
			Commit();
			Cursor.Current = cursor;

			return true;
		}

		//-----------------------------------------------------------------------------------------------------------
		// GetLayoutFilter: 
		//-----------------------------------------------------------------------------------------------------------
		public override NFilter GetLayoutFilter()
		{            
			// The cast depends on the base returning an NAndFilter, so one more condition can be
			// added: besides valid bounds and move permission on both axes, each node must also be
			// a graph vertex.
			NAndFilter andFilter = base.GetLayoutFilter() as NAndFilter;

            andFilter.Add(NFilters.GraphVertex);
			
			return andFilter;
		}

		//-----------------------------------------------------------------------------------------------------------
		// CreateItems
		//-----------------------------------------------------------------------------------------------------------
		protected override void CreateItems(NNodeList nodes)
		{
			// Create the items
			//-----------------------------------------------------------------------------------------------------------
			m_Items = new NLayoutItemCollection();
			// From here on nodes holds only the filtered shapes, so the graphs and the locking
			// loop below both see the same set.
			nodes = nodes.Filter(GetLayoutFilter());

			// Each graph returned becomes one layout item, and each item's constructor attaches
			// fresh NGraphVertexData to its vertices.
			NGraph[] graphs = NGraph.FromShapes(nodes);

			for(int i = 0; i < graphs.Length; i++)
			{
				m_Items.Add(new NGraphLayoutItem(graphs[i]));
			}

			// Lock those shapes that must remain on their old positions
			//-----------------------------------------------------------------------------------------------------------
			if(m_PreserveNodesPositions)
			{
				// Each filtered node is searched for in every graph until the graph that owns its
				// vertex is found; that vertex data is then locked, so applyVertexMovement and
				// RandomizePositions leave it in place.
				for(int i = 0; i < nodes.Count; i ++)
				{
					NGraphVertex vertex = null;
					for(int j = 0; j < this.m_Items.Count ; j ++)
					{
						NGraphLayoutItem graphItem = this.m_Items[j] as NGraphLayoutItem;
						vertex = graphItem.Graph.GetPartFromShape(nodes[i] as NShape) as NGraphVertex;
						if(vertex != null)
							break;
					}

					NGraphVertexData data = vertex.Tag as NGraphVertexData;
					data.Locked = true;
				}
			}

			//update the items from the DOM
			//-----------------------------------------------------------------------------------------------------------
			m_Items.UpdateFromDOM();

			// Randomize the vertex positions
			//-----------------------------------------------------------------------------------------------------------
			if(m_RandomizePositions)
			{
				// Randomizing must come after UpdateFromDOM, because that call resets every vertex
				// location to its shape's pin point and would undo the random positions; locked
				// vertices are skipped inside RandomizePositions.
				for(int i = 0; i < m_Items.Count ; i ++)
				{
					NGraphLayoutItem graphItem = this.m_Items[i] as NGraphLayoutItem;
					graphItem.RandomizePositions(m_RandomArea);
				}
			}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The rest length of each edge's spring: neighbours farther apart than this are pulled
		/// together, and closer ones are pushed apart.
		/// </summary>
		[Category("Force model"), Description("Gets/sets the spring length")]
		public float SpringLength
		{
			get
			{
				return m_SpringLength;
			}
			set
			{
				m_SpringLength = value;
			}
		}

		[Category("Force model"), DefaultValue(1), Description("Gets/sets the spring stiffness")]
		public float SpringStiffness
		{
			get
			{
				return m_SpringStiffness;
			}
			set
			{
				m_SpringStiffness = value;
			}
		}

		[Category("Force model"), Description("Gets/sets the electrical repulsion")]
		public float ElectricalRepulsion
		{
			get
			{
				return m_ElectricalRepulsion;
			}
			set
			{
				m_ElectricalRepulsion = value;
			}
		}

		/// <summary>
		/// Scales a vertex's summed force into the distance it moves in one iteration; for example
		/// a force of 400 with the default 0.05 moves the vertex 20 units.
		/// </summary>
		[Category("Force model"), DefaultValue(0.05f), Description("Gets/sets the force magnitude factor")]
		public float ForceMagnitudeFactor
		{
			get
			{
				return m_ForceMagnitudeFactor;
			}
			set
			{
				m_ForceMagnitudeFactor = value;
			}
		}


		/// <summary>
		/// With logarithmic springs the edge force grows with the log of distance over spring
		/// length instead of linearly, so distant neighbours are pulled much more gently.
		/// </summary>
		[Category("Force model"), DefaultValue(false), Description("Specifies whether the spring force is logarithmic")]
		public bool LogarithmicSprings
		{
			get
			{
				return m_LogarithmicSprings;
			}
			set
			{
				m_LogarithmicSprings = value;
			}
		}

		/// <summary>
		/// MaxForce caps the per-iteration displacement on each axis after scaling by
		/// ForceMagnitudeFactor, not the force itself.
		/// </summary>
		[Category("Force model"), Editor(typeof(NForceDirectedLayoutTypeEditor), typeof(UITypeEditor)), Description("Gets/sets the max force")]
		public NPointF MaxForce
		{
			get
			{
				return m_MaxForce;
			}
			set
			{
				m_MaxForce = value;
			}
		}

		[Category("Position"), DefaultValue(false), Description("Specifies whether the vertex positions must be randomized before the force directed layout is applied")]
		public bool RandomizePositions
		{
			get
			{
				return m_RandomizePositions;
			}
			set
			{
				m_RandomizePositions = value;
			}
		}

		/// <summary>
		/// When true, CreateItems locks every passed node so it never moves, and Layout skips the
		/// final item arrangement.
		/// </summary>
		[Category("Position"), DefaultValue(false), Description("Specifies whether the nodes passed to the layout must remain on their current positions")]
		public bool PreserveNodesPositions
		{
			get
			{
				return m_PreserveNodesPositions;
			}
			set
			{
				m_PreserveNodesPositions = value;
			}
		}

		[Category("Position"), Description("Gets/sets the minimal allowed distance between vertices")]
		public float MinDelta
		{
			get
			{
				return m_MinDelta;
			}
			set
			{
				// MinDelta replaces zero or near-zero gaps between vertices, so it must stay
				// positive to keep the distances used as divisors above zero.
				if(value <= 0)
					throw new ArgumentException("The min delta cannot be negative or 0");

				m_MinDelta = value;
			}
		}


		/// <summary>
		/// No range check is made; a value of zero or less makes the force loop run no iterations,
		/// leaving the vertices at their start positions.
		/// </summary>
		[Category("Stop"), DefaultValue(500), Description("Gets/sets the maximum iterations in which the layout must try to reach equilibrium")]
		public int MaxIterations
		{
			get
			{
				return m_MaxIterations;
			}
			set
			{
				m_MaxIterations = value;
			}
		}

		/// <summary>
		/// The loop stops once the largest absolute force component among the vertices is below
		/// StopForce.X on X and below StopForce.Y on Y at the same time.
		/// </summary>
		[Category("Stop"), Editor(typeof(NForceDirectedLayoutTypeEditor), typeof(UITypeEditor)), Description("Gets/sets the stop force ")]
		public NPointF StopForce
		{
			get
			{
				return m_StopForce;
			}
			set
			{
				m_StopForce = value;
			}
		}
		
		#endregion

		#region Fields

 		internal float								m_SpringLength = 100;					// the length that spring connecting two nodes has
		internal float								m_SpringStiffness = 1;				// the spring stiffness
		internal float								m_ElectricalRepulsion = 100000;			// the electrical repulsion
		internal float								m_MinDelta = 1;						// the minimal allowed distance between vertices
		internal float								m_ForceMagnitudeFactor = 0.05f;			// the factor between the computed force and the moving distance
 		internal bool								m_LogarithmicSprings;			// specifies if the spring force increases logarithmically
 		internal NPointF							m_MaxForce = new NPointF(50, 50);						// the max force that can be generated between two nodes
 		internal NPointF							m_StopForce = new NPointF(0.5f, 0.5f);					// when the total force is smaller the algorithm stops
		internal int								m_MaxIterations = 500;				// the maximum iterations that the algorithm can run
		internal bool								m_RandomizePositions;			// specifies if the positions of the nodes must be randomized before layout
		internal bool								m_PreserveNodesPositions;		// specifies whether the nodes passed to the layout must remain on their current positions
		/// <summary>
		/// With the default 200, RandomizePositions places each free vertex at a coordinate between
		/// 100 and 298 on each axis.
		/// </summary>
		internal float								m_RandomArea = 200;					// the area where the nodes must be randomly located

		#endregion
	}

}
