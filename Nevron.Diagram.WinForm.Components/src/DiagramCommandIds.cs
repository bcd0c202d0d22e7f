/*
 * Gives each diagram command a constant integer id, from 1 through 62 without gaps, grouped as
 * alignment and centering, anchor attachment, grouping, nudging, shape operations, z-order, flip
 * and rotation, sizing, spacing, layout dialogs, library commands and library view styles, then
 * submenus.
 */
namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// The ids of the diagram commands (unique over all ranges).
	/// </summary>
	public sealed class DiagramCommandIds
	{
		/// <summary>
		/// The private constructor leaves only the constants; the sealed class can be neither
		/// instantiated nor derived from.
		/// </summary>
		private DiagramCommandIds()
		{
		}
		/// <summary>
		/// These are compile-time constants, copied into every assembly that uses them, so
		/// renumbering an id requires rebuilding those assemblies.
		/// </summary>
		public const int AlignLeft = 1;
		public const int AlignCenter = 2;
		public const int AlignRight = 3;
		public const int AlignTops = 4;
		public const int AlignMiddles = 5;
		public const int AlignBottoms = 6;
		public const int CenterInDocumentHorizontally = 7;
		public const int CenterInDocumentVertically = 8;
		public const int AttachToAnchor = 9;
		public const int DetachFromAnchor = 10;
		public const int Group = 11;
		public const int Ungroup = 12;
		public const int NudgeUp = 13;
		public const int NudgeDown = 14;
		public const int NudgeLeft = 15;
		public const int NudgeRight = 16;
		public const int OperationUnion = 17;
		public const int OperationSubtract = 18;
		public const int OperationIntersect = 19;
		public const int OperationCombine = 20;
		public const int BringToFront = 21;
		public const int BringForward = 22;
		public const int SendBackward = 23;
		public const int SendToBack = 24;
		public const int FlipHorizontally = 25;
		public const int FlipVertically = 26;
		public const int RotateClockwise = 27;
		public const int RotateCounterclockwise = 28;
		public const int MakeSameWidth = 29;
		public const int MakeSameHeight = 30;
		public const int MakeSameSize = 31;
		public const int SizeToGrid = 32;
		public const int MakeHorizontalSpacingEqual = 33;
		public const int IncreaseHorizontalSpacing = 34;
		public const int DecreaseHorizontalSpacing = 35;
		public const int RemoveHorizontalSpacing = 36;
		public const int MakeVerticalSpacingEqual = 37;
		public const int IncreaseVerticalSpacing = 38;
		public const int DecreaseVerticalSpacing = 39;
		public const int RemoveVerticalSpacing = 40;
		/// <summary>
		/// The three layout dialog ids run from 41 to 43, ahead of the library commands.
		/// </summary>
		public const int ShowTreeLayoutDialog = 41;
		public const int ShowTableLayoutDialog = 42;
		public const int ShowForceDirectedLayoutDialog = 43;
		public const int NewLibrary = 44;
		public const int OpenLibrary = 45;
		public const int SaveLibrary = 46;
		public const int CloseLibrary = 47;
		public const int LibraryViewStyleIconsOnly = 48;
		public const int LibraryViewStyleIconsAndNames = 49;
		public const int LibraryViewStyleIconsAndDetails = 50;
		public const int LibraryViewStyleList = 51;
		public const int LibraryViewStyleThumbnails = 52;
		/// <summary>
		/// Submenu ids 53 to 62 come last, and their names match the command groups above.
		/// </summary>
		public const int SubmenuAlign = 53;
		public const int SubmenuCenter = 54;
		public const int SubmenuComposition = 55;
		public const int SubmenuGrouping = 56;
		public const int SubmenuNudge = 57;
		public const int SubmenuOperations = 58;
		public const int SubmenuOrder = 59;
		public const int SubmenuRotateOrFlip = 60;
		public const int SubmenuSize = 61;
		public const int SubmenuSpacing = 62;
	}
}
