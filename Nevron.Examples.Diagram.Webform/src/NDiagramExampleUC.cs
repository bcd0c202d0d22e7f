namespace Nevron.Examples.Diagram.Webform
{
	using System.Web.UI;
	using Nevron.Diagram;

	/// <summary>
	///	Base of the diagram example user controls: holds the document the example draws.
	/// </summary>
	public class NDiagramExampleUC : UserControl
	{
		protected NDrawingDocument document;
	}
}
