namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Dom;

	/// <summary>
	/// Summary description for NNodeEditorUC.
	/// </summary>
	public class NNodeEditorUC : System.Windows.Forms.UserControl
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NNodeEditorUC()
		{
			// ********** NECESSARY FOR THE VISUAL DESIGNER. 
			// ********** DO NOT CHANGE THE UPPER CASE IDENTIFIERS.
			// ********** CLASS HIERARCHY MUST BE SIMILAR WITH THE REAL ONE.
			// ********** WHEN CHANGE REAL ONE PUT THE DESIRED MODIFICATIONS HERE TOO.

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}

		#endregion

		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed resources are released when disposing is true.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base UserControl disposes child controls.
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// NNodeEditorUC
			// 
			this.Name = "NNodeEditorUC";
			this.Size = new System.Drawing.Size(312, 288);
			this.Load += new System.EventHandler(this.NNodeEditorUC_Load);

		}

		#endregion

		#region Event Handlers

		////////// OnLoad
		/// <summary>
		/// Handles the Load event.
		/// </summary>
		private void NNodeEditorUC_Load(object sender, System.EventArgs e)
		{
			// Apply the global palette
			NUIManager.ApplyPalette(this);
		}
		
		#endregion

		#region Private Members

		/// <summary>
		/// No components are ever added, so Dispose finds null here.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
	}
}
