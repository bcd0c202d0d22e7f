using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Drawing.Imaging;

namespace Nevron.UI
{
	#region NUISystem
	/// <summary>
	/// A static class used for utility functions on the Nevron user interface.
	/// </summary>
	public sealed class NUISystem
	{
		/// <summary>
		/// Copies all cloneable fields from one object to another.
		/// </summary>
		/// <param name="from">The object to copy from.</param>
		/// <param name="to">The object to copy to.</param>
		public static void CopyCloneableFields(object from, object to)
		{
			BindingFlags bindingFlags = 
				BindingFlags.Public | 
				BindingFlags.NonPublic | 
				BindingFlags.Instance;

			// Fields come from the source's type, so the target must have those same fields.
			// GetFields with Instance returns only fields declared on that type and public ones,
			// not private fields declared in base classes.
			FieldInfo[] fields = from.GetType().GetFields(bindingFlags);
			foreach(FieldInfo fi in fields)
			{
				if(fi.GetCustomAttributes(typeof(NCloneableField), true).Length > 0)
				{
					// Unlike CopyFields, this method has no try/catch, so a failing SetValue
					// propagates to the caller.
					fi.SetValue(to, fi.GetValue(from));
				}
			}
		}
		/// <summary>
		/// Copies the values of all non-cloneable fields from one object to another.
		/// </summary>
		/// <param name="from">The object to copy from.</param>
		/// <param name="to">The object to copy to.</param>
		/// <returns>Returns true if the operation has been safely completed.</returns>
		public static bool CopyFields(object from, object to)
		{
			BindingFlags bindingFlags = 
				BindingFlags.Public | 
				BindingFlags.NonPublic | 
				BindingFlags.Instance;
 
			// Fields are taken from the target's type but read from the source object. If the
			// source is not of the same type, or a subtype of it, GetValue throws, and the
			// exception is caught below.
			FieldInfo[] fields = to.GetType().GetFields(bindingFlags);

			try
			{
				foreach(FieldInfo fi in fields)
				{
					// Delegate fields and fields marked [NonSerialized] are skipped, so event
					// handlers are not carried over to the target object.
					if(!NUISystem.IsTypeDelegate(fi.FieldType) && (fi.Attributes & FieldAttributes.NotSerialized) != FieldAttributes.NotSerialized)
					{
						// NNonCloneableField opts a field out here. This is the opposite of
						// CopyCloneableFields, which copies only fields marked NCloneableField.
						if(fi.GetCustomAttributes(typeof(NNonCloneableField), true).Length > 0)
							continue;

						// Reference fields are assigned as-is, so both objects end up sharing the
						// same referenced instances.
						fi.SetValue(to, fi.GetValue(from));
					}
				}

				return true;
			}
			catch(Exception ex)
			{
				// A failure reports itself to the user with a message box and returns false.
				// Fields that were copied before the failure keep their new values.
				MessageBox.Show("Could not copy fields due to:\n" + ex.Message);
				return false;
			}
		}
		/// <summary>
		/// Provides a way to detect if an object should be serialized.
		/// </summary>
		/// <param name="graph">The object to test.</param>
		/// <returns>True if the object should be serialized.</returns>
		public static bool ShouldSerializeObject(object graph)
		{
			PropertyDescriptorCollection coll = TypeDescriptor.GetProperties(graph);
			
			foreach(PropertyDescriptor pd in coll)
			{
				if(pd.SerializationVisibility == DesignerSerializationVisibility.Hidden)
					continue;

				// When a property declares a DefaultValue, a plain Equals comparison against that
				// default decides the answer, and ShouldSerializeValue is not consulted.
				DefaultValueAttribute attr = pd.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
				if(attr != null)
				{
					object currentValue = pd.GetValue(graph);
					// A null current value never counts as changed, even when the default is
					// non-null.
					if(currentValue != null && !currentValue.Equals(attr.Value))
						return true;
				}
				else
				{
					// Properties without a DefaultValue fall back to the descriptor, which can use
					// a ShouldSerializeXxx method on the component.
					if(pd.ShouldSerializeValue(graph))
						return true;
				}
			}

			// This returns false for an object that has no visible properties at all.
			return false;	
		}	
		/// <summary>
		/// Determines if the given type is System.Delegate or derived from it.
		/// </summary>
		/// <param name="t">The Type</param>
		/// <returns>True if the given type returns System.Delegate</returns>
		public static bool IsTypeDelegate(Type t)
		{
			// Interfaces and value types cannot derive from Delegate, so they are rejected without
			// walking the hierarchy.
			if(t.IsInterface || t.IsValueType)
				return false;

			bool foundDelegate = false;
			// The walk starts from the base type, so typeof(Delegate) itself returns false, while
			// MulticastDelegate and every delegate type return true.
			for(Type c = t.BaseType; c != null && c != typeof(Object); c = c.BaseType)
			{
				if(c == typeof(System.Delegate))
				{
					foundDelegate = true;
					break;
				}
			}

			return foundDelegate;
		}
		/// <summary>
		/// Gets whether the current platform is 2000 or XP. 
		/// Alpha blended images need special handling under this OS.
		/// </summary>
		public static bool IsWin2KOrLater
		{
			get 
			{
				OperatingSystem os = System.Environment.OSVersion;
				if(os.Platform == PlatformID.Win32NT)
				{
					Version v = os.Version;
					// Major version 5 is reached by Windows 2000 and by every NT release after it,
					// so this is true for all later NT-based systems too, not only 2000 and XP.
					if(v.Major >= 5)
						return true;
				}

				return false;
			}
		}
		/// <summary>
		/// Extracts all whitespaces from the given text.
		/// </summary>
		public static string ExtractWhiteSpaces(string text)
		{
			char[] textChars = text.ToCharArray();
			int len = textChars.Length;
			
			char c;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
			for(int i = 0; i < len; i++)
			{
				c = textChars[i];
				// The space characters are dropped and every other character is kept, in order. An
				// empty string gives an empty string, and a null text throws.
				if(c != ' ')
					sb.Append(c);
			}
			
			return sb.ToString();
		}
		/// <summary>
		/// Computes a centered rectangle location based on the default screen.
		/// </summary>
		/// <param name="size">The size of the rect to center</param>
		/// <returns>Point that represents the upper left corner of the centered rectangle</returns>
		public static Point GetCenterScreenLocation(Size size)
		{
			Rectangle screen = NThemeManager.Instance.ScreenRectangle;
			// The calculation uses only the screen's width and height and ignores its origin. A
			// size larger than the screen gives negative coordinates: for width 1920 and size
			// 2000, x is -40.
			int x = (screen.Width - size.Width) / 2;
			int y = (screen.Height - size.Height) / 2;

			return new Point(x, y);
		}
		/// <summary>
		/// Centers a rectangle given a bounding rectangle and the size of the rectangle to center.
		/// </summary>
		/// <param name="bounds">The bounds over which to center.</param>
		/// <param name="size">The size of the rectangle to center.</param>
		/// <returns>The top left point of the centered rectangle.</returns>
		public static Point GetCenterLocation(Rectangle bounds, Size size)
		{
			// Integer division rounds odd differences toward zero. For bounds Left=10, Width=101
			// and size width 50, left is 10 + 25 = 35.
			int left = bounds.Left + (bounds.Width - size.Width) / 2;
			int top = bounds.Top + (bounds.Height - size.Height) / 2;

			return new Point(left, top);
		}
	}
	#endregion

