/*
 * Exercises the diagram document model through its public calls. Most tests start from Build,
 * which returns a fresh document of four rectangles and two connectors and hands back every
 * element through out parameters. Each test then checks one area: layer edits, history, tree
 * walks, identifiers, graphs, filters or fitting the page to its content. AddRect gives each
 * rectangle a centred port and makes it the default port, which the connectors attach to, and
 * Connect adds the connector to the active layer before setting its ends. Names turns any node
 * sequence into one string of label texts, so order can be checked in a single comparison.
 */
using System;
using System.Collections;
using System.Drawing;
using Nevron.Diagram;
using Nevron.Diagram.DataStructures;
using Nevron.Diagram.Filters;
using Nevron.Diagram.Shapes;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Xunit;

namespace Nevron.Diagram.Tests
{
	public class DiagramTests
	{
		// A document built the way the web example builds one: rectangles with a default port on
		// the active layer, step connectors glued between them. A→B, A→C, D alone.
		static NDrawingDocument Build(out NShape a, out NShape b, out NShape c, out NShape d, out NLineShape ab, out NLineShape ac)
		{
			NDrawingDocument document = new NDrawingDocument();
			a = AddRect(document, "A", 0, 0);
			b = AddRect(document, "B", 0, 100);
			c = AddRect(document, "C", 200, 100);
			d = AddRect(document, "D", 400, 0);
			ab = Connect(document, a, b);
			ac = Connect(document, a, c);
			return document;
		}
		static NShape AddRect(NDrawingDocument document, string text, float x, float y)
		{
			NShape shape = new NRectangleShape(new NRectangleF(x, y, 140, 40));
			shape.Labels.DefaultLabel.Text = text;
			shape.CreateShapeElements(ShapeElementsMask.DefaultLabel);
			// The port sits at the shape's middle, so a connector glued here starts at the centre:
			// for A at (0,0,140,40) that is (70,20), as the history test expects.
			NDynamicPort port = new NDynamicPort(shape.UniqueId, ContentAlignment.MiddleCenter, DynamicPortGlueMode.NoGlue);
			shape.Ports.AddChild(port);
			shape.Ports.DefaultPortUniqueId = port.UniqueId;
			document.ActiveLayer.AddChild(shape);
			return shape;
		}
		static NLineShape Connect(NDrawingDocument document, NShape from, NShape to)
		{
			NStep3Connector connector = new NStep3Connector(true);
			// The connector joins the layer first and only then gets FromShape and ToShape.
			document.ActiveLayer.AddChild(connector);
			connector.FromShape = from;
			connector.ToShape = to;
			return connector;
		}
		/// <summary>
		/// Non-shapes and shapes without labels add nothing, so an empty or shape-free sequence
		/// yields an empty string.
		/// </summary>
		static string Names(IEnumerable nodes)
		{
			string s = "";
			foreach(object node in nodes)
			{
				NShape shape = node as NShape;
				if(shape != null && shape.Labels != null)
					s += shape.Labels.DefaultLabel.Text;
			}
			return s;
		}

		[Fact]
		public void LayerEditsFireNodeEventsAndParentsVeto()
		{
			NDrawingDocument document = new NDrawingDocument();
			NLayer layer = document.ActiveLayer;
			ArrayList events = new ArrayList();
			// Each handler casts the child to NShape and reads its label, so the log only works
			// while every inserted, removed or reordered child is a labelled shape.
			document.EventSinkService.NodeInserted += delegate(NChildNodeEventArgs e) { events.Add("+" + ((NShape)e.Child).Labels.DefaultLabel.Text); };
			document.EventSinkService.NodeRemoved += delegate(NChildNodeEventArgs e) { events.Add("-" + ((NShape)e.Child).Labels.DefaultLabel.Text); };
			document.EventSinkService.NodeIndexChanged += delegate(NChildNodeEventArgs e) { events.Add("~" + ((NShape)e.Child).Labels.DefaultLabel.Text); };

			NShape a = AddRect(document, "A", 0, 0);
			NShape b = AddRect(document, "B", 0, 0);
			// C is built by hand and inserted at index 0, ahead of A and B, which AddRect
			// appended, giving CAB.
			NShape c = new NRectangleShape(new NRectangleF(0, 0, 10, 10));
			c.Labels.DefaultLabel.Text = "C";
			layer.InsertChild(0, c);
			Assert.Equal("CAB", Names(layer.Children(null)));
			Assert.Same(layer, a.ParentNode);

			// Moving C to index 2 makes the order A B C; removing A then leaves BC and clears A's
			// parent.
			layer.SetChildIndex(c, 2);
			layer.RemoveChild(a);
			Assert.Equal("BC", Names(layer.Children(null)));
			Assert.Null(a.ParentNode);
			// One event per edit, in call order: two appends, the insert, the index change and the
			// removal.
			Assert.Equal("+A +B +C ~C -A", string.Join(" ", (string[])events.ToArray(typeof(string))));

			// a layer holds shapes only, a document layers only
			Assert.Throws<InvalidOperationException>(() => layer.AddChild(new NDynamicPort(Guid.Empty, ContentAlignment.TopLeft, DynamicPortGlueMode.NoGlue)));
			Assert.Throws<InvalidOperationException>(() => document.AddChild(new NRectangleShape()));
			// The refused additions left the layer unchanged.
			Assert.Equal(2, layer.ChildrenCount(null));
		}

