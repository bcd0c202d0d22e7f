/*
 * A filter gives a yes-or-no answer for each object passed to Filter.
 */
namespace Nevron.Utility
{
	public interface INFilter
	{
		bool Filter(object obj);
	}
}