	#region Property Constants
	/// <summary>
	/// Contains all constants used for identifying NUI properties.
	/// </summary>
	public sealed class PropertyConstants
	{
		/// <summary>
		/// The private constructor means no instance can be made, so the class only groups
		/// constants.
		/// </summary>
		private PropertyConstants()
		{
		}

		#region Property Storage
		/// <summary>
		/// Start of the property storage range - 0
		/// </summary>
		public const int PropertyStorageStart = 0;
		/// <summary>
		/// Rtl = 1 constant
		/// </summary>
		public const int Rtl = 1;
		/// <summary>
		/// FocusCues = 2 constant
		/// </summary>
		public const int FocusCues = 2;
		/// <summary>
		/// Enabled = 3 constant
		/// </summary>
		public const int Enabled = 3;

		/// <summary>
		/// Image = 4 constant
		/// </summary>
		public const int Image = 4;
		/// <summary>
		/// ImageList = 5 constant
		/// </summary>
		public const int ImageList = 5;
		/// <summary>
		/// ImageIndex = 6 constant
		/// </summary>
		public const int ImageIndex = 6;
		/// <summary>
		/// ImageSize = 7 constant
		/// </summary>
		public const int ImageSize = 7;
		/// <summary>
		/// ImageSourceRect = 8 constant
		/// </summary>
		public const int ImageSourceRect = 8;
		/// <summary>
		/// ItemStyle = 9 constant
		/// </summary>
		public const int ItemStyle = 9;
		/// <summary>
		/// ImageAlpha = 10 constant
		/// </summary>
		public const int ImageAlpha = 10;
		/// <summary>
		/// ImageGrayScale = 11 constant
		/// </summary>
		public const int ImageGrayScale = 11;
		/// <summary>
		/// ImageWrapMode = 12 constant
		/// </summary>
		public const int ImageWrapMode = 12;

		/// <summary>
		/// Text = 13 constant
		/// </summary>
		public const int Text = 13;
		/// <summary>
		/// ImageAlign = 14 constant
		/// </summary>
		public const int ImageAlign = 14;
		/// <summary>
		/// TextAlign = 15 constant
		/// </summary>
		public const int TextAlign = 15;
		/// <summary>
		/// ImageTextRelation = 16 constant
		/// </summary>
		public const int ImageTextRelation = 16;
		/// <summary>
		/// TextOrientation = 17 constant
		/// </summary>
		public const int TextOrientation = 17;
		/// <summary>
		/// Font = 18 constant
		/// </summary>
		public const int Font = 18;
		/// <summary>
		/// GdiTextFormat = 19 constant
		/// </summary>
		public const int GdiTextFormat = 19;
		/// <summary>
		/// GdiPlusTextFormat = 20 constant
		/// </summary>
		public const int GdiPlusTextFormat = 20;
		/// <summary>
		/// TextRenderMode = 21 constant
		/// </summary>
		public const int TextRenderMode = 21;
		/// <summary>
		/// ContentAlign = 22 constant
		/// </summary>
		public const int ContentAlign = 22;
		/// <summary>
		/// ImageTextSpacing = 23 constant
		/// </summary>
		public const int ImageTextSpacing = 23;
		/// <summary>
		/// TooltipText = 24 constant
		/// </summary>
		public const int TooltipText = 24;

		/// <summary>
		/// DropDownDirection = 25 constant
		/// </summary>
		public const int DropDownDirection = 25;
		/// <summary>
		/// ShowArrow = 26 constant
		/// </summary>
		public const int ShowArrow = 26;
		/// <summary>
		/// ArrowWidth = 27 constant
		/// </summary>
		public const int ArrowWidth = 27;
		/// <summary>
		/// ArrowPadding = 28 constant
		/// </summary>
		public const int ArrowPadding = 28;

		/// <summary>
		/// ActionButton = 29 constant
		/// </summary>
		// Toolbar
		public const int ActionButton = 29;
		/// <summary>
		/// OverflowVisibility = 30 constant
		/// </summary>
		public const int OverflowVisibility = 30;
		/// <summary>
		/// TreatAsOneEntity = 31 constant
		/// </summary>
		public const int TreatAsOneEntity = 31;
		/// <summary>
		/// ForeColor = 32 constant
		/// </summary>
		public const int ForeColor = 32;
		/// <summary>
		/// MinimumTextSize = 33 constant
		/// </summary>
		public const int MinimumTextSize = 33;
		/// <summary>
		/// AutoPaintImage = 34 constant
		/// </summary>
		public const int AutoPaintImage = 34;
		/// <summary>
		/// AutoPaintText = 35 constant
		/// </summary>
		public const int AutoPaintText = 35;
		/// <summary>
		/// ParagraphAlign = 36 constant
		/// </summary>
		public const int ParagraphAlign = 36;
		/// <summary>
		/// Name = 37 constant
		/// </summary>
		public const int Name = 37;
		/// <summary>
		/// BackColor = 38 constant
		/// </summary>
		public const int BackColor = 38;
		/// <summary>
		/// TextRenderingHint = 39 constant
		/// </summary>
		public const int TextRenderingHint = 39;
		/// <summary>
		/// ImageSizeMode = 40 constant
		/// </summary>
		public const int ImageSizeMode = 40;
		
		/// <summary>
		/// End of the property storage range - 1000
		/// </summary>
		public const int PropertyStorageEnd = 1000;
		#endregion
 
		#region Boundable Element
		/// <summary>
		/// Start of the range of a boundable element - 1001
		/// </summary>
		public const int BoundableElementStart = 1001;
		
