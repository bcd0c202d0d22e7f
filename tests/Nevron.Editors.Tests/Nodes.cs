using System;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Editors.Tests
{
	// A shape that hands in its own editor, as INDomEditableNode expects of the caller.
	public class EditableShape : NRectangleShape, INDomEditableNode
	{
		public INDomNodeEditor DomNodeEditor
		{
			get { return new NNodePropertyGridEditorUC(); }
		}
	}

	static class Nodes
	{
		public static readonly Type ShapeType = typeof(NRectangleShape);
		public const string ShapeName = "Rectangle Shape";

		// The active layer of a new drawing document, holding count rectangles.
		public static INNodeComposite Layer(int count)
		{
			NLayer layer = new NDrawingDocument().ActiveLayer;
			for(int i = 0; i < count; i++)
				layer.AddChild(new NRectangleShape(new NRectangleF(i * 50, 0, 40, 40)));
			return layer;
		}
	}
}
