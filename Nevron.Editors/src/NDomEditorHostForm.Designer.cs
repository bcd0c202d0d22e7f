using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls; 
using Nevron.Editors;
using Nevron.Utility;

namespace Nevron.Editors
{
	#region NDomEditorHostForm
	/// <summary>
	/// A general skeleton for classes that provide GUI for editing a certain kind of objects.
	/// </summary>
	public class NDomEditorHostForm : NForm
	{
		#region Fields
		private System.Windows.Forms.Panel panel2;
		private Nevron.UI.WinForm.Controls.NButton OKButton;
		private Nevron.UI.WinForm.Controls.NButton CloseButton;
		private INDomNodeEditor m_DomNodeEditor;
		private System.Windows.Forms.Panel BrowserHostPanel;
		private System.ComponentModel.Container components = null;

		#endregion
		
		#region Constructor
		public NDomEditorHostForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.ShowCaptionImage = false;
			
			this.CancelButton = this.CloseButton;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the <see cref="Nevron.Dom.INNode">INNode</see> that this editor is editing.
		/// </summary>
		/// <value>The <see cref="Nevron.Dom.INNode">INNode</see> that this 
		/// INDomNodeEditor instance is representing.</value>
		public Nevron.Dom.INNode Node
		{
			get
			{
				return m_DomNodeEditor.Node;
			}
			set
			{
				m_DomNodeEditor.Node = value;
			}
		}
		/// <summary>
		/// Gets a reference to the editing host.
		/// </summary>
		/// <value>The <see cref="INDomNodeEditor">INDomNodeEditor</see> instance 
		/// that hosts this component, or null if the component has not yet been 
		/// added to an INDomNodeEditor host.</value>
		public INDomNodeEditor DomNodeEditor
		{
			get
			{
				return m_DomNodeEditor;
			}
			set
			{
				m_DomNodeEditor = value;

				Control control = m_DomNodeEditor as Control;

				if (control != null)
				{
					control.Dock = DockStyle.Fill;

					this.BrowserHostPanel.Controls.Clear();
					this.BrowserHostPanel.Controls.Add(control);
				}
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BrowserHostPanel = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.CloseButton = new Nevron.UI.WinForm.Controls.NButton();
			this.OKButton = new Nevron.UI.WinForm.Controls.NButton();

			this.panel2.SuspendLayout();

			this.SuspendLayout();
		
			this.BrowserHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BrowserHostPanel.Location = new System.Drawing.Point(0, 0);
			this.BrowserHostPanel.Name = "BrowserHostPanel";
			this.BrowserHostPanel.Size = new System.Drawing.Size(712, 469);
			this.BrowserHostPanel.TabIndex = 0;
			this.panel2.Controls.Add(this.CloseButton);
			this.panel2.Controls.Add(this.OKButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 469);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(712, 40);
			this.panel2.TabIndex = 1;
			
			this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseButton.Location = new System.Drawing.Point(632, 8);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Cancel";
			this.CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
	
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(552, 8);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(OnOKButtonClick);

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(712, 509);
			this.Controls.Add(this.BrowserHostPanel);
			this.Controls.Add(this.panel2);
			this.Name = "NDomEditorHostForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NDomEditorHostForm";
			this.Load += new System.EventHandler(this.NDomEditorHostForm_Load);

			this.panel2.ResumeLayout(false);
	
			this.ResumeLayout(false);

		}
		#endregion	
		
		#region Event Handlers
		private void OnOKButtonClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		private void OnCloseButtonClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		private void NDomEditorHostForm_Load(object sender, System.EventArgs e)
		{
			// Apply the UI manager palette on the form.
			NUIManager.ApplyPalette(this);

			if (BrowserHostPanel.Controls.Count > 0)
				BrowserHostPanel.Controls[0].Focus();
		}
		#endregion
	}
	#endregion
}