		/// <summary>
		/// Bounds = 1002 constant
		/// </summary>
		public const int Bounds        = 1002;
		/// <summary>
		/// Location = 1003 constant
		/// </summary>
		public const int Location      = 1003;
		/// <summary>
		/// Size = 1004 constant
		/// </summary>
		public const int Size          = 1004;
		/// <summary>
		/// MinimumSize = 1005 constant
		/// </summary>
		public const int MinimumSize   = 1005;
		/// <summary>
		/// MaximumSize = 1006 constant
		/// </summary>
		public const int MaximumSize   = 1006;
		/// <summary>
		/// Top = 1007 constant
		/// </summary>
		public const int Top           = 1007;
		/// <summary>
		/// Left = 1008 constant
		/// </summary>
		public const int Left          = 1008;
		/// <summary>
		/// Bottom = 1009 constant
		/// </summary>
		public const int Bottom        = 1009;
		/// <summary>
		/// Right = 1010 constant
		/// </summary>
		public const int Right         = 1010;
		/// <summary>
		/// Width = 1011 constant
		/// </summary>
		public const int Width         = 1011;
		/// <summary>
		/// Height = 1012 constant
		/// </summary>
		public const int Height        = 1012;
		/// <summary>
		/// AutoSizeMask = 1013 constant
		/// </summary>
		public const int AutoSizeMask  = 1013;
		/// <summary>
		/// ProposedBounds = 1014 constant
		/// </summary>
		public const int ProposedBounds = 1014;

		/// <summary>
		/// End of the range of a boundable element - 2001
		/// </summary>
		public const int BoundableElementEnd = 2001;
		#endregion

		#region Visual Element
		/// <summary>
		/// Start of the range of a visual element - 2002
		/// </summary>
		public const int VisualElementStart = 2002;

		/// <summary>
		/// Style = 2003 constant
		/// </summary>
		public const int Style			= 2003;
		/// <summary>
		/// Visible = 2004 constant
		/// </summary>
		public const int Visible		= 2004;

		/// <summary>
		/// End of the range of a visual element - 3002
		/// </summary>
		public const int VisualElementEnd = 3002;
		#endregion

		#region Mouse Input Element
		/// <summary>
		/// Start of the range of a mouse input element - 3003
		/// </summary>
		public const int MouseInputElementStart = 3003;

		/// <summary>
		/// Cursor = 3004 constant
		/// </summary>
		public const int Cursor				= 3004;

		/// <summary>
		/// End of the range of a mouse input element - 4003
		/// </summary>
		public const int MouseInputElementEnd = 4003;
		#endregion

		#region Tool Button Container
		/// <summary>
		/// Start of the range of a tool button container - 4004
		/// </summary>
		public const int ToolItemContainerStart = 4004;
		
		/// <summary>
		/// DefaultItemSize = 4005 constant
		/// </summary>
		public const int DefaultItemSize = 4005;
		/// <summary>
		/// DefaultItemStyle = 4006 constant
		/// </summary>
		public const int DefaultItemStyle = 4006;
		/// <summary>
		/// DefaultDropDownDirection = 4007 constant
		/// </summary>
		public const int DefaultDropDownDirection = 4007;

		/// <summary>
		/// End of the range of a tool button container - 5004
		/// </summary>
		public const int ToolItemContainerEnd = 5004;
		#endregion

		#region Range Element
		/// <summary>
		/// Start of the range of a range element - 5005
		/// </summary>
		public const int RangeElementStart = 5005;

		/// <summary>
		/// Minimum = 5006 constant
		/// </summary>
		public const int Minimum = 5006;
		/// <summary>
		/// Maximum = 5007 constant
		/// </summary>
		public const int Maximum = 5007;
		/// <summary>
		/// SmallChange = 5008 constant
		/// </summary>
		public const int SmallChange = 5008;
		/// <summary>
		/// LargeChange = 5009 constant
		/// </summary>
		public const int LargeChange = 5009;
		/// <summary>
		/// Value = 5010 constant
		/// </summary>
		public const int Value = 5010;
		/// <summary>
		/// Orientation = 5011 constant
		/// </summary>
		public const int Orientation = 5011;

		/// <summary>
		/// End of the range of a range element - 6005
		/// </summary>
		public const int RangeElementEnd = 6005;	
		#endregion

		#region Scroll Bar Element
		/// <summary>
		/// Start of the range of a scroll bar element - 6006
		/// </summary>
		public const int ScrollBarElementStart = 6006;

		/// <summary>
		/// ButtonWidth = 6007 constant
		/// </summary>
		public const int ButtonWidth = 6007;
		/// <summary>
		/// ButtonHeight = 6008 constant
		/// </summary>
		public const int ButtonHeight = 6008;
		
		/// <summary>
		/// End of the range of a scroll bar element - 7006
		/// </summary>
		public const int ScrollBarElementEnd = 7006;	
		#endregion

		#region Track Bar Element
		/// <summary>
		/// Start of the range of a track bar element - 7007
		/// </summary>
		public const int TrackBarElementStart = 7007;

		/// <summary>
		/// ThumbSize = 7008 constant
		/// </summary>
		public const int ThumbSize = 7008;
		/// <summary>
		/// TickStyle = 7009 constant
		/// </summary>
		public const int TickStyle = 7009;
		/// <summary>
		/// ThumbStyle = 7010 constant
		/// </summary>
		public const int ThumbStyle = 7010;
		/// <summary>
		/// TickHeight = 7011 constant
		/// </summary>
		public const int TickHeight = 7011;
		/// <summary>
		/// TickFrequency = 7012 constant
		/// </summary>
		public const int TickFrequency = 7012;
		/// <summary>
		/// ShaftStyle = 7013 constant
		/// </summary>
		public const int ShaftStyle = 7013;
		
		/// <summary>
		/// End of the range of a track bar element - 8007
		/// </summary>
		public const int TrackBarElementEnd = 8007;	
		#endregion

		#region Caption Element
		/// <summary>
		/// Start of the range of a caption element - 8008
		/// </summary>
		public const int CaptionElementStart = 8008;

		/// <summary>
		/// ButtonsAlign = 8009 constant
		/// </summary>
		public const int ButtonsAlign = 8009;
		
		/// <summary>
		/// End of the range of a caption element - 9008
		/// </summary>
		public const int CaptionElementEnd = 9008;	
		#endregion
	}
	#endregion

