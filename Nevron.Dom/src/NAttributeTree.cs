using Nevron.Utility;

namespace Nevron.Dom
{
	public sealed class NAttributeTree
	{
		private NAttributeTree()
		{
		}

		/// <summary>
		/// Adds the attributes of the container that pass the filter (null accepts all), each
		/// before its own attributes. depth 0 takes only the container's own attributes, -1 every
		/// level.
		/// </summary>
		public static void AccumulateDescendantAttributes(INAttributeContainer container, INFilter filter, int depth, NAttributeList list)
		{
			NAttributeList attributes = container.Attributes;
			if (attributes == null)
				return;

			int count = attributes.Count;
			for (int i = 0; i < count; i++)
			{
				INAttribute attribute = attributes[i];
				if (filter == null || filter.Filter(attribute))
					list.Add(attribute);

				INAttributeContainer child = attribute as INAttributeContainer;
				if (child != null && depth != 0)
					AccumulateDescendantAttributes(child, filter, depth == -1 ? -1 : depth - 1, list);
			}
		}
	}
}
