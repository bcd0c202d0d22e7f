namespace Nevron.Utility
{
	public enum MemberType
	{
		Field,
		Property,
		FieldOrProperty
	}
}
