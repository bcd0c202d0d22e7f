/*
 * Base for classes that store property values in a hashtable keyed by integer codes. Subclasses
 * read and write them through the protected accessors.
 */
using System.Collections;

namespace Nevron.Dom
{
	public abstract class NPropertyBag
	{
	#region Constructors & Destructors
		public NPropertyBag()
		{
			m_Properties = new Hashtable();
		}
		#endregion

	#region Protected Methods
		protected bool Contains(int hashCode)
		{
			return m_Properties.ContainsKey(hashCode);
		}
		protected object GetValue(int hashCode)
		{
			// Returns null both for a missing key and for a stored null; Contains tells the two
			// apart.
			return m_Properties[hashCode];
		}
		protected void SetValue(int hashCode, object value)
		{
			m_Properties[hashCode] = value;
		}
		protected void Remove(int hashCode)
		{
			m_Properties.Remove(hashCode);
		}
		#endregion

	#region Fields
		internal Hashtable m_Properties;
		#endregion
	}
}
