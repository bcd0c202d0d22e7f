using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Nevron.UI
{
	/// <summary>
	/// This is a utility class, that is able to load images, icons and text from embedded resources.
	/// </summary>
	public class NResourceHelper
	{
		/// <summary>
		/// Loads an image list from a bitmap resource with the specified path.
		/// </summary>
		/// <param name="type">Type from the calling assembly.</param>
		/// <param name="imageSize">The size of a single image in the resulting image list.</param>
		/// <param name="transparency">Transparent color.</param>
		/// <param name="resource">Resource name.</param>
		/// <param name="path">Assembly path.</param>
		/// <returns></returns>
		public static ImageList ImageListFromBitmap(Type type,
			Size imageSize,
			Color transparency,
			string resource, 
			string path)
		{
			// The plain resource name is tried first, then the name prefixed with path and a dot;
			// null is returned when neither exists.
			Stream s = null;
			Assembly assy = type.Assembly;

			s = assy.GetManifestResourceStream(resource);
			if(s == null)
				s = assy.GetManifestResourceStream(path + "." + resource);
			if(s == null)
				return null;

			// The bitmap is cut into images of imageSize from left to right, so its width should
			// be a multiple of imageSize.Width.
			Bitmap bitmap = new Bitmap(s);
			// Pixels of the transparency color become fully transparent before the strip is split,
			// so every image inherits the mask.
			bitmap.MakeTransparent(transparency);
			ImageList imgList = new ImageList();
			imgList.ColorDepth = ColorDepth.Depth32Bit;
			imgList.ImageSize = imageSize;
			imgList.Images.AddStrip(bitmap);
			// The stream is closed only on success; an exception from the Bitmap constructor
			// leaves it open.
			s.Close();
			return imgList;
		}
		/// <summary>
		/// Loads a bitmap from a resource with the specified path.
		/// </summary>
		/// <param name="type">Type from the calling assembly.</param>
		/// <param name="resource">Resource name.</param>
		/// <param name="path">Assembly path.</param>
		/// <returns></returns>
		public static Bitmap BitmapFromResource(Type type, string resource, string path)
		{
			Stream s = null;
			Assembly assy = type.Assembly;
			
			try
			{
				s = assy.GetManifestResourceStream(resource);
				if(s == null)
					s = assy.GetManifestResourceStream(path + "." + resource);
				if(s == null)
					return null;

				// GDI+ keeps reading from the stream a Bitmap was built from, so a copy is made
				// and returned, and the stream can then be closed.
				Bitmap bitmap = new Bitmap(s);
				Bitmap clone = new Bitmap(bitmap);
				bitmap.Dispose();

				s.Close();
				return clone;
			}
			catch
			{
				// Any failure, including a resource that is not a valid image, yields null rather
				// than an exception.
				if(s != null)
					s.Close();
				return null;
			}
		}
		/// <summary>
		/// Loads an icon from a resource with the specified path.
		/// </summary>
		/// <param name="type">Type from the calling assembly.</param>
		/// <param name="resource">Resource name.</param>
		/// <param name="path">Assembly path.</param>
		/// <returns></returns>
		public static Icon IconFromResource(Type type, string resource, string path)
		{
			Stream s = null;
			Assembly assy = type.Assembly;
			
			s = assy.GetManifestResourceStream(resource);
			if(s == null)
				s = assy.GetManifestResourceStream(path + "." + resource);
			if(s == null)
				return null;

			// The icon is copied at its own size so the returned object no longer depends on the
			// closed stream.
			Icon icon = new Icon(s);
			Icon clone = new Icon(icon, icon.Size);
			icon.Dispose();

			s.Close();
			return clone;
		}
		/// <summary>
		/// Reads the whole content of a text resource with the specified path.
		/// </summary>
		public static string ReadTextResource(Assembly assembly, string resourceName, string path)
		{
			// Returns null when the resource is missing; the finally block still runs and both
			// objects are closed if they were opened.
			Stream stream = null;
			StreamReader reader = null;

			// Try to load the resource stream
			try
			{
				stream = assembly.GetManifestResourceStream(resourceName);
				if(stream == null)
					stream = assembly.GetManifestResourceStream(path + "." + resourceName);
				if(stream == null)
					return null;

				// Create a StreamReader to loader
				reader = new StreamReader(stream);

				// Read the whole stream
				return reader.ReadToEnd();

			}
			finally
			{
				// close streams
				if(stream != null)
					stream.Close();
				if(reader != null)
					reader.Close();
			}
		}
	}
}
