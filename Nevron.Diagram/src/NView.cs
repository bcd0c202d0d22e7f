using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.Diagram
{
	/// <summary>
	/// Base of the controls that show a document: the view registers with its document, which
	/// refreshes it, and keeps a selection of the document's nodes.
	/// </summary>
	public abstract class NView : UserControl
	{
		public NView()
		{
			m_Selection = new NSelection(this);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NDocument Document
		{
			get { return m_Document; }
			set
			{
				if(m_Document == value)
					return;
				if(m_Document != null)
					m_Document.m_Views.Remove(this);
				m_Document = value;
				m_Selection.Nodes.Clear();
				if(m_Document != null)
					m_Document.m_Views.Add(this);
				SmartRefresh();
			}
		}
		[Browsable(false)]
		public NSelection Selection
		{
			get { return m_Selection; }
		}
		/// <summary>
		/// Repaints the view.
		/// </summary>
		public virtual void SmartRefresh()
		{
			Invalidate();
		}

		internal NDocument m_Document;
		internal NSelection m_Selection;
	}
}