		[Fact]
		public void IdsTransactionsUndoAndRedo()
		{
			NShape a, b, c, d; NLineShape ab, ac;
			NDrawingDocument document = Build(out a, out b, out c, out d, out ab, out ac);
			NDocumentHistoryService history = document.HistoryService;

			// Ids differ per element, and both id kinds resolve back to the same instance, ports
			// included.
			Assert.NotEqual(a.Id, b.Id);
			Assert.Same(b, document.GetElementFromId(b.Id));
			Assert.Same(b, document.GetElementFromUniqueId(b.UniqueId));
			Assert.Same(a.Ports.DefaultPort, document.GetElementFromUniqueId(a.Ports.DefaultPortUniqueId));
			// unregistering an element that holds no id (-1) leaves the numbering as it was
			document.UnregisterElement(new NRectangleShape());
			// E gets a real id, showing that numbering still works after the unregister call.
			Assert.NotEqual(-1, AddRect(document, "E", 0, 0).Id);

			// a move in a transaction that is rolled back leaves the bounds as they were
			document.StartTransaction("Move");
			// Inside the transaction the move shows at once; only Rollback takes it back.
			a.Reposition(CoordinateSystem.Pin, new NPointF(500, 500));
			Assert.Equal(new NPointF(500, 500), a.PinPoint);
			document.Rollback();
			Assert.Equal(new NRectangleF(0, 0, 140, 40), a.Bounds);

			// a committed move undoes and redoes; the glued connector follows
			document.StartTransaction("Move");
			// Shifting A by (10,20) moves its centre from (70,20) to (80,40), and the glued start
			// point of ab follows.
			a.Translate(10, 20);
			Assert.True(document.Commit());
			Assert.Equal(new NPointF(80, 40), ab.StartPoint);
			Assert.True(history.CanUndo());
			Assert.True(history.Undo());
			Assert.Equal(new NRectangleF(0, 0, 140, 40), a.Bounds);
			Assert.Equal(new NPointF(70, 20), ab.StartPoint);
			Assert.True(history.CanRedo());
			Assert.True(history.Redo());
			Assert.Equal(new NRectangleF(10, 20, 140, 40), a.Bounds);

			// removing all children is one step; undo brings back copies with the same unique ids,
			// and the connectors glue to them again
			int count = document.ActiveLayer.ChildrenCount(null);
			document.ActiveLayer.RemoveAllChildren();
			Assert.Equal(0, document.ActiveLayer.ChildrenCount(null));
			Assert.True(history.Undo());
			Assert.Equal(count, document.ActiveLayer.ChildrenCount(null));
			// The restored elements are looked up by unique id because the layer now holds copies,
			// not a and ab.
			NShape a2 = (NShape)document.GetElementFromUniqueId(a.UniqueId);
			NLineShape ab2 = (NLineShape)document.GetElementFromUniqueId(ab.UniqueId);
			Assert.Same(a2, ab2.FromShape);
			Assert.Equal(new NRectangleF(10, 20, 140, 40), a2.Bounds);

			// the depth limit trims the oldest steps
			history.MaxUndoLevels = 1;
			Assert.Single(history.UndoStack);
		}

