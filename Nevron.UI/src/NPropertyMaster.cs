using System;
using Nevron.Dom;
using System.Drawing.Design;

namespace Nevron.UI
{
	/// <summary>
	/// Stores properties by integer key in a sequential storage. The storage is NonSerialized, so
	/// its values are not persisted with the object.
	/// </summary>
	public class NPropertyMaster : INPropertyMaster
	{
		/// <summary>
		/// Defines a custom property storage
		/// </summary>
		[ NonSerialized ]
		protected internal NSequentialPropertyStorage m_Properties;
	
		/// <summary>
		/// NPropertyMaster
		/// </summary>	
		public NPropertyMaster()
		{
			this.m_Properties = new NSequentialPropertyStorage();
		}

		#region Saving & Restoring

		/// <summary>
		/// GetProperty
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public virtual object GetProperty(int key)
		{
			// A missing key and a stored null both read back as null.
			bool found = false;
			object val = this.m_Properties.GetValue(key, out found);
			if(found)
				return val;
			return null;
		}

		/// <summary>
		/// SetProperty
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public virtual void SetProperty(int key, object value)
		{
			this.m_Properties.SetValue(key, value);
		}
		#endregion
	}
}
