/*
 * Document node that registers and unregisters elements and finds them by integer id.
 */
namespace Nevron.Dom
{
	public interface INDocument : INNode
	{
		INElement GetElementFromId(int id);
		void RegisterElement(INElement element);
		void UnregisterElement(INElement element);
	}
}
