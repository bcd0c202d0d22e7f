using System;
using System.Globalization;
using System.Web.UI;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// Sends the view's image with an HTML image map: an area per 2D shape that has an
	/// interactivity style, titled with its tooltip; the area of a shape whose style asks for a
	/// postback posts the point at the area's centre back to the view.
	/// </summary>
	public class NHtmlImageMapResponse
	{
		internal void Render(NDrawingView view, HtmlTextWriter writer, string imageUrl, int width, int height)
		{
			string mapName = view.ClientID + "_map";
			view.RenderImage(writer, imageUrl, width, height, "#" + mapName);

			writer.AddAttribute(HtmlTextWriterAttribute.Name, mapName);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, mapName);
			writer.RenderBeginTag(HtmlTextWriterTag.Map);
			NShape[] shapes = view.GetShapes();
			// the topmost shape comes first, as the browser takes the first area that holds the point
			for(int i = shapes.Length - 1; i >= 0; i--)
			{
				NShape shape = shapes[i];
				NInteractivityStyle interactivity = shape.Style.InteractivityStyle;
				if(shape.Is1D || interactivity == null)
					continue;

				NRectangleF r = view.SceneToImage(shape.Bounds);
				writer.AddAttribute(HtmlTextWriterAttribute.Shape, "rect");
				writer.AddAttribute(HtmlTextWriterAttribute.Coords, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}",
					(int)r.X, (int)r.Y, (int)Math.Ceiling(r.Right), (int)Math.Ceiling(r.Bottom)));
				if(interactivity.Tooltip != null)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Title, interactivity.Tooltip);
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, interactivity.Tooltip);
				}
				if(interactivity.GeneratePostback)
				{
					string point = string.Format(CultureInfo.InvariantCulture, "{0},{1}", (int)r.Center.X, (int)r.Center.Y);
					writer.AddAttribute(HtmlTextWriterAttribute.Href, view.Page.ClientScript.GetPostBackClientHyperlink(view, point, true));
				}
				else
				{
					writer.AddAttribute("nohref", "nohref");
				}
				if(interactivity.Cursor == CursorType.Hand)
					writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
				writer.RenderBeginTag(HtmlTextWriterTag.Area);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}
	}
}
