using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.Dom
{
#if !(PocketPC || SILVERLIGHT)
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[XmlInclude(typeof(NDateTimeValueFormatter))]
	[XmlInclude(typeof(NNumericValueFormatter))]
#endif
	public abstract class NValueFormatter : NAttribute, INValueFormatter, ICloneable
	{
	#region Constructors
		public NValueFormatter()
		{
			m_CultureInfo = CultureInfo.CurrentCulture;
			m_FormatSpecifier = "";
		}
		#endregion

	#region INValueFormatter Members
		public abstract string FormatValue(object value);
		#endregion
		
	#region Properties
		[XmlIgnore]
		[Category("General")]
		[Description("Allows you to localize the value formatting for a specific language and region.")]
		public CultureInfo CultureInfo 
		{ 
			get
			{ 
				return m_CultureInfo;
			}
			set
			{
				m_CultureInfo = value;
			}
		}
		[BrowsableAttribute(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute("CultureInfoLCID")]
		public string CultureInfoLCID
		{ 
			get
			{ 
				return m_CultureInfo.LCID.ToString();
			}
			set
			{
				m_CultureInfo = new CultureInfo(Convert.ToInt32(value));
			}
		}
		[Category("General")]
		[Description("Specifies a format string.")]
		[XmlAttribute]
		public string FormatSpecifier
		{
			get
			{
				return m_FormatSpecifier;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				m_FormatSpecifier = value;
			}
		}
		#endregion
		
	#region Non-Serialized Members
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected CultureInfo m_CultureInfo;
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected string m_FormatSpecifier;
		#endregion
	}
}
