namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A command that runs a batch operation on the view's selection: enabled when the
	/// controller has a document and a view and IsEnabled says the selection allows it.
	/// </summary>
	public abstract class NBatchButtonCommand : NDiagramButtonCommand
	{
		public NBatchButtonCommand(int rangeId, int id, string text, string tooltipText)
			: base(rangeId, id, text, tooltipText)
		{
		}
		public override bool Enabled
		{
			get
			{
				if(m_UIController == null || m_UIController.Document == null || m_UIController.m_View == null)
					return false;
				return IsEnabled();
			}
		}
		protected abstract bool IsEnabled();
	}
}
