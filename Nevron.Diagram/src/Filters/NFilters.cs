using System;

namespace Nevron.Diagram.Filters
{
	/// <summary>
	/// The predefined node filters.
	/// </summary>
	public static class NFilters
	{
		/// <summary>
		/// Models whose bounds have a width or a height.
		/// </summary>
		public static readonly NFilter ValidBounds = new NPredicateFilter(delegate(object obj)
		{
			NModel model = obj as NModel;
			return model != null && (model.Bounds.Width > 0 || model.Bounds.Height > 0);
		});
		/// <summary>
		/// Shapes that may move horizontally.
		/// </summary>
		public static readonly NFilter PermissionMoveX = new NPredicateFilter(delegate(object obj)
		{
			NShape shape = obj as NShape;
			return shape != null && (shape.Permissions & ShapePermissions.MoveX) != 0;
		});
		/// <summary>
		/// Shapes that may move vertically.
		/// </summary>
		public static readonly NFilter PermissionMoveY = new NPredicateFilter(delegate(object obj)
		{
			NShape shape = obj as NShape;
			return shape != null && (shape.Permissions & ShapePermissions.MoveY) != 0;
		});
		/// <summary>
		/// 2D shapes.
		/// </summary>
		public static readonly NFilter Shape2D = new NPredicateFilter(delegate(object obj)
		{
			NShape shape = obj as NShape;
			return shape != null && !shape.Is1D;
		});
		/// <summary>
		/// Shapes that are vertices of the graphs that NGraph builds: 2D shapes in a document
		/// (connectors glue to those).
		/// </summary>
		public static readonly NFilter GraphVertex = new NPredicateFilter(delegate(object obj)
		{
			NShape shape = obj as NShape;
			return shape != null && !shape.Is1D && shape.Document != null;
		});

		[Serializable]
		private class NPredicateFilter : NFilter
		{
			public NPredicateFilter(Predicate<object> predicate)
			{
				m_Predicate = predicate;
			}
			public override bool Filter(object obj)
			{
				return m_Predicate(obj);
			}

			Predicate<object> m_Predicate;
		}
	}
}
