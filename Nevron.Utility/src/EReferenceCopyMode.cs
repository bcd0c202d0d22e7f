namespace Nevron.Utility
{
	/// <summary>
	/// How NReflector.DeepCopyFields hands a value to the target: CloneSameObject gives it a
	/// deep clone of the source value.
	/// </summary>
	public enum EReferenceCopyMode
	{
		CloneSameObject
	}
}
