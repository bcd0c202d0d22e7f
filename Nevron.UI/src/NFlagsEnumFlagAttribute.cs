using System;

namespace Nevron.UI
{
    /// <summary>
    /// 	<para>Specified that the constant should be treated as a flag member.</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, 
        AllowMultiple = false,
        Inherited = true)]
    public class NFlagsEnumFlagAttribute : Attribute
    {
        #region Constructors
        /// <summary>
        /// A marker attribute with no data; only its presence on an enum or field matters.
        /// </summary>
        public NFlagsEnumFlagAttribute()
		{
        }
        #endregion
    }
}
