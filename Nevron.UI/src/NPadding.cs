using System;
using System.ComponentModel;

namespace Nevron.UI
{
	/// <summary>
	/// Left, top, right and bottom spacing of an element (margins, padding). An attribute: changes go
	/// to the observer it is attached to through UpdateReferences.
	/// </summary>
	[Serializable]
	public class NPadding : NUIAttribute
	{
		internal int m_Left;
		internal int m_Top;
		internal int m_Right;
		internal int m_Bottom;

		public NPadding()
		{
		}

		[DefaultValue(0)]
		public int Left { get { return m_Left; } set { SetSide(ref m_Left, value, "Left"); } }

		[DefaultValue(0)]
		public int Top { get { return m_Top; } set { SetSide(ref m_Top, value, "Top"); } }

		[DefaultValue(0)]
		public int Right { get { return m_Right; } set { SetSide(ref m_Right, value, "Right"); } }

		[DefaultValue(0)]
		public int Bottom { get { return m_Bottom; } set { SetSide(ref m_Bottom, value, "Bottom"); } }

		/// <summary>
		/// The common value of the four sides, or -1 when they differ; setting it sets all four.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int All
		{
			get
			{
				if (m_Left == m_Top && m_Top == m_Right && m_Right == m_Bottom)
					return m_Left;
				return -1;
			}
			set
			{
				if (All == value)
					return;
				if (!OnPropertyChanging("All", value))
					return;
				RecordProperty("All");
				m_Left = m_Top = m_Right = m_Bottom = value;
				OnPropertyChanged("All");
			}
		}

		[Browsable(false)]
		public bool IsModified
		{
			get { return m_Left != 0 || m_Top != 0 || m_Right != 0 || m_Bottom != 0; }
		}

		/// <summary>
		/// Sets all sides to zero without notifications.
		/// </summary>
		public void Reset()
		{
			m_Left = m_Top = m_Right = m_Bottom = 0;
		}

		void SetSide(ref int side, int value, string name)
		{
			if (side == value)
				return;
			if (!OnPropertyChanging(name, value))
				return;
			RecordProperty(name);
			side = value;
			OnPropertyChanged(name);
		}
	}
}
