namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	/// <summary>
	/// Summary description for NDomListViewEditorUC.
	/// </summary>

	///////////////////////////////////////////////////////////////////////////
	// Class NDomListViewEditorUC
	///////////////////////////////////////////////////////////////////////////
	public class NDomListViewEditorUC : NBrowserEditorUC
	{
		#region Constructors and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public NDomListViewEditorUC()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();

			
			// Create builder
			DomEditorCommandBuilder = new DomListEditorCommandBuilder();			
		
			
			// Subscribe to CommandClick
			DomCommandToolbar.CommandClick += new Nevron.UI.WinForm.Controls.CommandEventHandler(OnCommandClick);


			// Set to front
			DomListBoxBrowserUC.BringToFront();
		}

		#endregion

		#region Public Properties and Methods

		// ********** Node
		/// <summary>
		/// Gets or sets Node.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode Node
		{
			// Forwards to the inner browser, which owns the node; this control keeps no copy.
			get
			{
				return DomListBoxBrowserUC.Node;
			}
			// Setting a node does not refresh command states here; they refresh on load, on
			// selection change and after a command runs.
			set
			{
				DomListBoxBrowserUC.Node = value;
			}
		}


		// ********** UpdateNode
		/// <summary>
		/// Update node.
		/// </summary>
		public void UpdateNode()
		{
			// NDomListBoxBrowserUC does not need that
		}

		
		////////// SelectedNode
		/// <summary>
		/// Gets or sets SelectedNode.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode SelectedNode
		{
			// Forwards to the inner browser's selection.
			get
			{
				return DomListBoxBrowserUC.SelectedNode;
			}
			// Setting the selection is expected to raise the browser's SelectedObjectChanged,
			// which refreshes command states and re-raises the event.
			set
			{
				DomListBoxBrowserUC.SelectedNode = value;
			}
		}


		////////// SelectedObjectChanged
		/// <summary>
		/// Summary description for SelectedObjectChanged.
		/// </summary>
		public event System.EventHandler SelectedObjectChanged;

		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer cleanup; the inner browser is a child control and is disposed by the base
			// class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs the toolbar and child cleanup in NBrowserEditorUC.
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DomListBoxBrowserUC = new NDomListBoxBrowserUC();
			this.SuspendLayout();
			// 
			// DomListBoxBrowserUC
			// 
			this.DomListBoxBrowserUC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DomListBoxBrowserUC.Location = new System.Drawing.Point(0, 0);
			this.DomListBoxBrowserUC.Name = "DomListBoxBrowserUC";
			this.DomListBoxBrowserUC.Size = new System.Drawing.Size(256, 336);
			this.DomListBoxBrowserUC.TabIndex = 0;
			this.DomListBoxBrowserUC.SelectedObjectChanged += new System.EventHandler(this.OnSelectedObjectChanged);
			// 
			// NDomListViewEditorUC
			// 
			this.Controls.Add(this.DomListBoxBrowserUC);
			this.Name = "NDomListViewEditorUC";
			this.Size = new System.Drawing.Size(256, 336);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		#endregion

		#region Event Handlers

		////////// OnLoad
		/// <summary>
		/// Summary description for OnLoad.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			// Update commands' state
			UpdateCommandsState();
		}


		// ********** UpdateCommandsState
		/// <summary>
		/// Update command' states
		/// </summary>
		private void UpdateCommandsState()
		{
			// Create command info
			DomListCommandInfo commandInfo = new DomListCommandInfo(DomListBoxBrowserUC.ListBox, Node as INNodeComposite, DomListBoxBrowserUC.ListBoxItemBuilder);


			// Loop thru all commands
			for(int i = 0; i < m_Commands.Count; i ++)
			{
				// Get command
				NListBoxCommand c = (NListBoxCommand)m_Commands[i];
				
				// Can be executed ?
				m_ToolbarCommands[i].Enabled = c.CanExecute(ref commandInfo);
			}
		}

	
		// ********** OnCommandClick
		/// <summary>
		/// Handles CommandClick event of DomCommandToolbar
		/// </summary>
		private void OnCommandClick(object sender, Nevron.UI.WinForm.Controls.CommandEventArgs e)
		{
			// Create command info
			DomListCommandInfo commandInfo = new DomListCommandInfo(DomListBoxBrowserUC.ListBox, Node as INNodeComposite, DomListBoxBrowserUC.ListBoxItemBuilder);



			// Loop trough all commands
			for(int i = 0; i < m_Commands.Count; i ++)
			{
				// Get command
				if(m_ToolbarCommands[i] == e.Command)
				{
					// The cast assumes every command from the builder is an NListBoxCommand; the
					// list builder adds only such commands.
					NListBoxCommand c = (NListBoxCommand)m_Commands[i];

					// If command is OK
					if(c.CanExecute(ref commandInfo))
					{
						// Execute
						c.Execute(ref commandInfo);

						// Break
						break;
					}
				}
			}

			// Update commands state
			UpdateCommandsState();
		}

		#endregion

		#region Event Handlers

		////////// OnSelectedObjectChanged
		/// <summary>
		/// Handles SelectedObjectChanged event of DomListBoxBrowserUC
		/// </summary>
		private void OnSelectedObjectChanged(object sender, System.EventArgs e)
		{
			// Update commands
			UpdateCommandsState();

			// Fire event
			if(SelectedObjectChanged != null)
				SelectedObjectChanged(this, e);
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// DomListBoxBrowserUC
		/// </summary>
		public NDomListBoxBrowserUC DomListBoxBrowserUC;

		#endregion
	}
}
