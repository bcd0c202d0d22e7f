/*
 * A converter maps one object to another through Convert.
 */
namespace Nevron.Utility
{
	public interface INConverter
	{
		object Convert(object obj);
	}
}
