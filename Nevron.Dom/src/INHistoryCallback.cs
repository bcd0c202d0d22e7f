/*
 * Callbacks around state changes made from history, and on history actions.
 */
namespace Nevron.Dom
{
	public interface INHistoryCallback
	{
		void OnStateChangingFromHistory(string hint);
		void OnStateChangedFromHistory(string hint);
		void OnHistoryAction(string action);
	}
}
