namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;

	///////////////////////////////////////////////////////////////////////////
	// Class NBrowserEditorUC
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NBrowserEditorUC : System.Windows.Forms.UserControl
	{
		#region Constructors and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public NBrowserEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER.
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			InitializeComponent();
			
			// The toolbar is created after InitializeComponent so that it exists before any
			// derived constructor assigns a command builder, which writes to it.
			DomCommandToolbar = new NToolbar();
			DomCommandToolbar.Parent = this;
			// Four pixels are added to the toolbar's preferred height, so a preferred height of 24
			// gives a 28 pixel strip.
			DomCommandToolbar.Height = DomCommandToolbar.PrefferedSize.Height + 4;
			DomCommandToolbar.Dock = DockStyle.Top;
			// Bringing the toolbar to front puts it last in docking order, so it keeps the top
			// edge and controls docked Fill later take the remaining space.
			DomCommandToolbar.BringToFront();
		}

		#endregion

		#region Public Properties

		// *** DomEditorCommandBuilder property
		/// <summary>
		/// Gets or sets command builder.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DomEditorCommandBuilder DomEditorCommandBuilder
		{
			// Write-only. Each assignment rebuilds the toolbar commands at once, so the builder's
			// command list must be complete before it is assigned.
			set
			{
				// Save builder to private member
				m_builder = value;


				// Build commands
				BuildCommands();
			}
		}

		#endregion

		#region Private Methods

		// ********** BuildCommands
		void BuildCommands()
		{
			// No builder ?
			if(m_builder == null)
			{
				// With no builder the command list is left empty and the toolbar keeps whatever
				// commands it had; m_ToolbarCommands is not reset.
				m_Commands = new System.Collections.ArrayList();
				return;
			}

			// Set image list to DomCommandToolbar
			DomCommandToolbar.ImageList = m_builder.ImageList;

			// Set Commands collection to Commands collection of the builder
			m_Commands = m_builder.Commands;


			// Create an array of NCommand objects
			m_ToolbarCommands = new NCommand[m_Commands.Count];


			// Loop over all commands
			for(int i = 0; i < m_Commands.Count; i ++)
			{
				// Create new command
				m_ToolbarCommands[i] = new NCommand();


				// Get and set image index
				m_ToolbarCommands[i].Properties.ImageIndex = m_builder.GetImageIndexForType(m_Commands[i].GetType());

				// Get and set tooltip text
				m_ToolbarCommands[i].Properties.TooltipText = ((DomEditorCommand)m_Commands[i]).TooltipText;
			}


			// Clear DomCommandToolbar's commands collection
			DomCommandToolbar.Commands.Clear();

			// Add the commands to the DomCommandToolbar
			DomCommandToolbar.Commands.AddRange(m_ToolbarCommands);
		}
		
		#endregion

		#region Designer generated code
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed resources are released when called from Dispose; the finalizer path
			// skips them.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class disposes child controls, including the toolbar.
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// BrowserEditorUC
			// 
			this.Name = "NBrowserEditorUC";
			this.Size = new System.Drawing.Size(208, 256);
		}
		
		#endregion

		#region Private Members

		/// <summary>
		/// Kept so the image list and commands stay tied to the builder last assigned.
		/// </summary>
		DomEditorCommandBuilder	m_builder;
		
		/// <summary>
		/// List of all commands.
		/// </summary>
		protected System.Collections.ArrayList m_Commands;

		/// <summary>
		/// Array of toolbar commands.
		/// </summary>
		protected NCommand[]		m_ToolbarCommands;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Command toolbar to be shown.
		/// </summary>
		protected NToolbar DomCommandToolbar;

		#endregion
	}
}
