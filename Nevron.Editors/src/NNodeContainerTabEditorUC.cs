namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;
	using Nevron.Utility;

	/// <summary>
	/// Summary description for NNodeContainerTabEditorUC.
	/// </summary>

	///////////////////////////////////////////////////////////////////////////
	// Class NNodeContainerTabEditorUC
	///////////////////////////////////////////////////////////////////////////
	public class NNodeContainerTabEditorUC : NNodeEditorUC, INDomNodeEditor
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NNodeContainerTabEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();


			////////// Initialize members
			// Create display filter
			m_displayedObjectFilter = new NTrueFilter();
		}

		#endregion

		#region Public Properties and Methods

		////////// Node
		/// <summary>
		/// Get or sets Node.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode Node
		{
			// Returns the node last assigned; the tabs are built only when it is set.
			get
			{
				return m_node;
			}
			// Every assignment rebuilds all tabs. The node must be an INNodeContainer, because the
			// enumeration below uses it unchecked.
			set
			{
				// Save node
				m_node = value;

				
				////////// Get container
				INNodeContainer container = m_node as INNodeContainer;

				
				////////// Create TabPage
				NTabPage tabPage    = new NTabPage();

				// Set text
				tabPage.Text		= "General";


				// Dispose and remove all existing TabPage
				for(int i = TabControl.TabPages.Count - 1; i >= 0; i--)
					TabControl.TabPages[i].Dispose();
				TabControl.TabPages.Clear();


				////////// Add property grid

				// Create it
				NNodePropertyGridEditorUC nodePropertyEditorUC = new NNodePropertyGridEditorUC();
				// The "General" tab always comes first and shows the container's own properties.
				nodePropertyEditorUC.Node = value;

				// Dock
				nodePropertyEditorUC.Dock = DockStyle.Fill;

				// Add it to the TabPage
				tabPage.Controls.Add(nodePropertyEditorUC);

				// Add it to the tab pages
				TabControl.TabPages.Add(tabPage);


				////////// Loop over all nodes
				NNodeEnumerator e = container.GetEnumerator(null);
				// Children that the filter rejects or that are not INDomEditableNode get no tab.
				while (e.MoveNext())
				{
				
					// Get current node
					INNode node = (INNode)e.Current;


					// The node must be displayable
					if(m_displayedObjectFilter.Filter(node))
					{
						// Only if object is INDomEditableNode
						INDomEditableNode editableNode = node as INDomEditableNode;
						// A tab is added only for editable children.
						if(editableNode != null)
						{
							// Create new TabPage
							NTabPage newTabPage = new NTabPage();
				
							// Set TabPage text
							newTabPage.Text = NDomHelpers.GetDisplayStringForNode(node);
				
				
							// Get the editor for the object
							INDomNodeEditor editor = editableNode.DomNodeEditor;

							// Convert it to control
							Control editorControl = editor as Control;

							// Dock
							editor.Node = editableNode as INNode;
							// Assumes the child's editor is a Control, since Dock is set on it
							// directly.
							editorControl.Dock = DockStyle.Fill;

							// Host it in the new TabPage
							newTabPage.Controls.Add(editorControl);


							// Add the new TabPage to TabControl
							TabControl.TabPages.Add(newTabPage);
						}
					}
				}
			}
		}

		////////// DisplayedObjectFilter
		/// <summary>
		/// Get or sets DisplayedObjectFilter.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INFilter DisplayedObjectFilter
		{
			// The default filter is an NTrueFilter, which lets every child through.
			get
			{
				return m_displayedObjectFilter;
			}
			// A new filter takes effect only when Node is next assigned.
			set
			{
				m_displayedObjectFilter = value;
			}
		}
		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the tab control and its pages are disposed as child controls.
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
			this.TabControl = new NTabControl();
			this.SuspendLayout();
			// 
			// TabControl
			// 
			this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControl.Location = new System.Drawing.Point(0, 0);
			this.TabControl.Name = "TabControl";
			this.TabControl.Selectable = true;
			this.TabControl.SelectedIndex = -1;
			this.TabControl.Size = new System.Drawing.Size(328, 320);
			this.TabControl.TabIndex = 0;
			// 
			// NNodeContainerTabEditorUC
			// 
			this.Controls.Add(this.TabControl);
			this.Name = "NNodeContainerTabEditorUC";
			this.Size = new System.Drawing.Size(328, 320);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Members

		/// <summary>
		/// No components are ever added, so this stays null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// ************* TabControl.
		private Nevron.UI.WinForm.Controls.NTabControl TabControl;

		// ********** DisplayedObjectFilter.
		INFilter		m_displayedObjectFilter;

		// ************* Node.
		INNode			m_node;
		
		#endregion
	}
}
