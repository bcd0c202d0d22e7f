/*
 * Animation node that accepts only animation tasks as children, using the insert checks of its
 * composite base, and resets its non-serialized frame buffer during default initialization; the
 * start, step and end hooks are virtual for derived animations.
 */
using System;
using System.Drawing;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// An animation composed of animation tasks.
	/// </summary>
	public class NAnimation : NUINodeComposite
	{
		#region Constructors

		public NAnimation()
		{
		}

		#endregion

        #region NPropertyObject Members

		#region Property Handling

        internal int m_iFramesCount;
        internal int m_iFrameDelay;

        [NonSerialized]
        internal Bitmap m_FrameBuffer;

        #endregion

        #region Methods - Transition Events

        /// <summary>
        /// A null node fails the type test, so InsertChild throws InvalidOperationException here
        /// instead of the base ArgumentNullException.
        /// </summary>
        public override bool CanInsertChild(int index, INNode node)
        {
            return node is NAnimationTask;
        }

        protected override void InitializeDefault()
        {
            base.InitializeDefault();

            // Runs from the base constructor, before this class's constructor body.
            m_FrameBuffer = null;
        }

        protected internal virtual void OnAnimationStarted()
        {
        }
        protected internal virtual void OnAnimationStep()
        {
            int iCount = m_arrChildren.Count;
            for (int i = 0; i < iCount; i++)
            {
                NAnimationTask task = (NAnimationTask)this.m_arrChildren[i];
            }
        }
        protected internal virtual void OnAnimationEnded()
        {
        }

        #endregion

        #endregion
    }
}
