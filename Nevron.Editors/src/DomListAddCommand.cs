namespace Nevron.Editors
{
	using System.ComponentModel;

	///////////////////////////////////////////////////////////////////////////
	// Class DomListAddCommand
	///////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The list editor's default Add command; it offers no types of its own.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DomListAddCommand : DomListInsertCommand
	{
		public DomListAddCommand() : base("Add")
		{}
	}
}
