/*
 * Flag bits for moving and resizing on each axis; All is 15, all four.
 */
using System;

namespace Nevron.Diagram
{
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
}
