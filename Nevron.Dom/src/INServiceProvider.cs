/*
 * Looks up a service by its Type.
 */
using System;

namespace Nevron.Dom
{
	public interface INServiceProvider
	{
		INService GetServiceOfType(Type type);
	}
}
