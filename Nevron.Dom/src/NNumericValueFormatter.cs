using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Nevron.Dom
{
	/// <summary>
	/// Formats numeric values using the specified format specifier and culture info.
	/// </summary>
#if !(PocketPC || SILVERLIGHT)
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
#endif
	public class NNumericValueFormatter : NValueFormatter
	{
	#region Constructors
		public NNumericValueFormatter()
		{
		}
		public NNumericValueFormatter(string formatSpecifier)
		{
			if (formatSpecifier == null)
				throw new ArgumentNullException();

			m_FormatSpecifier = formatSpecifier;
		}
		public NNumericValueFormatter(Nevron.Utility.NumericValueFormat format)
		{
			switch(format)
			{
				case Nevron.Utility.NumericValueFormat.General : 
					m_FormatSpecifier = "G";
					break; 
				case Nevron.Utility.NumericValueFormat.Scientific :
					m_FormatSpecifier = "E"; 
					break; 
				case Nevron.Utility.NumericValueFormat.Percent :
					m_FormatSpecifier = "P"; 
					break; 
				case Nevron.Utility.NumericValueFormat.Currency :
					m_FormatSpecifier = "C"; 
					break; 
			}
		}
		#endregion
		
	#region INValueFormatter Overrides
		public override object Clone()
		{
			NNumericValueFormatter result = new NNumericValueFormatter();

			result.m_CultureInfo = (CultureInfo)m_CultureInfo.Clone();
			result.m_FormatSpecifier = (string)m_FormatSpecifier.Clone();

			return result;
		}
		public override string FormatValue(object obj)
		{
			return ((IConvertible)obj).ToDouble(CultureInfo.CurrentCulture.NumberFormat).ToString(m_FormatSpecifier, m_CultureInfo);
		}
		#endregion
	}
}