	#region PropertyNames
	/// <summary>
	/// Contains property names.
	/// </summary>
	public sealed class PropertyNames
	{
		/// <summary>
		/// "Image"
		/// </summary>
		public static readonly string PropImage = "Image";
		/// <summary>
		/// "ImageList"
		/// </summary>
		public static readonly string PropImageList = "ImageList";
		/// <summary>
		/// "ImageIndex"
		/// </summary>
		public static readonly string PropImageIndex = "ImageIndex";
		/// <summary>
		/// "ImageSize"
		/// </summary>
		public static readonly string PropImageSize = "ImageSize";
		/// <summary>
		/// "MinimumTextSize"
		/// </summary>
		public static readonly string PropMinimumTextSize = "MinimumTextSize";
		/// <summary>
		/// "SourceRect"
		/// </summary>
		public static readonly string PropSourceRect = "SourceRect";        
		/// <summary>
		/// "Minimum"
		/// </summary>
		public static readonly string PropMinimum = "Minimum";
		/// <summary>
		/// "Maximum"
		/// </summary>
		public static readonly string PropMaximum = "Maximum";
		/// <summary>
		/// "SmallChange"
		/// </summary>
		public static readonly string PropSmallChange = "SmallChange";
		/// <summary>
		/// "LargeChange"
		/// </summary>
		public static readonly string PropLargeChange = "LargeChange";
		/// <summary>
		/// "Value"
		/// </summary>
		public static readonly string PropValue = "Value";
		/// <summary>
		/// "Orientation"
		/// </summary>
		public static readonly string PropOrientation = "Orientation";
		/// <summary>
		/// "ButtonWidth"
		/// </summary>
		public static readonly string PropButtonWidth = "ButtonWidth";
		/// <summary>
		/// "ButtonHeight"
		/// </summary>
		public static readonly string PropButtonHeight = "ButtonHeight";
		/// <summary>
		/// "Text"
		/// </summary>
		public static readonly string PropText = "Text";
		/// <summary>
		/// "Align"
		/// </summary>
		public static readonly string PropAlign = "Align";
		/// <summary>
		/// "Font"
		/// </summary>
		public static readonly string PropFont = "Font";
		/// <summary>
		/// "ForeColor"
		/// </summary>
		public static readonly string PropForeColor = "ForeColor";
		/// <summary>
		/// "BackColor"
		/// </summary>
		public static readonly string PropBackColor = "BackColor";
		/// <summary>
		/// "Relation"
		/// </summary>
		public static readonly string PropRelation = "Relation";
		/// <summary>
		/// "Spacing"
		/// </summary>
		public static readonly string PropSpacing = "Spacing";
		/// <summary>
		/// "GrayScale"
		/// </summary>
		public static readonly string PropGrayScale = "GrayScale";
		/// <summary>
		/// "GrayScaleIntensity"
		/// </summary>
		public static readonly string PropGrayScaleIntensity = "GrayScaleIntensity";
		/// <summary>
		/// "Alpha"
		/// </summary>
		public static readonly string PropAlpha = "Alpha";
		/// <summary>
		/// "WrapMode"
		/// </summary>
		public static readonly string PropWrapMode = "WrapMode";
		/// <summary>
		/// "Enabled"
		/// </summary>
		public static readonly string PropEnabled = "Enabled";
		/// <summary>
		/// "AutoSizeMask"
		/// </summary>
		public static readonly string PropAutoSizeMask = "AutoSizeMask";
		/// <summary>
		/// "Bounds"
		/// </summary>
		public static readonly string PropBounds = "Bounds";
		/// <summary>
		/// "Height"
		/// </summary>
		public static readonly string PropHeight = "Height";
		/// <summary>
		/// "Left"
		/// </summary>
		public static readonly string PropLeft = "Left";
		/// <summary>
		/// "Location"
		/// </summary>
		public static readonly string PropLocation = "Location";
		/// <summary>
		/// "MaximumSize" 
		/// </summary>
		public static readonly string PropMaximumSize = "MaximumSize";
		/// <summary>
		/// "MinimumSize" 
		/// </summary>
		public static readonly string PropMinimumSize = "MinimumSize";
		/// <summary>
		/// "PrefferedSize" 
		/// </summary>
		public static readonly string PropPrefferedSize = "PrefferedSize";
		/// <summary>
		/// "Size"
		/// </summary>
		public static readonly string PropSize = "Size";
		/// <summary>
		/// "Top"
		/// </summary>
		public static readonly string PropTop = "Top";
		/// <summary>
		/// "Width"
		/// </summary>
		public static readonly string PropWidth = "Width";
		/// <summary>
		/// "RightToLeft"
		/// </summary>
		public static readonly string PropRightToLeft = "RightToLeft";
		/// <summary>
		/// "ProposedBounds"
		/// </summary>
		public static readonly string PropProposedBounds = "ProposedBounds";
		/// <summary>
		/// "ComposeTheme"
		/// </summary>
		public static readonly string PropComposeTheme = "ComposeTheme";
		/// <summary>
		/// "PartStateInfo"
		/// </summary>
		public static readonly string PropPartStateInfo = "PartStateInfo";
		/// <summary>
		/// "Renderer"
		/// </summary>
		public static readonly string PropRenderer = "Renderer";
		/// <summary>
		/// "Style"
		/// </summary>
		public static readonly string PropStyle = "Style";
		/// <summary>
		/// "Theme"
		/// </summary>
		public static readonly string PropTheme = "Theme";
		/// <summary>
		/// "Visible"
		/// </summary>
		public static readonly string PropVisible = "Visible";
		/// <summary>
		/// "AllowFocus"
		/// </summary>
		public static readonly string PropAllowFocus = "AllowFocus";
		/// <summary>
		/// "KeyboardInputEnabled"
		/// </summary>
		public static readonly string PropKeyboardInputEnabled = "KeyboardInputEnabled";
		/// <summary>
		/// "UseMnemonic"
		/// </summary>
		public static readonly string PropUseMnemonic = "UseMnemonic";
		/// <summary>
		/// "FocusCues"
		/// </summary>
		public static readonly string PropFocusCues = "FocusCues";
		/// <summary>
		/// "AllowCapture"
		/// </summary>
		public static readonly string PropAllowCapture = "AllowCapture";
		/// <summary>
		/// "ActionButton"
		/// </summary>
		public static readonly string PropActionButton = "ActionButton";		
		/// <summary>
		/// "MouseInputEnabled"
		/// </summary>
		public static readonly string PropMouseInputEnabled = "MouseInputEnabled";
		/// <summary>
		/// "Cursor"
		/// </summary>
		public static readonly string PropCursor = "Cursor";
		/// <summary>
		/// "ItemStyle"
		/// </summary>
		public static readonly string PropItemStyle = "ItemStyle";		
		/// <summary>
		/// "ImageAlign"
		/// </summary>
		public static readonly string PropImageAlign = "ImageAlign";
		/// <summary>
		/// "TextAlign"
		/// </summary>
		public static readonly string PropTextAlign = "TextAlign";
		/// <summary>
		/// "TextOrientation"
		/// </summary>
		public static readonly string PropTextOrientation = "TextOrientation";
		/// <summary>
		/// "ImageTextRelation"
		/// </summary>
		public static readonly string PropImageTextRelation = "ImageTextRelation";
		/// <summary>
		/// "GdiTextFormat"
		/// </summary>
		public static readonly string PropGdiTextFormat = "GdiTextFormat";
		/// <summary>
		/// "GdiPlusTextFormat"
		/// </summary>
		public static readonly string PropGdiPlusTextFormat = "GdiPlusTextFormat";
		/// <summary>
		/// "TextRenderMode"
		/// </summary>
		public static readonly string PropTextRenderMode = "TextRenderMode";
		/// <summary>
		/// "ContentAlign"
		/// </summary>
		public static readonly string PropContentAlign = "ContentAlign";
		/// <summary>
		/// "ImageTextSpacing"
		/// </summary>
		public static readonly string PropImageTextSpacing = "ImageTextSpacing";
		/// <summary>
		/// "TooltipText"
		/// </summary>
		public static readonly string PropTooltipText = "TooltipText";
		/// <summary>
		/// "OverflowVisibility"
		/// </summary>
		public static readonly string PropOverflowVisibility = "OverflowVisibility";
		/// <summary>
		/// "TreatAsOneEntity"
		/// </summary>
		public static readonly string PropTreatAsOneEntity = "TreatAsOneEntity";		
		/// <summary>
		/// "AutoPaintImage"
		/// </summary>
		public static readonly string PropAutoPaintImage = "AutoPaintImage";
		/// <summary>
		/// "AutoPaintText"
		/// </summary>
		public static readonly string PropAutoPaintText = "AutoPaintText";
		/// <summary>
		/// "DropDownDirection"
		/// </summary>
		public static readonly string PropDropDownDirection = "DropDownDirection";
		/// <summary>
		/// "ShowArrow"
		/// </summary>
		public static readonly string PropShowArrow = "ShowArrow";
		/// <summary>
		/// "ArrowWidth"
		/// </summary>
		public static readonly string PropArrowWidth = "ArrowWidth";
		/// <summary>
		/// "ArrowPadding"
		/// </summary>
		public static readonly string PropArrowPadding = "ArrowPadding";
		/// <summary>
		/// "DefaultItemStyle"
		/// </summary>
		public static readonly string PropDefaultItemStyle = "DefaultItemStyle";
		/// <summary>
		/// "DefaultDropDownDirection"
		/// </summary>
		public static readonly string PropDefaultDropDownDirection = "DefaultDropDownDirection";
		/// <summary>
		/// "ItemSize"
		/// </summary>
		public static readonly string PropDefaultItemSize = "ItemSize";
		/// <summary>
		/// "GlyphStyle"
		/// </summary>
		public static readonly string PropGlyphStyle = "GlyphStyle";
		/// <summary>
		/// "Name"
		/// </summary>
		public static readonly string PropName = "Name";
		/// <summary>
		/// "ColorTable"
		/// </summary>
		public static readonly string PropColorTable = "ColorTable";
		/// <summary>
		/// "ButtonsAlign"
		/// </summary>
		public static readonly string PropButtonsAlign = "ButtonsAlign";
		/// <summary>
		/// "ParagraphAlign"
		/// </summary>
		public static readonly string PropParagraphAlign = "ParagraphAlign";
		/// <summary>
		/// "TextRenderingHint"
		/// </summary>
		public static readonly string PropTextRenderingHint = "TextRenderingHint";
		/// <summary>
		/// "ImageSizeMode"
		/// </summary>
		public static readonly string PropImageSizeMode = "ImageSizeMode";
		/// <summary>
		/// "ThumbSize"
		/// </summary>
		public static readonly string PropThumbSize = "ThumbSize";
		
