using System.Collections;

namespace Nevron.Utility
{
	/// <summary>
	/// Applies its converters in turn, each to the result of the one before.
	/// </summary>
	public class NCompositeConverter : INConverter
	{
		public NCompositeConverter()
		{
			m_Converters = new ArrayList();
		}

		public ArrayList Converters
		{
			get { return m_Converters; }
		}

		public virtual object Convert(object obj)
		{
			foreach (INConverter converter in m_Converters)
				obj = converter.Convert(obj);

			return obj;
		}

		private ArrayList m_Converters;
	}
}
