using System;

namespace Nevron.Dom
{
	#region NOperationStack class
	/// <summary>
	/// Represents a simple stack of operations used when performing undo/redo.
	/// </summary>
	public class NOperationStack : NOperationList
	{
		#region Construction
		public NOperationStack()
		{
		}
		#endregion
	
		#region Public Methods
		/// <summary>
		/// Enforces the specified depth by removing the first operations.
		/// </summary>
		/// <param name="depth"></param>
		public void EnforceDepth(int depth)
		{
			// Depths at or above the current count leave the stack untouched, and a negative depth
			// empties it. Removal starts at index 0, so the oldest operations go first and the
			// most recent ones remain.
			if(depth >= this.Count)
				return;

			// calculate how many operations we must remove
			int removeCount = this.Count - (depth < 0 ? 0 : depth);

			// and remove them
			for(int i = 0; i < removeCount; i++)
				this.RemoveAt(0);
		}
		/// <summary>
		/// Pushes an operations on the top of the stack.
		/// </summary>
		/// <param name="operation">Operation to push on the stack.</param>
		public void Push(NOperation operation)
		{
			if(operation == null)
				throw new ArgumentNullException("operation");

			// The top of the stack is the end of the list, so Push, Pop and Peek all work on the
			// last index.
			this.Add(operation);
		}
		/// <summary>
		/// Pops the topmost operation from the stack and returns it.
		/// </summary>
		/// <returns>The poped NOperation object.</returns>
		public NOperation Pop()
		{
			// An empty stack yields null instead of throwing, so callers must check the result.
			if(this.Count == 0)
				return null;

			// peek the last operation
			NOperation operation = this.Peek();

			// remove it
			this.RemoveAt(this.Count - 1);

			return operation;
		}
		/// <summary>
		/// Peeks the topmost operation from the stack without removing it.
		/// </summary>
		/// <returns>The peeked NOperation object.</returns>
		public NOperation Peek()
		{
			if(this.Count == 0)
				return null;

			return this[this.Count - 1];
		}
		#endregion
	}
	#endregion
}
