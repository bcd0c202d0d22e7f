using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// How a painted object answers the user: its tooltip, the cursor over it, and (on the web)
	/// whether a click posts back.
	/// </summary>
	[Serializable]
	public class NInteractivityStyle
	{
		public NInteractivityStyle(string tooltip, CursorType cursor)
		{
			Tooltip = tooltip;
			Cursor = cursor;
		}

		public string Tooltip { get; set; }
		public CursorType Cursor { get; set; }
		public bool GeneratePostback { get; set; }
	}
}
