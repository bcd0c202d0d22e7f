namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	///////////////////////////////////////////////////////////////////////////
	// Class NNodeSplitterEditorUC
	///////////////////////////////////////////////////////////////////////////
	public class NNodeSplitterEditorUC : NNodeEditorUC
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NNodeSplitterEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}

		#endregion

		#region Private Methods

		////////// HostNode
		/// <summary>
		/// Hosts the editor of the given node.
		/// </summary>
		protected void HostNode(INNode node)
		{
			// Get INDomEditableNode
			INDomEditableNode editableNode = node as INDomEditableNode;


			// Dispose all controls
			foreach(Control control in NodeHostPanel.Controls)
				control.Dispose();


			// Clear controls
			NodeHostPanel.Controls.Clear();
			

			// The old editor has already been disposed above, so a null or non-editable node
			// leaves the host panel empty.
			if(editableNode == null)
				return;


			// Get editor
			INDomNodeEditor editor = editableNode.DomNodeEditor;

			// Set the node to the editor
			editor.Node = node;


			// Convert the editor to control
			Control editorControl = editor as Control;
			// An editor that is not a Control still receives its node but is not shown.
			if(editorControl != null)
			{
				// Fill docking makes the hosted editor take the whole right-hand pane.
				editorControl.Dock = DockStyle.Fill;

				// Host the new control
				NodeHostPanel.Controls.Add(editorControl);
			}
		}
		
		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the panels and splitter are disposed as child controls by the base
			// class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Chains to NNodeEditorUC, which releases its own components.
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.EditorHostPanel = new System.Windows.Forms.Panel();
			this.splitter1 = new NSplitter();
			this.NodeHostPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// EditorHostPanel
			// 
			this.EditorHostPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.EditorHostPanel.Location = new System.Drawing.Point(0, 0);
			this.EditorHostPanel.Name = "EditorHostPanel";
			this.EditorHostPanel.Size = new System.Drawing.Size(200, 384);
			this.EditorHostPanel.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(200, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 384);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// NodeHostPanel
			// 
			this.NodeHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NodeHostPanel.Location = new System.Drawing.Point(203, 0);
			this.NodeHostPanel.Name = "NodeHostPanel";
			this.NodeHostPanel.Size = new System.Drawing.Size(237, 384);
			this.NodeHostPanel.TabIndex = 2;
			// 
			// NNodeSplitterEditorUC
			// 
			this.Controls.Add(this.NodeHostPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.EditorHostPanel);
			this.Name = "NNodeSplitterEditorUC";
			this.Size = new System.Drawing.Size(440, 384);
			this.ResumeLayout(false);

		}
		
		#endregion

		#region Private members

		/// <summary>
		/// No components are ever added, so this stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// EditorHostPanel
		/// </summary>
		protected System.Windows.Forms.Panel EditorHostPanel;

		/// <summary>
		/// Controls are added Fill first and Left last, so docking lays out the left panel, then
		/// the splitter, then the node panel fills what is left.
		/// </summary>
		private Nevron.UI.WinForm.Controls.NSplitter splitter1;

		/// <summary>
		/// NodeHostPanel
		/// </summary>
		protected System.Windows.Forms.Panel NodeHostPanel;

		#endregion
	}
}
