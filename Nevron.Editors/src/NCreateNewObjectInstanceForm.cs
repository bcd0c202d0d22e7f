/*
 * Lets the user pick one type from a list and builds an instance of it. The caller fills an
 * NTypeInstanceInfoCollection with types and display names, and the form's constructor hands it to
 * FillListBox, which adds one list item per entry with the Type stored in its Tag. Pressing OK or
 * double-clicking a selected item creates an object of that Type with Activator.CreateInstance and
 * exposes it through NewObject. Cancel or Escape closes the form with DialogResult.Cancel, and
 * NewObject is not set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Nevron.UI.WinForm.Controls;
using Nevron.Utility;

namespace Nevron.Editors
{
	#region NWDTEditorStrings
	/// <summary>
	/// Tooltip texts for the move up and move down tree commands, passed to their base
	/// constructors.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	internal class NWDTEditorStrings
	{
		#region Internal Public Constants
		internal const string MoveDown = "Move down";
		internal const string MoveUp = "Move up";
		#endregion
	}
	#endregion

	#region NCreateObjectInstanceForm
	/// <summary>
	/// A form for selecting an object instance type;
	/// </summary>
	public class NCreateObjectInstanceForm : NForm
	{
		#region Fields
		private Nevron.UI.WinForm.Controls.NButton OKButton;
		private Nevron.UI.WinForm.Controls.NButton CloseButton;
		private Nevron.UI.WinForm.Controls.NListBox AvailableTypesListBox;
		private object m_NewObject;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public NCreateObjectInstanceForm(NTypeInstanceInfoCollection typeInstanceInfoCollection)
		{
			InitializeComponent();

			// Escape now clicks the Cancel button, so closing by keyboard also yields
			// DialogResult.Cancel.
			this.CancelButton = CloseButton;
			this.Sizable = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowCaptionImage = false;

			// With a null collection the list stays empty, so OK closes with DialogResult.OK while
			// NewObject stays null.
			if (typeInstanceInfoCollection != null)
				typeInstanceInfoCollection.FillListBox(AvailableTypesListBox);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Null until OK is pressed with an item selected, so callers should check it even when
		/// ShowDialog returns OK.
		/// </summary>
		public object NewObject
		{
			get { return m_NewObject; }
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
			this.AvailableTypesListBox = new Nevron.UI.WinForm.Controls.NListBox();
			this.OKButton = new Nevron.UI.WinForm.Controls.NButton();
			this.CloseButton = new Nevron.UI.WinForm.Controls.NButton();
		
			this.SuspendLayout();
			
			this.AvailableTypesListBox.Location = new System.Drawing.Point(8, 8);
			this.AvailableTypesListBox.Name = "AvailableTypesListBox";
			this.AvailableTypesListBox.Size = new System.Drawing.Size(272, 284);
			this.AvailableTypesListBox.TabIndex = 0;
			this.AvailableTypesListBox.DoubleClick += new System.EventHandler(this.OnAvailableTypesListBoxDoubleClick);
			
			this.OKButton.Location = new System.Drawing.Point(128, 304);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
		
			this.CloseButton.Location = new System.Drawing.Point(208, 304);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 2;
			this.CloseButton.Text = "Cancel";
			this.CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
			
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 335);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.AvailableTypesListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NCreateObjectInstanceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NCreateObjectInstanceForm";
			
			this.Load += new System.EventHandler(this.NCreateObjectInstanceForm_Load);
			
			this.ResumeLayout(false);

		}
		#endregion	
	
		#region Event Handlers
		private void OnOKButtonClick(object sender, System.EventArgs e)
		{
			// The Tag holds the Type that FillListBox stored there. CreateInstance needs a public
			// parameterless constructor on that Type and throws before DialogResult is set if
			// there is none.
			if (this.AvailableTypesListBox.SelectedItem != null)
				this.m_NewObject = Activator.CreateInstance((Type)((NListBoxItem)this.AvailableTypesListBox.SelectedItem).Tag);
			
			this.DialogResult = DialogResult.OK;
			
			this.Close();
		}
		private void OnCloseButtonClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		
			this.Close();
		}
		private void OnAvailableTypesListBoxDoubleClick(object sender, System.EventArgs e)
		{
			// Only a selected item leads into the same path as the OK button.
			if (this.AvailableTypesListBox.SelectedItem != null)
				OnOKButtonClick(sender, e);
		}
		private void NCreateObjectInstanceForm_Load(object sender, EventArgs e)
		{
			NUIManager.ApplyPalette(this);
		}
		#endregion
	}
	#endregion

	#region NTypeInstanceInfo
	/// <summary>
	/// A structure for storing a display name and type.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public struct NTypeInstanceInfo
	{
		#region Public Fields
		public Type Type;
		public string TypeName;
		#endregion

		#region Construction
		public NTypeInstanceInfo(System.Type type, string typeName)
		{
			this.Type = type;
			this.TypeName = typeName;
		}
		public NTypeInstanceInfo(Type type)
		{
			this.Type = type;
			// The type must not be null, because ToString is called on it; the display name comes
			// from the full type name through NTypeNameConverter.
			this.TypeName = NTypeNameConverter.TypeNameToName(type.ToString(), false, false);
		}
		#endregion
	}
	#endregion

	#region NTypeInstanceInfoCollection
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class NTypeInstanceInfoCollection
	{
		#region Fields
		/// <summary>
		/// Holds boxed NTypeInstanceInfo values in insertion order, which is also the order shown
		/// in the list box.
		/// </summary>
		protected ArrayList m_TypeInstanceInfos;
		#endregion

		#region Constructor
		public NTypeInstanceInfoCollection()
		{
			m_TypeInstanceInfos = new ArrayList();
		}
		#endregion

		#region Public Methods
		public void FillListBox(NListBox listBox)
		{
			NListBoxItem item;

			// A new image list is made for each fill and assigned to the list box, so the
			// ImageIndex values set below refer to it.
			NTypeImageList typeImageList = new NTypeImageList();

			listBox.Items.Clear();

			// Add all objects
			listBox.ImageList = typeImageList.ImageList;

			for (int i = 0; i < m_TypeInstanceInfos.Count; i++)
			{
				item = new NListBoxItem();

				NTypeInstanceInfo typeInstanceInfo = (NTypeInstanceInfo)m_TypeInstanceInfos[i];

				item.Text = typeInstanceInfo.TypeName;
				item.ImageIndex = typeImageList.GetImageIndexForType(typeInstanceInfo.Type);
				item.Tag = typeInstanceInfo.Type;

				listBox.Items.Add(item);
			}

			// Preselecting the first entry lets OK create an object without a click; with three
			// types, index 0 is selected.
			if (listBox.Items.Count > 0)
				listBox.SelectedIndex = 0;
		}
		public void Add(NTypeInstanceInfo info)
		{
			m_TypeInstanceInfos.Add(info);
		}
		public void Add(Type type)
		{
			m_TypeInstanceInfos.Add(new NTypeInstanceInfo(type));
		}
		#endregion
	}
	#endregion
}
