/*
 * Exposes a drawing view's selection mode and anchor mode as editable properties, keeping copies
 * in its own fields. Update(false) loads the fields from the view's Selection and Update(true)
 * writes them back, so edits made on this object reach the view only when a store call runs.
 */
namespace Nevron.Diagram.WinForm.Components
{
	public class NDrawingViewOptionsCategory : NOptionsCategory
	{
		internal NDrawingView m_View;
		internal SelectionAnchorMode m_AnchorMode;
		internal DiagramSelectionMode m_SelectionMode;

		//-----------------------------------------------------------------------
		public NDrawingViewOptionsCategory(NDrawingView view)
		{
			this.m_View = view;
			// The options dialog lists each category by its Name, so this is the label shown for
			// it there.
			this.Name = "View";
		}

		//-----------------------------------------------------------------------
		[System.ComponentModel.Browsable(false)]
		public NDrawingView View
		{
			get
			{
				return m_View;
			}
			set
			{
				m_View = value;
			}
		}

		//-----------------------------------------------------------------------
		[System.ComponentModel.Description("Controls the mode in which the selection anchor node is determines")]
		[System.ComponentModel.Category("Selection")]
		public SelectionAnchorMode AnchorMode
		{
			get
			{
				return m_AnchorMode;
			}
			set
			{
				m_AnchorMode = value;
			}
		}

		//-----------------------------------------------------------------------
		[System.ComponentModel.Category("Selection")]
		[System.ComponentModel.Description("Controls the mode in which the selection operates")]
		public DiagramSelectionMode SelectionMode
		{
			get
			{
				return m_SelectionMode;
			}
			set
			{
				m_SelectionMode = value;
			}
		}

		//-----------------------------------------------------------------------
		public override void Update(bool store)
		{
			// With no view attached, Update does nothing in either direction and the fields keep
			// whatever values they already had.
			if (m_View == null)
			{
				return;
			}
			// Store pushes the edited fields into the view; otherwise the view's current settings
			// are read into the fields, so editing starts from them.
			if (store)
			{
				m_View.Selection.Mode = m_SelectionMode;
				m_View.Selection.AnchorMode = m_AnchorMode;
			}
			else
			{
				m_SelectionMode = m_View.Selection.Mode;
				m_AnchorMode = m_View.Selection.AnchorMode;
			}
		}
	}
}
