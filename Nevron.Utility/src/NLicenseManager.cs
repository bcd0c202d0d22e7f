namespace Nevron.Utility
{
	/// <summary>
	/// The products of the suite. The generic product is part of the others.
	/// </summary>
	public sealed class NLicenseManager
	{
		private NLicenseManager()
		{
			m_Diagram = new NProduct("Diagram");
			m_UserInterface = new NProduct("UserInterface");
			m_GenericProduct = new NProduct("GenericProduct", m_Diagram, m_UserInterface);
		}

		public NProduct GenericProduct
		{
			get { return m_GenericProduct; }
		}
		public NProduct Diagram
		{
			get { return m_Diagram; }
		}
		public NProduct UserInterface
		{
			get { return m_UserInterface; }
		}

		public static readonly NLicenseManager Instance = new NLicenseManager();

		private NProduct m_GenericProduct;
		private NProduct m_Diagram;
		private NProduct m_UserInterface;
	}
}
