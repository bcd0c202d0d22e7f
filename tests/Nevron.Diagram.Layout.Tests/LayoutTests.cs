using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.Diagram.DataStructures;
using Nevron.Diagram.Filters;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Xunit;

namespace Nevron.Diagram.Layout.Tests
{
	public class LayoutTests
	{
		readonly NDrawingDocument m_Document = new NDrawingDocument();

		NShape Shape(float x, float y, float width, float height)
		{
			NShape shape = new NRectangleShape(new NRectangleF(x, y, width, height));
			m_Document.ActiveLayer.AddChild(shape);
			return shape;
		}

		void Connect(NShape from, NShape to)
		{
			NLineShape line = new NLineShape();
			m_Document.ActiveLayer.AddChild(line);
			line.FromShape = from;
			line.ToShape = to;
		}

		static NNodeList List(params NShape[] shapes)
		{
			return new NNodeList(shapes);
		}

		static bool Overlap(NRectangleF a, NRectangleF b)
		{
			return a.X < b.Right && b.X < a.Right && a.Y < b.Bottom && b.Y < a.Bottom;
		}

		static float Distance(NShape a, NShape b)
		{
			NPointF p = a.Bounds.Center, q = b.Bounds.Center;
			return (float)Math.Sqrt((p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y));
		}

		// The bounds in tree terms: span position, expand position (growing away from the root), span size, expand size
		static float[] TreeTerms(NRectangleF r, TreeLayoutExpand expand)
		{
			switch (expand)
			{
				case TreeLayoutExpand.TopToBottom: return new[] { r.X, r.Y, r.Width, r.Height };
				case TreeLayoutExpand.BottomToTop: return new[] { r.X, -r.Bottom, r.Width, r.Height };
				case TreeLayoutExpand.LeftToRight: return new[] { r.Y, r.X, r.Height, r.Width };
				default: return new[] { r.Y, -r.Right, r.Height, r.Width };
			}
		}

		[Theory]
		[InlineData(TreeLayoutExpand.TopToBottom)]
		[InlineData(TreeLayoutExpand.BottomToTop)]
		[InlineData(TreeLayoutExpand.LeftToRight)]
		[InlineData(TreeLayoutExpand.RightToLeft)]
		public void TreeLayoutPlacesLevelsAndCentresTheRootInEachDirection(TreeLayoutExpand expand)
		{
			NShape root = Shape(300, 300, 60, 40);
			NShape[] children = { Shape(10, 200, 40, 30), Shape(400, 10, 40, 30), Shape(120, 90, 30, 20) };
			NShape grandChild = Shape(250, 20, 30, 20);
			foreach (NShape child in children)
				Connect(root, child);
			Connect(children[0], grandChild);
			NRectangleF[] before = children.Concat(new[] { root, grandChild }).Select(s => s.Bounds).ToArray();

			NTreeLayout layout = new NTreeLayout(m_Document);
			layout.Expand = expand;
			Assert.True(layout.Layout(List(root)));

			float[] r = TreeTerms(root.Bounds, expand);
			float[][] c = children.Select(s => TreeTerms(s.Bounds, expand)).ToArray();
			float[] g = TreeTerms(grandChild.Bounds, expand);
			for (int i = 0; i < 3; i++)
			{
				// the level is as thick as its thickest shape; the others are centred in it
				Assert.Equal(r[1] + r[3] + layout.ExpandSpacing + c[0][3] / 2, c[i][1] + c[i][3] / 2, 3);
				if (i > 0)
					Assert.Equal(c[i - 1][0] + c[i - 1][2] + layout.SpanSpacing, c[i][0], 3);
			}
			Assert.Equal((c[0][0] + c[2][0] + c[2][2]) / 2, r[0] + r[2] / 2, 3);
			Assert.Equal(c[0][1] + c[0][3] + layout.ExpandSpacing, g[1], 3);
			Assert.Equal(c[0][0] + c[0][2] / 2, g[0] + g[2] / 2, 3);

			// one undo step restores the old bounds
			Assert.True(m_Document.HistoryService.Undo());
			Assert.Equal(before, children.Concat(new[] { root, grandChild }).Select(s => s.Bounds).ToArray());
		}

