/*
 * Element container that finds children by Guid and descendants by id or Guid, down to a given
 * depth.
 */
using System;

namespace Nevron.Dom
{
	public interface INElementContainer : INElement, INNodeContainer
	{
		INElement GetChildFromUniqueId(Guid uniqueId);
		INElement GetDescendantFromId(int id, int depth);
		INElement GetDescendantFromUniqueId(Guid uniqueId, int depth);
	}
}
