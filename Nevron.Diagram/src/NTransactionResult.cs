using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// The outcome of an operation run in a document transaction.
	/// </summary>
	public class NTransactionResult
	{
		public NTransactionResult(string description, bool succeeded, string error)
		{
			m_Description = description;
			m_Succeeded = succeeded;
			m_Error = error;
		}
		public string Description
		{
			get { return m_Description; }
		}
		public bool Succeeded
		{
			get { return m_Succeeded; }
		}
		/// <summary>
		/// Why the operation failed (null when it succeeded).
		/// </summary>
		public string Error
		{
			get { return m_Error; }
		}

		internal string m_Description;
		internal bool m_Succeeded;
		internal string m_Error;
	}
}
