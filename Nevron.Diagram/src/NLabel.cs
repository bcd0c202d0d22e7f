/*
 * A shape's label text, held as a diagram element that never accepts children.
 */
using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// A text label of a shape.
	/// </summary>
	[Serializable]
	public class NLabel : NDiagramElement
	{
		public string Text
		{
			get { return m_Text; }
			set
			{
				// Equal text returns at once, so nothing is recorded or fired; otherwise the
				// change is recorded before the field is assigned and announced after.
				if(m_Text == value)
					return;
				RecordPropertyChange("Text");
				m_Text = value;
				FirePropertyChanged("Text");
			}
		}
		public override bool CanInsertChild(int index, INNode node)
		{
			return false;
		}

		internal string m_Text;
	}
}
