using System;
using System.ComponentModel;
using System.Drawing;

namespace Nevron.UI
{
	/// <summary>
	/// An element with an integer value in a range (scroll bars, track bars). Its parts ask for new
	/// values through OnValueUpdateRequested; the value is clamped through ClampValue.
	/// </summary>
	public abstract class NRangeElement : NUIElementContainer
	{
		internal int m_Minimum;
		internal int m_Maximum;
		internal int m_SmallChange;
		internal int m_LargeChange;
		internal int m_Value;
		[NonSerialized]
		internal NMouseEventArgs m_LastMouseArgs;

		private static readonly object EventValueChanged = new object();

		public event EventHandler ValueChanged
		{
			add { Events.AddHandler(EventValueChanged, value); }
			remove { Events.RemoveHandler(EventValueChanged, value); }
		}

		public int Minimum
		{
			get { return m_Minimum; }
			set { SetRangeField(ref m_Minimum, value, PropertyNames.PropMinimum, PropertyConstants.Minimum); }
		}

		public int Maximum
		{
			get { return m_Maximum; }
			set { SetRangeField(ref m_Maximum, value, PropertyNames.PropMaximum, PropertyConstants.Maximum); }
		}

		public int SmallChange
		{
			get { return m_SmallChange; }
			set { SetRangeField(ref m_SmallChange, value, PropertyNames.PropSmallChange, PropertyConstants.SmallChange); }
		}

		public int LargeChange
		{
			get { return m_LargeChange; }
			set { SetRangeField(ref m_LargeChange, value, PropertyNames.PropLargeChange, PropertyConstants.LargeChange); }
		}

		/// <summary>
		/// The value, clamped through ClampValue; a change raises ValueChanged and moves the thumb.
		/// </summary>
		public int Value
		{
			get { return m_Value; }
			set
			{
				ClampValue(ref value);
				if (m_Value == value)
					return;

				NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(PropertyNames.PropValue, value);
				OnPropertyChanging(e);
				if (e.Cancel)
					return;

				m_Value = (int)e.NewValue;
				OnValueChanged(EventArgs.Empty);
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropValue, PropertyConstants.Value));
			}
		}

		/// <summary>
		/// The last mouse press or move the element received (null after the release): shaft paging
		/// goes on while its position stays beyond the thumb.
		/// </summary>
		protected internal NMouseEventArgs LastMouseArgs
		{
			get { return m_LastMouseArgs; }
		}

		/// <summary>
		/// A part asks for a new value; unless an override marked the request handled, the value is set
		/// (clamped, raising ValueChanged and laying the thumb out again).
		/// </summary>
		protected virtual void OnValueUpdateRequested(NValueUpdateEventArgs e)
		{
			if (!e.Handled)
				Value = e.NewValue;
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			PerformLayout();
			EventHandler handler = Events[EventValueChanged] as EventHandler;
			if (handler != null)
				handler(this, e);
		}

		protected override void ProcessMouseDown(NMouseEventArgs e)
		{
			m_LastMouseArgs = e;
			base.ProcessMouseDown(e);
		}

		protected override void ProcessMouseMove(NMouseEventArgs e)
		{
			m_LastMouseArgs = e;
			base.ProcessMouseMove(e);
		}

		protected override void ProcessMouseUp(NMouseEventArgs e)
		{
			m_LastMouseArgs = null;
			base.ProcessMouseUp(e);
		}

		protected virtual void ClampValue(ref int value)
		{
			value = Math.Min(m_Maximum, value);
			value = Math.Max(m_Minimum, value);
		}

		protected virtual bool ShouldSerializeMaximum()
		{
			return m_Maximum != 100;
		}

		protected virtual bool ShouldSerializeLargeChange()
		{
			return m_LargeChange != 10;
		}

		protected override void InitializeDefault()
		{
			m_Minimum = 0;
			m_Maximum = 100;
			m_SmallChange = 1;
			m_LargeChange = 10;
			m_Value = 0;
			base.InitializeDefault();
		}

		void SetRangeField(ref int field, int value, string name, int id)
		{
			if (field == value)
				return;

			NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(name, value);
			OnPropertyChanging(e);
			if (e.Cancel)
				return;

			field = (int)e.NewValue;
			int clamped = m_Value;
			ClampValue(ref clamped);
			if (clamped != m_Value)
			{
				m_Value = clamped;
				OnValueChanged(EventArgs.Empty);
			}
			OnPropertyChanged(new NPropertyChangedEventArgs(name, id));
			PerformLayout();
		}
	}
}
