/*
 * Base for composite nodes that manage an ordered child list. Insertions and removals pass through
 * CanInsertChild and CanRemoveChild, which subclasses may override to refuse nodes, and each list
 * change is wrapped in OnInserting/OnInserted or OnRemoving/OnRemoved hooks. An inserted
 * reference-holding child gets this composite as its provider, and a removed one gets null, which
 * sets or clears the child's parent.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
    ///  <summary>
    /// Base class for UI nodes whose children can be inserted and removed.
    /// </summary>
    public abstract class NUINodeComposite : 
        NUINodeContainer,
        INUINodeComposite
    {
        #region Constructors

        public NUINodeComposite()
        {
        }

        #endregion
        
        #region INUINodeContainer methods

        /// <summary>
        /// Appends by inserting at the current count, so the same checks and hooks apply as for
        /// InsertChild.
        /// </summary>
        public void AddChild(INNode node)
        {
            InsertChild(m_arrChildren.Count, node);
        }

        /// <summary>
        /// References are updated after the list insert, so OnInserted sees a child that is both in
        /// the list and attached to this composite.
        /// </summary>
        public void InsertChild(int index, INNode node)
        {
            if(!this.CanInsertChild(index, node))
                throw new System.InvalidOperationException("The specified node cannot be inserted at index: " + index.ToString());

            this.OnInserting(index, node);
            m_arrChildren.Insert(index, node);

            // If the node is reference holder, update references.
            INReferenceHolder rh = node as INReferenceHolder;
            if (rh != null)
                rh.UpdateReferences(this);

            this.OnInserted(index, node);
        }
        /// <summary>
        /// A null node throws ArgumentNullException; any other node is accepted at any index, and
        /// range checking is left to the list insert.
        /// </summary>
        public virtual bool CanInsertChild(int index, INNode node)
        {
            if(node == null)
                throw new System.ArgumentNullException("node");
            
            return true;
        }

        public void RemoveChild(INNode node)
        {
            // IndexOf finds the first occurrence, so a node listed twice is removed at its first
            // position.
            int iIndex = m_arrChildren.IndexOf(node);
            if(iIndex == -1)
                throw new ArgumentException("The specified node is not a child of this composite node", "node");

            RemoveChildAt(iIndex);
        }

        public void RemoveChildAt(int index)
        {
            // Valid indices run from zero to Count - 1; when the list is empty, every index fails
            // this test.
            if(index < 0 || index > m_arrChildren.Count - 1)
                throw new IndexOutOfRangeException();

            INNode node = (INNode)m_arrChildren[index];
            if(!CanRemoveChild(node))
                throw new System.InvalidOperationException("The node at index: " + index.ToString() + " cannot be removed");

            // OnRemoving runs while the child is still in the list and still holds its references;
            // OnRemoved runs after both are gone.
            this.OnRemoving(node);

            // If the node is reference holder, clear its references.
            INReferenceHolder rh = node as INReferenceHolder;
            if(rh != null)
                rh.UpdateReferences(null);

            m_arrChildren.RemoveAt(index);

            this.OnRemoved(node);
        }

        public void RemoveAllChildren()
        {
            // verify children
            int count = m_arrChildren.Count;
            if(count == 0)
                return;

            // Every child is checked before any is removed, so a single refusal leaves the list
            // unchanged.
            for(int i = 0; i < count; i++)
            {
                INNode node = (INNode)m_arrChildren[i];
                if(!this.CanRemoveChild(node))
                    throw new System.InvalidOperationException("The node at index: " + i.ToString() + " cannot be removed");
            }

            this.OnStartRemoveAll();
            try
            {
                // remove
                for(int i = count - 1; i >= 0; i--)
                {
                    // Removing from the last index down keeps the remaining indices valid: with
                    // three children, indices 2, 1 and 0 are removed in turn.
                    this.RemoveChildAt(i);
                }
            }
            catch(Exception)
            {
                // On failure, the children already removed stay removed and the exception is
                // rethrown.
                this.OnAbortRemoveAll();
                // After OnAbortRemoveAll, the exception is rethrown with its original stack trace,
                // and OnEndRemoveAll is not called.
                throw;
            }

            this.OnEndRemoveAll();
        }

        public virtual bool CanRemoveChild(INNode node)
        {
            if(node == null)
                throw new System.ArgumentNullException("node");
            
            return true;
        }

        #endregion
   }
}
