/*
 * Flag bits for ports, labels and the default label; All is 7, all three.
 */
using System;

namespace Nevron.Diagram
{
	[Flags]
	public enum ShapeElementsMask
	{
		None = 0,
		Ports = 1,
		Labels = 2,
		DefaultLabel = 4,
		All = 7
	}
}
