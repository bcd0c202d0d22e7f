/*
 * Member kinds taken by NReflector.DeepClone's overload, which copies through fields either way.
 */
namespace Nevron.Utility
{
	public enum MemberType
	{
		Property,
		FieldOrProperty
	}
}
