namespace Nevron.Editors
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Nevron.UI.WinForm.Controls;
	using Nevron.Utility;

	/// <summary>
	/// A dialog that edits m_ObjectIn in a property grid and gives the result in m_ObjectOut.
	/// </summary>
	public class NEditorObjectInputOutput : NForm
	{
		/// <summary>
		/// With editCopy the grid edits a copy of m_ObjectIn, so Cancel leaves it untouched.
		/// </summary>
		public NEditorObjectInputOutput(bool editCopy)
		{
			m_bEditCopy = editCopy;

			PropertyGrid = new PropertyGrid();
			PropertyGrid.Dock = DockStyle.Fill;

			Panel buttonPanel = new Panel();
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Size = new System.Drawing.Size(312, 40);

			OKButton = new NButton();
			OKButton.Text = "OK";
			OKButton.Location = new System.Drawing.Point(152, 8);
			OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			OKButton.Click += new EventHandler(OnOKButtonClick);

			NButton closeButton = new NButton();
			closeButton.Text = "Cancel";
			closeButton.Location = new System.Drawing.Point(232, 8);
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.DialogResult = DialogResult.Cancel;

			buttonPanel.Controls.Add(OKButton);
			buttonPanel.Controls.Add(closeButton);
			ClientSize = new System.Drawing.Size(312, 360);
			Controls.Add(PropertyGrid);
			Controls.Add(buttonPanel);

			CancelButton = closeButton;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ShowCaptionImage = false;
			Load += new EventHandler(OnLoad);
		}

		/// <summary>
		/// The object to edit; set before ShowDialog.
		/// </summary>
		public object m_ObjectIn;

		/// <summary>
		/// The edited object, valid after OK.
		/// </summary>
		public object m_ObjectOut;

		public PropertyGrid PropertyGrid;

		public NButton OKButton;

		void OnLoad(object sender, EventArgs e)
		{
			NUIManager.ApplyPalette(this);

			m_ObjectOut = m_ObjectIn;
			if(m_bEditCopy && m_ObjectIn != null)
			{
				// A boxed struct is copied by boxing it again.
				if(m_ObjectIn is ICloneable)
					m_ObjectOut = ((ICloneable)m_ObjectIn).Clone();
				else if(m_ObjectIn.GetType().IsValueType)
					m_ObjectOut = RuntimeHelpers.GetObjectValue(m_ObjectIn);
				else
					m_ObjectOut = NReflector.DeepClone(m_ObjectIn);
			}

			PropertyGrid.SelectedObject = m_ObjectOut;
		}

		void OnOKButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		bool m_bEditCopy;
	}
}