		[Fact]
		public void TreeLayoutSchemesAlignAndResize()
		{
			NShape root = Shape(0, 0, 100, 20);
			NShape a = Shape(0, 0, 20, 20), b = Shape(0, 0, 40, 30);
			Connect(root, a);
			Connect(root, b);

			// explorer: the children start at the parent's far edge
			NTreeLayout layout = new NTreeLayout(m_Document);
			layout.LoadScheme(TreeLayoutScheme.Explorer);
			layout.Layout(List(root));
			Assert.Equal(root.Bounds.Right, a.Bounds.X, 3);

			// equal sizes: span in the tree, expand in the level
			layout.LoadScheme(TreeLayoutScheme.Normal);
			layout.SpanResize = TreeLayoutSpanResize.EqualToMaxSizeInTree;
			layout.ExpandResize = TreeLayoutExpandResize.EqualToMaxSizeInLevel;
			layout.Layout(List(root));
			Assert.Equal(new NSizeF(100, 30), a.Bounds.Size);
			Assert.Equal(new NSizeF(100, 20), root.Bounds.Size);

			// containment: the parent spans its children; level alignment far puts a at b's bottom
			a.Bounds = new NRectangleF(0, 0, 20, 20);
			b.Bounds = new NRectangleF(0, 0, 40, 30);
			layout.LoadScheme(TreeLayoutScheme.Containment);
			layout.ExpandResize = TreeLayoutExpandResize.DoNotResize;
			layout.LevelAlignment = TreeLayoutAlign.Far;
			layout.Layout(List(root));
			Assert.Equal(a.Bounds.X, root.Bounds.X, 3);
			Assert.Equal(b.Bounds.Right, root.Bounds.Right, 3);
			Assert.Equal(b.Bounds.Bottom, a.Bounds.Bottom, 3);
		}

		[Fact]
		public void CompressedSubTreesMoveUnderEachOther()
		{
			// a wide grandchild under the first child: compressed, the second child may sit above it
			NShape root = Shape(0, 0, 20, 20), a = Shape(0, 0, 20, 20), b = Shape(0, 0, 20, 20), wide = Shape(0, 0, 200, 20);
			Connect(root, a);
			Connect(root, b);
			Connect(a, wide);

			NTreeLayout layout = new NTreeLayout(m_Document);
			layout.Layout(List(root));
			Assert.Equal(a.Bounds.Right + layout.SpanSpacing, b.Bounds.X, 3);

			layout.CompressSpan = false;
			layout.Layout(List(root));
			Assert.Equal(wide.Bounds.Right + layout.SpanSpacing, b.Bounds.X, 3);
		}

		[Theory]
		[InlineData(ItemLayoutSizeMode.MinimalTable, new float[] { 25, 20, 90, 20, 145, 20, 25, 85, 90, 85 })]
		[InlineData(ItemLayoutSizeMode.EqualToMaxItem, new float[] { 30, 25, 100, 25, 170, 25, 30, 95, 100, 95 })]
		[InlineData(ItemLayoutSizeMode.Minimal, new float[] { 20, 20, 80, 20, 135, 20, 25, 85, 70, 85 })]
		public void TableLayoutFillsRowsUpToTheColumnCount(ItemLayoutSizeMode sizeMode, float[] centers)
		{
			NShape[] shapes = { Shape(500, 500, 40, 20), Shape(10, 300, 60, 40), Shape(200, 10, 30, 30), Shape(90, 90, 50, 10), Shape(300, 300, 20, 50) };

			NTableLayout layout = new NTableLayout(m_Document);
			layout.ItemLayout.ConstrainMode = ItemLayoutConstrainMode.Dimension;
			layout.ItemLayout.MaxColumnCount = 3;
			layout.ItemLayout.HorizontalSpacing = 10;
			layout.ItemLayout.VerticalSpacing = 20;
			layout.ItemLayout.SizeMode = sizeMode;
			Assert.True(layout.Layout(List(shapes)));

			for (int i = 0; i < shapes.Length; i++)
				Assert.Equal(new NPointF(centers[2 * i], centers[2 * i + 1]), shapes[i].Bounds.Center);
			Assert.Equal(new NSizeF(60, 40), shapes[1].Bounds.Size);
		}

