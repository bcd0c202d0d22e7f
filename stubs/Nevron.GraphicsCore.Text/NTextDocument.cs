// Stand-in for the rich-text engine's document (see README): it keeps the plain text of the
// marked-up source, one frame per paragraph, painted in the document style's text style.
using System;
using System.Collections;
using Nevron.GraphicsCore.Text.View;

namespace Nevron.GraphicsCore.Text
{
	public class NTextDocument
	{
		public NStyle Style { get; set; }

		/// <summary>The text without its markup; paragraphs are separated by "\n".</summary>
		public string Text { get; set; }

		public l1lI1Il1I[] CreateFrames(l11lIlIIll device, bool displayNonVisible)
		{
			NTextStyle textStyle = Style != null && Style.TextStyle != null ? Style.TextStyle : new NTextStyle();
			string[] paragraphs = (Text == null ? "" : Text).Split('\n');
			l1lI1Il1I[] frames = new l1lI1Il1I[paragraphs.Length];
			for (int i = 0; i < paragraphs.Length; i++)
			{
				frames[i] = new l1lI1Il1I(paragraphs[i], textStyle);
			}
			m_Frames.AddRange(frames);
			return frames;
		}

		/// <summary>Forgets the frames made for views of this document.</summary>
		public void ClearViewState()
		{
			m_Frames.Clear();
		}

		internal ArrayList m_Frames = new ArrayList();
	}
}
