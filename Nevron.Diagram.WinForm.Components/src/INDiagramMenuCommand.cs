namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A command that opens a menu of other commands, listed by id.
	/// </summary>
	public interface INDiagramMenuCommand
	{
		int[] Items { get; set; }
	}
}