		/// <summary>
		/// "ThumbStyle"
		/// </summary>
		public static readonly string PropThumbStyle = "ThumbStyle";
		
		/// <summary>
		/// "ShaftStyle"
		/// </summary>
		public static readonly string PropShaftStyle = "ShaftStyle";
		/// <summary>
		/// "TickStyle"
		/// </summary>
		public static readonly string PropTickStyle = "TickStyle";
		/// <summary>
		/// "TickFrequency"
		/// </summary>
		public static readonly string PropTickFrequency = "TickFrequency";
		/// <summary>
		/// "TickHeight"
		/// </summary>
		public static readonly string PropTickHeight = "TickHeight";
	}
	#endregion
 
	#region NElementStates
	/// <summary>
	/// A class containing bit masks for all states that an NUI item may have.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class BitIndex
	{
		/// <summary>
		/// State mask indicating whether PropertyChanging should be bubbled.
		/// </summary>
		public static readonly int m_iStateShouldBubblePropertyChanging;		
		/// <summary>
		/// State mask indicating whether PropertyChanged should be bubbled.
		/// </summary>
		public static readonly int m_iStateShouldBubblePropertyChanged;
		/// <summary>
		/// State mask indicating whether an element has been initialized
		/// </summary>
		public static readonly int m_iStateConstructing;
		/// <summary>
		/// State mask indicating whether keyboard input is enabled.
		/// </summary>
		public static readonly int m_iStateKeyboardInputEnabled;
		/// <summary>
		/// State mask indicating whether an item can have focus.
		/// </summary>
		public static readonly int m_iStateAllowFocus;
		/// <summary>
		/// State mask indicating whether the item uses the mnemonic
		/// </summary>
		public static readonly int m_iStateUseMnemonic;
		/// <summary>
		/// State mask indicating whether an element has focus or not.
		/// </summary>
		public static readonly int m_iStateFocused;
		/// <summary>
		/// State mask indicating whether mouse input is enabled.
		/// </summary>
		public static readonly int m_iStateMouseInputEnabled;
		/// <summary>
		/// State mask indicating whether an element has capture or not.
		/// </summary>
		public static readonly int m_iStateCapture;
		/// <summary>
		/// State mask indicating whether an element can get capture or not.
		/// </summary>
		public static readonly int m_iStateAllowCapture;
		/// <summary>
		/// State mask indicating whether an element should recompose its visual style
		/// </summary>
		public static readonly int m_iStateComposeTheme;
		/// <summary>
		/// State mask indicating if the element is visible
		/// </summary>
		public static readonly int m_iStateVisible;
		/// <summary>
		/// State mask indicating whether the element is currently painting
		/// </summary>
		public static readonly int m_iStatePainting;
		/// <summary>
		/// State mask indicating whether the active theme manager caches the element's theme.
		/// </summary>
		public static readonly int m_iStateCachedThemeValid;
		/// <summary>
		/// State mask indicating whether the active theme manager caches the element's renderer.
		/// </summary>
		public static readonly int m_iStateCachedRendererValid;
		/// <summary>
		/// State mask indicating whether PropertyChanging should be tunnelled.
		/// </summary>
		public static readonly int m_iStateShouldTunnelPropertyChanging;
		/// <summary>
		/// State mask indicating whether PropertyChanged should be tunnelled.
		/// </summary>
		public static readonly int m_iStateShouldTunnelPropertyChanged;
		/// <summary>
		/// State mask indicating whether an element should be clipped when it is painted or not.
		/// </summary>
		public static readonly int m_iStateClipChildren;
		/// <summary>
		/// State mask indicating whether an element needs to re-compute its preffered size.
		/// </summary>
		public static readonly int m_iStatePrefferedSizeDirty;
		/// <summary>
		/// State mask indicating whether an element is animating
		/// </summary>
		public static readonly int m_iStateAnimating;
		/// <summary>
		/// State mask indicating whether an element is overflown in a container
		/// </summary>
		public static readonly int m_iStateOverflown;
		/// <summary>
		/// State mask indicating whether to enable auto check or not.
		/// </summary>
		public static readonly int m_iStateAutoCheck;
		/// <summary>
		/// State mask indicating whether an element is checked or not.
		/// </summary>
		public static readonly int m_iStateChecked;
		/// <summary>
		/// State mask indicating whether an element should invalidate itself 
		/// when receives a LocationChanged notification.
		/// </summary>
		public static readonly int m_iStateInvalidateOnLocationChanged;
		/// <summary>
		/// State mask indicating whether an element should invalidate itself 
		/// when receives a SizeChanged notification.
		/// </summary>
		public static readonly int m_iStateInvalidateOnResize;
		/// <summary>
		/// State mask indicating whether an element should automatically perform layout when 
		/// appropriate operations are performed on it.
		/// </summary>
		public static readonly int m_iStateAutoLayout;
		/// <summary>
		/// State mask indicating whether an element is suspended for drop-down or not
		/// </summary>
		public static readonly int m_iStateDelayBeforeDropDown;
		/// <summary>
		/// State mask indicating whether mouse has entered the element
		/// </summary>
		public static readonly int m_iStateMouseEntered;
		/// <summary>
		/// State mask indicating whether an elements render cache is dirty or not.
		/// </summary>
		public static readonly int m_iStateRenderCacheDirty;

		/// <summary>
		/// Masks are created in a chain, each CreateMask(previous) giving the next higher bit: the
		/// first is 1, the second 2, the third 4, so the 29th is 1 &lt;&lt; 28. Inserting or
		/// reordering a line here shifts every mask after it, so any state value stored as an int
		/// under the old layout would then read the wrong flags. A BitVector32 holds 32 bits, which
		/// leaves room for three more masks in this chain.
		/// </summary>
		static BitIndex()
		{
			// CreateMask() with no argument returns 1, the lowest bit, which anchors the chain.
			m_iStateShouldBubblePropertyChanging = BitVector32.CreateMask();
			m_iStateShouldBubblePropertyChanged = BitVector32.CreateMask(m_iStateShouldBubblePropertyChanging);
			m_iStateConstructing = BitVector32.CreateMask(m_iStateShouldBubblePropertyChanged);
			m_iStateKeyboardInputEnabled = BitVector32.CreateMask(m_iStateConstructing);
			m_iStateAllowFocus = BitVector32.CreateMask(m_iStateKeyboardInputEnabled);
			m_iStateUseMnemonic = BitVector32.CreateMask(m_iStateAllowFocus);
			m_iStateFocused = BitVector32.CreateMask(m_iStateUseMnemonic);

			m_iStateMouseInputEnabled = BitVector32.CreateMask(m_iStateFocused);
			m_iStateCapture = BitVector32.CreateMask(m_iStateMouseInputEnabled);
			m_iStateAllowCapture = BitVector32.CreateMask(m_iStateCapture);

			m_iStateComposeTheme = BitVector32.CreateMask(m_iStateAllowCapture);

			m_iStateVisible = BitVector32.CreateMask(m_iStateComposeTheme);

			m_iStatePainting = BitVector32.CreateMask(m_iStateVisible);

			m_iStateCachedThemeValid = BitVector32.CreateMask(m_iStatePainting);		
			m_iStateCachedRendererValid = BitVector32.CreateMask(m_iStateCachedThemeValid);

			m_iStateShouldTunnelPropertyChanging = BitVector32.CreateMask(m_iStateCachedRendererValid);
			m_iStateShouldTunnelPropertyChanged = BitVector32.CreateMask(m_iStateShouldTunnelPropertyChanging);

			m_iStateClipChildren = BitVector32.CreateMask(m_iStateShouldTunnelPropertyChanged);
			m_iStatePrefferedSizeDirty = BitVector32.CreateMask(m_iStateClipChildren);

			m_iStateAnimating = BitVector32.CreateMask(m_iStatePrefferedSizeDirty);
			m_iStateOverflown = BitVector32.CreateMask(m_iStateAnimating);
			
			m_iStateAutoCheck = BitVector32.CreateMask(m_iStateOverflown);
			m_iStateChecked = BitVector32.CreateMask(m_iStateAutoCheck);

			m_iStateInvalidateOnLocationChanged = BitVector32.CreateMask(m_iStateChecked);
			m_iStateInvalidateOnResize = BitVector32.CreateMask(m_iStateInvalidateOnLocationChanged);

			m_iStateAutoLayout = BitVector32.CreateMask(m_iStateInvalidateOnResize);
			m_iStateDelayBeforeDropDown = BitVector32.CreateMask(m_iStateAutoLayout);

			m_iStateMouseEntered = BitVector32.CreateMask(m_iStateDelayBeforeDropDown);

			// This is the last mask in the chain and currently sits at bit 28 (value 268435456).
			// New masks must chain from this one so that the existing values stay where they are.
			m_iStateRenderCacheDirty = BitVector32.CreateMask(m_iStateMouseEntered);
		}
	}
	#endregion

