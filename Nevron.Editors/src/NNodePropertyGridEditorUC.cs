namespace Nevron.Editors
{
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	/// <summary>
	/// Summary description for NNodePropertyGridEditorUC.
	/// </summary>

	///////////////////////////////////////////////////////////////////////////
	// Class NNodePropertyGridEditorUC
	///////////////////////////////////////////////////////////////////////////
	public class NNodePropertyGridEditorUC : NNodeEditorUC, INDomNodeEditor
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NNodePropertyGridEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}

		#endregion
		
		#region Public Properties and Methods
		
		////////// Node
		/// <summary>
		/// Gets or sets Node.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode Node
		{
			// The grid is the only store for the node; the cast is valid because only INNode
			// values are ever assigned.
			get
			{
				return(INNode)DomPropertyGrid.SelectedObject;
			}
			// The property grid reflects the node's public properties and edits them directly.
			set
			{
				DomPropertyGrid.SelectedObject = value;
			}
		}


		////////// UpdateNode
		/// <summary>
		/// Update node.
		/// </summary>
		public void UpdateNode()
		{
		}

		#endregion
		
		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the grid is disposed as a child control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Chains to NNodeEditorUC's cleanup.
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DomPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();



			// 
			// DomPropertyGrid
			// 
			this.DomPropertyGrid.CommandsVisibleIfAvailable = true;
			this.DomPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DomPropertyGrid.LargeButtons = false;
			this.DomPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.DomPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.DomPropertyGrid.Name = "DomPropertyGrid";
			this.DomPropertyGrid.Size = new System.Drawing.Size(352, 344);
			this.DomPropertyGrid.TabIndex = 0;
			this.DomPropertyGrid.Text = "propertyGrid1";
			this.DomPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.DomPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// NNodePropertyGridEditorUC
			// 
			this.Controls.Add(this.DomPropertyGrid);
			this.Name = "NNodePropertyGridEditorUC";
			this.Size = new System.Drawing.Size(352, 344);
			this.ResumeLayout(false);

		}		
		#endregion

		#region Private Members

		/// <summary>
		/// No components are ever added, so this stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// DomPropertyGrid.
		/// </summary>
		private System.Windows.Forms.PropertyGrid DomPropertyGrid;

		#endregion
	}
}
