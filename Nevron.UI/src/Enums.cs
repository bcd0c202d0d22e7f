using System;

namespace Nevron.UI
{
	/// <summary>Which sides of the bounds follow the preferred size.</summary>
	[Flags]
	public enum AutoSizeMask { None = 0, Width = 1, Height = 2, Both = Width | Height }

	/// <summary>Which parts of the bounds changed in a SetBoundsCore call.</summary>
	[Flags]
	public enum BoundsChangedMask { None = 0, Left = 1, Top = 2, Width = 4, Height = 8 }

	public enum FocusCues { Default, Yes, No }

	public enum ItemState { Normal, Hot, Pressed, Disabled }

	public enum ItemStyle { NotSet, Default, Image, ImageAndText }

	public enum ItemLayout { HorizontalStack, VerticalStack, HorizontalFlow, VerticalFlow }

	public enum TextOrientation { NotSet, Horizontal, Vertical90, Vertical270 }

	public enum ImageTextRelation { Automatic, ImageBeforeText, ImageAboveText }

	public enum OverflowVisibility { AsNeeded }

	public enum Direction { Unknown, Left, Top, Right, Bottom }

	public enum CommonGlyphs { Close, Minimize, Maximize, Restore, Down, Up, Left, Right, More, PinDown, PinLeft }

	public enum TrackElementMouseHitCode { Nowhere, Thumb, ShaftBeforeThumb, ShaftAfterThumb }

	public enum ValueUpdateCode { None, SmallChangeDecrement, SmallChangeIncrement, LargeChangeDecrement, LargeChangeIncrement, MouseMove }

	public enum ThumbStyle { TickDependent }

	public enum ShaftStyle { Default }

	public enum CaptionStyle { Standard }

	/// <summary>Theme state ids of a tool button (class id 1).</summary>
	public enum ToolItemButtonState { Normal = 1, Hot, Pressed, Disabled, Checked, CheckedHot }

	/// <summary>The nine parts of a segmented image, one bit each.</summary>
	[Flags]
	public enum ImageSegment
	{
		TopLeft = 1, Top = 2, TopRight = 4, Right = 8, BottomRight = 16, Bottom = 32, BottomLeft = 64, Left = 128, Inner = 256,
		All = 511
	}

	public enum ImageSizeMode { None, Stretch, Tile, TileFlipX, TileFlipY, TileFlipXY }

	public enum BorderStyle3D { Default, Flat, RaisedInner, RaisedOuter, SunkenInner, SunkenOuter, Raised, Sunken, Etched }

	[Flags]
	public enum Edges { Left = 1, Top = 2, Right = 4, Bottom = 8, All = Left | Top | Right | Bottom }

	/// <summary>Layout bits of the GDI DrawText flags.</summary>
	[Flags]
	public enum LayoutFlags { Centered = 0x1 }

	/// <summary>Vertical placement bits of the GDI DrawText flags.</summary>
	[Flags]
	public enum DrawTextFlags { Bottom = 0x8 }

	public enum ColorHint { }

	/// <summary>The colour schemes of the Office 2003 theme.</summary>
	public enum ColorScheme { Blue, Olive, Silver }
}
