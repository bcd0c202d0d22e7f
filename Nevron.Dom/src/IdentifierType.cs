namespace Nevron.Dom
{
	/// <summary>
	/// The kind of an identifier; its number is stored in the identifier strings.
	/// </summary>
	public enum IdentifierType
	{
		Element = 0,
		Attribute = 1,
		Atom = 2,
		Hierarchical = 3
	}
}
