using System;
using System.ComponentModel;

namespace Nevron.Diagram
{
	/// <summary>
	/// Document settings: the steps by which the spacing commands change the gaps between shapes.
	/// </summary>
	[Serializable]
	public class NDocumentSettings
	{
		public NDocumentSettings()
		{
			m_HorizontalSpacingStep = 10;
			m_VerticalSpacingStep = 10;
		}
		[DefaultValue(10f)]
		public float HorizontalSpacingStep
		{
			get { return m_HorizontalSpacingStep; }
			set { m_HorizontalSpacingStep = value; }
		}
		[DefaultValue(10f)]
		public float VerticalSpacingStep
		{
			get { return m_VerticalSpacingStep; }
			set { m_VerticalSpacingStep = value; }
		}

		internal float m_HorizontalSpacingStep;
		internal float m_VerticalSpacingStep;
	}
}
