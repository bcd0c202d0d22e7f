using System.Windows.Forms;

namespace Nevron.Dom
{
	/// <summary>
	/// A transaction is a collection of operations that can form a single operation.
	/// </summary>
	public class NTransaction : NOperation
	{
		#region Constructors
		public NTransaction( string description )
			: base( description )
		{
			// The list starts empty; Commit drops transactions that are still empty.
			m_OperationCollection = new NOperationList();
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// The operation collection. Records the operations that belong to this transaction.
		/// </summary>
		public NOperationList Operations{ get{ return m_OperationCollection; } }
        #endregion

		#region Public Overrides
		/// <summary>
		/// Add a node to the tree, that corresponds to this transaction.
		/// </summary>
		public override void ToTreeNode( TreeNode parent)
		{
			TreeNode transactionNode = new TreeNode( m_sDescription );
			parent.Nodes.Add( transactionNode );

			// add the transactions sub-operation to the tree as well
			foreach( NOperation operation in  m_OperationCollection)
				operation.ToTreeNode( transactionNode );
		}
		/// <summary>
		/// Calls Undo on each of the recoreded operations in reverse order.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Undo( NElementHistoryService service )
		{
			// call undo in reverse order
			for( int i = m_OperationCollection.Count - 1; i >= 0; i--)
			{
				NOperation operation = m_OperationCollection[i];
				// Undo the operation
				operation.Undo( service );
			}
		}
		/// <summary>
		/// Calls redo on each of the recoreded operations in their normal order.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Redo( NElementHistoryService service )
		{
			// call redo in normal order
			for( int i = 0; i < m_OperationCollection.Count; i++)
			{
				NOperation operation = m_OperationCollection[i];
				// Redo the operation
				operation.Redo( service );
			}
		}
		#endregion

		#region Fields
		internal NOperationList m_OperationCollection;
		#endregion
	}
}
