namespace Nevron.Editors
{
	/// <summary>
	/// Hover and selection state of a selector cell.
	/// </summary>
	internal enum PanelState
	{
		psNormal,
		psTrack,
		psSelected,
		psTrackSelected
	}
}
