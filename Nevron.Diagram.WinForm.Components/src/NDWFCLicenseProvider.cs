namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// Summary description for NDWFCLicenseProvider.
	/// </summary>
	public class NDWFCLicenseProvider : Nevron.Utility.lII11I1I
	{
		/// <summary>
		/// No logic of its own; all behaviour comes from the base class.
		/// </summary>
		public NDWFCLicenseProvider()
		{
		}
	}
}
