/*
 * Abstract base for editor commands on a DOM list. CanExecute and Execute take a
 * DomListCommandInfo by ref, so either may change it for the caller; the tooltip goes to
 * DomEditorCommand.
 */
namespace Nevron.Editors
{
	using System.ComponentModel;

	///////////////////////////////////////////////////////////////////////////
	// Class NListBoxCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NListBoxCommand : DomEditorCommand
	{
		public NListBoxCommand(string tooltipText) : base(tooltipText)
		{}

		public abstract bool CanExecute(ref DomListCommandInfo info);

		public abstract void Execute(ref DomListCommandInfo info);
	}
}
