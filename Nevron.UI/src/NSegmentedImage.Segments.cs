using System;
using System.Drawing;

namespace Nevron.UI
{
	public partial class NSegmentedImage
	{
		/// <summary>
		/// Cuts the image into its nine source parts by the margins: each segment's source rectangle
		/// is its place within the image's own bounds.
		/// </summary>
		internal void UpdateSegments()
		{
			if (m_arrSegments == null)
				return;

			RectangleF imageBounds = m_Image == null ? RectangleF.Empty : new RectangleF(PointF.Empty, m_Image.Size);
			foreach (NImageSegment segment in m_arrSegments)
			{
				segment.Update(imageBounds, m_Margins);
				segment.SourceRect = segment.DestinationRect;
			}
		}
	}
}
