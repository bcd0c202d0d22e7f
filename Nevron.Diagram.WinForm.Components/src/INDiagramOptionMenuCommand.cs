using System.Windows.Forms;

namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A menu command whose menu offers options, one of them selected and shown by its image.
	/// </summary>
	public interface INDiagramOptionMenuCommand : INDiagramMenuCommand
	{
		bool GetSelectedItemImageInfo(out ImageList imageList, out int imageIndex);
	}
}