		[Fact]
		public void TreeQueriesAndWalks()
		{
			NShape a, b, c, d; NLineShape ab, ac;
			NDrawingDocument document = Build(out a, out b, out c, out d, out ab, out ac);
			NLayer layer = document.ActiveLayer;

			// With a null filter all six children count: four rectangles and two connectors.
			Assert.Equal(6, layer.ChildrenCount(null));
			Assert.Equal("ABCD", Names(layer.Children(NFilters.Shape2D)));
			// Depth -1 searches without limit; depth 0 reaches nothing below the document, so no
			// shapes are counted.
			Assert.Equal(4, document.DescendantsCount(NFilters.Shape2D, -1));
			Assert.Equal(0, document.DescendantsCount(NFilters.Shape2D, 0));
			Assert.True(document.IsDescendant(a.Ports.DefaultPort, -1));
			// At depth 1 only the document's direct children are searched, and the port lies
			// further down.
			Assert.False(document.IsDescendant(a.Ports.DefaultPort, 1));

			ArrayList walk = new ArrayList();
			// The layer is not a 2D shape, yet its children are listed, so the filter selects what
			// is returned, not where the walk goes.
			NNodeTreeEnumerator en = new NNodeTreeEnumerator(document, NFilters.Shape2D, -1, TreeTraversalOrder.BreadthFirst);
			while(en.MoveNext())
				walk.Add(en.Current);
			Assert.Equal("ABCD", Names(walk));

			// pre-order: a shape before its labels; post-order: after them
			walk.Clear();
			// Without a filter the start node itself comes first in pre-order and last in
			// post-order.
			en = new NNodeTreeEnumerator(layer, null, -1, TreeTraversalOrder.DepthFirstPreOrder);
			while(en.MoveNext())
				walk.Add(en.Current);
			Assert.Same(layer, walk[0]);
			Assert.Same(a, walk[1]);
			walk.Clear();
			en = new NNodeTreeEnumerator(layer, null, -1, TreeTraversalOrder.DepthFirstPostOrder);
			while(en.MoveNext())
				walk.Add(en.Current);
			Assert.Same(layer, walk[walk.Count - 1]);
			Assert.True(walk.IndexOf(a) > walk.IndexOf(a.Labels.DefaultLabel));

			walk.Clear();
			// Depth 1 limits the reverse walk to the layer's children, read from last to first (ac
			// ab D C B A), of which the filter keeps DCBA.
			NReverseNodeTreeEnumerator rev = new NReverseNodeTreeEnumerator(layer, NFilters.Shape2D, 1, TreeTraversalOrder.DepthFirstPreOrder);
			while(rev.MoveNext())
				walk.Add(rev.Current);
			Assert.Equal("DCBA", Names(walk));
		}

		[Fact]
		public void IdentifiersFindTheElement()
		{
			NShape a, b, c, d; NLineShape ab, ac;
			NDrawingDocument document = Build(out a, out b, out c, out d, out ab, out ac);
			NLabel label = c.Labels.DefaultLabel;

			// The plain identifier carries only the label's id and the hierarchical one its place
			// in the tree; after a trip through text both must lead back to the same label.
			string id = new NElementIdentifier(label.Id).ToString();
			Assert.Same(label, NIdentifier.FromString(id).FindInDocument(document));
			string path = new NHierarchicalIdentifier(label).ToString();
			Assert.Same(label, NIdentifier.FromString(path).FindInDocument(document));
		}

