// Stand-in for the rich-text engine's markup reader (see README): it keeps the text of the
// XML-like markup and drops the tags; <br/> and the end of a paragraph start a new line.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Nevron.GraphicsCore.Text.Builders
{
	public class NXmlTextDocumentBuilder
	{
		public NTextDocument Build(string markup)
		{
			NTextDocument doc = new NTextDocument();
			Rebuild(doc, markup);
			return doc;
		}

		public void Rebuild(NTextDocument doc, string markup)
		{
			string text = markup == null ? "" : markup.Replace("\r\n", "\n");
			text = Regex.Replace(text, @"<\s*br\s*/?\s*>|<\s*/\s*p\s*>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<[^>]*>", "");
			doc.Text = WebUtility.HtmlDecode(text).TrimEnd('\n');
		}
	}
}
