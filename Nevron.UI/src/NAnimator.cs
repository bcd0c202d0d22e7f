/*
 * Defines only a public parameterless constructor and holds no state.
 */
using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// Animator.
	/// </summary>
	public class NAnimator 
	{
		#region Constructors

		public NAnimator()
		{
		}

		#endregion
    }
}
