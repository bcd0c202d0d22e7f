namespace Nevron.Editors
{
	using System;
	using Nevron.Dom;

	/// <summary>
	/// A control that shows nodes and lets the user pick one.
	/// </summary>
	public interface IDOMBrowser
	{
		INNode SelectedNode { get; }

		event EventHandler SelectedObjectChanged;

		event EventHandler SelectedObjectDoubleClicked;
	}
}
