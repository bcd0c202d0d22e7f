using System;
using System.Windows.Forms;

namespace Nevron.Examples.Framework.WinForm
{
	/// <summary>
	/// Base of the examples' side panels; holds the random generator they fill data from.
	/// </summary>
	public class NExampleUserControl : UserControl
	{
		public static Random Random = new Random();
	}
}
