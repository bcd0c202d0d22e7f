/*
 * Resolves and assigns attributes by dotted path. Each step matches the first segment, then passes
 * the rest to that attribute's own container, one level per call; a path without a dot is resolved
 * or replaced right in the given list or container.
 */
using System;
using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Helpers for attribute containers. Names are dotted paths ("Fill.Color"); each part is the
	/// name under which the container holds the attribute, which is its property name.
	/// </summary>
	public sealed class NAttributeContainer
	{
		private NAttributeContainer()
		{
		}

		public static INAttribute FindAttributeByName(string name, NAttributeList attributes)
		{
			if (name == null || attributes == null)
				return null;

			// For "Fill.Color" the head is "Fill" and "Color" goes on to the child container.
			int dot = name.IndexOf('.');
			string head = dot == -1 ? name : name.Substring(0, dot);

			int count = attributes.Count;
			for (int i = 0; i < count; i++)
			{
				INAttribute attribute = attributes[i];
				if (attribute == null || attribute.AttributeName != head)
					continue;

				if (dot == -1)
					return attribute;

				INAttributeContainer container = attribute as INAttributeContainer;
				// Only the first attribute named head counts; if it is not a container, the result
				// is null.
				return container == null ? null : container.GetAttributeByName(name.Substring(dot + 1));
			}
			return null;
		}

		public static void SetAttributeByName(INAttributeContainer container, string name, INAttribute attribute)
		{
			int dot = name.IndexOf('.');
			if (dot == -1)
			{
				NReflector.ReplacePropertyValue(container, name, attribute);
				return;
			}

			INAttributeContainer child = container.GetAttributeByName(name.Substring(0, dot)) as INAttributeContainer;
			// Unlike the finder, a missing or non-container head throws instead of returning null.
			if (child == null)
				throw new ArgumentException("No attribute container named " + name.Substring(0, dot), "name");

			child.SetAttributeByName(name.Substring(dot + 1), attribute);
		}
	}
}
