/*
 * Holds a horizontal and a vertical StringAlignment, compares values by those two alignments only,
 * and copies them onto a GDI+ StringFormat through Apply.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Nevron.UI
{
#region NGdiPlusTextFormat

	public struct NGdiPlusTextFormat
	{
		/// <summary>
		/// Never assigned, so Empty keeps the default value: both alignments are Near, the zero
		/// member of StringAlignment.
		/// </summary>
		public static NGdiPlusTextFormat Empty;
		
		#region Operators
		public static bool operator ==( NGdiPlusTextFormat format1, NGdiPlusTextFormat format2 )
		{
			if( format1.HorizontalAlign != format2.HorizontalAlign ||
				format1.VerticalAlign != format2.VerticalAlign )
				return false;
				
			return true;
		}
		
		public static bool operator !=( NGdiPlusTextFormat format1, NGdiPlusTextFormat format2 )
		{
			if( format1.HorizontalAlign != format2.HorizontalAlign ||
				format1.VerticalAlign != format2.VerticalAlign )
				return true;
				
			return false;
		}
		#endregion
		
		#region Overid
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			if( !( obj is NGdiPlusTextFormat ) )
				return false;
			// The boxed value is unpacked and compared with ==, so Equals and the operators agree.
			return (NGdiPlusTextFormat)obj == this;
		}
		#endregion
		
		#region Apply
		public void Apply(StringFormat format)
		{
			// Only Alignment and LineAlignment of the passed format are overwritten; its other
			// settings stay as they were.
			format.Alignment = m_HorizontalAlign;
			format.LineAlignment = m_VerticalAlign;
		}
		#endregion
		
		#region Properties
		public StringAlignment HorizontalAlign
		{
			get
			{
				return this.m_HorizontalAlign;
			}
			set
			{
				this.m_HorizontalAlign = value;
			}
		}
		
		public StringAlignment VerticalAlign
		{
			get
			{
				return this.m_VerticalAlign;
			}
			set
			{
				this.m_VerticalAlign = value;
			}
		}
		#endregion
		
		#region Misc
		internal StringAlignment m_HorizontalAlign;
		internal StringAlignment m_VerticalAlign;
		#endregion
	}
#endregion
}
