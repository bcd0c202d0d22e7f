/*
 * Four edition levels: Lite, Standard, Professional and Complete.
 */
namespace Nevron.Utility
{
	public enum EditionType
	{
		Lite,
		Standard,
		Professional,
		Complete
	}
}
