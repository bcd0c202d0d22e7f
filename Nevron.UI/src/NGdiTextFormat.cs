/*
 * Holds a single int of DrawText flags and presents it to the designer and to code as one bool per
 * flag. Each property getter tests its flag against m_FormatMask, and each setter ORs the flag in
 * or masks it out, so all properties share that one field. Top and Left are worked out from the
 * absence of other alignment flags rather than from bits of their own. Equality, Equals and the
 * FormatMask getter all read the same int, so two values with the same flags are interchangeable
 * when passed on to DrawText.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using Nevron.Utility;

namespace Nevron.UI
{
	#region NGdiTextFormat
	/// <summary>
	/// Wraps a mask of GDI DrawText DT_ flags and shows each flag as a bool property. The converter
	/// lets the designer expand the struct to edit those flags.
	/// </summary>
	[TypeConverter(typeof( ExpandableObjectConverter ))]
	public struct NGdiTextFormat 
	{
		/// <summary>
		/// Default is the zero mask, which has no flags set.
		/// </summary>
		public static NGdiTextFormat Default;

		#region Constructors
		/// <summary>
		/// Any int is stored as given, with no check of which bits are set, so new
		/// NGdiTextFormat(0) equals Default.
		/// </summary>
		public NGdiTextFormat(int formatMask)
		{		
			this.m_FormatMask = formatMask;
		}
		#endregion

		#region Operators
		/// <summary>
		/// Equality is a comparison of the whole mask.
		/// </summary>
		public static bool operator == ( NGdiTextFormat format1, NGdiTextFormat format2)	
		{
			// Flags set in any order give the same int, so setting SingleLine then VCenter equals
			// setting VCenter then SingleLine.
			return format1.m_FormatMask == format2.m_FormatMask;
		}
		public static bool operator != ( NGdiTextFormat format1, NGdiTextFormat format2)	
		{
			return format1.m_FormatMask != format2.m_FormatMask;
		}
		#endregion

		#region Overrid
		/// <summary>
		/// The hash comes from the value-type default, not from an expression written over
		/// m_FormatMask.
		/// </summary>
		public override int GetHashCode() 
		{
			return base.GetHashCode();
		}
		public override bool Equals(object obj) 
		{
			// Null, or a boxed value of any other type, fails the is test and gives false before
			// the unboxing cast runs.
			if( !(obj is NGdiTextFormat) )
				return false;
			return (NGdiTextFormat)obj == this;
		}			
		#endregion
		
		#region Bool Properties
		/// <summary>
		/// Each setter sets or clears only its own bit and leaves the other flags unchanged.
		/// </summary>
		public bool WordBreak 
		{
			get
			{
				// The test is true only when every bit of the flag is set; with a mask of
				// DT_WORDBREAK | DT_SINGLELINE, WordBreak and SingleLine read true while
				// EndEllipsis reads false.
				return (this.m_FormatMask & NUser32.DT_WORDBREAK) == NUser32.DT_WORDBREAK;
			}
			set
			{
				// Setting true twice leaves the mask as it was after the first time, because OR
				// with a set bit changes nothing; the AND with the complement clears only this
				// flag's bits.
				if(value)
					this.m_FormatMask |= NUser32.DT_WORDBREAK;
				else
					this.m_FormatMask &= ~NUser32.DT_WORDBREAK;
			}
		}
		public bool WordEllipsis 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_WORD_ELLIPSIS) == NUser32.DT_WORD_ELLIPSIS;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_WORD_ELLIPSIS;
				else
					this.m_FormatMask &= ~NUser32.DT_WORD_ELLIPSIS;
			}
		}
		public bool SingleLine 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_SINGLELINE) == NUser32.DT_SINGLELINE;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_SINGLELINE;
				else
					this.m_FormatMask &= ~NUser32.DT_SINGLELINE;
			}
		}
		public bool Bottom 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_BOTTOM) == NUser32.DT_BOTTOM;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_BOTTOM;
				else
					this.m_FormatMask &= ~NUser32.DT_BOTTOM;
			}
		}
		/// <summary>
		/// DT_TOP and DT_LEFT are the zero flags, so a bit test could not detect them. The getters
		/// here return true when no other vertical (horizontal) alignment flag is set.
		/// </summary>
		public bool Top 
		{
			get
			{
				// With a mask holding DT_VCENTER, Top reads false; with a zero mask it reads true.
				return (this.m_FormatMask & (NUser32.DT_VCENTER | NUser32.DT_BOTTOM)) == 0;
			}
			set
			{
				// Because DT_TOP is zero, both branches leave the mask as it was; Top reads true
				// only after VCenter and Bottom are cleared.
				if(value)
					this.m_FormatMask |= NUser32.DT_TOP;
				else
					this.m_FormatMask &= ~NUser32.DT_TOP;
			}
		}
		public bool Left 
		{
			get
			{
				return (this.m_FormatMask & (NUser32.DT_CENTER | NUser32.DT_RIGHT)) == 0;
			}
			set
			{
				// As with Top, DT_LEFT is zero, so this setter leaves the mask unchanged; Left
				// reads true only once Center and Right are cleared.
				if (value)
					this.m_FormatMask |= NUser32.DT_LEFT;
				else
					this.m_FormatMask &= ~NUser32.DT_LEFT;
			}
		}
		public bool Right 
		{
			get
			{
				// Right and Center are separate bits, so both can be set at once, and Left then
				// reads false.
				return (this.m_FormatMask & NUser32.DT_RIGHT) == NUser32.DT_RIGHT;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_RIGHT;
				else
					this.m_FormatMask &= ~NUser32.DT_RIGHT;
			}
		}
		public bool Center 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_CENTER) == NUser32.DT_CENTER;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_CENTER;
				else
					this.m_FormatMask &= ~NUser32.DT_CENTER;
			}
		}
		public bool VCenter 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_VCENTER) == NUser32.DT_VCENTER;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_VCENTER;
				else
					this.m_FormatMask &= ~NUser32.DT_VCENTER;
			}
		}
		public bool EditControl 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_EDITCONTROL) == NUser32.DT_EDITCONTROL;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_EDITCONTROL;
				else
					this.m_FormatMask &= ~NUser32.DT_EDITCONTROL;
			}
		}
		public bool EndEllipsis 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_END_ELLIPSIS) == NUser32.DT_END_ELLIPSIS;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_END_ELLIPSIS;
				else
					this.m_FormatMask &= ~NUser32.DT_END_ELLIPSIS;
			}
		}
		public bool ExpandTabs 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_EXPANDTABS) == NUser32.DT_EXPANDTABS;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_EXPANDTABS;
				else
					this.m_FormatMask &= ~NUser32.DT_EXPANDTABS;
			}
		}
		public bool ExternalLeading 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_EXTERNALLEADING) == NUser32.DT_EXTERNALLEADING;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_EXTERNALLEADING;
				else
					this.m_FormatMask &= ~NUser32.DT_EXTERNALLEADING;
			}
		}
		public bool HidePrefix 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_HIDEPREFIX) == NUser32.DT_HIDEPREFIX;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_HIDEPREFIX;
				else
					this.m_FormatMask &= ~NUser32.DT_HIDEPREFIX;
			}
		}
		public bool NoPrefix 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_NOPREFIX) == NUser32.DT_NOPREFIX;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_NOPREFIX;
				else
					this.m_FormatMask &= ~NUser32.DT_NOPREFIX;
			}
		}
		public bool PathEllipsis 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_PATH_ELLIPSIS) == NUser32.DT_PATH_ELLIPSIS;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_PATH_ELLIPSIS;
				else
					this.m_FormatMask &= ~NUser32.DT_PATH_ELLIPSIS;
			}
		}
		public bool PrefixOnly 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_PREFIXONLY) == NUser32.DT_PREFIXONLY;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_PREFIXONLY;
				else
					this.m_FormatMask &= ~NUser32.DT_PREFIXONLY;
			}
		}
		public bool RtlLeading
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_RTLREADING) == NUser32.DT_RTLREADING;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_RTLREADING;
				else
					this.m_FormatMask &= ~NUser32.DT_RTLREADING;
			}
		}
		public bool TabStop 
		{
			get
			{
				return (this.m_FormatMask & NUser32.DT_TABSTOP) == NUser32.DT_TABSTOP;
			}
			set
			{
				if(value)
					this.m_FormatMask |= NUser32.DT_TABSTOP;
				else
					this.m_FormatMask &= ~NUser32.DT_TABSTOP;
			}
		}
		#endregion	
		
		#region Misc
		/// <summary>
		/// Read-only view of the raw flags, in the form that DrawText expects.
		/// </summary>
		public int FormatMask
		{
			get
			{
				return this.m_FormatMask;
			}
		}		
		/// <summary>
		/// The field is internal, so code in the same assembly can change the mask directly without
		/// going through the bool setters.
		/// </summary>
		internal int m_FormatMask;		
		#endregion
	}
	#endregion
}
