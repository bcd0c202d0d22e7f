/*
 * Top, Center and Bottom; AlignVertically treats every value other than Top and Bottom as center.
 */
namespace Nevron.Diagram
{
	public enum VertAlign
	{
		Top,
		Center,
		Bottom
	}
}
