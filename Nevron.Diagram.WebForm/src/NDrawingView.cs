using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// The web control that shows a drawing document: it renders the document to a PNG that
	/// NImageHandler serves (with the image map of the DefaultResponse, if set), keeps the
	/// document in the control state when PersistControlState is on, and on a postback from the
	/// map hit-tests the posted point and raises the document's Click with the shape hit.
	/// </summary>
	public class NDrawingView : WebControl, IPostBackEventHandler
	{
		public NDrawingView()
		{
			m_Document = new NDrawingDocument();
			m_ServerSettings = new NServerSettings();
		}

		#region Properties
		public NDrawingDocument Document
		{
			get { return m_Document; }
		}
		public ViewLayout ViewLayout
		{
			get { return m_ViewLayout; }
			set { m_ViewLayout = value; }
		}
		public NServerSettings ServerSettings
		{
			get { return m_ServerSettings; }
		}
		#endregion

		#region Control state and postback
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Page.RegisterRequiresControlState(this);
		}
		protected override object SaveControlState()
		{
			if(!m_ServerSettings.ControlStateSettings.PersistControlState)
				return null;
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, m_Document);
			return stream.ToArray();
		}
		protected override void LoadControlState(object savedState)
		{
			byte[] data = savedState as byte[];
			if(data == null)
				return;
			m_Document = (NDrawingDocument)new BinaryFormatter().Deserialize(new MemoryStream(data));
			m_Document.CreateNonSerializedObjects();
		}
		/// <summary>
		/// The argument is the clicked point in image pixels, "x,y".
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			string[] xy = eventArgument.Split(',');
			float scale, dx, dy;
			GetTransform(GetImageSize(), out scale, out dx, out dy);
			NPointF point = new NPointF((float.Parse(xy[0], CultureInfo.InvariantCulture) - dx) / scale,
				(float.Parse(xy[1], CultureInfo.InvariantCulture) - dy) / scale);
			m_Document.OnClick(new NNodeViewEventArgs(HitTest(point)));
		}
		#endregion

		#region Geometry
		/// <summary>
		/// The shapes of all layers, bottom first.
		/// </summary>
		internal NShape[] GetShapes()
		{
			return NShapePainter.GetShapes(m_Document);
		}
		/// <summary>
		/// The topmost 2D shape whose bounds hold the point, or null.
		/// </summary>
		internal NShape HitTest(NPointF point)
		{
			NShape[] shapes = GetShapes();
			for(int i = shapes.Length - 1; i >= 0; i--)
			{
				NRectangleF b = shapes[i].Bounds;
				if(!shapes[i].Is1D && point.X >= b.X && point.X <= b.Right && point.Y >= b.Y && point.Y <= b.Bottom)
					return shapes[i];
			}
			return null;
		}
		internal NRectangleF SceneToImage(NRectangleF r)
		{
			float scale, dx, dy;
			GetTransform(GetImageSize(), out scale, out dx, out dy);
			return new NRectangleF(r.X * scale + dx, r.Y * scale + dy, r.Width * scale, r.Height * scale);
		}
		/// <summary>
		/// The image has the view's Width and Height in pixels, or else the document's size.
		/// </summary>
		private Size GetImageSize()
		{
			NRectangleF bounds = m_Document.Bounds;
			int width = Width.Type == UnitType.Pixel && Width.Value > 0 ? (int)Width.Value : (int)Math.Ceiling(bounds.Width);
			int height = Height.Type == UnitType.Pixel && Height.Value > 0 ? (int)Height.Value : (int)Math.Ceiling(bounds.Height);
			return new Size(Math.Max(1, width), Math.Max(1, height));
		}
		/// <summary>
		/// image point = scene point * scale + (dx, dy)
		/// </summary>
		private void GetTransform(Size size, out float scale, out float dx, out float dy)
		{
			NRectangleF bounds = m_Document.Bounds;
			scale = 1;
			if(m_ViewLayout == ViewLayout.Fit && bounds.Width > 0 && bounds.Height > 0)
				scale = Math.Min(size.Width / bounds.Width, size.Height / bounds.Height);
			dx = -bounds.X * scale;
			dy = -bounds.Y * scale;
			if(m_ViewLayout == ViewLayout.Fit)
			{
				dx += (size.Width - bounds.Width * scale) / 2;
				dy += (size.Height - bounds.Height * scale) / 2;
			}
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter writer)
		{
			Size size = GetImageSize();
			string url = ResolveUrl("~/" + NImageHandler.Path) + "?id=" + NImageHandler.Store(RenderPng(size));
			NHtmlImageMapResponse response = m_ServerSettings.BrowserResponseSettings.DefaultResponse;
			if(response != null)
				response.Render(this, writer, url, size.Width, size.Height);
			else
				RenderImage(writer, url, size.Width, size.Height, null);
		}
		internal void RenderImage(HtmlTextWriter writer, string url, int width, int height, string useMap)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
			writer.AddAttribute(HtmlTextWriterAttribute.Width, width.ToString(CultureInfo.InvariantCulture));
			writer.AddAttribute(HtmlTextWriterAttribute.Height, height.ToString(CultureInfo.InvariantCulture));
			writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
			writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
			if(useMap != null)
				writer.AddAttribute("usemap", useMap);
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
			writer.RenderEndTag();
		}
		private byte[] RenderPng(Size size)
		{
			using(Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb))
			{
				using(Graphics g = Graphics.FromImage(bitmap))
				{
					float scale, dx, dy;
					GetTransform(size, out scale, out dx, out dy);
					g.Clear(Color.White);
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.TranslateTransform(dx, dy);
					g.ScaleTransform(scale, scale);
					NShapePainter.Paint(g, GetShapes());
				}
				MemoryStream stream = new MemoryStream();
				bitmap.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}
		#endregion

		#region Fields
		internal NDrawingDocument m_Document;
		internal ViewLayout m_ViewLayout;
		internal NServerSettings m_ServerSettings;
		#endregion
	}
}