	#region NUIElementEventArgs

	#region NHitTestContext
	/// <summary>
	/// A base class for hit test context classes.
	/// </summary>
	public class NHitTestContext
	{
		/// <summary>
		/// The default NHitTestContext object
		/// </summary>
		static public NHitTestContext Default = new NHitTestContext();
	}
	#endregion
	#region NPaintContext
	/// <summary>
	/// A base class for paint context classes.
	/// </summary>
	public class NPaintContext
	{
		/// <summary>
		/// The graphics instance used to paint.
		/// </summary>
		public Graphics Graphics;
		/// <summary>
		/// Clip rectangle.
		/// </summary>
		public Rectangle ClipRect;
		/// <summary>
		/// Clip bounds.
		/// </summary>
		public RectangleF ClipBounds;
		/// <summary>
		/// Args for paint resize anchor clipping
		/// </summary>
		public Rectangle ResizeClip;
		/// <summary>
		/// The graphics device used for painting.
		/// </summary>
		public Nevron.GraphicsCore.NGraphicsDevice Device;
		/// <summary>
		/// Gets or sets whether background should be painted.
		/// </summary>
		public bool PaintBackground;
		/// <summary>
		/// Gets or sets whether content should be painted.
		/// </summary>
		public bool PaintContent;		
		
