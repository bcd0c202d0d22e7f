using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// How NShape.Reposition reads its point: Pin moves the pin point there, Scene the top-left
	/// corner of the bounds.
	/// </summary>
	public enum CoordinateSystem
	{
		Scene,
		Pin
	}

	[Flags]
	public enum ShapeElementsMask
	{
		None = 0,
		Ports = 1,
		Labels = 2,
		DefaultLabel = 4,
		All = 7
	}

	[Flags]
	public enum ShapePermissions
	{
		None = 0,
		MoveX = 1,
		MoveY = 2,
		ResizeX = 4,
		ResizeY = 8,
		All = 15
	}

	/// <summary>
	/// Where a connector end glued to a dynamic port lies: on the anchor's bounds, on the line
	/// towards the other end (GlueToContour), or on the port's location (NoGlue).
	/// </summary>
	public enum DynamicPortGlueMode
	{
		GlueToContour,
		NoGlue
	}

	public enum VertAlign
	{
		Top,
		Center,
		Bottom
	}

	public enum DiagramSelectionMode
	{
		Single,
		Multiple
	}

	public enum SelectionAnchorMode
	{
		FirstSelected,
		LastSelected
	}
}
