using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// Base class for the tasks of an animation.
	/// </summary>
	public abstract class NAnimationTask : NUINode
	{
		public NAnimationTask()
		{
		}

        /// <summary>
        /// Null when the task is not in an NAnimation.
        /// </summary>
        public NAnimation Animation
        {
            get
            {
                return m_Parent as NAnimation;
            }
        }
    }
}
