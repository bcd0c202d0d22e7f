namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	/// <summary>
	/// Summary description for NNodeContainerEditorUC.
	/// </summary>
	public class NNodeContainerEditorUC : NNodeSplitterEditorUC, INDomNodeEditor
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NNodeContainerEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();


			////////// Initialize members
			DomListViewBrowserUC = new NDomListBoxBrowserUC();
			// This browser has no command toolbar, unlike NNodeCompositeEditorUC, so it offers no
			// add or reorder buttons.
			DomListViewBrowserUC.Dock = DockStyle.Fill;
			// A change of selection hosts the selected node's editor on the right.
			DomListViewBrowserUC.SelectedObjectChanged += new EventHandler(OnSelectedObjectChanged);
			// Added after the base constructor has created EditorHostPanel.
			EditorHostPanel.Controls.Add(DomListViewBrowserUC);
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
			// Forwards to the list browser, which owns the node.
			get
			{
				return DomListViewBrowserUC.Node;
			}
			// Only the list is updated; the hosted editor changes when the selection changes.
			set
			{
				DomListViewBrowserUC.Node = value;
			}
		}
		
		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the browser is disposed as a child control.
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
			HostNode(DomListViewBrowserUC.SelectedNode);
		}

		#endregion
		
		#region Private members

		/// <summary>
		/// No components are ever added, so this stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// DomListViewBrowserUC.
		/// </summary>
		public NDomListBoxBrowserUC DomListViewBrowserUC;

		#endregion
	}
}
