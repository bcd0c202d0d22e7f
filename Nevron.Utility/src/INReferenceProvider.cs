/*
 * Hands a reference holder the object of the requested type during NReflector.UpdateReferences.
 */
using System;

namespace Nevron.Utility
{
	public interface INReferenceProvider
	{
		object ProvideReference(Type type);
	}
}