		[Fact]
		public void GraphsAndTrees()
		{
			NShape a, b, c, d; NLineShape ab, ac;
			NDrawingDocument document = Build(out a, out b, out c, out d, out ab, out ac);

			// The connectors split the shapes into two components: A, B and C joined by ab and ac,
			// and D on its own.
			NGraph[] graphs = NGraph.FromShapes(document.ActiveLayer.Children(null));
			Assert.Equal(2, graphs.Length);
			Assert.Equal(3, graphs[0].Vertices.Count);
			// Connectors are parts of the graph too, and GetPartFromShape maps them back to their
			// shapes; D belongs to the other graph.
			Assert.Same(ab, graphs[0].GetPartFromShape(ab).Shape);
			Assert.Null(graphs[0].GetPartFromShape(d));
			Assert.Single(graphs[1].Vertices);
			NGraphVertex va = (NGraphVertex)graphs[0].GetPartFromShape(a);
			// A's neighbours are B and C, one per connector.
			Assert.Equal(2, va.NeighbourVertices.Count);

			// shapes that were not passed are reached through the connectors
			NGraph[] fromA = NGraph.FromShapes(new NNodeList(new NShape[] { a }));
			Assert.Single(fromA);
			Assert.Equal(3, fromA[0].Vertices.Count);

			// The tree is rooted at A, with B and C as children in the order the connectors were
			// made.
			NTree tree = graphs[0].CreateTopoligicalOrderTree();
			Assert.Same(a, tree.Root.Shape);
			Assert.Equal("BC", Names(new NShape[] { tree.Root.Children[0].Shape, tree.Root.Children[1].Shape }));
			// roots have no incoming edge, even when the graph was entered at a leaf
			Assert.Same(a, NGraph.FromShapes(new NNodeList(new NShape[] { c }))[0].CreateTopoligicalOrderTree().Root.Shape);

			// B has no outgoing connector, so its tree is B alone; A's tree reaches C through ac.
			NTree sub = NTree.FromShape(b);
			Assert.Same(b, sub.Root.Shape);
			Assert.Single(sub.Vertices);
			Assert.True(NTree.FromShape(a).ContainsShape(c));
			// A connector cannot root a tree, so FromShape returns null.
			Assert.Null(NTree.FromShape(ab));
		}

		[Fact]
		public void Filters()
		{
			NShape a, b, c, d; NLineShape ab, ac;
			NDrawingDocument document = Build(out a, out b, out c, out d, out ab, out ac);

			Assert.True(NFilters.ValidBounds.Filter(a));
			// An empty rectangle fails ValidBounds, and a connector is not a 2D shape.
			Assert.False(NFilters.ValidBounds.Filter(new NRectangleShape(NRectangleF.Empty)));
			Assert.False(NFilters.Shape2D.Filter(ab));
			Assert.True(NFilters.GraphVertex.Filter(a));
			// A fresh rectangle, without the port and layer that AddRect gives a, is not a graph
			// vertex.
			Assert.False(NFilters.GraphVertex.Filter(new NRectangleShape(new NRectangleF(0, 0, 5, 5))));

			// The and-filter passes only when every added filter passes.
			NAndFilter filter = new NAndFilter();
			filter.Add(NFilters.ValidBounds);
			filter.Add(NFilters.PermissionMoveX);
			Assert.True(filter.Filter(a));
			// Clearing MoveX alone makes PermissionMoveX fail, and so the and-filter, while MoveY
			// still passes.
			a.Permissions = ShapePermissions.All & ~ShapePermissions.MoveX;
			Assert.False(filter.Filter(a));
			Assert.True(NFilters.PermissionMoveY.Filter(a));
		}

		[Fact]
		public void SizeToContentMovesContentToThePadding()
		{
			NShape a, b, c, d; NLineShape ab, ac;
			NDrawingDocument document = Build(out a, out b, out c, out d, out ab, out ac);
			// D is removed so the content is A, B and C only; after the shift they span x 50..390
			// and y 30..170, which is 340 by 140.
			document.ActiveLayer.RemoveChild(d);
			foreach(NShape shape in new NShape[] { a, b, c })
				shape.Translate(50, 30);

			// Margins of 20 move the content to (20,20) and make the page 340+40 by 140+40, which
			// is 380 by 180; the 10 by 10 minimum is smaller and plays no part.
			document.SizeToContent(new NSizeF(10, 10), new NMargins(20));
			Assert.Equal(new NRectangleF(20, 20, 340, 140), document.ContentBounds);
			Assert.Equal(new NRectangleF(0, 0, 380, 180), document.Bounds);

			// the minimal size wins over a smaller content; the parameterless form reuses the settings
			document.SizeToContent(new NSizeF(1000, 10), new NMargins(5));
			// Width is max(1000, 340+10) = 1000 and height is max(10, 140+10) = 150.
			Assert.Equal(new NRectangleF(0, 0, 1000, 150), document.Bounds);
			document.SizeToContent();
			Assert.Equal(new NRectangleF(5, 5, 340, 140), document.ContentBounds);

			// one undo step
			Assert.True(document.HistoryService.Undo());
			Assert.Equal(new NRectangleF(0, 0, 380, 180), document.Bounds);
			Assert.Equal(new NRectangleF(20, 20, 340, 140), document.ContentBounds);
		}
	}
}
