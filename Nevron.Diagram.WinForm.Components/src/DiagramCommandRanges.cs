namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// The ranges the diagram commands belong to.
	/// </summary>
	public sealed class DiagramCommandRanges
	{
		private DiagramCommandRanges()
		{
		}
		public const int Edit = 1;
		public const int Library = 2;
		public const int SubMenu = 3;
	}
}
