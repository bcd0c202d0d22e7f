using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Abstract base for all operations. An operation describes a reversible action 
	/// that can be undone and performed again.
	/// </summary>
	public abstract class NOperation
	{
		#region Constructors and Destructor

		public NOperation(string description)
		{
			this.m_sDescription = description;
		}

		#endregion

		#region Abstract Methods

		/// <summary>
		/// Undoes the operation by calling Execute unless otherwise specified.
		/// </summary>
		/// <param name="service">The service in which context this operation is performed.</param>
		public virtual void Undo(NElementHistoryService service)
		{
			// Undo and Redo both default to Execute, so a subclass must make Execute toggle state
			// for repeated undo/redo to alternate correctly.
			this.Execute (service);
		}
		/// <summary>
		/// Re-done the operation by calling Execute unless otherwise specified.
		/// </summary>
		/// <param name="service">The service in which context this operation is performed.</param>
		public virtual void Redo(NElementHistoryService service)
		{
			this.Execute (service);
		}

        /// <summary>
		/// This method is called when the operation must be executed.
		/// </summary>
		/// <param name="service">The service in which context this operation is performed.</param>
		public virtual void Execute(NElementHistoryService service)
		{
		}

		#endregion

		#region ToTreeNode

        /// <summary>
        /// Adds a tree node showing the operation description to the given parent node.
        /// </summary>
        /// <param name="parent">The tree node to which the new node is added.</param>
		public virtual void ToTreeNode(System.Windows.Forms.TreeNode parent)
		{
			System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(this.m_sDescription);
			// Throws if parent is null.
			parent.Nodes.Add (node);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets/Sets the opeartion description.
		/// </summary>
		public string Description
		{
			get
			{
				return this.m_sDescription;
			}
			set
			{
				this.m_sDescription = value;
			}
		}

		#endregion

		#region Fields

        internal string m_sDescription;

		#endregion
	}
}
