namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A command shown as a push button or a plain menu item.
	/// </summary>
	public abstract class NDiagramButtonCommand : NDiagramCommand
	{
		public NDiagramButtonCommand(int rangeId, int id, string text, string tooltipText)
			: base(rangeId, id, text, tooltipText)
		{
		}
	}
}
