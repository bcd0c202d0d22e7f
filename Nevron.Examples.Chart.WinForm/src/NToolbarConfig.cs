namespace Nevron.Examples.Chart.WinForm
{
	/// <summary>
	/// The toolbar settings an example gives its host (GetToolbarConfig); the examples change none.
	/// </summary>
	public class NToolbarConfig
	{
	}
}
