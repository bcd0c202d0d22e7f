using Nevron.UI.WinForm.Controls;

namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// Base of the diagram commands: an id within a range, a text, a tooltip and a shortcut. The
	/// controller that creates a command hands itself to it (m_UIController); the command acts
	/// on the controller's document, view and library browser.
	/// </summary>
	public abstract class NDiagramCommand
	{
		public NDiagramCommand(int rangeId, int id)
			: this(rangeId, id, string.Empty, string.Empty, null)
		{
		}
		public NDiagramCommand(int rangeId, int id, string text, string tooltipText)
			: this(rangeId, id, text, tooltipText, null)
		{
		}
		public NDiagramCommand(int rangeId, int id, string text, string tooltipText, NShortcut shortcut)
		{
			m_RangeId = rangeId;
			m_Id = id;
			m_Text = text;
			m_TooltipText = tooltipText;
			m_Shortcut = shortcut;
		}

		public int Id
		{
			get { return m_Id; }
		}
		public string Text
		{
			get { return m_Text; }
		}
		public string TooltipText
		{
			get { return m_TooltipText; }
		}
		public NShortcut Shortcut
		{
			get { return m_Shortcut; }
		}
		/// <summary>
		/// Whether the command can run now; without a controller it cannot.
		/// </summary>
		public virtual bool Enabled
		{
			get { return m_UIController != null; }
		}
		public virtual bool Checked
		{
			get { return false; }
		}
		public virtual void Execute()
		{
		}
		/// <summary>
		/// The UI command the controller makes for this command (null without a controller).
		/// </summary>
		public virtual object CreateUICommand()
		{
			if(m_UIController == null)
				return null;
			return m_UIController.CreateUICommand(this);
		}

		internal NDiagramUIController m_UIController;
		internal int m_RangeId;
		internal int m_Id;
		internal string m_Text;
		internal string m_TooltipText;
		internal NShortcut m_Shortcut;
	}
}
