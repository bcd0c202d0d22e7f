/*
 * A Splitter subclass with nothing added.
 */
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public class NSplitter : Splitter
{
}