		[Fact]
		public void ItemLayoutLimitsTheLinesByMaxWidthOrHeight()
		{
			NShape[] shapes = { Shape(0, 0, 40, 20), Shape(0, 0, 40, 20), Shape(0, 0, 40, 20) };
			NTableLayout layout = new NTableLayout(m_Document);
			layout.ItemLayout.MaxWidth = 90;
			layout.ItemLayout.HorizontalSpacing = 10;
			layout.Layout(List(shapes));
			Assert.Equal(new[] { 0f, 50, 0 }, shapes.Select(s => s.Bounds.X));
			Assert.Equal(new[] { 0f, 0, 20 }, shapes.Select(s => s.Bounds.Y));

			// vertical: columns of at most two (by MaxRowCount)
			layout.ItemLayout.ExpandMode = ItemLayoutExpandMode.Vertical;
			layout.ItemLayout.ConstrainMode = ItemLayoutConstrainMode.Dimension;
			layout.ItemLayout.MaxRowCount = 2;
			layout.Layout(List(shapes));
			Assert.Equal(new[] { 0f, 0, 50 }, shapes.Select(s => s.Bounds.X));
			Assert.Equal(new[] { 0f, 20, 0 }, shapes.Select(s => s.Bounds.Y));
		}

		[Fact]
		public void LayoutsLeaveWhatTheirFiltersReject()
		{
			NShape locked = Shape(100, 100, 40, 20);
			locked.Permissions = ShapePermissions.None;
			NTableLayout layout = new NTableLayout(m_Document);
			Assert.False(layout.CanLayout(List(locked)));
			Assert.False(layout.Layout(List(locked)));
			Assert.Equal(new NRectangleF(100, 100, 40, 20), locked.Bounds);
			Assert.Throws<ArgumentNullException>(() => layout.CanLayout(null));
		}

		[Fact]
		public void ForceDirectedLayoutPullsConnectedShapesTogether()
		{
			// a star: the first shape is connected to the four others
			NShape[] s = { Shape(0, 0, 40, 40), Shape(0, 0, 40, 40), Shape(0, 0, 40, 40), Shape(0, 0, 40, 40), Shape(0, 0, 40, 40) };
			for (int i = 1; i < 5; i++)
				Connect(s[0], s[i]);

			NForceDirectedLayout layout = new NForceDirectedLayout(m_Document);
			layout.RandomizePositions = true;
			Assert.True(layout.Layout(List(s)));

			var connected = new List<float>();
			var unconnected = new List<float>();
			for (int i = 0; i < s.Length; i++)
			{
				for (int j = i + 1; j < s.Length; j++)
				{
					Assert.False(Overlap(s[i].Bounds, s[j].Bounds));
					(i == 0 ? connected : unconnected).Add(Distance(s[i], s[j]));
				}
			}
			Assert.True(connected.Max() < unconnected.Min());
		}

		[Fact]
		public void ForceDirectedLayoutKeepsTheLockedNodes()
		{
			NShape a = Shape(100, 100, 40, 40), b = Shape(300, 100, 40, 40), c = Shape(100, 100, 40, 40);
			NShape line = new NLineShape(new NPointF(0, 0), new NPointF(10, 10));
			m_Document.ActiveLayer.AddChild(line);
			Connect(a, c);
			Connect(b, c);

			NForceDirectedLayout layout = new NForceDirectedLayout(m_Document);
			layout.PreserveNodesPositions = true;
			Assert.True(layout.Layout(List(a, b, line)));

			Assert.Equal(new NRectangleF(100, 100, 40, 40), a.Bounds);
			Assert.Equal(new NRectangleF(300, 100, 40, 40), b.Bounds);
			Assert.NotEqual(new NRectangleF(100, 100, 40, 40), c.Bounds);
			Assert.False(Overlap(a.Bounds, c.Bounds));
		}

