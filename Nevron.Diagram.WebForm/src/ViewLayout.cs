namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// How a view places the document in its image: Normal at scale 1 from the document's
	/// top-left corner, Fit scaled to fit the view's size and centred.
	/// </summary>
	public enum ViewLayout
	{
		Normal,
		Fit
	}
}
