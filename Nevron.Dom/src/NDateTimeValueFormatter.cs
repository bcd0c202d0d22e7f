using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Nevron.Dom
{
	/// <summary>
	/// A class deriving from NValueFormatter used to format DateTime values.
	/// </summary>
#if !(PocketPC || SILVERLIGHT)
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
#endif
	public class NDateTimeValueFormatter : NValueFormatter
	{
	#region Constructors
		public NDateTimeValueFormatter()
		{
		}
		public NDateTimeValueFormatter(string formatSpecifier)
		{
			
			if (formatSpecifier == null)
				throw new ArgumentNullException();

			m_FormatSpecifier = formatSpecifier;
		}

		public NDateTimeValueFormatter(Nevron.Utility.DateTimeValueFormat format)
		{
			switch(format)
			{
				case Nevron.Utility.DateTimeValueFormat.ShortDate : 
					m_FormatSpecifier = "d";
					break; 
				case Nevron.Utility.DateTimeValueFormat.FullDate :
					m_FormatSpecifier = "D"; 
					break; 
				case Nevron.Utility.DateTimeValueFormat.Time :
					m_FormatSpecifier = "t"; 
					break; 
				case Nevron.Utility.DateTimeValueFormat.DateTime :
					m_FormatSpecifier = "f"; 
					break; 
			}
		}
		#endregion
		
	#region Overrides

		public override object Clone()
		{
			NDateTimeValueFormatter result = new NDateTimeValueFormatter();

			result.m_CultureInfo = (CultureInfo)m_CultureInfo.Clone();
			result.m_FormatSpecifier = (string)m_FormatSpecifier.Clone();

			return result;
		}
		public override string FormatValue(object value)
		{
			double oa = ((IConvertible)value).ToDouble(CultureInfo.CurrentCulture.NumberFormat);
			DateTime dt = DateTime.FromOADate(oa);

			return dt.ToString(m_FormatSpecifier, m_CultureInfo);
		}
		#endregion
	}
}
