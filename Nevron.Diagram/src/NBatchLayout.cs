/*
 * Every public operation comes in a pair: a Can… test, and an action that runs the same test again
 * itself, so callers need not call the test first. Actions hand off to private workers that take
 * an axis flag. These collect shapes through GetShapes or GetSorted, read bounds and compute
 * offsets before the transaction, and pass only the moving code to Run. Run brackets that code
 * with StartTransaction and Commit, or with Rollback on an exception. Spacing operations take no
 * ignorePermissions argument and always honour the move permission.
 */
using System;
using System.Collections;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// Aligns, spaces and sizes the 2D shapes among a list of nodes (a view's selection), each
	/// operation in one document transaction. Shapes whose permissions forbid the move or resize
	/// are left out unless ignorePermissions is true. Each operation has a Can… test; an operation
	/// that cannot run returns a failed result and changes nothing.
	/// </summary>
	public class NBatchLayout
	{
		/// <summary>
		/// Every test and operation queries m_Nodes when called. m_Document may be null, which
		/// drops the transaction and refuses centering in the document.
		/// </summary>
		public NBatchLayout(NDocument document, NNodeList nodes)
		{
			m_Document = document;
			m_Nodes = nodes;
		}

		#region Align and center
		public bool CanAlignVertically(INNode anchor, bool ignorePermissions)
		{
			// The anchor is excluded from the shapes and never moves, so at least one other 2D
			// shape with MoveY is needed.
			return IsAnchor(anchor) && GetShapes(ShapePermissions.MoveY, ignorePermissions, anchor).Count > 0;
		}
		public NTransactionResult AlignVertically(INNode anchor, VertAlign align, bool ignorePermissions)
		{
			if(!CanAlignVertically(anchor, ignorePermissions))
				return Refuse("Align vertically");
			// The anchor bounds are read once, before the transaction, so every shape aligns to
			// the same rectangle.
			NRectangleF a = ((NShape)anchor).Bounds;
			ArrayList shapes = GetShapes(ShapePermissions.MoveY, ignorePermissions, anchor);
			return Run("Align vertically", delegate
			{
				foreach(NShape shape in shapes)
				{
					NRectangleF b = shape.Bounds;
					// Example: an anchor with Y 100 and height 50 and a shape with height 20 give
					// 100 for Top, 130 for Bottom, and 100 + (50 − 20) / 2 = 115 for Center. Any
					// value other than Top or Bottom also centers.
					float y = align == VertAlign.Top ? a.Y : align == VertAlign.Bottom ? a.Bottom - b.Height : a.Y + (a.Height - b.Height) / 2;
					shape.Translate(0, y - b.Y);
				}
			});
		}
		public bool CanCenterInDocumentHorizontally(bool ignorePermissions)
		{
			// Centering needs an NDrawingDocument because the page bounds come from it; a null or
			// other document makes the test false.
			return m_Document is NDrawingDocument && GetShapes(ShapePermissions.MoveX, ignorePermissions, null).Count > 0;
		}
		public NTransactionResult CenterInDocumentHorizontally(bool ignorePermissions)
		{
			return CenterInDocument(true, ignorePermissions);
		}
		public bool CanCenterInDocumentVertically(bool ignorePermissions)
		{
			return m_Document is NDrawingDocument && GetShapes(ShapePermissions.MoveY, ignorePermissions, null).Count > 0;
		}
		public NTransactionResult CenterInDocumentVertically(bool ignorePermissions)
		{
			return CenterInDocument(false, ignorePermissions);
		}
		#endregion

		#region Spacing
		public bool CanIncreaseHorizontalSpacing(INNode anchor, float step)
		{
			// Increase and decrease share CanChangeSpacing and ChangeSpacing and differ only in
			// the sign of step, so a negative step reverses the direction.
			return CanChangeSpacing(true, anchor, step);
		}
		public NTransactionResult IncreaseHorizontalSpacing(INNode anchor, float step)
		{
			return ChangeSpacing(true, anchor, step);
		}
		public bool CanIncreaseVerticalSpacing(INNode anchor, float step)
		{
			return CanChangeSpacing(false, anchor, step);
		}
		public NTransactionResult IncreaseVerticalSpacing(INNode anchor, float step)
		{
			return ChangeSpacing(false, anchor, step);
		}
		public bool CanDecreaseHorizontalSpacing(INNode anchor, float step)
		{
			return CanChangeSpacing(true, anchor, -step);
		}
		public NTransactionResult DecreaseHorizontalSpacing(INNode anchor, float step)
		{
			return ChangeSpacing(true, anchor, -step);
		}
		public bool CanDecreaseVerticalSpacing(INNode anchor, float step)
		{
			return CanChangeSpacing(false, anchor, -step);
		}
		public NTransactionResult DecreaseVerticalSpacing(INNode anchor, float step)
		{
			return ChangeSpacing(false, anchor, -step);
		}
		public bool CanRemoveHorizontalSpacing(INNode anchor)
		{
			// This test needs only two movable shapes; RemoveSpacing also requires the anchor to
			// be one of them.
			return IsAnchor(anchor) && GetSorted(true).Count > 1;
		}
		public NTransactionResult RemoveHorizontalSpacing(INNode anchor)
		{
			return RemoveSpacing(true, anchor);
		}
		public bool CanRemoveVerticalSpacing(INNode anchor)
		{
			return IsAnchor(anchor) && GetSorted(false).Count > 1;
		}
		public NTransactionResult RemoveVerticalSpacing(INNode anchor)
		{
			return RemoveSpacing(false, anchor);
		}
		public bool CanMakeHorizontalSpacingEqual()
		{
			// Equal spacing needs at least three movable shapes, because the first and last stay
			// and only the shapes between them move.
			return GetSorted(true).Count > 2;
		}
		public NTransactionResult MakeHorizontalSpacingEqual()
		{
			return MakeSpacingEqual(true);
		}
		public bool CanMakeVerticalSpacingEqual()
		{
			return GetSorted(false).Count > 2;
		}
		public NTransactionResult MakeVerticalSpacingEqual()
		{
			return MakeSpacingEqual(false);
		}
		#endregion

		#region Size
		public bool CanMakeSameWidth(INNode anchor, bool ignorePermissions)
		{
			return IsAnchor(anchor) && GetShapes(ShapePermissions.ResizeX, ignorePermissions, anchor).Count > 0;
		}
		public NTransactionResult MakeSameWidth(INNode anchor, bool ignorePermissions)
		{
			return MakeSameSize(anchor, true, false, ignorePermissions);
		}
		public bool CanMakeSameHeight(INNode anchor, bool ignorePermissions)
		{
			return IsAnchor(anchor) && GetShapes(ShapePermissions.ResizeY, ignorePermissions, anchor).Count > 0;
		}
		public NTransactionResult MakeSameHeight(INNode anchor, bool ignorePermissions)
		{
			return MakeSameSize(anchor, false, true, ignorePermissions);
		}
		public bool CanMakeSameSize(INNode anchor, bool ignorePermissions)
		{
			// Both resize bits are required on a shape unless permissions are ignored; a shape
			// with only one of them is skipped entirely rather than resized on one axis.
			return IsAnchor(anchor) && GetShapes(ShapePermissions.ResizeX | ShapePermissions.ResizeY, ignorePermissions, anchor).Count > 0;
		}
		public NTransactionResult MakeSameSize(INNode anchor, bool ignorePermissions)
		{
			return MakeSameSize(anchor, true, true, ignorePermissions);
		}
		public bool CanSizeToGrid(NPointF origin, NSizeF cellSize, bool ignorePermissions)
		{
			// Zero or negative cell sizes are refused here, before Snap divides by them; each
			// shape must hold all four permissions.
			return cellSize.Width > 0 && cellSize.Height > 0 &&
				GetShapes(ShapePermissions.All, ignorePermissions, null).Count > 0;
		}
		/// <summary>
		/// Moves the edges of each shape to the nearest grid lines, keeping at least one cell.
		/// </summary>
		public NTransactionResult SizeToGrid(NPointF origin, NSizeF cellSize, bool ignorePermissions)
		{
			if(!CanSizeToGrid(origin, cellSize, ignorePermissions))
				return Refuse("Size to grid");
			ArrayList shapes = GetShapes(ShapePermissions.All, ignorePermissions, null);
			return Run("Size to grid", delegate
			{
				foreach(NShape shape in shapes)
				{
					NRectangleF b = shape.Bounds;
					// With origin 0 and cell 10, bounds X 3 to Right 7 snap to 0 and 10. Bounds X
					// 12 to Right 14 snap to 10 and 10, so the Max widens the shape to 10 through
					// 20.
					float x1 = Snap(b.X, origin.X, cellSize.Width), y1 = Snap(b.Y, origin.Y, cellSize.Height);
					float x2 = Math.Max(Snap(b.Right, origin.X, cellSize.Width), x1 + cellSize.Width);
					float y2 = Math.Max(Snap(b.Bottom, origin.Y, cellSize.Height), y1 + cellSize.Height);
					shape.Bounds = new NRectangleF(x1, y1, x2 - x1, y2 - y1);
				}
			});
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Parameterless body run inside Run; the anonymous methods capture the shape lists and
		/// values computed before the transaction.
		/// </summary>
		private delegate void Body();

		/// <summary>
		/// Any exception from the body is caught: the transaction is rolled back and the message is
		/// returned in a failed result instead of being thrown. With a null document the body runs
		/// with no transaction at all.
		/// </summary>
		private NTransactionResult Run(string description, Body body)
		{
			if(m_Document != null)
				m_Document.StartTransaction(description);
			try
			{
				body();
			}
			catch(Exception ex)
			{
				if(m_Document != null)
					m_Document.Rollback();
				return new NTransactionResult(description, false, ex.Message);
			}
			if(m_Document != null)
				m_Document.Commit();
			return new NTransactionResult(description, true, null);
		}
		private static NTransactionResult Refuse(string description)
		{
			// Every refusal carries the same fixed message whatever the reason, and nothing is
			// started or changed.
			return new NTransactionResult(description, false, "The operation cannot be performed on these nodes");
		}
		private bool IsAnchor(INNode anchor)
		{
			NShape shape = anchor as NShape;
			// A null, 1D or non-NShape anchor, or one that is not in m_Nodes, fails.
			return shape != null && !shape.Is1D && m_Nodes.Contains(anchor);
		}
		/// <summary>
		/// The 2D shapes among the nodes, except the one given, that have the permissions.
		/// </summary>
		private ArrayList GetShapes(ShapePermissions permissions, bool ignorePermissions, INNode except)
		{
			ArrayList shapes = new ArrayList();
			foreach(object node in m_Nodes)
			{
				NShape shape = node as NShape;
				// A shape passes only if it has every requested bit. For ResizeX | ResizeY (12), a
				// shape with only ResizeX gives 4 & 12 = 4 and is skipped. ignorePermissions skips
				// this check but never admits 1D shapes or the excepted node.
				if(shape != null && !shape.Is1D && shape != except && (ignorePermissions || (shape.Permissions & permissions) == permissions))
					shapes.Add(shape);
			}
			return shapes;
		}
		/// <summary>
		/// The shapes that may move along the axis, ordered by their near edge.
		/// </summary>
		private ArrayList GetSorted(bool horizontal)
		{
			// Permissions are never ignored here, so spacing works only on shapes allowed to move
			// along the axis.
			ArrayList shapes = GetShapes(horizontal ? ShapePermissions.MoveX : ShapePermissions.MoveY, false, null);
			NShape[] array = (NShape[])shapes.ToArray(typeof(NShape));
			float[] keys = new float[array.Length];
			for(int i = 0; i < array.Length; i++)
				keys[i] = Near(array[i].Bounds, horizontal);
			// Array.Sort with a key array reorders the shapes by their keys; shapes with equal
			// near edges may end up in either order.
			Array.Sort(keys, array);
			return new ArrayList(array);
		}
		private static float Near(NRectangleF b, bool horizontal)
		{
			return horizontal ? b.X : b.Y;
		}
		private static float Length(NRectangleF b, bool horizontal)
		{
			return horizontal ? b.Width : b.Height;
		}
		private static void Move(NShape shape, bool horizontal, float delta)
		{
			if(horizontal)
				shape.Translate(delta, 0);
			else
				shape.Translate(0, delta);
		}
		private static float Snap(float value, float origin, float cell)
		{
			// Math.Round rounds midpoints to even by default. With origin 0 and cell 10, value 25
			// gives 2.5, which rounds to 2, so 20; value 35 gives 3.5, which rounds to 4, so 40.
			return origin + (float)Math.Round((value - origin) / cell) * cell;
		}
		private NTransactionResult CenterInDocument(bool horizontal, bool ignorePermissions)
		{
			string description = "Center in document";
			if(!(horizontal ? CanCenterInDocumentHorizontally(ignorePermissions) : CanCenterInDocumentVertically(ignorePermissions)))
				return Refuse(description);
			ArrayList shapes = GetShapes(horizontal ? ShapePermissions.MoveX : ShapePermissions.MoveY, ignorePermissions, null);
			// The test above guarantees at least one shape, so shapes[0] exists; the union covers
			// every shape that will move.
			NRectangleF group = ((NShape)shapes[0]).Bounds;
			foreach(NShape shape in shapes)
				group = NRectangleF.Union(group, shape.Bounds);
			NRectangleF page = ((NDrawingDocument)m_Document).Bounds;
			// All shapes get the same delta, so their arrangement is kept. Example: a group
			// spanning 100 to 300 (center 200) on a page centered at 500 moves by 300.
			float delta = horizontal ? page.Center.X - group.Center.X : page.Center.Y - group.Center.Y;
			return Run(description, delegate
			{
				foreach(NShape shape in shapes)
					Move(shape, horizontal, delta);
			});
		}
		/// <summary>
		/// Each gap between neighbours changes by delta; the anchor stays, shapes before it move
		/// back, shapes after it forward. Gaps may not become negative.
		/// </summary>
		private bool CanChangeSpacing(bool horizontal, INNode anchor, float delta)
		{
			ArrayList shapes = GetSorted(horizontal);
			// The anchor must be in the sorted list, so it must itself be movable along the axis.
			if(!IsAnchor(anchor) || !shapes.Contains(anchor) || shapes.Count < 2)
				return false;
			for(int i = 1; i < shapes.Count; i++)
			{
				NRectangleF prev = ((NShape)shapes[i - 1]).Bounds;
				// Each gap is the next near edge minus the previous far edge. With gaps 10 and 4,
				// a decrease of 5 leaves −1 and is refused; overlapping neighbours already have a
				// negative gap.
				if(Near(((NShape)shapes[i]).Bounds, horizontal) - Near(prev, horizontal) - Length(prev, horizontal) + delta < 0)
					return false;
			}
			return true;
		}
		private NTransactionResult ChangeSpacing(bool horizontal, INNode anchor, float delta)
		{
			string description = delta > 0 ? "Increase spacing" : "Decrease spacing";
			if(!CanChangeSpacing(horizontal, anchor, delta))
				return Refuse(description);
			ArrayList shapes = GetSorted(horizontal);
			int anchorIndex = shapes.IndexOf(anchor);
			return Run(description, delegate
			{
				for(int i = 0; i < shapes.Count; i++)
					Move((NShape)shapes[i], horizontal, (i - anchorIndex) * delta);
			});
		}
		private NTransactionResult RemoveSpacing(bool horizontal, INNode anchor)
		{
			string description = "Remove spacing";
			ArrayList shapes = GetSorted(horizontal);
			// Unlike CanRemove…, this also demands that the anchor be among the movable shapes.
			if(!IsAnchor(anchor) || !shapes.Contains(anchor) || shapes.Count < 2)
				return Refuse(description);
			int anchorIndex = shapes.IndexOf(anchor);
			return Run(description, delegate
			{
				NRectangleF a = ((NShape)anchor).Bounds;
				float edge = Near(a, horizontal) + Length(a, horizontal);
				// The anchor stays, and the shapes after it are packed edge to edge from its far
				// edge. Example: an anchor with X 100 and width 50, followed by widths 20 and 30,
				// places those shapes at 150 and 170.
				for(int i = anchorIndex + 1; i < shapes.Count; i++)
				{
					NRectangleF b = ((NShape)shapes[i]).Bounds;
					Move((NShape)shapes[i], horizontal, edge - Near(b, horizontal));
					edge += Length(b, horizontal);
				}
				// The backward pass restarts at the anchor's near edge and subtracts each width
				// before placing; a width-40 shape before that anchor goes to 60.
				edge = Near(a, horizontal);
				for(int i = anchorIndex - 1; i >= 0; i--)
				{
					NRectangleF b = ((NShape)shapes[i]).Bounds;
					edge -= Length(b, horizontal);
					Move((NShape)shapes[i], horizontal, edge - Near(b, horizontal));
				}
			});
		}
		/// <summary>
		/// The first and the last shape stay; the others are placed with equal gaps between them.
		/// </summary>
		private NTransactionResult MakeSpacingEqual(bool horizontal)
		{
			string description = "Make spacing equal";
			ArrayList shapes = GetSorted(horizontal);
			if(shapes.Count < 3)
				return Refuse(description);
			NRectangleF first = ((NShape)shapes[0]).Bounds, last = ((NShape)shapes[shapes.Count - 1]).Bounds;
			float lengths = 0;
			foreach(NShape shape in shapes)
				lengths += Length(shape.Bounds, horizontal);
			// The gap shares out the free room in the span from the first near edge to the last
			// far edge. Example: first X 0, width 10; one middle shape of width 20; last X 100,
			// width 10. This gives (110 − 40) / 2 = 35, so the middle shape goes to 45. If the
			// total length exceeds the span, the gap is negative and neighbours overlap.
			float gap = (Near(last, horizontal) + Length(last, horizontal) - Near(first, horizontal) - lengths) / (shapes.Count - 1);
			return Run(description, delegate
			{
				float edge = Near(first, horizontal) + Length(first, horizontal);
				for(int i = 1; i < shapes.Count - 1; i++)
				{
					NRectangleF b = ((NShape)shapes[i]).Bounds;
					Move((NShape)shapes[i], horizontal, edge + gap - Near(b, horizontal));
					edge += gap + Length(b, horizontal);
				}
			});
		}
		private NTransactionResult MakeSameSize(INNode anchor, bool width, bool height, bool ignorePermissions)
		{
			string description = width && height ? "Make same size" : width ? "Make same width" : "Make same height";
			// Width only gives ResizeX, height only gives ResizeY, and both give their union,
			// matching the Can… tests.
			ShapePermissions permissions = (width ? ShapePermissions.ResizeX : 0) | (height ? ShapePermissions.ResizeY : 0);
			if(!IsAnchor(anchor) || GetShapes(permissions, ignorePermissions, anchor).Count == 0)
				return Refuse(description);
			NRectangleF a = ((NShape)anchor).Bounds;
			ArrayList shapes = GetShapes(permissions, ignorePermissions, anchor);
			return Run(description, delegate
			{
				foreach(NShape shape in shapes)
				{
					NRectangleF b = shape.Bounds;
					// X and Y are kept, so each shape grows or shrinks from its top-left corner to
					// the anchor's size.
					shape.Bounds = new NRectangleF(b.X, b.Y, width ? a.Width : b.Width, height ? a.Height : b.Height);
				}
			});
		}
		#endregion

		#region Fields
		/// <summary>
		/// When m_Document is null, Run skips transactions and centering in the document is
		/// refused.
		/// </summary>
		internal NDocument m_Document;
		internal NNodeList m_Nodes;
		#endregion
	}
}
