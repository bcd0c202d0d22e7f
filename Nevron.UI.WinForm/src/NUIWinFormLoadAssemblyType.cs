/*
 * Declares an empty public class that defines no fields, properties or methods.
 */
namespace Nevron.UI.WinForm
{
	public class NUIWinFormLoadAssemblyType
	{
	}
}
