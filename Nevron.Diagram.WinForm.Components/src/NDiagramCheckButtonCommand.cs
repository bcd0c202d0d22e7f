namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A command shown as a check button or a checked menu item; Checked says when it is on.
	/// </summary>
	public abstract class NDiagramCheckButtonCommand : NDiagramButtonCommand
	{
		public NDiagramCheckButtonCommand(int rangeId, int id, string text, string tooltipText)
			: base(rangeId, id, text, tooltipText)
		{
		}
		public abstract override bool Checked
		{
			get;
		}
	}
}