		class ForceLayout : NForceDirectedLayout
		{
			public ForceLayout(NDocument document) : base(document) { }
			public NGraphLayoutItem Item { get { return (NGraphLayoutItem)Items[0]; } }
		}

		[Fact]
		public void ForceDirectedLayoutStopsOnlyWhenNoForceExceedsTheStopForce()
		{
			// four shapes in balance around the origin, the hub 10 right of it: the hub is pulled back along -X
			const float a = 81.2f;
			NShape hub = Shape(-10, -20, 40, 40);
			NShape[] s = { hub, Shape(a - 20, a - 20, 40, 40), Shape(-a - 20, a - 20, 40, 40), Shape(-a - 20, -a - 20, 40, 40), Shape(a - 20, -a - 20, 40, 40) };
			for (int i = 1; i < 5; i++)
				Connect(hub, s[i]);

			ForceLayout layout = new ForceLayout(m_Document);
			Assert.True(layout.Layout(List(s)));

			// the forces of the step that stopped the layout stay on the vertices
			NGraphVertexList vertices = layout.Item.Graph.Vertices;
			for (int i = 0; i < vertices.Count; i++)
			{
				NPointF force = ((NGraphVertexData)vertices[i].Tag).CurrentForce;
				Assert.True(Math.Abs(force.X) < layout.StopForce.X && Math.Abs(force.Y) < layout.StopForce.Y, force.X + ", " + force.Y);
			}
		}

		[Fact]
		public void ForceDirectedLayoutMovesAShapeAtMostMaxForceInAStep()
		{
			// c starts just above and left of the kept shape a, so it is pushed away along -X and -Y
			NShape a = Shape(100, 100, 40, 40), c = Shape(97, 96, 40, 40);
			Connect(a, c);

			NForceDirectedLayout layout = new NForceDirectedLayout(m_Document);
			layout.PreserveNodesPositions = true;
			layout.MaxIterations = 1;
			Assert.True(layout.Layout(List(a)));

			Assert.Equal(new NRectangleF(100, 100, 40, 40), a.Bounds);
			Assert.Equal(new NRectangleF(97 - layout.MaxForce.X, 96 - layout.MaxForce.Y, 40, 40), c.Bounds);
		}

		[Fact]
		public void ItemLayoutPacksSeveralGraphsWithoutOverlap()
		{
			NShape[] first = { Shape(0, 0, 50, 30), Shape(0, 0, 50, 30), Shape(0, 0, 50, 30) };
			NShape[] second = { Shape(0, 0, 50, 30), Shape(0, 0, 50, 30) };
			Connect(first[0], first[1]);
			Connect(first[0], first[2]);
			Connect(second[0], second[1]);

			Assert.True(new NTreeLayout(m_Document).Layout(List(first[0], second[0])));

			foreach (NShape a in first)
			{
				foreach (NShape b in second)
					Assert.False(Overlap(a.Bounds, b.Bounds));
			}
		}

		class RecordingView : NView
		{
			public NShape Shape;
			public List<NRectangleF> Seen = new List<NRectangleF>();
			public override void SmartRefresh()
			{
				if (Shape != null)
					Seen.Add(Shape.Bounds);
			}
		}

		[Fact]
		public void AnimationShowsTheIntermediateFramesThenTheFinalBounds()
		{
			NShape shape = Shape(200, 100, 40, 20);
			RecordingView view = new RecordingView();
			view.Document = m_Document;
			view.Shape = shape;

			NTableLayout layout = new NTableLayout(m_Document);
			layout.Animate = true;
			layout.AnimationFrames = 4;
			Assert.True(layout.Layout(List(shape)));

			Assert.Equal(new[] { new NRectangleF(150, 75, 40, 20), new NRectangleF(100, 50, 40, 20), new NRectangleF(50, 25, 40, 20), new NRectangleF(0, 0, 40, 20) }, view.Seen);
			Assert.Throws<Exception>(() => layout.AnimationFrames = 1);
		}

