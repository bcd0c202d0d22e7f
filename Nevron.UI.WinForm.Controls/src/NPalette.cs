using System.Drawing;

namespace Nevron.UI.WinForm.Controls;

// The colours the controls and the skinned frame paint with; the defaults are the system colours.
public class NPalette
{
	public Color Control { get; set; } = SystemColors.Control;
	public Color ControlLight { get; set; } = SystemColors.ControlLight;
	public Color ControlDark { get; set; } = SystemColors.ControlDark;
	public Color ControlText { get; set; } = SystemColors.ControlText;
	public Color Window { get; set; } = SystemColors.Window;
	public Color WindowText { get; set; } = SystemColors.WindowText;
	public Color ActiveCaption { get; set; } = SystemColors.ActiveCaption;
	public Color InactiveCaption { get; set; } = SystemColors.InactiveCaption;
	public Color CaptionText { get; set; } = SystemColors.ActiveCaptionText;
}

internal interface INPaletteProvider
{
	NPalette Palette { get; }
}
