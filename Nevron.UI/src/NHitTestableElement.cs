using System;
using System.Xml.Serialization;
using System.Drawing;

using Nevron.Dom;

namespace Nevron.UI
{
	/// <summary>
	/// Represents base class for all UI elements that hit tests are performed against them.
	/// Specific rendering implementation is defined by deriving classes.
	/// </summary>
	public abstract class NHitTestableElement : NBoundableElement
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public NHitTestableElement()
		{
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Tests whether a 2D location given by pt parameter hits the visual part(usually bounds) of this instance.
		/// You should never test hit with just a top-level element, because otherwise transparent objects will not be taken into account.
		/// You should always create a hit test context to do the testing. Use the INDocument.CreateHitTestContext if you have a document,
		/// or create a NHitTestContext manually if you use standalone UI controls.
		/// </summary>
		/// <param name="pt">The location in parent coordinates this element should be tested with.</param>
		/// <param name="context">The hit test context holding 0 or more nested hit test levels.</param>
		/// <returns>True if a hit is detected; otherwise false.</returns>
		public virtual bool HitTest(Point pt, NHitTestContext context)
		{
			// The point is in parent coordinates, the same space as m_Bounds.
			bool hit = m_Bounds.Contains(pt);
			INUIElement uiElement = m_Parent as INUIElement;
			// A top-level element, or one whose parent is not an INUIElement, is tested against
			// its own bounds only.
			if ( null == uiElement )
				return hit;
			if(hit)
				return uiElement.Bounds.Contains(pt);
			return false;
		}
		/// <summary>
		/// Determines whether this instance is contained into the specified 2D rectangle.
		/// </summary>
		/// <param name="bounds">The rectangle to test this instance against.</param>
		/// <param name="context">The hit test context holding 0 or more nested hit test levels.</param>
		/// <returns>True if the object is into the rectangle; otherwise false.</returns>
		public virtual bool HitTest(Rectangle bounds, NHitTestContext context)
		{
			// The base rectangle test never reports containment; derived classes supply the real
			// test.
			return false;
		}
		#endregion
	}
}
