namespace Nevron.Dom
{
	// Preserves the document object model localized resources
	public sealed class NFR
	{
		// Service names
		static public string ServiceElementHistory = "Element history";
		static public string ServiceNodeEventSink = "Node event sink";

		// History strings ({0} is the property, {1} the attribute)
		static public string HistoryFormatAttributePropertyChange = "Change {1} {0}";
		static public string HistoryOperationInsertElement = "Insert element";
		static public string HistoryOperationRemoveElement = "Remove element";
		static public string HistoryTransactionRemoveAllElements = "Remove all elements";
		static public string HistoryOperationSetElementIndex = "Set element index";
	}
}
