/*
 * The three run states a service can report: started, stopped or paused.
 */
namespace Nevron.Dom
{
	public enum ServiceStatus
	{
		Started,
		Stopped,
		Paused
	}
}
