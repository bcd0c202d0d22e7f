using System;
using System.ComponentModel;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.Utility;
using Nevron.Diagram.Filters;

namespace Nevron.Diagram.Layout
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// NTableLayout Class
	//////////////////////////////////////////////////////////////////////////////////////////
	// Represents a table layout object. Use this class to organize the nodes in a tabular layout
	public class NTableLayout : NLayout
	{
		#region Constructors and Destructor
		// Dummy constructor
		public NTableLayout()
		{
			this.m_Name = "Table layout";
			this.m_bApplyToShapes2DOnly = true;
		}

		// Constructor
		public NTableLayout(NDocument document):base(document)
		{
			this.m_Name = "Table layout";
			this.m_bApplyToShapes2DOnly = true;
		}					
		#endregion
        
		#region Overrides
		// Layouts the specified node list
		public override bool Layout(NNodeList nodes)
		{
			// Nothing is changed and no transaction is opened when the nodes cannot be laid out.
			if (!this.CanLayout(nodes))
				return false;
			
			Cursor save = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			// Start a transaction
			this.StartTransaction(NDLR.TransactionTableLayout);

			Nevron.GraphicsCore.NPointF center = NPointF.Empty;
			try
			{
				// Create layout items
				this.CreateItems(nodes);		
				
				// Save center
				if (m_bPreserveCenter)
					center = m_Items.ContentBounds.Center;

				// Do layout
				m_ItemLayout.Layout(this.m_Items);

				// Moves the arranged items back so their joint center matches the center saved
				// before the layout. Example: saved center (100,100) and new center (40,60) give a
				// shift of (60,40).
				if (m_bPreserveCenter)
				{
					Nevron.GraphicsCore.NPointF currentCenter = m_Items.ContentBounds.Center;
					m_Items.Translate(center.X - currentCenter.X, center.Y - currentCenter.Y);
				}
				
				// Update the DOM
				this.UpdateDOM();
			}
			catch(Exception ex)
			{
				// On failure the transaction is rolled back and the cursor restored before
				// returning, so the whole layout is undone as one step.
				MessageBox.Show("Table layout failed. Exception was: " + ex.Message);
				this.Rollback();
				Cursor.Current = save;
				return false;
			}

			// Commit layout
			this.Commit();

		
			Cursor.Current = save;

			return true;
		}

		public override NFilter GetLayoutFilter()
		{
			// The base filter is expected to be an NAndFilter; the 2D shape condition is added to
			// it only when the option is on.
			NAndFilter res = base.GetLayoutFilter() as NAndFilter;
					
			if (m_bApplyToShapes2DOnly)
				res.Add(NFilters.Shape2D);
				
			return res;
		}		
		#endregion

		#region Public Properties
		// Gets/sets a value indicating whether this layout must only bear into account shapes that satisfy the NFilters.Shape2D filter
		[Category("Filter")]
		[Description("Specifies whether the table layout must be applied only to 2D shapes")]
		[DefaultValue(true)]
		public bool ApplyToShapes2DOnly
		{
			get
			{
				return m_bApplyToShapes2DOnly;
			}
			set
			{
				m_bApplyToShapes2DOnly = value;
			}
		}	
		[Description("Specifies whether the table layout must preserve the center of the arranged nodes")]
		[Category("Position")]
		[DefaultValue(false)]
		public bool PreserveNodesCenter
		{
			get
			{
				return m_bPreserveCenter;
			}
			set
			{
				m_bPreserveCenter = value;
			}
		}		
		#endregion

		#region Internal Members		
		internal bool m_bPreserveCenter = false;
        internal bool m_bApplyToShapes2DOnly = true;
		#endregion
	}
}
