using System.Drawing;

namespace Nevron.UI.WinForm.Controls;

// A control (NForm) whose non-client frame FrameWindowController paints and drives.
internal interface INFrameControl
{
	NCommand[] SysMenuCommands { get; }
	bool MaximizeBox { get; }
	bool MinimizeBox { get; }
	bool HelpButton { get; }
	bool Sizable { get; }
	bool SystemMenu { get; }
	bool ToolWindow { get; }
	bool IsTopLevel { get; }
	bool ShowCaptionImage { get; }
	Image CaptionImage { get; }
	Size MinimumSize { get; }
	// The mouse position relative to the window's top-left corner.
	Point ClientMouse { get; }
	void InvalidateFrame();
	void OnSysMenuCommand(CommandEventArgs args);
	void OnCaptionButtonClicked(NFrameCaptionButton button);
}
