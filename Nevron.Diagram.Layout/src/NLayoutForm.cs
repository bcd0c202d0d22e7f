/*
 * Shows an NLayout's settings in a property grid and lays out the given nodes with them. Apply
 * runs the layout at once and refreshes the document's views. OK runs it only if there was no
 * Apply since the last edit. Cancel has no handler, so nodes already laid out by Apply keep the
 * result. The Apply button is enabled only while some element passes the layout's filter; this is
 * checked on load and after each edit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Nevron.Dom;
using Nevron.Utility;


namespace Nevron.Diagram.Layout
{
	internal class NLayoutForm : NForm
	{
		private NButton CancelBtn;
		private NButton ApplyButton;
		private NButton OKBtn;
		private System.Windows.Forms.PropertyGrid PropertyGrid;

		public NLayout m_Layout;
		public NNodeList m_Elements;
		// Whether the nodes have been laid out with the current settings (by Apply), so OK need not repeat it
		bool m_bApplied;

		/// <summary>
		/// InitializeComponent must run first so the controls exist. The layout and nodes are only
		/// stored here and are bound to the grid on Load.
		/// </summary>
		public NLayoutForm(NLayout layout, NNodeList elements)
		{		
			this.InitializeComponent();
			
			this.ShowCaptionImage = false;
			this.Sizable = true;
			
			m_Layout = layout;
			m_Elements = elements;
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NLayoutForm));
			this.CancelBtn = new Nevron.UI.WinForm.Controls.NButton();
			this.OKBtn = new Nevron.UI.WinForm.Controls.NButton();
			this.ApplyButton = new Nevron.UI.WinForm.Controls.NButton();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(480, 368);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 36;
			this.CancelBtn.Text = "Cancel";
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(400, 368);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 35;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// ApplyButton
			// 
			this.ApplyButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ApplyButton.Location = new System.Drawing.Point(304, 368);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(88, 24);
			this.ApplyButton.TabIndex = 34;
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.PropertyGrid.CommandsBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(191)));
			this.PropertyGrid.CommandsVisibleIfAvailable = true;
			this.PropertyGrid.LargeButtons = false;
			this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.Size = new System.Drawing.Size(560, 352);
			this.PropertyGrid.TabIndex = 37;
			this.PropertyGrid.Text = "PropertyGrid";
			this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
			// 
			// NLayoutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 397);
			this.Controls.Add(this.PropertyGrid);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.ApplyButton);
			this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			this.Name = "NLayoutForm";
			this.ShowInTaskbar = false;
			this.Text = "NLayoutForm";
			this.Load += new System.EventHandler(this.NLayoutForm_Load);
			this.ResumeLayout(false);
		}
		#endregion
		
		#endregion

		#region Event Handlers
		void NLayoutForm_Load(object sender, System.EventArgs e)
		{
			NUIManager.ApplyPalette(this);
			
			// The grid edits m_Layout itself, so changed settings stay on the layout object even
			// when the dialog is cancelled.
			PropertyGrid.SelectedObject = m_Layout;
			// Apply is enabled only when at least one element passes the layout's current filter.
			ApplyButton.Enabled = !(m_Elements.FilterCount(m_Layout.GetLayoutFilter()) == 0);
		}
		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// The filter can change with the edited settings, such as ApplyToShapes2DOnly, so the
			// count is taken again after every change.
			ApplyButton.Enabled = !(m_Elements.FilterCount(m_Layout.GetLayoutFilter()) == 0);
			// Clearing the flag makes a later OK run the layout again with the edited settings.
			m_bApplied = false;
		}
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{	
			// The result of Layout is ignored; the views are refreshed even when the layout was
			// declined or rolled back.
			m_Layout.Layout(m_Elements);
			m_bApplied = true;

			if (m_Layout.m_Document != null)
				m_Layout.m_Document.SmartRefreshAllViews();
		}
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			if (!m_bApplied)
				ApplyButton_Click(sender, e);
		}		
		#endregion
	}
}