		[Fact]
		public void MeasurementUnitConvertsTheLengthsAndCloneCopiesTheSettings()
		{
			NTreeLayout tree = new NTreeLayout(m_Document);
			tree.ItemLayout.HorizontalSpacing = 96;
			tree.MeasurementUnit = NGraphicsUnit.Inch;
			Assert.Equal(20f / 96, tree.SpanSpacing, 4);
			Assert.Equal(30f / 96, tree.ExpandSpacing, 4);
			Assert.Equal(1, tree.ItemLayout.HorizontalSpacing, 4);

			NForceDirectedLayout force = new NForceDirectedLayout(m_Document);
			force.MeasurementUnit = NGraphicsUnit.Inch;
			Assert.Equal(100f / 96, force.SpringLength, 4);
			Assert.Equal(new NPointF(0.5f / 96, 0.5f / 96).X, force.StopForce.X, 4);

			tree.Expand = TreeLayoutExpand.RightToLeft;
			NTreeLayout clone = (NTreeLayout)tree.Clone();
			Assert.Equal(TreeLayoutExpand.RightToLeft, clone.Expand);
			Assert.Equal(tree.SpanSpacing, clone.SpanSpacing);
			Assert.Equal(1, clone.ItemLayout.HorizontalSpacing, 4);
			Assert.NotSame(tree.ItemLayout, clone.ItemLayout);
			Assert.Same(m_Document, clone.Document);
			Assert.Equal(NGraphicsUnit.Inch, clone.MeasurementUnit);
		}

		// Runs the action on the open layout dialog once it shows
		static void OnDialog(Action<Form> action)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "NLayoutForm" && f.Visible);
				if (form == null)
					return;
				timer.Stop();
				action(form);
			};
			timer.Start();
		}

		static void Click(Form form, string name)
		{
			((IButtonControl)form.Controls[name]).PerformClick();
		}

		class CountingLayout : NTableLayout
		{
			public int Runs;
			public CountingLayout(NDocument document) : base(document) { }
			public override bool Layout(NNodeList nodes)
			{
				Runs++;
				return base.Layout(nodes);
			}
		}

		[Fact]
		public void DialogShowsTheSettingsAndAppliesOnApplyOrOk()
		{
			NShape shape = Shape(200, 100, 40, 20);
			CountingLayout layout = new CountingLayout(m_Document);

			// Apply lays out; OK after it does not lay out again
			object selected = null;
			NRectangleF afterApply = NRectangleF.Empty;
			OnDialog(form =>
			{
				selected = ((PropertyGrid)form.Controls["PropertyGrid"]).SelectedObject;
				Click(form, "ApplyButton");
				afterApply = shape.Bounds;
				Click(form, "OKBtn");
			});
			Assert.True(layout.ShowDialog(List(shape)));
			Assert.Same(layout, selected);
			Assert.Equal(new NRectangleF(0, 0, 40, 20), afterApply);
			Assert.Equal(1, layout.Runs);

			// Cancel alone leaves the shape; OK lays it out
			shape.Bounds = new NRectangleF(200, 100, 40, 20);
			OnDialog(form => Click(form, "CancelBtn"));
			Assert.False(layout.ShowDialog(List(shape)));
			Assert.Equal(new NRectangleF(200, 100, 40, 20), shape.Bounds);

			OnDialog(form => Click(form, "OKBtn"));
			Assert.True(layout.ShowDialog(List(shape)));
			Assert.Equal(new NRectangleF(0, 0, 40, 20), shape.Bounds);
			Assert.Equal(2, layout.Runs);
		}
	}
}
