namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	///////////////////////////////////////////////////////////////////////////
	// Class NNodeCompositeTreeEditorUC
	///////////////////////////////////////////////////////////////////////////
	public class NNodeCompositeTreeEditorUC : NNodeSplitterEditorUC, INDomNodeEditor
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public NNodeCompositeTreeEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.


			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();


			////////// Initialize members
			DomTreeEditorUC = new NDomTreeEditorUC();
			// Fill docking makes the tree editor take all of the left host panel.
			DomTreeEditorUC.Dock = DockStyle.Fill;
			// The tree's selection decides which node editor fills the right-hand pane.
			DomTreeEditorUC.SelectedObjectChanged += new EventHandler(OnSelectedObjectChanged);
			// Added after the base constructor has created EditorHostPanel.
			EditorHostPanel.Controls.Add(DomTreeEditorUC);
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
			// Forwards to the tree editor, which owns the node.
			get
			{
				return DomTreeEditorUC.Node;
			}
			// Setting the root does not refresh the right-hand pane until the selection changes.
			set
			{
				DomTreeEditorUC.Node = value;
			}
		}

		
		//// DomTreeEditor
		/// <summary>
		/// Gets DomTreeEditor.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NDomTreeEditorUC DomTreeEditor
		{
			// Same instance as the public DomTreeEditorUC field.
			get
			{
				return DomTreeEditorUC;
			}
		}

		#endregion
		
		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the tree editor is disposed as a child control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Chains to the splitter editor's cleanup.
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
			HostNode(DomTreeEditorUC.SelectedNode);
		}

		#endregion

		#region Private members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// DomTreeEditorUC.
		/// </summary>
		public NDomTreeEditorUC DomTreeEditorUC;

		#endregion
	}
}
