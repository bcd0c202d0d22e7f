/*
 * Cloneable node element with an integer Id, a Guid UniqueId and attribute lookup by full name.
 */
using System;

namespace Nevron.Dom
{
	public interface INElement : INNode, ICloneable
	{
		int Id { get; set; }
		Guid UniqueId { get; }
		INAttribute GetAttributeByName(string fullName);
	}
}
