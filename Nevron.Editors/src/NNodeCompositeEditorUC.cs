namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	///////////////////////////////////////////////////////////////////////////
	// Class NNodeCompositeEditorUC
	///////////////////////////////////////////////////////////////////////////
	public class NNodeCompositeEditorUC : NNodeSplitterEditorUC, INDomNodeEditor
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NNodeCompositeEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();


			////////// Initialize members
			DomListViewEditorUC = new NDomListViewEditorUC();
			// Fill docking makes the list editor take all of the left host panel.
			DomListViewEditorUC.Dock = DockStyle.Fill;
			// Each change of selection replaces the right-hand editor with one for the selected
			// node.
			DomListViewEditorUC.SelectedObjectChanged += new EventHandler(OnSelectedObjectChanged);
			// Added after InitializeComponent, because the host panel is created by the base
			// constructor.
			EditorHostPanel.Controls.Add(DomListViewEditorUC);
		}

		#endregion

		#region Public Properties and Methods

		//// Node
		/// <summary>
		/// Gets or sets Node.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode Node
		{
			// The list editor owns the node; this editor only forwards it.
			get
			{
				return DomListViewEditorUC.Node;
			}
			// Setting a node does not clear the right-hand pane; it changes only when the
			// selection changes.
			set
			{
				DomListViewEditorUC.Node = value;
			}
		}

		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the list editor is a child of EditorHostPanel and is disposed with
			// it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Chains to NNodeSplitterEditorUC, so the panels are disposed as well.
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

		}

		#endregion

		#region Event Handlers

		////////// OnSelectedObjectChanged
		/// <summary>
		/// Summary description for OnSelectedObjectChanged.
		/// </summary>
		private void OnSelectedObjectChanged(object sender, EventArgs e)
		{
			// Host selected node
			HostNode(DomListViewEditorUC.SelectedNode);
		}

		#endregion
		
		#region Private members

		/// <summary>
		/// No components are ever added, so this stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// DomListViewEditorUC.
		/// </summary>
		public NDomListViewEditorUC DomListViewEditorUC;

		#endregion
	}
}
