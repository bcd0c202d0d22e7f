namespace Nevron.Diagram
{
	/// <summary>
	/// Where a connector end glued to a dynamic port lies: on the anchor's bounds, on the line
	/// towards the other end (GlueToContour), or on the port's location (NoGlue).
	/// </summary>
	public enum DynamicPortGlueMode
	{
		GlueToContour,
		NoGlue
	}
}
