using System;
using System.Web;
using System.Web.Caching;

namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// Serves the PNG images that the web views render (registered in web.config under Path);
	/// each image is kept in the application cache for a few minutes after its last request.
	/// </summary>
	public class NImageHandler : IHttpHandler
	{
		public const string Path = "NDrawingViewImage.axd";

		internal static string Store(byte[] png)
		{
			string id = Guid.NewGuid().ToString("N");
			HttpRuntime.Cache.Insert(CacheKey(id), png, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(5));
			return id;
		}
		private static string CacheKey(string id)
		{
			return "NDrawingViewImage:" + id;
		}

		public bool IsReusable
		{
			get { return true; }
		}
		public void ProcessRequest(HttpContext context)
		{
			byte[] png = HttpRuntime.Cache[CacheKey(context.Request.QueryString["id"])] as byte[];
			if(png == null)
			{
				context.Response.StatusCode = 404;
				return;
			}
			context.Response.ContentType = "image/png";
			context.Response.OutputStream.Write(png, 0, png.Length);
		}
	}
}