		#region Constructors
		/// <summary>
		/// Constructs an NPaintContext object.
		/// </summary>
		public NPaintContext()
		{
			// The device comes from the shared NGdiCache, so every context built here starts with
			// that same device.
			Device = NGdiCache.Device;
			PaintBackground = true;
			PaintContent  = true;
			ResizeClip = Rectangle.Empty;
		}
		/// <summary>
		/// Constructs an NPaintContext object using the specified graphics object.
		/// </summary>
		/// <param name="g">The specified graphics object.</param>
		public NPaintContext(Graphics g) : this()
		{
			// The visible clip bounds are rounded to whole pixels before they become ClipRect.
			Initialize(g, Rectangle.Round(g.VisibleClipBounds));
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Resets this instance.
		/// </summary>
		public virtual void Reset()
		{
			// Reset clears the Graphics and the clips but keeps Device, PaintBackground and
			// PaintContent unchanged.
			Graphics = null;
			ClipBounds = Rectangle.Empty;
			ClipRect = Rectangle.Empty;	
			ResizeClip= Rectangle.Empty;
		}
		/// <summary>
		/// Initializes the paint arguments using a graphics object.
		/// </summary>
		public virtual void Initialize(Graphics g)
		{
			Graphics = g;

			// The clip is recorded before ResetClip, so ClipBounds keeps the caller's clip while
			// later drawing on g is unclipped.
			ClipBounds = g.ClipBounds;
			ClipRect = Rectangle.Round(g.VisibleClipBounds);
			// Once ResetClip has run, drawing on g is no longer limited by its former clip, so
			// painters should clip against ClipRect or ClipBounds themselves.
			g.ResetClip();
		}	
		/// <summary>
		/// Initializes the paint arguments using a graphics object and a clipping rectangle.
		/// </summary>
		public virtual void Initialize(Graphics g, Rectangle clip)
		{
			Graphics = g;
			ClipBounds = g.ClipBounds;
			ClipRect = clip;
			g.ResetClip();
		}
		#endregion

		/// <summary>
		/// The default NPaintContext object
		/// </summary>
		static public NPaintContext Default = new NPaintContext();
	}
	#endregion
	#region NMouseEventArgs
	/// <summary>
	/// Wrapper for the System.Windows.Forms.MouseEventArgs class.
	/// </summary>
	public class NMouseEventArgs : EventArgs
	{
		/// <summary>
		/// Contains the arguments for the native mouse event. 
		/// </summary>
		public MouseEventArgs NativeArgs;
		/// <summary>
		/// Handled starts as false and is read back by the code that raised the event.
		/// </summary>
		internal bool m_bHandled;
		/// <summary>
		/// Constructor
		/// </summary>
		public NMouseEventArgs(MouseEventArgs e) : base()
		{
			NativeArgs = e;
			m_bHandled = false;
		}
		/// <summary>
		/// Gets whether the event has been handled or not.
		/// </summary>
		public bool Handled
		{
			get 
			{
				return m_bHandled;
			}
			set
			{
				m_bHandled = value;
			}
		}
		/// <summary>
		/// The position of the event in the host's client coordinates.
		/// </summary>
		public Point ClientMouse
		{
			get { return new Point(NativeArgs.X, NativeArgs.Y); }
		}
	}
	#endregion
	#region NPropertyChangingEventArgs
	/// <summary>
	/// An event argument class for NUI property changing notifications.
	/// </summary>
	public class NPropertyChangingEventArgs : EventArgs
	{
		internal string m_PropertyName;		
		internal bool m_bCancel;
		/// <summary>
		/// NewValue is writable, so a handler can replace the value that is about to be applied.
		/// </summary>
		internal object m_NewValue;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="propName">The property name.</param>
		/// <param name="newValue">New property value.</param>
		public NPropertyChangingEventArgs (string propName, object newValue) : base()
		{
			m_PropertyName = propName;
			m_bCancel = false;
			m_NewValue = newValue;
		}
	
		/// <summary>
		/// Gets or sets whether the property change should be canceled.
		/// </summary>
		public bool Cancel
		{
			get{return m_bCancel;}
			set{m_bCancel = value;}
		}
		/// <summary>
		/// Gets the name of the property.
		/// </summary>
		public string PropertyName{get{return m_PropertyName;}}
		/// <summary>
		/// Gets or sets the new property value.
		/// </summary>
		public object NewValue
		{
			get{return m_NewValue;}
			set{m_NewValue = value;}
		}
	};
	#endregion
	#region NPropertyChangedEventArgs
	/// <summary>
	/// An event argument class for NUI property changed notifications.
	/// </summary>
	public class NPropertyChangedEventArgs : EventArgs
	{
		internal int		m_PropertyId;
		internal string		m_PropertyName;		
		/// <summary>
		/// Constructor
		/// </summary>
		public NPropertyChangedEventArgs ()
		{			
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="propName">Name of the changed property.</param>
		public NPropertyChangedEventArgs (string propName) :
			this()
		{
			m_PropertyName = propName;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="propName">Name of the changed property.</param>
		/// <param name="propId">ID of the changed property.</param>
		public NPropertyChangedEventArgs (string propName, int propId) :
			this(propName)
		{
			// When only a name is given, the id stays 0, which is the same as
			// PropertyStorageStart.
			m_PropertyId = propId;
		}

		/// <summary>
		/// Gets the name of the changed property
		/// </summary>
		public string PropName{get{return m_PropertyName;}}
		/// <summary>
		/// Gets the id of the changed property.
		/// </summary>
		public int PropId{get{return m_PropertyId;}}
	};
	#endregion
	#region NEventArgs
	/// <summary>
	/// An event argument class for NUI events.
	/// </summary>
	public class NEventArgs : EventArgs
	{
		internal bool		m_bHandled;
		/// <summary>
		/// Constructor
		/// </summary>
		public NEventArgs () : base()
		{
		}
		/// <summary>
		/// Gets whether the event has been handled or not.
		/// </summary>
		public bool Handled
		{
			get
			{
				return m_bHandled;
			}
			set
			{
				m_bHandled = value;
			}
		}
	}
	#endregion
	#region NCancelEventArgs
	/// <summary>
	/// An event argument class for NUI events that can be canceled.
	/// </summary>
	public class NCancelEventArgs : EventArgs
	{
		internal bool m_bCancel;
		/// <summary>
		/// Constructor
		/// </summary>
		public NCancelEventArgs () : base()
		{
		}

		/// <summary>
		/// Gets or sets whether the event should be canceled.
		/// </summary>
		public bool Cancel
		{
			get{return m_bCancel;}
			set{m_bCancel = value;}
		}
	}
	#endregion
	#region NContextMenuEventArgs
	/// <summary>
	/// An event argument class for context menu events.
	/// </summary>
	public class NContextMenuEventArgs : NEventArgs
	{
		internal Point			m_ScreenLocation;
		internal Point			m_ClientLocation;
		internal INMouseInputElement	m_Originator;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="screen">The location of the mouse in screen coordinates.</param>
		/// <param name="client">The location of the mouse in client coordinates.</param>
		/// <param name="originator">The mouse input element that generated the event.</param>
		public NContextMenuEventArgs(Point screen, Point client, INMouseInputElement originator)
		{
			m_ScreenLocation = screen;
			m_ClientLocation = client;
			m_Originator = originator;
		}
		/// <summary>
		/// Gets the mouse input element that generated the event.
		/// </summary>
		public INMouseInputElement Originator
		{
			get
			{
				return m_Originator;
			}
		}
		/// <summary>
		/// Gets the location of the mouse in screen coordinates.
		/// </summary>
		public Point ScreenLocation
		{
			get
			{
				return m_ScreenLocation;
			}
		}
		/// <summary>
		/// Gets the location of the mouse in client coordinates.
		/// </summary>
		public Point ClientLocation
		{
			get
			{
				return m_ClientLocation;
			}
		}
	}
	#endregion
	#region NUIItemEventArgs
	/// <summary>
	/// An event argument class for NUIItem events.
	/// </summary>
	public class NUIItemEventArgs : NEventArgs
	{
		internal INUIItem m_Item;

		/// <summary>
		/// Initializes a new instance of the NUIItemEventArgs class.
		/// </summary>
		/// <param name="item">The NUIItem that the event applies to</param>
		public NUIItemEventArgs(INUIItem item) : base()
		{
			m_Item = item;
		}

		/// <summary>
		/// Gets the item that is the target of the event.
		/// </summary>
		public INUIItem Item
		{
			get
			{
				return m_Item;
			}
		}
	};
	#endregion
	
	#endregion
		
	#region NFlagsEnumTypeEditor
	/// <summary>
	/// A drop-down type editor for flags based enum values.
	/// </summary>
	public class NFlagsEnumTypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// [NonSerialized] also makes CopyFields skip this field.
		/// </summary>
		[NonSerialized]
		internal IWindowsFormsEditorService m_Service;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public NFlagsEnumTypeEditor()
		{
		}

		/// <summary>
		/// Edits the value using a drop-down list of the enum flags.
		/// </summary>
		/// <param name="context">The type descriptor context.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The current value.</param>
		/// <returns>The new value.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			Type type = context.PropertyDescriptor.PropertyType;
			// The value is unboxed straight to int, so the property's enum must be int-based. A
			// null value throws at this point.
			NFlagsEnumUIEditor editor = new NFlagsEnumUIEditor(type, (int)value);

			m_Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// DropDownControl blocks until the drop-down closes, and only then is the mask read
			// back from the editor.
			m_Service.DropDownControl(editor);

			// The service is cleared once the drop-down has closed, so a late OnMouseUp finds null
			// and does nothing.
			m_Service = null;

			// The mask is read before Dispose, while the list items still exist.
			int mask = editor.GetCheckedMask();
			editor.Dispose();

			// The result is rebuilt as the property's own enum type, so the designer receives a
			// typed value rather than a plain int.
			return Enum.ToObject(type, mask);
		}

