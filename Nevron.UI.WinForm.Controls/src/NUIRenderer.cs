using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public static class NUIRenderer
{
	// Draws a 3D border from a dark and a light colour; the outer tones are derived from them.
	public static void DrawBorder3D(Graphics g, Rectangle r, BorderStyle3D style, Color dark, Color light)
	{
		NBorderRenderer.DrawBorder3D(g, style, r, dark, light, ControlPaint.Light(light), dark, ControlPaint.Dark(dark));
	}
}
