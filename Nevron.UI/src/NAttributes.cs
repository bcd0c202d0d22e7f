/*
 * Declares marker attributes and a table of property name strings. Every attribute is marked
 * EditorBrowsable Never, which hides it from editor code completion. Two of them carry a browsable
 * flag that is set only through the constructor, and two carry no data, so only their presence on
 * a member can matter. Constants holds shared read-only strings that name properties, so callers
 * refer to a name through one field instead of repeating the literal.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Resources;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	#region NRunTimeBrowsableAttribute
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NRunTimeBrowsableAttribute : Attribute
	{
		/// <summary>
		/// bool browsable
		/// </summary>
		internal bool m_Browsable;
		
		/// <summary>
		/// The flag is stored in an internal field with no accessor, so it can only be read from
		/// inside this assembly.
		/// </summary>
		public NRunTimeBrowsableAttribute(bool isBrowsable)
		{
			this.m_Browsable = isBrowsable;
		}
	}

	#endregion

	#region NCloneableField

	/// <summary>
	/// Carries no state; whether a member has the attribute is the whole of its information.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NCloneableField : System.Attribute
	{
		public NCloneableField()
		{
		}
	}

	#endregion

	#region NNonCloneableField

	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NNonCloneableField : System.Attribute
	{
		public NNonCloneableField() {}
	}

	#endregion

	#region NDesignOnlyBrowsableAttribute

	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NDesignOnlyBrowsableAttribute : Attribute
	{
		private bool m_Browsable;
		
		/// <summary>
		/// The flag is fixed at construction and exposed read-only through Browsable.
		/// </summary>
		public NDesignOnlyBrowsableAttribute(bool browsable)
		{
			this.m_Browsable = browsable;
		}
		public bool Browsable
		{
			get
			{
				return this.m_Browsable;
			}
		}
	}
	
	#endregion

	public sealed class Constants
	{
		/// <summary>
		/// These are static readonly rather than const, so assemblies that reference them read the
		/// current value at run time instead of embedding it.
		/// </summary>
		public static readonly string PropAlpha = "Alpha";
		public static readonly string PropGrayscale = "Grayscale";
		public static readonly string PropWrapMode = "WrapMode";
		public static readonly string PropGdiDrawTextFlags = "GdiDrawTextFlags";
		public static readonly string PropTextRenderMode = "TextRenderMode";
		public static readonly string PropStringFormat = "StringFormat";
		public static readonly string PropFont = "Font";
		public static readonly string PropColor = "Color";
		public static readonly string PropTextOrientation = "TextOrientation";
		/// <summary>
		/// The margin names are the bare words Top, Left, Bottom, Right and All, with no Margin
		/// prefix.
		/// </summary>
		public static readonly string PropTopMargin = "Top";
		public static readonly string PropLeftMargin = "Left";
		public static readonly string PropBottomMargin = "Bottom";
		public static readonly string PropRightMargin = "Right";
		public static readonly string PropAllMargins = "All";

		public static readonly string PropShape = "Shape";
		public static readonly string PropFillStyle = "FillStyle";
		public static readonly string PropStrokeStyle = "StrokeStyle";
		public static readonly string PropTextStyle = "TextStyle";
		public static readonly string PropShadowStyle = "ShadowStyle";
		public static readonly string PropImageFiltersStyle = "ImageFiltersStyle";

		public static readonly string PropGraphicsOptions = "GraphicsOptions";
	}
}
