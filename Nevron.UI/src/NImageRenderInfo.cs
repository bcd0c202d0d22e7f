using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Nevron.Utility;

namespace Nevron.UI
{
	#region NImageRendererInfo

	/// <summary>
	/// Drawing settings for one image: the source sub-rectangle, the effects and the sizing mode.
	/// </summary>
	public struct NImageRenderInfo
	{
		#region Constructors
		public NImageRenderInfo(Image image, Rectangle sourceRect)
		{
			this.Image						= image;
			this.ImageSizeMode				= ImageSizeMode.None;
			// An empty sourceRect means the whole image. image must not be null here, because its
			// Size is read.
			this.SourceRect					= sourceRect.IsEmpty ? new Rectangle(Point.Empty, image.Size) : sourceRect;
			this.Opacity					= 1f;
			this.GrayScale					= false;
			this.Disabled					= false;
			// A grayscale intensity of 3 is the default. The field comment below gives 1 to 5,
			// with lower values stronger.
			this.GrayScaleIntensity			= 3;
		}
		#endregion
		
		#region Draw
		/// <summary>
		/// Paints the current image using the information
		/// stored in the structure
		/// </summary>
		public void DrawImage(Graphics g, Rectangle bounds)
		{
			// A null image or negative bounds draws nothing; zero-sized bounds are still passed
			// through.
			if(this.Image == null || bounds.Width < 0 || bounds.Height < 0)
			{
				return;
			}

			int imageWidth = this.Image.Width;
			int imageHeight = this.Image.Height;

			if(imageWidth < 0 || imageHeight < 0)
			{
				return;
			}
			
			//Create work bitmap
			Bitmap pBitmap = new Bitmap(imageWidth, imageHeight);
            
			Graphics pBitmapGraphics = Graphics.FromImage(pBitmap);
                        
			Rectangle imageRect = new Rectangle(0, 0, imageWidth, imageHeight) ;

			// The source rectangle is scaled to the full image size in the work bitmap, so the
			// effects and the tiling act on an image-sized copy.
			pBitmapGraphics.DrawImage(this.Image, imageRect, 
				this.SourceRect.X, SourceRect.Y, SourceRect.Width, SourceRect.Height, 
				GraphicsUnit.Pixel);

			//Disabled style
			if(this.Disabled)
			{
				NImageRenderer.ToGrayScale(pBitmap, 4);
				NImageRenderer.ApplyAlpha(pBitmap, 0.5f);
			}
			else
			{
				//Apply opacity
				if(this.Opacity < 1)
				{
					// The alpha is only changed when it is below 1, so full opacity skips the
					// pixel pass.
					NImageRenderer.ApplyAlpha(pBitmap, this.Opacity);
				}

				//Apply Gray
				if(this.GrayScale)
				{
					NImageRenderer.ToGrayScale(pBitmap, this.GrayScaleIntensity);
				}
			}

			//Draw primary operation
			switch( this.ImageSizeMode)
			{
				case ImageSizeMode.Stretch:
				{
					g.DrawImage(pBitmap, bounds);
					break;
				}
				// Every mode except Stretch paints through a texture brush. Its wrap mode decides
				// whether the image tiles or is clamped, and it is shown at its own size rather
				// than scaled.
				default:
				{
					TextureBrush brsh			= new TextureBrush(pBitmap, this.GetWrapMode());
                    
					Matrix brushOffset			= new Matrix();
					// The brush origin is moved to bounds' corner, so the first tile starts there
					// and not at the surface's origin.
					brushOffset.Translate(bounds.X, bounds.Y);
					brsh.Transform				= brushOffset ;
					g.FillRectangle(brsh, bounds);

					brsh.Dispose();
					brushOffset.Dispose();

					break;
				}
			}
			
			pBitmap.Dispose();
			pBitmapGraphics.Dispose();
		}
		/// <summary>
		/// This function return thype of wrapping operation in dependance of image operation
		/// </summary>
		public WrapMode GetWrapMode()
		{
			//Default operation
			WrapMode temp = WrapMode.Clamp;

			switch( this.ImageSizeMode)
			{
				case ImageSizeMode.Tile:
					temp = WrapMode.Tile;
					break;
				case ImageSizeMode.TileFlipX:
					temp = WrapMode.TileFlipX;
					break;
				case ImageSizeMode.TileFlipXY:
					temp = WrapMode.TileFlipXY;
					break;
				case ImageSizeMode.TileFlipY:
					temp = WrapMode.TileFlipY;
					break;
			}
			return temp;
		}
		#endregion
		/// <summary>
		/// Property that indicate what kind of image operation 
		/// will we performing
		/// </summary>
		public ImageSizeMode ImageSizeMode;
		/// <summary>
		/// Rect of image we want to draw
		/// </summary>
		public Rectangle SourceRect;
		/// <summary>
		/// Indicate the cesired level of transparency
		/// </summary>
		public float Opacity;
		/// <summary>
		/// Indicate does image should we shown as grayscale
		/// </summary>
		public bool GrayScale;
		public bool Disabled;
		/// <summary>
		/// Intensity of grey scale that will be used in grayscale operations
		/// Value can be in bound 1-5
		/// The lower level is, the more intensive operation will be
		/// </summary>
		public byte GrayScaleIntensity;

		public Image Image;
	
	}
	#endregion	
}
