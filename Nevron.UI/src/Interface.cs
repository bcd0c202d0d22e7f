using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.Utility;
using Nevron.GraphicsCore;
using Nevron.GraphicsCore.Shapes;
namespace Nevron.UI
{	
	/// <summary>
	/// The SegmentedImage represents a persistent segmented image. A segmented image 
	/// is subdivided into parts. When a segmentedimage is painted the parts can be 
	/// stretched in different ways independent of each other.
	/// </summary>
	/// <remarks>
	/// <para>The SegmentedImage is a very useful class and it is used in many NUISkin 
	/// based objects like NControl and its descendents. The main purpose of 
	/// SegmentedImage is to give the control size of UI elements to be scaled as per requirement. 
	/// SegmentedImage is also used to selectively scale the bitmap of UI elements.</para>
	/// <para>The image painting in the segmentedimage is arranged based on the Margin. 
	/// The margin is used to partition the original image into 9 segment parts. The 
	/// image can be stretched to give the size of the control. But if a UI element is stretched and not 
	/// enhanced to be displayed in the size of the control, then we have to organize the 
	/// margin such that each segmented of the image is displayed normally. </para>
	/// <para>In the SegmentedImage control, you can partition the image in 9 parts : SegmentTopLeft, 
	/// SegmentTop, SegmentTopRight, SegmentRight,SegmentBottomRight, SegmentBottom, 
	/// SegmentBottomLeft, SegmentLeft and SegmentInner.</para>
	/// </remarks>    
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class NSegmentedImage : N2DShape, INAttributeObserver, INReferenceProvider, IDisposable
	{
		#region Events
		/// <summary>
		/// Adds and removes handlers for the PropertyChanged event of NSegmentedImage.		
		/// </summary>
		/// <remarks>
		/// The PropertyChanged event is raised whenever the value of a property of a NSegmentedImage has changed.
		/// </remarks>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion		


		#region IDisposable implementation

		/// <summary>
		/// Releases any resources allocated by the object.
		/// </summary>	
		public void Dispose()
		{	
			// Dispose releases the source image and each segment's ImagePart bitmap. The object
			// should not be painted afterwards.
			if(m_Image != null)
			{
				m_Image.Dispose();
			}


			foreach (NImageSegment oSegment in m_arrSegments)
			{
				oSegment.Dispose();
			}
		}
		#endregion

		#region INReferenceProvider Members
		/// <summary>
		/// Provides a reference to this object that can be used by other objects.
		/// </summary>
		/// <param name="referenceType">Specifies the type of the requested reference.</param>
		/// <returns>Returns this object if it is an instance of the specified type, otherwise null.</returns>
		/// <remarks>
		/// <para>You can provide a reference only to objects of the same type that are derived from the current 
		/// type or to an implemented interface, otherwise the method returns null reference.</para>
		/// </remarks>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual object ProvideReference(Type referenceType)
		{
			// Matches this object's own type, any base type, or any implemented interface.
			// Example: a request for IDisposable returns this.
			if(referenceType.IsInstanceOfType(this))
			{
				return this;
			}
			else
			{
				return null;
			}
		}
		#endregion

		#region INAttribute Members
		/// <summary>
		/// Should return true, if a property with the specified name belonging to an attribute
		/// of the specified type can be changed, otherwise the method should return false;
		/// </summary>
		/// <param name="attributeFullName">Specifies the full name of the changing attribute</param>
		/// <param name="propertyName">Specifies the name of the property that is changing.</param>
		/// <param name="newValue">Specifies the new value for the property that is changing.</param>
		bool INAttributeObserver.OnAttributePropertyChanging(string attributeFullName, string propertyName, object newValue)
		{
			// Margin changes are never vetoed.
			return true;
		}
	
		/// <summary>
		/// Called by an NAttribute instance when a property of one of its child attributes has changed.
		/// </summary>
		/// <param name="attributeFullName">Specifies the full name of the changing attribute</param>
		/// <param name="propertyName">Specifies the name of the property that is changing.</param>
		void INAttributeObserver.OnAttributePropertyChanged(string attributeFullName, string propertyName)
		{
			// Invalidate the segments so they will be re-created
			UpdateSegments();

			// Notify for changes
			NotifyPropertyChange("Padding");			
		}

		/// <summary>
		/// Called by an NAttribute instance when a child attribute has been changed.		
		/// </summary>
		/// <param name="attributeFullName">Specifies the full name of the changing attribute</param>
		void INAttributeObserver.OnAttributeChanged(string attributeFullName)
		{
		}
		#endregion

		#region Painting methods
		/// <summary>
		/// Paints graphics on the specified render device.
		/// </summary>
		/// <param name="device">Specifies the render device on which to paint.</param>
		/// <param name="rect">Specifies the rectangle in which painting should occur.</param>
		public override void Paint(l11lIlIIll device, NRectangleF rect)
		{							
			// Coordinates are truncated to int, not rounded, so 10.7 becomes 10.
			Rectangle r = new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
			// This overload assumes the device is an l1lI11lI11; any other device throws
			// InvalidCastException here.
			Paint(((l1lI11lI11)device).Graphics, r);			
		}
		public void Paint(Graphics g, Rectangle r)
		{
			Paint(g, r, ImageSegment.All);
		}
		/// <summary>
		/// This method can be used to paint the image represented by the SegmentedImage 
		/// using the GDI+ Graphics object. The image will be painted in the Rectangle 
		/// struct passed to the method.
		/// </summary>
		/// <param name="g">A Graphics object on which to paint the segmented image.</param>
		/// <param name="r">A rectangle struct which defines the area in which the image will be painted.</param>
		/// <param name="segments">Specifies which image segments will be painted.</param>
		/// <remarks>
		/// <para>The image drawn using this method is based on the SizeMode and UseSegmentedStretch 
		/// setting of segmentedimage.</para>
		/// <para>The image is drawn in different ways depending on the SizeMode property of 
		/// the SegmentedImage object.</para>
		/// </remarks>
		public void Paint(Graphics g, Rectangle r, ImageSegment segments)
		{
			// do not paint if no image is present
			if(m_Image == null)
			{
				// With no image, nothing is painted in any size mode.
				return;
			}

			// lock the image segmented stretch methods to prevent multithread
			// access;
			lock(this)		
			{
				switch(SizeMode)
				{
					case ImageSizeMode.None:
					{
						// draw the image centered in its original size
						Size szImage = m_Image.Size;
						// SizeMode None draws at the image's own size, centred; a target smaller
						// than the image crops nothing and lets it overflow r.
						Rectangle rcCentered = NLayoutHelper.CenterRect(r, szImage);
						g.DrawImage(m_Image, rcCentered);
						break;
					}
					case ImageSizeMode.Stretch:
					{
						// check if the control specifies to use segmented stretch
						// if not perform simple stretch
						if(!UseSegmentedStretch)
						{
							g.DrawImage(m_Image, r);				
						}
						else
						{
							// Nine-part stretch: the corners keep their margin size, the edges
							// stretch along one axis, and the inner part stretches along both.
							int nCount = m_arrSegments.Length;
							for(int i = 0; i < nCount; i++)
							{
								NImageSegment oSegment = m_arrSegments[i];

								// recalc the segment
								oSegment.Update(r, m_Margins);
												
								Rectangle rcTo = oSegment.DestinationRect;
												
								// Empty or inverted destinations occur when the margins exceed the
								// target size. GDI+ would mirror or reject them, so they are
								// skipped.
								if(rcTo.Width <= 0 || rcTo.Height <= 0 || !oSegment.Visible)
								{
									continue;
								}
												
								// Each segment carries a single bit, so a mask such as
								// ImageSegment.All or a combination of bits selects which parts
								// are drawn.
								if((oSegment.Segment & segments) == 0)
								{
									continue;
								}

								// get the source rectangle
								Rectangle rcFrom = oSegment.SourceRect;

								// draw the image part based on the src and destination rectangle (the
								// three-point form: libgdiplus ignores the scale of the rectangle form
								// when one side keeps its size)
								g.DrawImage(m_Image, new Point[] { rcTo.Location, new Point(rcTo.Right, rcTo.Top), new Point(rcTo.Left, rcTo.Bottom) }, rcFrom, GraphicsUnit.Pixel);
							}			
						}						
						break;
					}
					case ImageSizeMode.Tile:
					{
						// The texture is anchored at the rectangle's origin through the transform.
						// Without it, the tile pattern would align to the device origin and shift
						// as the control moves.
						TextureBrush oBrush = new TextureBrush(m_Image, WrapMode.Tile);
						
						Matrix oMat = new Matrix();
						oMat.Translate(r.X, r.Y);
						oBrush.Transform = oMat;


						// Draw the rectangle with the texture brush
						g.FillRectangle(oBrush, r);

						// The brush and matrix are created on every paint and are released here.
						// An exception in FillRectangle would skip these calls.
						oBrush.Dispose();
						oMat.Dispose();
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// This method returns one of the 9 segments that the current image is divided
		/// onto.
		/// </summary>
		/// <param name="segment">Specifies part of the image to be returned.</param>
		/// <returns>It returns the NImageSegment for the specified part or null if none is found.</returns>
		public NImageSegment GetSegment(ImageSegment segment)
		{
			int nCount = m_arrSegments.Length;
			for(int i = 0; i < nCount; i++)
			{
				NImageSegment oSegment = m_arrSegments[i];
				
				if(oSegment.Segment == segment)
				{
					return oSegment;
				}
			}
		
			// Returns null only for a flag that is not one of the nine single-bit values, for
			// example a combined mask.
			return null;			
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// This method can be used to quickly set the image margins.
		/// </summary>
		/// <param name="left">Specifies the left margin.</param>
		/// <param name="top">Specifies the top margin.</param>
		/// <param name="right">Specifies the right margin.</param>
		/// <param name="bottom">Specifies the bottom margin.</param>
		public void SetMargins(int left, int top, int right, int bottom)
		{
			// Normalize
			if(left < 0)
			{
				left = 0;
			}

			if(top < 0)
			{
				top = 0;
			}

			if(right < 0)
			{
				right = 0;
			}

			if(bottom < 0)
			{
				bottom = 0;
			}

			// Update				
			m_Margins.m_Left = left;
			m_Margins.m_Right = right;
			m_Margins.m_Top = top;
			m_Margins.m_Bottom = bottom;

			// SetMargins raises no PropertyChanged itself. Margin changes made through the
			// NPadding observer path notify "Padding" instead.
			UpdateSegments();
		}

		#endregion

		#region Protected Methods
		protected virtual void NotifyPropertyChange(string propName)
		{
			// While the lock counter is above zero, notifications are dropped, not queued, so
			// listeners miss changes made during the lock.
			if(m_iLockEvents > 0)
			{
				return;
			}

			if(PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
			}
		}
		#endregion
		
		#region Internal Methods
		/// <summary>
		/// With this method we initialize the 9 image segments which are used when the 
		/// image is drawn in the segmented mode.
		/// </summary>	
		internal void InitializeSegments()
		{
			// Always exactly nine segments. Paint and GetSegment iterate this array and assume it
			// is never null.
			m_arrSegments = new NImageSegment[9];

			for (int i = 0; i < 9; i++)
			{
				NImageSegment oSegment = new NImageSegment();
				// Gives each segment a distinct power-of-two flag (1, 2, 4 ... 256). The mask test
				// in Paint and the lookup in GetSegment both rely on every flag being unique.
				oSegment.Segment = (ImageSegment)Math.Pow(2, i);

				m_arrSegments[i] = oSegment;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// The Image property is the source image.
		/// </summary>
		[DescriptionAttribute("Gets or sets the image.")]			
        [DefaultValueAttribute(null)]    
		public Image Image
		{
			get
			{
				return m_Image;
			}
	
			set
			{
				// Reference comparison only. Assigning the same Image instance does nothing, even
				// if its pixels changed.
				if(m_Image == value)
				{
					return;
				}
	
				// The previous image is not disposed here; the caller keeps ownership of it.
				m_Image = value;
				UpdateSegments();
				
				NotifyPropertyChange("Image");
			}
		}
		/// <summary>
		/// The margin specifies the size of the 8 image sections which are not the 
		/// inner section of the image. They are used to calculate the way the image 
		/// should be segemented when drawn.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DescriptionAttribute("Gets the NPadding object which specifies the margins of the object.")]			
		public virtual NPadding Margins
		{
			get
			{
				return m_Margins;
			}
		}

		private bool ShouldSerializeMargins()
		{
			return NUISystem.ShouldSerializeObject(m_Margins);
		}

		/// <summary>
		/// The SizeMode property defines the stretch behavior of the image based 
		/// on the ImageSizeMode enumeration.
		/// </summary>
	
		[DescriptionAttribute("Gets or sets the a value which specifies how the image is treated.")]			
        [DefaultValueAttribute(ImageSizeMode.Stretch)]    
		public ImageSizeMode SizeMode
		{								  
			get
			{
				return m_eSizeMode;
			}
	
			set
			{					
				if(m_eSizeMode == value)
				{
					return; 
				}
	
				m_eSizeMode = value;
				NotifyPropertyChange("SizeMode"); 
			}
		}

		/// <summary>
		/// By default if the SizeMode property is set to ImageSizeMode.Stretch then the 
		/// painting is performed in the segmented stretch mode. 
		/// If another behavior is needed you can set the UseSegmentedStretch property to false.
		/// </summary>
		[DefaultValueAttribute(true)]
		[DescriptionAttribute("Gets or sets the a value whether segmented stretch to be used if SizeMode is ImageSizeMode.Stretch")]			
		public bool UseSegmentedStretch
		{						  
			get
			{
				return m_bSegmentedStretch;
			}
			
			set
			{							   
				if(m_bSegmentedStretch == value)
				{
					return; 
				}
				
				m_bSegmentedStretch = value;
				NotifyPropertyChange("UseSegmentedStretch"); 
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether this object should lock its events.
		/// This property is used to temporarily disable events from the object.		
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[BrowsableAttribute(false)]
		public bool LockEvents
		{			
			set
			{
				// Keep track of multipple lockings
				m_iLockEvents = (value ? m_iLockEvents + 1 : m_iLockEvents - 1);

				if(m_iLockEvents < 0)
				{
					m_iLockEvents = 0;
				}
			}
			get
			{
				return m_iLockEvents > 0;
			}
		}
		#endregion

		#region Fields
		internal NPadding m_Margins;
		internal Image m_Image;	
		internal ImageSizeMode m_eSizeMode;   
		internal bool m_bSegmentedStretch;
		internal bool m_bCreateGraphicsPath;
		internal int m_iLockEvents;
		internal NImageSegment[] m_arrSegments;	
		private static object m_StaticLock = new object();
		#endregion

		#region Constructor
		public NSegmentedImage()
		{					  
			m_Margins = new NPadding();
			// Registers this object with the padding so margin edits reach the INAttributeObserver
			// callbacks.
			m_Margins.UpdateReferences(this);

			m_Image = null;
			m_eSizeMode = ImageSizeMode.Stretch;
			m_bSegmentedStretch = true;		
			m_bCreateGraphicsPath = true;

			// Create segments
			InitializeSegments();
		}

		#endregion
	}

	public class NImageSegment
	{
		public Rectangle[] TransparentPixels;		

		public Bitmap ImagePart;
		public bool Visible;
	
		internal Rectangle SourceRect;
		internal Rectangle DestinationRect;
		internal ImageSegment Segment;


		public NImageSegment()
		{
			SourceRect = Rectangle.Empty;
			DestinationRect = Rectangle.Empty;
			Segment = ImageSegment.Inner;
			Visible = true;
		}

		/// <summary>
		/// Recomputes only DestinationRect from the bounds and the four margin fields; SourceRect
		/// is left as it is. Example: bounds 100x40 at the origin with m_Left=5, m_Right=5,
		/// m_Top=3 and m_Bottom=3 make Inner (5,3,90,34), TopRight (95,0,5,3) and Bottom
		/// (5,37,90,3).
		/// </summary>
		public void Update(RectangleF bounds, NPadding margins)
		{
			float nRectTop = bounds.Top;
			float nRectLeft = bounds.Left;
			float nRectWidth = bounds.Width;
			float nRectHeight = bounds.Height;

			float nRectBottom = nRectTop + nRectHeight;

			// The horizontal and vertical margin totals are subtracted from the width and height
			// of the middle segments. When the margins add up to more than the bounds, the result
			// is zero or negative, and Paint skips that segment.
			float nMarginsHor = margins.m_Left + margins.m_Right;
			float nMarginsVer = margins.m_Top + margins.m_Bottom;

			RectangleF rcTo = RectangleF.Empty;

			switch(Segment)
			{
				#region Cases 
				case ImageSegment.TopLeft:
				{
					rcTo = new RectangleF(nRectLeft, nRectTop, margins.m_Left, margins.m_Top);
					break;
				}
				case ImageSegment.Top:
				{
					rcTo = new RectangleF(nRectLeft + margins.m_Left, nRectTop, nRectWidth - nMarginsHor, margins.m_Top);
					break;
				}
				case ImageSegment.TopRight:
				{
					rcTo = new RectangleF(nRectLeft + (nRectWidth - margins.m_Right), nRectTop, margins.m_Right, margins.m_Top);
					break;
				}
				case ImageSegment.Right:
				{
					rcTo = new RectangleF(nRectLeft + (nRectWidth - margins.m_Right), nRectTop + margins.m_Top, margins.m_Right, nRectHeight - nMarginsVer);
					break;
				}
				case ImageSegment.BottomRight:
				{
					rcTo = new RectangleF(nRectLeft + (nRectWidth - margins.m_Right), nRectBottom - margins.m_Bottom, margins.m_Right, margins.m_Bottom);
					break;
				}
				case ImageSegment.Bottom:
				{
					rcTo = new RectangleF(nRectLeft + margins.m_Left, nRectBottom - margins.m_Bottom, nRectWidth - nMarginsHor, margins.m_Bottom);
					break;
				}
				case ImageSegment.BottomLeft:
				{
					rcTo = new RectangleF(nRectLeft, nRectBottom - margins.m_Bottom, margins.m_Left, margins.m_Bottom);
					break;
				}
				case ImageSegment.Left:
				{
					rcTo = new RectangleF(nRectLeft, nRectTop + margins.m_Top, margins.m_Left, nRectHeight - nMarginsVer);
					break;
				}
				case ImageSegment.Inner:
				{
					rcTo = new RectangleF(nRectLeft + margins.m_Left, nRectTop + margins.m_Top, nRectWidth - nMarginsHor, nRectHeight - nMarginsVer);
					break;
				}
				#endregion
			}

			// Rounds to whole pixels for GDI+ drawing, so neighbouring segments can be off by one
			// pixel when the bounds are fractional.
			DestinationRect = Rectangle.Round(rcTo);			
		}

		internal void UpdateImage(Image img)
		{   
		}


		internal void SetImagePart(Bitmap bmp)
		{
			// The previous part is disposed before being replaced, so callers must not keep using
			// a bitmap they handed in earlier.
			if(ImagePart != null)
			{
				ImagePart.Dispose();
			}

			ImagePart = bmp;

			// A null bitmap clears the part but leaves the old TransparentPixels in place.
			if(bmp == null)
			{
				return;
			}

			TransparentPixels = NPathHelper.GetBitmapTransparentPixels(bmp, Color.Empty);
		}

		internal void Dispose()
		{		
			if(ImagePart != null)
			{
				ImagePart.Dispose();
			}
		}
	}

}

namespace Nevron.UI
{
	/// <summary>
	/// This class specifies a 5x5 pixel one pixel rounded rectangle.
	/// </summary>
	public class NOnePixelRoundedRect : N2DShape
	{
		#region Class Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public NOnePixelRoundedRect() : base()
		{
			m_vPoints = new NPointF[12];
		}
		#endregion

		/// <summary>
		/// Paints the rectangle with each corner pixel cut off (three points a corner); the far
		/// edges move in by one when a border is stroked.
		/// </summary>
		public override void Paint(l11lIlIIll device, NRectangleF rect)
		{
			// A fill alone is shifted a quarter pixel up and left and its far edges half a pixel in,
			// so no pixel centre falls on a corner step and all four corners lose their pixel alike.
			int inset = device.StrokeStyle == null ? 0 : 1;
			float o = inset == 0 ? 0.25f : 0;
			float l = rect.X - o, t = rect.Y - o, r = rect.X + rect.Width - inset - 2 * o, b = rect.Y + rect.Height - inset - 2 * o;
			float[] xy = { l + 1, t, r - 1, t, r - 1, t + 1, r, t + 1, r, b - 1, r - 1, b - 1,
				r - 1, b, l + 1, b, l + 1, b - 1, l, b - 1, l, t + 1, l + 1, t + 1 };
			for (int i = 0; i < 12; i++)
				m_vPoints[i] = new NPointF(xy[2 * i], xy[2 * i + 1]);

			device.Painter.PaintPolygon(m_vPoints);
		}

		#region LocalFields
		NPointF[] m_vPoints;
		#endregion
	}
}

namespace Nevron.UI
{
	/// <summary>
	/// This class represents a rounded rect shape.
	/// </summary>
	public class NRoundedRectShape : N2DShape
	{
		#region Painting methods

		/// <summary>
		/// Paints graphics on the specified render device.
		/// </summary>
		/// <param name="device">Specifies the render device on which to paint.</param>
		/// <param name="rect">Specifies the rectangle in which painting should occur.</param>
		public override void Paint(l11lIlIIll device, NRectangleF rect)
		{
			// The path is shared through the device and reset first, so it must not be held beyond
			// this call.
			GraphicsPath oPath = device.ReusableGraphicsPath;
			oPath.Reset();
			
			float x = rect.X;
			float y = rect.Y;
			// One is subtracted so the right and bottom edges fall inside the rectangle when
			// stroked.
			float w = rect.Width - 1;
			float h = rect.Height - 1;

			float x1 = x + w;
			float y1 = y + h;

			// The radius is capped at half the smaller side. Example: a 20x6 rect gives h=5,
			// Math.Round(2.5)=2, so the radius is 2 and the diameter is 4.
			float radius = Math.Min(m_iRadius, (float)Math.Round(Math.Min(w, h)/2));
			float diam = 2*radius;


			// First Arc
			RectangleF r = new RectangleF(x, y, diam, diam);				
			// The arcs and lines are added clockwise, starting at the top-left corner, so the
			// closed figure has no crossing segments.
			oPath.AddArc(r, 180, 90);

			//Top Line
			oPath.AddLine(x + radius, y, x1 - radius, y);


			// Second Arc
			r  = new RectangleF(x1 - diam, y, diam, diam);				
			oPath.AddArc(r, -90, 90);

			//Right Line
			oPath.AddLine(x1, y + radius, x1, y1 - radius);


			// Third Arc
			r = new RectangleF(x1 - diam, y1 - diam, diam, diam);
			oPath.AddArc(r, 0, 90);

			// Bottom Line
			oPath.AddLine(x1 - radius, y1, x + radius, y1);


			// Fourth Arc
			r = new RectangleF(x, y1 - diam, diam, diam);
			oPath.AddArc(r, 90, 90);

			// Left Line
			oPath.AddLine(x, y1 - radius, x, y + radius);
			oPath.CloseAllFigures();

			device.Painter.PaintPath(oPath);
		}
		#endregion

		#region Fields
		internal int m_iRadius;
		#endregion

		#region Constructor
		/// <summary>
		/// A default nullary constructor.
		/// </summary>
		public NRoundedRectShape() : base()
		{
			m_iRadius = 4;
		}
		#endregion

	}
}

namespace Nevron.UI
{
	/// <summary>
	/// This class represents an abstract user interface shape. It is extended by all shapes
	/// that provide a GraphicsPath representaion.
	/// </summary>
	public abstract class NUIShape : N2DShape, INUIShape
	{
		#region INUIShape Members

		public virtual GraphicsPath GetPath(NRectangleF rect)
		{
			return null;
		}

		#endregion
	}

}

namespace Nevron.UI
{
	/// <summary>
	/// This class specifies a 5x5 pixel two pixel rounded rect.
	/// </summary>
	public partial class NTwoPixelRoundedRect : NUIShape
	{
		#region Class Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public NTwoPixelRoundedRect() : base()
		{
			m_vPoints = new NPointF[8];
		}
		#endregion

		#region LocalFields
		NPointF[] m_vPoints;
		#endregion

		public override GraphicsPath GetPath(NRectangleF rect)
		{
			// prepare the points of the shape
			UpdatePoints(rect, 0);

			// create a path
			GraphicsPath oPath = new GraphicsPath();
			oPath.AddLines(NPointFList.ToPointFArray(m_vPoints));

			return oPath;
		}


		/// <summary>
		/// Paints graphics on the specified render device.
		/// </summary>
		/// <param name="device">Specifies the render device on which to paint.</param>
		/// <param name="rect">Specifies the rectangle in which painting should occur.</param>
		public override void Paint(l11lIlIIll device, NRectangleF rect)
		{
			// extend rect size by 2 pixels if drawing a border
			UpdatePoints(rect, device.StrokeStyle == null ? 0 : 1);

			// paint the polygon
			device.Painter.PaintPolygon(m_vPoints);	
		}
	}
}

namespace Nevron.UI
{
	/// <summary>
	/// Used to represent rectangles in UI, since most designs require a 
	/// little different stroke drawing
	/// </summary>
	public class NUIRectangleShape : NRectangleShape
	{
		/// <summary>
		/// Specifies the edges that must be painted
		/// </summary>
		public Edges m_Edges;

		/// <summary>
		/// Constructor
		/// </summary>
		public NUIRectangleShape()
		{
			m_Edges = Edges.All;
		}
		/// <summary>
		/// Displays the 2D shape on the specified device at the specified location.
		/// </summary>
		/// <param name="device">render device on which to display.</param>
		/// <param name="rect">Specifies the rectangle in which painting should occur.</param>
		/// <remarks>
		/// All 2D shape classes should override this method to perform specific painting.
		/// </remarks>
		public override void Paint(l11lIlIIll device, NRectangleF rect)
		{		
			NStrokeStyle style = device.StrokeStyle;

			float widthInPixels = 0;
			float sizeOffset = 0;

			if(style != null)
			{
				NLength strokeWidth = style.Width;
				widthInPixels = ((INLengthConverterProvider)device).LengthConverter.ConvertNLengthToPixels(strokeWidth);
				// Only a stroke exactly one pixel wide shrinks the figure by one, keeping the line
				// inside the bounds. Example: a 1 px stroke on 50x20 paints 49x19. Wider strokes
				// get no offset.
				sizeOffset = (widthInPixels == 1)? 1: 0;
			}


			// With no stroke, or with every edge requested, the base rectangle painting is used.
			// The per-edge path below runs only for a stroke that selects some edges.
			if(m_Edges == Edges.All || style == null)
			{
				rect.Width = rect.Width - sizeOffset;
				rect.Height = rect.Height - sizeOffset;
				
				base.Paint (device, rect);
			}
			else
			{
				// The stroke is removed for the fill so no full outline is drawn, then restored so
				// the chosen edges are drawn with it.
				device.StrokeStyle = null;
				device.Painter.PaintRectangle(rect);
				device.StrokeStyle = style;

				l111IlIl1I p = device.Painter;			
				
				NPointF p1;
				NPointF p2;

				float left = rect.X;
				float top = rect.Y;
				float bottom = rect.Bottom;
				float right = rect.Right;

				// borders painting order is very important :
				// do not change this order
				if((m_Edges & Edges.Left) == Edges.Left)
				{
					p1 = new NPointF(left, top);
					p2 = new NPointF(left, bottom - sizeOffset);

					p.PaintLine(p1, p2);
				}
				if((m_Edges & Edges.Top) == Edges.Top)
				{
					p1 = new NPointF(left, top);
					p2 = new NPointF(right - sizeOffset , top);

					p.PaintLine(p1, p2);
				}
				if((m_Edges & Edges.Right) == Edges.Right)
				{
					p1 = new NPointF(right - sizeOffset, top);
					p2 = new NPointF(right - sizeOffset, bottom - sizeOffset);

					p.PaintLine(p1, p2);
				}
				if((m_Edges & Edges.Bottom) == Edges.Bottom)
				{
					p1 = new NPointF(left, bottom - sizeOffset);
					p2 = new NPointF(right - sizeOffset, bottom - sizeOffset);

					p.PaintLine(p1, p2);
				}
			}
		}
	}
}

namespace Nevron.UI
{	
	/// <summary>
	/// The PredefinedShapes class contains a map of shapes, from predefined constants to corresponding N2DShape.
	/// </summary>
	public sealed class PredefinedShapes
	{
		#region Shapes
		/// <summary>
		/// Specifies shapes that are registered in a predefined maner.
		/// </summary>
		public enum Shapes
		{
			/// <summary>
			/// Specifies a rectangle.
			/// </summary>
			Rectangle,
			/// <summary>
			/// Specifies a smooth edge rectangle.
			/// </summary>
			SmoothEdgeRect,
			/// <summary>
			/// Specifies a cut edge rectangle.
			/// </summary>
			CutEdgeRect,
			/// <summary>
			/// Specifies a cut edge bar.
			/// </summary>
			CutEdgeBar,
			/// <summary>
			/// Specifies a pentagram.
			/// </summary>
			Pentagram,
			/// <summary>
			/// Specifies an arrow.
			/// </summary>
			Arrow,
			/// <summary>
			/// Specifies a cross.
			/// </summary>
			Cross,
			/// <summary>
			/// Specifies a diagonal cross.
			/// </summary>
			DiagonalCross,
			/// <summary>
			/// Specifies a diamond.
			/// </summary>
			Diamond,
			/// <summary>
			/// Specifies an ellipse.
			/// </summary>
			Ellipse,
			/// <summary>
			/// Specifies an intersected triangle.
			/// </summary>
			IntersectedTriangle,
			/// <summary>
			/// Specifies an inverted triangle.
			/// </summary>
			InvertedTriangle,
			/// <summary>
			/// Specifies a pie.
			/// </summary>
			Pie,
			/// <summary>
			/// Specifies a ring segemnt.
			/// </summary>
			RingSegment,
			/// <summary>
			/// Specifies a triangle.
			/// </summary>
			Triangle,
			/// <summary>
			/// Specifies a cut edge rect callout.
			/// </summary>
			CutEdgeRectCallout,
			/// <summary>
			/// Specifies an oval callout.
			/// </summary>
			OvalCallout,
			/// <summary>
			/// Specifies a rectangle callout.
			/// </summary>
			RectangleCallout,
			/// <summary>
			/// Specifies a smooth edge rect callout.
			/// </summary>
			SmoothEdgeRectCallout,
			/// <summary>
			/// Specifies a one pixel rounded rectangle.
			/// </summary>
			/// <remarks>This object when rendered paints no outline, but some background fill.</remarks>
			OnePixelRoundedRect,
			/// <summary>
			/// Specifies a two pixel rounded rectangle.
			/// </summary>
			/// <remarks>This object when rendered paints some background fill and no outline.</remarks>
			TwoPixelRoundedRect,
			/// <summary>
			/// Specifies a rounded rect.
			/// </summary>
			RoundedRect,	
		}
		#endregion
		
		#region Constructor
		/// <summary>
		/// A nullary constructor.
		/// </summary>
		public PredefinedShapes()
		{
		}

		#endregion

		#region Registry
		/// <summary>
		/// This method will register a new shape in the registry
		/// </summary>
		public static void RegisterShape(int key, IN2DShape shape)
		{			
			// Registering an existing key replaces the previous shape, so the last registration
			// wins.
			if(m_arrShapes.ContainsKey(key))
			{
				m_arrShapes[key] = shape;
			}
			else
			{
				m_arrShapes.Add(key, shape);
			}			
		}
		/// <summary>
		/// This method will return the 2D Shape with the specified key or null
		/// </summary>
		public static IN2DShape GetShape(int key)
		{
			// Enum values never registered, such as the callouts and RingSegment, return null.
			if(!m_arrShapes.ContainsKey(key))
			{
				return null;
			}

			return (IN2DShape)m_arrShapes[key];
		}
		#endregion

		#region Local fields
		/// <summary>
		/// This is a single static table shared by all callers, and the registered instances are
		/// shared too. Hashtable allows one writer together with many readers; concurrent
		/// registrations need outside locking.
		/// </summary>
		internal static Hashtable m_arrShapes = new Hashtable();
		#endregion

		#region Static constructor
		/// <summary>
		/// This is class constructor.
		/// </summary>
		static PredefinedShapes()
		{
			// Keys are the Shapes enum values cast to int, so reordering that enum changes which
			// shape each stored number refers to.
			RegisterShape((int)Shapes.Rectangle, new NUIRectangleShape());
			RegisterShape((int)Shapes.CutEdgeRect, new NCutEdgeRectShape());
			RegisterShape((int)Shapes.SmoothEdgeRect,new NSmoothEdgeRectShape());
			RegisterShape((int)Shapes.CutEdgeBar,new NCutEdgeBarShape());
			RegisterShape((int)Shapes.Pentagram,new NPentagramShape());
			RegisterShape((int)Shapes.Arrow,new NArrowShape());
			RegisterShape((int)Shapes.Cross,new NCrossShape());
			RegisterShape((int)Shapes.DiagonalCross,new NDiagonalCrossShape());
			RegisterShape((int)Shapes.Diamond,new NDiamondShape());
			RegisterShape((int)Shapes.IntersectedTriangle,new NIntersectedTriangleShape());
			RegisterShape((int)Shapes.InvertedTriangle,new NInvertedTriangleShape());
			RegisterShape((int)Shapes.Pie,new NPieShape());
			RegisterShape((int)Shapes.Ellipse,new NEllipseShape());
			RegisterShape((int)Shapes.OnePixelRoundedRect, new NOnePixelRoundedRect());
			RegisterShape((int)Shapes.TwoPixelRoundedRect, new NTwoPixelRoundedRect());
			RegisterShape((int)Shapes.RoundedRect, new NRoundedRectShape());
		}
		#endregion
	}
}

namespace Nevron.UI
{	
	/// <summary>
	/// This class is used to setup various UI properties. It is mostly used to allow basic theme
	/// properties to be assigned through code.
	/// </summary>
	public class NUIStyle : NAttribute
	{
		#region Public Properties
		/// <summary>		
		/// The FillStyle used to Fill objects.
		/// </summary>
		public NFillStyle FillStyle
		{
			get
			{
				bool bValueSet;
				// Each property owns a fixed slot from 0 to 7 in the storage. A new property needs
				// an unused index, or it would overwrite another.
				object val = m_Storage.GetValue(0, out bValueSet);

				if(bValueSet)
				{
					return (NFillStyle)val;
				}			

				// An unset slot reads as null, not as a default style.
				return null;
			}
			set
			{
				// The change is abandoned without an error when OnPropertyChanging returns false.
				if(!OnPropertyChanging(Constants.PropFillStyle, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropFillStyle);			
				m_Storage.SetValue(0, value);
				
				OnPropertyChanged(Constants.PropFillStyle);
			}
		}
		/// <summary>
		/// The StrokeStyle used when painting objects.
		/// </summary>
		public NStrokeStyle StrokeStyle
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(1, out bValueSet);

				if(bValueSet)
				{
					return (NStrokeStyle)val;
				}			

				return null;
			}
			set
			{				
				if(!OnPropertyChanging(Constants.PropStrokeStyle, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropStrokeStyle);			
				m_Storage.SetValue(1, value);
				
				OnPropertyChanged(Constants.PropStrokeStyle);
			}
		}
		/// <summary>
		/// The TextStyle used for drawing text.
		/// </summary>
		public NTextStyle TextStyle
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(2, out bValueSet);

				if(bValueSet)
				{
					return (NTextStyle)val;
				}			

				return null;
			}
			set
			{				
				if(!OnPropertyChanging(Constants.PropTextStyle, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropTextStyle);			
				m_Storage.SetValue(2, value);
				
				OnPropertyChanged(Constants.PropTextStyle);
			}
		}
		/// <summary>
		/// The shadow to paint for the UI object.
		/// </summary>
		public NShadowStyle ShadowStyle
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(3, out bValueSet);

				if(bValueSet)
				{
					return (NShadowStyle)val;
				}			

				return null;
			}
			set
			{				
				if(!OnPropertyChanging(Constants.PropShadowStyle, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropShadowStyle);			
				m_Storage.SetValue(3, value);
				
				OnPropertyChanged(Constants.PropShadowStyle);
			}
		}
		/// <summary>
		/// The ImageFiltersStyle applied to the UI object.
		/// </summary>
		public NImageFiltersStyle ImageFiltersStyle
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(4, out bValueSet);

				if(bValueSet)
				{
					return (NImageFiltersStyle)val;
				}			

				return null;
			}
			set
			{				
				if(!OnPropertyChanging(Constants.PropImageFiltersStyle, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropImageFiltersStyle);			
				m_Storage.SetValue(4, value);
				
				OnPropertyChanged(Constants.PropImageFiltersStyle);
			}
		}
	
		/// <summary>
		/// The ColorTable is sepcial collection of colors used when painting the UI object.
		/// </summary>
		public NColorTable ColorTable
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(5, out bValueSet);

				if(bValueSet)
				{
					return (NColorTable)val;
				}			

				return null;
			}
			set
			{				
				// ColorTable takes its name from PropertyNames, while the other properties use
				// Constants.
				if(!OnPropertyChanging(PropertyNames.PropColorTable, value))
				{
					return;
				}
				
				RecordProperty(PropertyNames.PropColorTable);			
				m_Storage.SetValue(5, value);
				
				OnPropertyChanged(PropertyNames.PropColorTable);
			}
		}

		/// <summary>
		/// The shape used when painting the UI object.
		/// </summary>
		public IN2DShape Shape
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(6, out bValueSet);

				if(bValueSet)
				{
					return (IN2DShape)val;
				}			

				return null;
			}
			set
			{				
				if(!OnPropertyChanging(Constants.PropShape, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropShape);			
				m_Storage.SetValue(6, value);
				
				OnPropertyChanged(Constants.PropShape);
			}
		}

		public INTheme Theme
		{
			get
			{
				return m_Theme;
			}

		}		

		/// <summary>
		/// Allows to specify the graphics options on a per style class basis
		/// </summary>
		public NGraphicsOptions GraphicsOptions
		{
			get
			{
				bool bValueSet;
				object val = m_Storage.GetValue(7, out bValueSet);

				if(bValueSet)
				{
					return (NGraphicsOptions)val;
				}			

				return null;
			}
			set
			{				
				if(!OnPropertyChanging(Constants.PropGraphicsOptions, value))
				{
					return;
				}
				
				RecordProperty(Constants.PropGraphicsOptions);			
				m_Storage.SetValue(7, value);
				
				OnPropertyChanged(Constants.PropGraphicsOptions);
			}
		}

		#endregion		

		#region Public Methods
		/// <summary>
		/// This method updates the references held by the instance, so that they point to the new 
		/// instances provided by the provider.
		/// </summary>
		/// <param name="provider">Specifies a reference provider from which to take new references.</param>
		/// <remarks>
		/// UpdateReferences() is called on all attributes contained by the instance, so its important 
		/// that each implementation of UpdateReferences() first sets the desired reference and then calls 
		/// the base implementation.
		/// </remarks>
		public override void UpdateReferences(INReferenceProvider provider)
		{
			base.UpdateReferences (provider);
		}

		#endregion

		#region Data Members

		[NonSerialized]
		internal NSequentialPropertyStorage m_Storage;
		[NonSerialized]
		internal INTheme m_Theme;
		#endregion

		#region Class Constructor

		public NUIStyle()
		{
			// Sparse storage for the properties			
			m_Storage = new NSequentialPropertyStorage();
		}

		/// <summary>
		/// Empty is one shared instance, so setting a property on it affects every user of Empty.
		/// </summary>
		public static readonly NUIStyle Empty = new NUIStyle();
		#endregion
	}
}

namespace Nevron.UI
{
	/// <summary>
	/// This class does not do any real work other than to provide an empty implementation of all 
	/// virtual methods. It is designed to be overriden for classes that need to setup the general
	/// look style of theme parts.
	/// </summary>
	public abstract class NThemeStyleHelper
	{
		#region Class Constructor
		/// <summary>
		/// A parametresless construcotr. Leaves this Style undefined.
		/// </summary>
		public NThemeStyleHelper()
		{
		}
		/// <summary>
		/// A construcotr whose parameter specifies the class id.
		/// </summary>
		/// <param name="classId">Specifies the id of the ThemeClass to which this style will apply.</param>
		public NThemeStyleHelper(int classId)
		{
			m_iClass = classId;
		}

		#endregion

		#region Public Interface
		public virtual NUIStyle GetUIStyle(int stateId)
		{			
			// The base helper defines no style for any state; derived helpers override it.
			return null;
		}

		/// <summary>
		/// This method fills the parameter NColorTable with special theming colors.
		/// </summary>
		/// <param name="table">Specifies an NColorTable that is to be filled in with color table values specific to this style.</param>
		public virtual void FillColorTable(NColorTable table)
		{
		}

		/// <summary>
		/// This method is used to query various weakly typed properties relating to colors.
		/// </summary>
		/// <param name="hint">Specifies the color hint to query.</param>
		/// <param name="info">Specifies the part and state information.</param>
		/// <returns>The color for the specified hint, or Color.Empty.</returns>
		public virtual System.Drawing.Color GetColorHint(ColorHint hint, NPartStateInfo info)
		{
			// Color.Empty means no hint is defined.
			return System.Drawing.Color.Empty;
		}

		#endregion	

		#region Data Members						
		/// <summary>
		/// This property stores the Class with which this instance is associated.
		/// </summary>
		public int Class
		{
			get
			{
				return m_iClass;
			}			
		}
		/// <summary>
		/// This property stores the Part with which this instance is associated.
		/// </summary>
		public int Part
		{
			get
			{
				return m_iPart;
			}
			set
			{
				m_iPart = value;
			}
		}

		internal int m_iPart;
		internal int m_iClass;
		/// <summary>
		/// This field is used to store a reference to the theme that owns this object.
		/// </summary>
		[NonSerialized]
		internal INTheme m_Theme;
		#endregion
	}
}

namespace Nevron.UI.Themes.Office2003
{
	/// <summary>
	/// This class is a style helper of the Office2003 theme.
	/// </summary>
	internal class NOffice2003StyleHelper : NThemeStyleHelper
	{
		#region Class Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="classId">Specifies the id of the theme class to which this style will apply.</param>
		internal NOffice2003StyleHelper(int classId) : base(classId)
		{
		}
	
		#endregion

		/// <summary>
		/// A vertical gradient from the scheme's light to its dark face colour, outlined in the
		/// scheme's border colour; hot and pressed tool buttons take the orange highlight of every
		/// scheme.
		/// </summary>
		public override NUIStyle GetUIStyle(int stateId)
		{
			Color[] c = GetSchemeColors();
			Color light = c[0], dark = c[1];
			switch ((ToolItemButtonState)stateId)
			{
				case ToolItemButtonState.Hot:
				case ToolItemButtonState.Checked:
					light = Color.FromArgb(255, 244, 204);
					dark = Color.FromArgb(255, 208, 145);
					break;
				case ToolItemButtonState.Pressed:
				case ToolItemButtonState.CheckedHot:
					light = Color.FromArgb(254, 145, 78);
					dark = Color.FromArgb(255, 211, 142);
					break;
			}

			NUIStyle style = new NUIStyle();
			style.m_Theme = m_Theme;
			style.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant1, light, dark);
			style.StrokeStyle = new NStrokeStyle(1, c[2]);
			return style;
		}

		public override void FillColorTable(NColorTable table)
		{
			Color[] c = GetSchemeColors();
			table["Light"] = c[0];
			table["Dark"] = c[1];
			table["Border"] = c[2];
		}

		/// <summary>
		/// The light face, dark face and border colours of the colour scheme.
		/// </summary>
		internal Color[] GetSchemeColors()
		{
			switch (m_eColorScheme)
			{
				case ColorScheme.Olive:
					return new Color[] { Color.FromArgb(255, 255, 237), Color.FromArgb(181, 196, 143), Color.FromArgb(63, 93, 56) };
				case ColorScheme.Silver:
					return new Color[] { Color.FromArgb(249, 249, 255), Color.FromArgb(147, 145, 176), Color.FromArgb(124, 124, 148) };
				default:
					return new Color[] { Color.FromArgb(227, 239, 255), Color.FromArgb(123, 164, 224), Color.FromArgb(0, 45, 150) };
			}
		}

		internal ColorScheme m_eColorScheme;
	}
}
