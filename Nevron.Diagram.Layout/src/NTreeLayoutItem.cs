using System;
using System.Collections.Generic;
using Nevron.GraphicsCore;
using Nevron.Diagram.DataStructures;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// A layout item over the shapes of a tree: places them as a layered tree. The levels follow each other
	// in the expand direction, the children of a vertex lie side by side in the span direction
	//-----------------------------------------------------------------------------------------------------------
	public class NTreeLayoutItem : NLayoutItem
	{
		public NTreeLayoutItem(NTree tree)
		{
			if (tree == null)
				throw new ArgumentNullException("tree");

			m_Tree = tree;
			m_Vertices = new List<NTreeVertex>();

			// Associate with each vertex NTreeVertexData (the vertices are listed level by level)
			m_Tree.Root.Tag = new NTreeVertexData();
			m_Vertices.Add(m_Tree.Root);
			for (int i = 0; i < m_Vertices.Count; i++)
			{
				NGraphVertexList children = m_Vertices[i].Children;
				for (int j = 0; j < children.Count; j++)
				{
					NTreeVertexData data = new NTreeVertexData();
					data.m_Level = Data(m_Vertices[i]).m_Level + 1;
					children[j].Tag = data;
					m_Vertices.Add((NTreeVertex)children[j]);
				}
			}
		}

		public NTree Tree
		{
			get { return m_Tree; }
		}

		#region Overrides
		public override NRectangleF ContentBounds
		{
			get
			{
				NRectangleF bounds = Data(m_Vertices[0]).m_VertexBounds;
				for (int i = 1; i < m_Vertices.Count; i++)
					bounds = NRectangleF.Union(bounds, Data(m_Vertices[i]).m_VertexBounds);

				return bounds;
			}
		}
		public override void UpdateFromDOM()
		{
			foreach (NTreeVertex vertex in m_Vertices)
				Data(vertex).m_VertexBounds = vertex.Shape.Bounds;
		}
		public override void UpdateDOM()
		{
			foreach (NTreeVertex vertex in m_Vertices)
				vertex.Shape.Bounds = Data(vertex).m_VertexBounds;
		}
		public override void Translate(float dx, float dy)
		{
			foreach (NTreeVertex vertex in m_Vertices)
			{
				NTreeVertexData data = Data(vertex);
				data.m_VertexBounds.X += dx;
				data.m_VertexBounds.Y += dy;
			}
		}
		public override void StartAnimation()
		{
			foreach (NTreeVertex vertex in m_Vertices)
				Data(vertex).m_StartBounds = vertex.Shape.Bounds;
		}
		public override void Animate(float percent)
		{
			foreach (NTreeVertex vertex in m_Vertices)
				vertex.Shape.Bounds = NNodeLayoutItem.Interpolate(Data(vertex).m_StartBounds, Data(vertex).m_VertexBounds, percent);
		}
		#endregion

		#region Layout
		//-----------------------------------------------------------------------------------------------------------
		// Layout: places the tree vertices as the layout settings say; the tree keeps its top-left corner
		//-----------------------------------------------------------------------------------------------------------
		public virtual void Layout(NTreeLayout layout)
		{
			NRectangleF oldBounds = ContentBounds;
			bool spanIsX = layout.m_Expand == TreeLayoutExpand.TopToBottom || layout.m_Expand == TreeLayoutExpand.BottomToTop;
			int levelCount = Data(m_Vertices[m_Vertices.Count - 1]).m_Level + 1;

			// Sizes in span and expand direction and their maximums per level and in the tree
			float[] maxSpan = new float[levelCount], maxExpand = new float[levelCount];
			foreach (NTreeVertex vertex in m_Vertices)
			{
				NTreeVertexData data = Data(vertex);
				data.m_SpanSize = spanIsX? data.m_VertexBounds.Width: data.m_VertexBounds.Height;
				data.m_ExpandSize = spanIsX? data.m_VertexBounds.Height: data.m_VertexBounds.Width;
				maxSpan[data.m_Level] = Math.Max(maxSpan[data.m_Level], data.m_SpanSize);
				maxExpand[data.m_Level] = Math.Max(maxExpand[data.m_Level], data.m_ExpandSize);
			}

			// Resize; each level gets as thick as its thickest vertex
			float treeMaxSpan = Max(maxSpan), treeMaxExpand = Max(maxExpand);
			float[] thickness = new float[levelCount];
			foreach (NTreeVertex vertex in m_Vertices)
			{
				NTreeVertexData data = Data(vertex);
				if (layout.m_SpanResize == TreeLayoutSpanResize.EqualToMaxSizeInLevel)
					data.m_SpanSize = maxSpan[data.m_Level];
				else if (layout.m_SpanResize == TreeLayoutSpanResize.EqualToMaxSizeInTree)
					data.m_SpanSize = treeMaxSpan;

				if (layout.m_ExpandResize == TreeLayoutExpandResize.EqualToMaxSizeInLevel)
					data.m_ExpandSize = maxExpand[data.m_Level];
				else if (layout.m_ExpandResize == TreeLayoutExpandResize.EqualToMaxSizeInTree)
					data.m_ExpandSize = treeMaxExpand;

				thickness[data.m_Level] = Math.Max(thickness[data.m_Level], data.m_ExpandSize);
			}

			// Span positions: relative to the parents, then absolute
			PlaceSubTree(layout, m_Tree.Root);
			Data(m_Tree.Root).m_Span = 0;
			foreach (NTreeVertex vertex in m_Vertices)
			{
				NGraphVertexList children = vertex.Children;
				for (int i = 0; i < children.Count; i++)
					Data(children[i]).m_Span += Data(vertex).m_Span;
			}

			// Expand positions: the levels follow each other ExpandSpacing apart
			float[] levelStart = new float[levelCount];
			for (int i = 1; i < levelCount; i++)
				levelStart[i] = levelStart[i - 1] + thickness[i - 1] + layout.m_fExpandSpacing;

			foreach (NTreeVertex vertex in m_Vertices)
			{
				NTreeVertexData data = Data(vertex);
				float span = data.m_Span, spanSize = data.m_SpanSize, expandSize = data.m_ExpandSize;
				float expand = levelStart[data.m_Level] + Factor(layout.m_LevelAlignment) * (thickness[data.m_Level] - expandSize);

				switch (layout.m_Expand)
				{
					case TreeLayoutExpand.TopToBottom:
						data.m_VertexBounds = new NRectangleF(span, expand, spanSize, expandSize);
						break;
					case TreeLayoutExpand.BottomToTop:
						data.m_VertexBounds = new NRectangleF(span, -expand - expandSize, spanSize, expandSize);
						break;
					case TreeLayoutExpand.LeftToRight:
						data.m_VertexBounds = new NRectangleF(expand, span, expandSize, spanSize);
						break;
					case TreeLayoutExpand.RightToLeft:
						data.m_VertexBounds = new NRectangleF(-expand - expandSize, span, expandSize, spanSize);
						break;
				}
			}

			NRectangleF newBounds = ContentBounds;
			Translate(oldBounds.X - newBounds.X, oldBounds.Y - newBounds.Y);
		}

		//-----------------------------------------------------------------------------------------------------------
		// PlaceSubTree: places the children of the vertex (recursively) side by side, SpanSpacing apart, and the
		// vertex against them by the alignment origins. Each child's m_Span gets its offset from the vertex.
		// Returns the sub-tree contour: the span range of each level, the vertex level first, from the vertex near
		// edge. Compressed sub-trees move together until a level would come too near, otherwise until their
		// whole extents would
		//-----------------------------------------------------------------------------------------------------------
		List<float[]> PlaceSubTree(NTreeLayout layout, NTreeVertex vertex)
		{
			NTreeVertexData data = Data(vertex);
			List<float[]> contour = new List<float[]>();
			NGraphVertexList children = vertex.Children;
			int count = children.Count;

			if (count == 0)
			{
				contour.Add(new float[] { 0, data.m_SpanSize });
				return contour;
			}

			List<float[]> merged = null;
			float[] offsets = new float[count];
			for (int i = 0; i < count; i++)
			{
				List<float[]> child = PlaceSubTree(layout, (NTreeVertex)children[i]);
				if (merged == null)
				{
					merged = child;
					continue;
				}

				float offset = float.MinValue;
				if (layout.m_bCompressSpan)
				{
					for (int level = 0; level < Math.Min(merged.Count, child.Count); level++)
						offset = Math.Max(offset, merged[level][1] - child[level][0]);
				}
				else
				{
					offset = Extent(merged)[1] - Extent(child)[0];
				}

				offsets[i] = offset + layout.m_fSpanSpacing;
				for (int level = 0; level < child.Count; level++)
				{
					float min = child[level][0] + offsets[i], max = child[level][1] + offsets[i];
					if (level < merged.Count)
						merged[level] = new float[] { Math.Min(merged[level][0], min), Math.Max(merged[level][1], max) };
					else
						merged.Add(new float[] { min, max });
				}
			}

			// The children span from the near edge of the first to the far edge of the last
			float childrenSize = offsets[count - 1] + Data(children[count - 1]).m_SpanSize;
			if (layout.m_SpanResize == TreeLayoutSpanResize.EqualToChildrenSize)
				data.m_SpanSize = childrenSize;

			float near = Factor(layout.m_ChildrenAlignOrigin) * childrenSize - Factor(layout.m_ParentAlignOrigin) * data.m_SpanSize;

			for (int i = 0; i < count; i++)
				Data(children[i]).m_Span = offsets[i] - near;

			contour.Add(new float[] { 0, data.m_SpanSize });
			foreach (float[] range in merged)
				contour.Add(new float[] { range[0] - near, range[1] - near });

			return contour;
		}

		static float[] Extent(List<float[]> contour)
		{
			float[] extent = { float.MaxValue, float.MinValue };
			foreach (float[] range in contour)
			{
				extent[0] = Math.Min(extent[0], range[0]);
				extent[1] = Math.Max(extent[1], range[1]);
			}
			return extent;
		}

		static float Max(float[] values)
		{
			float max = 0;
			foreach (float value in values)
				max = Math.Max(max, value);
			return max;
		}

		static float Factor(TreeLayoutAlign align)
		{
			return align == TreeLayoutAlign.Near? 0: (align == TreeLayoutAlign.Center? 0.5f: 1);
		}

		static NTreeVertexData Data(NGraphVertex vertex)
		{
			return (NTreeVertexData)vertex.Tag;
		}
		#endregion

		internal NTree m_Tree;
		internal List<NTreeVertex> m_Vertices;
	}
}
