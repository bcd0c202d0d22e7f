using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.Editors;
using Nevron.UI.WinForm.Controls; 

namespace Nevron.Editors
{
	#region NDomBrowserHostForm
	/// <summary>
	/// A general skeleton for classes that provide GUI for choosing an instance
	/// of a certain class.
	/// </summary> 
	public class NDomBrowserHostForm : NForm
	{
		#region Fields
		private IDOMBrowser m_Browser;

		private System.Windows.Forms.Panel panel2;
		private Nevron.UI.WinForm.Controls.NButton OKButton;
		private Nevron.UI.WinForm.Controls.NButton CloseButton;
		private System.Windows.Forms.Panel BrowserHostPanel;

		private System.ComponentModel.Container components = null;
		#endregion
		
		#region Constructor
		public NDomBrowserHostForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.CancelButton = this.CloseButton;

			this.ShowCaptionImage = false;
		}
		#endregion

		#region Public Methods
		public void HostBrowser(IDOMBrowser browser)
		{
			if (BrowserHostPanel.Controls.Count > 0)
			{
				IDOMBrowser existing = BrowserHostPanel.Controls[0] as IDOMBrowser;

				existing.SelectedObjectDoubleClicked -= new EventHandler(OnDomTreeDoubleClicked);
				existing.SelectedObjectChanged -= new EventHandler(OnBrowserSelectedObjectChanged);

				BrowserHostPanel.Controls.Clear();
			}

			m_Browser = browser;

			Control control = browser as Control;

			browser.SelectedObjectDoubleClicked += new EventHandler(OnDomTreeDoubleClicked);
			browser.SelectedObjectChanged += new EventHandler(OnBrowserSelectedObjectChanged);
			OnBrowserSelectedObjectChanged(browser, EventArgs.Empty);

			control.Dock = DockStyle.Fill;

			BrowserHostPanel.Controls.Add(control);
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
			this.panel2 = new System.Windows.Forms.Panel();
			this.CloseButton = new Nevron.UI.WinForm.Controls.NButton();
			this.OKButton = new Nevron.UI.WinForm.Controls.NButton();
			this.BrowserHostPanel = new System.Windows.Forms.Panel();
		
			this.panel2.SuspendLayout();
	
			this.SuspendLayout();
			
			this.panel2.Controls.Add(this.CloseButton);
			this.panel2.Controls.Add(this.OKButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 325);
			this.panel2.Name = "panel1";
			this.panel2.Size = new System.Drawing.Size(352, 40);
			this.panel2.TabIndex = 0;
			
			this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseButton.Location = new System.Drawing.Point(272, 8);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Cancel";
			this.CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
	
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(192, 8);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(OnOKButtonClick);
		
			this.BrowserHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BrowserHostPanel.Location = new System.Drawing.Point(0, 0);
			this.BrowserHostPanel.Name = "BrowserHostPanel";
			this.BrowserHostPanel.Size = new System.Drawing.Size(352, 325);
			this.BrowserHostPanel.TabIndex = 1;
			
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 365);
			this.Controls.Add(this.BrowserHostPanel);
			this.Controls.Add(this.panel2);
			this.Name = "NDomBrowserHostForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NDomBrowserHostForm";
			this.Load += new System.EventHandler(this.NDomBrowserHostForm_Load);

			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
	
		}
		#endregion	
		
		#region Event Handlers
		private void OnBrowserSelectedObjectChanged(object sender, EventArgs e)
		{
			OKButton.Enabled = m_Browser.SelectedNode != null;
		}
		private void OnDomTreeDoubleClicked(object sender, EventArgs e)
		{
			OnOKButtonClick(sender, e);
		}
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
		private void NDomBrowserHostForm_Load(object sender, System.EventArgs e)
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
