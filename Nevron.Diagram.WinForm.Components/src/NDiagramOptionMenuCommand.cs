using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using Nevron.GraphicsCore;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.Layout;
using Nevron.Diagram.Templates;

namespace Nevron.Diagram.WinForm.Components
{
    /// <summary>
    /// Represents a base class for all Diagram option menu commands.
    /// </summary>
    public abstract class NDiagramOptionMenuCommand : NDiagramMenuCommand, INDiagramOptionMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NDiagramOptionMenuCommand(int rangeId, int id)
            : base(rangeId, id)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public NDiagramOptionMenuCommand(int rangeId, int id, string text, string tooltipText)
            : base(rangeId, id, text, tooltipText)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public NDiagramOptionMenuCommand(int rangeId, int id, string text, string tooltipText, NShortcut shortcut)
            : base(rangeId, id, text, tooltipText, shortcut)
        {
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Returns the image list and the image index of the selected item.
        /// </summary>
        /// <param name="imageList"></param>
        /// <param name="imageIndex"></param>
        /// <returns></returns>
        public abstract bool GetSelectedItemImageInfo(out ImageList imageList, out int imageIndex);

        #endregion
    }
}
