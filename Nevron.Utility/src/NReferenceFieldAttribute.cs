using System;

namespace Nevron.Utility
{
	/// <summary>
	/// Marks a field that refers to an object outside the owner (parent, document, service).
	/// Deep copies leave such fields alone; the owner sets them again through UpdateReferences.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class NReferenceFieldAttribute : Attribute
	{
	}
}