		/// <summary>
		/// Gets the edit style of the editor.
		/// </summary>
		/// <param name="context">The type descriptor context.</param>
		/// <returns>UITypeEditorEditStyle.DropDown</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		
		/// <summary>
		/// This does nothing unless a drop-down is currently open, because m_Service is non-null
		/// only while DropDownControl runs.
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if(m_Service == null)
				return;

			m_Service.CloseDropDown();
		}
	}
	#endregion
	#region NFlagsEnumUIEditor
	/// <summary>
	/// A class that serves as the UI for flags based value pickers, uses the NFlagsEnumFlagAttribute
	/// to extract information about the possible flags of the enum.
	/// </summary>
	public class NFlagsEnumUIEditor : System.Windows.Forms.UserControl
	{
		internal CheckedListBox m_CheckedList;
		internal Type m_EnumType;
		internal int m_CurrMask;

		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public NFlagsEnumUIEditor() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public NFlagsEnumUIEditor(Type enumType, int currMask) : this()
		{
			m_EnumType = enumType;
			m_CurrMask = currMask;

			BuildList();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		internal void BuildList()
		{
			// The parameterless constructor leaves the type unset, so the list stays empty until a
			// type is assigned.
			if(m_EnumType == null)
				return;

			m_CheckedList.Items.Clear();
			// Clear runs before BeginUpdate, so the clear itself is not batched. The adds that
			// follow are batched until EndUpdate.
			m_CheckedList.BeginUpdate();

			FieldInfo[] fields = m_EnumType.GetFields(BindingFlags.Static | BindingFlags.Public);

			foreach(FieldInfo fi in fields)
			{
				// Only members marked NFlagsEnumFlagAttribute become list items, so unmarked
				// members, such as combined values, never appear and cannot be picked directly.
				if(fi.GetCustomAttributes(typeof(NFlagsEnumFlagAttribute), true).Length > 0)
				{
					// This cast assumes the enum's underlying type is int. An enum based on
					// another type makes the unbox throw.
					int flag = (int)fi.GetValue(null);
					// An item is pre-checked only when every bit of its flag is present in the
					// current mask. For a mask of 5, a flag of 4 is checked and a flag of 6 is
					// not. A flag whose value is 0 always shows as checked.
					m_CheckedList.Items.Add(fi.Name, (m_CurrMask & flag) == flag);
				}
			}

			m_CheckedList.EndUpdate();
		}
		internal int GetCheckedMask()
		{
			CheckedListBox.CheckedItemCollection coll = m_CheckedList.CheckedItems;

			int count = coll.Count;
			string item;
			int currMask = 0;
		
			for(int i = 0; i < count; i++)
			{
				item = (string)coll[i];

				// Each checked item is the field name that BuildList added, so Enum.Parse maps it
				// back to the same field's value. Renaming an enum member keeps this consistent,
				// because both sides read the name through reflection.
				int flag = (int)Enum.Parse(m_EnumType, item);
				
				// The first checked flag seeds the mask and later ones are OR-ed in. For flags 1
				// and 4 the result is 5. With nothing checked the result is 0, so the edited value
				// becomes the enum's zero value.
				if(currMask == 0)
					currMask = flag;
				else
					currMask |= flag;
			}

			return currMask;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_CheckedList = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();

			this.m_CheckedList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_CheckedList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_CheckedList.Location = new System.Drawing.Point(0, 0);
			this.m_CheckedList.Name = "m_CheckedList";
			this.m_CheckedList.Size = new System.Drawing.Size(152, 135);
			this.m_CheckedList.TabIndex = 0;
			this.Controls.Add(this.m_CheckedList);
			this.Name = "NFlagsEnumUIEditor";
			this.Size = new System.Drawing.Size(152, 135);
			this.ResumeLayout(false);
		}
		#endregion
	}
	#endregion
}
