/*
 * Builds an options form with a list of category names on the left and a property grid on the
 * right that edits the selected category. On load the categories read their current settings
 * through Update(false), then the list is filled and its first entry selected, which puts that
 * category in the grid. OK calls Update(true) to write the edits back, and Cancel runs no store
 * step. The list is filled only on load, so Categories must be set before the form is shown.
 */
namespace Nevron.Diagram.WinForm.Components
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Nevron.UI.WinForm.Controls;

	public class NOptionsDialog : NForm
	{
		#region Fields
		private System.Windows.Forms.Panel m_Panel;
		private System.Windows.Forms.Splitter m_Splitter;
		private System.Windows.Forms.ListView m_CategoriesListView;
		private System.Windows.Forms.PropertyGrid PropertyGrid;
		private NButton m_CancelButton;
		private NButton m_OkButton;
		private NOptionsCategoryCollection m_Categories;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the NOptionsDialog class.
		/// </summary>
		public NOptionsDialog()
		{
			InitializeComponent();
			ShowCaptionImage = false;
			Sizable = true;

			// Starts with an empty collection so Categories is never null; the setter keeps that
			// rule by rejecting null.
			this.m_Categories = new NOptionsCategoryCollection();
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the current categories list
		/// </summary>
		public NOptionsCategoryCollection Categories
		{
			get
			{
				return this.m_Categories;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				this.m_Categories = value;
			}
		}
		#endregion

		#region Protected overrides
		/// <summary>
		/// Called to dispose all used resource
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private methods

		  #region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NOptionsDialog));
			this.m_CategoriesListView = new System.Windows.Forms.ListView();
			this.m_Panel = new System.Windows.Forms.Panel();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_Splitter = new System.Windows.Forms.Splitter();
			this.m_CancelButton = new Nevron.UI.WinForm.Controls.NButton();
			this.m_OkButton = new Nevron.UI.WinForm.Controls.NButton();
			this.m_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// CategoriesListView
			// 
			this.m_CategoriesListView.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_CategoriesListView.HideSelection = false;
			this.m_CategoriesListView.Location = new System.Drawing.Point(0, 0);
			this.m_CategoriesListView.MultiSelect = false;
			this.m_CategoriesListView.Name = "CategoriesListView";
			this.m_CategoriesListView.Size = new System.Drawing.Size(144, 352);
			this.m_CategoriesListView.TabIndex = 0;
			this.m_CategoriesListView.View = System.Windows.Forms.View.List;
			this.m_CategoriesListView.SelectedIndexChanged += new System.EventHandler(this.OnCategoriesListViewSelectedIndexChanged);
			// 
			// panel1
			// 
			this.m_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_Panel.Controls.Add(this.PropertyGrid);
			this.m_Panel.Controls.Add(this.m_Splitter);
			this.m_Panel.Controls.Add(this.m_CategoriesListView);
			this.m_Panel.Location = new System.Drawing.Point(8, 8);
			this.m_Panel.Name = "panel1";
			this.m_Panel.Size = new System.Drawing.Size(496, 352);
			this.m_Panel.TabIndex = 1;
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.CommandsVisibleIfAvailable = true;
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.LargeButtons = false;
			this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.PropertyGrid.Location = new System.Drawing.Point(147, 0);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.Size = new System.Drawing.Size(349, 352);
			this.PropertyGrid.TabIndex = 1;
			this.PropertyGrid.Text = "propertyGrid1";
			this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// splitter1
			// 
			this.m_Splitter.Location = new System.Drawing.Point(144, 0);
			this.m_Splitter.Name = "splitter1";
			this.m_Splitter.Size = new System.Drawing.Size(3, 352);
			this.m_Splitter.TabIndex = 1;
			this.m_Splitter.TabStop = false;
			// 
			// CancelBtn
			// 
			this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(432, 368);
			this.m_CancelButton.Name = "CancelBtn";
			this.m_CancelButton.TabIndex = 1;
			this.m_CancelButton.Text = "Cancel";
			this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// OKBtn
			// 
			this.m_OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OkButton.Location = new System.Drawing.Point(352, 368);
			this.m_OkButton.Name = "OKBtn";
			this.m_OkButton.TabIndex = 0;
			this.m_OkButton.Text = "OK";
			this.m_OkButton.Click += new System.EventHandler(this.OnOkButtonClick);
			// 
			// NOptionsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 397);
			this.Controls.Add(this.m_Panel);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_OkButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "NOptionsDialog";
			this.ShowInTaskbar = false;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.OnOptionsDialogLoad);
			this.m_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnOptionsDialogLoad(object sender, System.EventArgs e)
		{
			NUIManager.ApplyPalette(this);

			// Loading runs before the list is filled, so the grid's first display shows the
			// current settings and not stale field values.
			this.m_Categories.Update(false);

			foreach (NOptionsCategory category in m_Categories)
			{
				m_CategoriesListView.Items.Add(category.Name);
			}
			// Selecting the first item raises SelectedIndexChanged, which shows that category in
			// the grid. With no categories, the grid stays empty.
			if (m_CategoriesListView.Items.Count != 0)
			{
				m_CategoriesListView.Items[0].Selected = true;
			}
		}
		private void OnOkButtonClick(object sender, System.EventArgs e)
		{
			// Writes every category's edited values back in list order.
			this.m_Categories.Update(true);
		}
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
		}
		private void OnCategoriesListViewSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// List items were added in collection order on load, so the selected item's index is
			// used directly as the category index.
			if (m_CategoriesListView.SelectedIndices.Count == 0)
			{
				PropertyGrid.SelectedObject = null;
			}
			else
			{
				PropertyGrid.SelectedObject = this.m_Categories[m_CategoriesListView.SelectedIndices[0]];
			}
		}
		#endregion
	}
}
