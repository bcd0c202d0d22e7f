/*
 * Objects that NReflector finds in an owner's fields, to reset references and rebuild
 * non-serialized state.
 */
namespace Nevron.Utility
{
	public interface INReferenceHolder
	{
		void UpdateReferences(INReferenceProvider provider);
		void CreateNonSerializedObjects();
		INReferenceProvider GetReferenceProvider();
	}
}
