using System.Drawing;
using System.ComponentModel;

namespace Nevron.UI
{
	using Nevron.GraphicsCore;

    /// <summary>
    /// Represents a serializable collection of images that are used by the
    /// NUIItem to display different images when it is in different states.
    /// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class NUIItemImageSet : NDisposableObject
	{
		#region Fields

		internal Image m_NormalImage;
		internal Image m_InactiveImage;
		internal Image m_HotImage;
		internal Image m_PressedImage;
		internal Image m_DisabledImage;
		internal Size m_ImageStripSize;

		#endregion

		#region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
		public NUIItemImageSet()
		{
			m_NormalImage			= null;
			m_InactiveImage			= null;
			m_HotImage			= null;
			m_PressedImage			= null;
			m_DisabledImage			= null;
		}

		#region PerformDispose

		/// <summary>
		/// Performs necessary actions when the object is being destroyed
		/// </summary>
		protected override void PerformDispose()
		{
			base.PerformDispose ();

			// The set owns its images: disposing it disposes every image assigned, including those
			// from callers.
			if(m_NormalImage != null)
				m_NormalImage.Dispose();
			
			if(m_InactiveImage != null)
				m_InactiveImage.Dispose();
			
			if(m_HotImage != null)
				m_HotImage.Dispose();
			
			if(m_PressedImage != null)
				m_PressedImage.Dispose();
			
			if(m_DisabledImage != null)
				m_DisabledImage.Dispose();
		}
		#endregion

		#region InitializeDefault

		/// <summary>
		/// Used to initialize all default value of the object.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();
			m_ImageStripSize = Size.Empty;
		}
		#endregion
		#endregion

        /// <summary>
        /// Gets or sets the image to be displayed when the button is in Normal state.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets the image to be displayed when the button is in Normal state.")]
		public Image NormalImage
		{
			get
			{
				return m_NormalImage;
			}
			set
			{
				// Assigning a new image does not dispose the previous one.
				m_NormalImage = value;
			}
		}

        /// <summary>
        /// Gets or sets the image to be displayed when frame where the button resides is in Inactive state.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets the image to be displayed when frame where the button resides is in Inactive state.")]
		public Image InactiveImage
		{
			get
			{
				return m_InactiveImage;
			}
			set
			{
				m_InactiveImage = value;
			}
		}

        /// <summary>
        /// Gets or sets the image to be displayed when the button is in Hot state.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets the image to be displayed when the button is in Hot state.")]
		public Image HotImage
		{
			get
			{
				return m_HotImage;
			}
			set
			{
				m_HotImage = value;
			}
		}
        
        /// <summary>
        /// Gets or sets the image to be displayed when the button is in Pressed state.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets the image to be displayed when the button is in Pressed state.")]
		public Image PressedImage
		{
			get
			{
				return m_PressedImage;
			}
			set
			{
				m_PressedImage = value;
			}
		}

        /// <summary>
        /// Gets or sets the image to be displayed when the button is disabled state.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets the image to be displayed when the button is disabled state.")]
		public Image DisabledImage
		{
			get
			{
				return m_DisabledImage;
			}
			set
			{
				m_DisabledImage = value;
			}
		}
		
        /// <summary>
        /// Sets a horizontal strip image. The NUIItemImageSet split it in 
        /// five images according to the ImageStripSize property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public Image ImageStrip
		{
			set
			{
				// A null strip is ignored and leaves the current images unchanged.
				if(value == null)
					return;

				// create an ImageList
				System.Windows.Forms.ImageList imageList = null;
				try
				{
					imageList = new System.Windows.Forms.ImageList();
					// ImageStripSize must be set before the strip; an empty size makes ImageList
					// reject it and nothing is changed.
					imageList.ImageSize = m_ImageStripSize;
					imageList.Images.AddStrip(value);

					// The strip order is Normal, Hot, Pressed, Inactive, Disabled, which differs
					// from the field order; for example a 65x13 strip with size 13x13 gives five
					// 13x13 images.
					m_NormalImage = imageList.Images[0];
					m_HotImage = imageList.Images[1];
					m_PressedImage = imageList.Images[2];
					m_InactiveImage = imageList.Images[3];
					m_DisabledImage = imageList.Images[4];
				}
				catch{}
				finally
				{
					// The list is disposed in all cases; the images read from it are separate
					// bitmaps that stay with this set.
					if(imageList != null)
						imageList.Dispose();
				}
			}
		}

        /// <summary>
        /// Gets or sets the size to be used when creating images from a strip.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the size to be used when creating images from a strip.")]
		public Size ImageStripSize
		{
			get
			{
				return m_ImageStripSize;
			}
			set
			{
                m_ImageStripSize = value;
			}
		}
	}
}
