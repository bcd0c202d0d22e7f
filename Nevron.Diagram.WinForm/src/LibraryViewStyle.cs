namespace Nevron.Diagram.WinForm
{
	/// <summary>
	/// How a library browser shows the shapes of the expanded library.
	/// </summary>
	public enum LibraryViewStyle
	{
		IconsOnly,
		IconsAndNames,
		IconsAndDetails,
		List,
		Thumbnails
	}
}
