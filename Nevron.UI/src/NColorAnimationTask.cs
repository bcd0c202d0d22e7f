using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// Animation task for colors.
	/// </summary>
	public class NColorAnimationTask : NAnimationTask
	{
		#region Constructors

		/// <summary>
		/// This class adds no members of its own yet.
		/// </summary>
		public NColorAnimationTask()
		{
		}
		#endregion  
	}
}
