using System;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NSequentialPropertyStorage
	/// <summary>
	/// Implements a simple property storage, that stores property key, values pairs. 
	/// It stores up to 4 properties per entry which 
	/// makess it very efficient space-wise, but it requires loop to lookup a property.
	/// </summary>
	[ Serializable ]
	public class NSequentialPropertyStorage : ICloneable
	{
		#region Construction
		public NSequentialPropertyStorage()
		{
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Creates a deep copy of this storage.
		/// </summary>
		public object Clone()
		{
			NSequentialPropertyStorage result = new NSequentialPropertyStorage();
			
			if(m_Buckets != null)
			{
				int count = m_Buckets.Length;
				result.m_Buckets = new NBucket[count];
				for(int i = 0; i < count; i++)
					result.m_Buckets[i] = (NBucket)m_Buckets[i].Clone();
			}

			return result;
		}
		/// <summary>
		/// Determines if this storage contains a property with the specified key.
		/// </summary>
		/// <param name="key">The key to search for.</param>
		/// <returns>
		/// True if this storage contains a property with the specified key, false otherwise.
		/// </returns>
		public bool Contains(int key)
		{
			byte mask;
			int bucketIndex;
			// The lookup is a binary search for the signature followed by a slot bit test. The
			// bucket alone does not prove the key exists, because other slots may be the ones in
			// use.
			ushort signature = GetSignature(key, out mask);

			if(!FindBucket(signature, out bucketIndex))
				return false;

			switch(mask)
			{
				case 0 :
					return (m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value1) > 0;

				case 1 :
					return (m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value2) > 0;

				case 2 :
					return (m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value3) > 0;

				case 3 :
					return (m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value4) > 0;
			}

			// should never come here
			return false;
		}
		/// <summary>
		/// Gets a value for the specified key.
		/// </summary>
		/// <param name="key">The key, whoose value to get.</param>
		/// <returns>The value that corresponds to the key, if such exists. Otherwise, returns null.</returns>
		public object GetValue(int key)
		{
			bool found;
			return GetValue(key, out found);
		}
		/// <summary>
		/// Gets a value for the specified key.
		/// </summary>
		/// <param name="key">The ken, whoose value to get.</param>
		/// <param name="found">An output value that indicates whether the specified key was found in this storage.</param>
		/// <returns>The value that corresponds to the key, if such exists. Otherwise, returns null.</returns>
		public object GetValue(int key, out bool found)
		{
			found = false;
			byte keyMask;
			int bucketIndex;
			ushort signature = GetSignature(key, out keyMask);

			if(!FindBucket(signature, out bucketIndex))
				return null;

			switch(keyMask)
			{
				case 0 :
					if((m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value1) == 0)
						return null;

					found = true;
					return m_Buckets[bucketIndex].m_Value1;

				case 1 :
					if((m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value2) == 0)
						return null;

					found = true;
					return m_Buckets[bucketIndex].m_Value2;

				case 2 :
					if((m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value3) == 0)
						return null;

					found = true;
					return m_Buckets[bucketIndex].m_Value3;

				case 3 :
					if((m_Buckets[bucketIndex].valueMask & (byte)ValueMask.Value4) == 0)
						return null;

					found = true;
					return m_Buckets[bucketIndex].m_Value4;
			}

			// should never come here
			return null;
		}
		/// <summary>
		/// Sets the value for the specified key.
		/// </summary>
		/// <param name="key">The key, whoose value to set.</param>
		/// <param name="value">The value to set.</param>
		public void SetValue(int key, object value)
		{
			byte mask;
			int bucketIndex;
			ushort signature = GetSignature(key, out mask);

			// On a miss, FindBucket returns the insert position, so the new bucket keeps the array
			// sorted by signature, which the binary search depends on.
			if(!FindBucket(signature, out bucketIndex))
			{
				// create the new bucket
				CreateBucket(bucketIndex);

				// initialize the signature
				m_Buckets[bucketIndex].key = signature;
			}
				
			switch(mask)
			{
				case 0 :
					// set the mask
					m_Buckets[bucketIndex].valueMask |= (byte)ValueMask.Value1;

					// set the value
					m_Buckets[bucketIndex].m_Value1 = value;
					break;

				case 1 :
					// set the mask
					m_Buckets[bucketIndex].valueMask |= (byte)ValueMask.Value2;

					// set the value
					m_Buckets[bucketIndex].m_Value2 = value;
					break;

				case 2 :
					// set the mask
					m_Buckets[bucketIndex].valueMask |= (byte)ValueMask.Value3;

					// set the value
					m_Buckets[bucketIndex].m_Value3 = value;
					break;

				case 3 :
					// set the mask
					m_Buckets[bucketIndex].valueMask |= (byte)ValueMask.Value4;

					// set the value
					m_Buckets[bucketIndex].m_Value4 = value;
					break;
			}
		}
		/// <summary>
		/// Removes all values from this storage.
		/// </summary>
		public void Clear()
		{
			m_Buckets = null;
		}
		/// <summary>
		/// Removes the value for the specified key.
		/// </summary>
		/// <param name="key">The key, whoose value to remove.</param>
		public void Remove(int key)
		{
			byte keyMask;
			int bucketIndex;
			ushort signature = GetSignature(key, out keyMask);

			if(!FindBucket(signature, out bucketIndex))
				return;

			// then reset to mask
			switch(keyMask)
			{
				case 0 :
					m_Buckets[bucketIndex].valueMask &= (byte)DropValueMask.Value1;
					break;

				case 1 :
					m_Buckets[bucketIndex].valueMask &= (byte)DropValueMask.Value2;
					break;

				case 2 :
					m_Buckets[bucketIndex].valueMask &= (byte)DropValueMask.Value3;
					break;
				
				case 3 :
					m_Buckets[bucketIndex].valueMask &= (byte)DropValueMask.Value4;
					break;
			}

			// if value mask == 0; remove the bucket
			// otherwise - leave the values in the bucket, but the
			// mask will eventually hide them
			if(m_Buckets[bucketIndex].valueMask == 0)
				RemoveBucket(bucketIndex);
		}
		/// <summary>
		/// Determines if this storage is empty, i.e. whether it contains any properties.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return m_Buckets == null;
			}
		}
		/// <summary>
		/// Overrides Object.Equals
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		/// <returns>
		/// True if the specified object is physically the same as this, false otherwise.
		/// </returns>
		public override bool Equals(object obj)
		{
			NSequentialPropertyStorage storage = obj as NSequentialPropertyStorage;
			if(storage == null)
				return false;

			// Two storages are equal when they hold the same sequence of buckets with the same
			// signatures, masks and visible values. Hidden leftover values are ignored.
			if(m_Buckets == null)
				return storage.m_Buckets == null;

			if(storage.m_Buckets == null)
				return false;

			int count = m_Buckets.Length;
			if(count != storage.m_Buckets.Length)
				return false;

			for(int i = 0; i < count; i++)
			{
				NBucket bucket = m_Buckets[i];
				NBucket otherBucket = storage.m_Buckets[i];

				if(!bucket.Equals(otherBucket))
					return false;
			}

			return true;
		}
		/// <summary>
		/// Overrides Object.GetHashCode
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// Built from the bucket signatures and masks that Equals compares, so equal storages
			// hash alike.
			int hash = 0;
			if(m_Buckets != null)
			{
				for(int i = 0; i < m_Buckets.Length; i++)
					hash = hash * 31 + ((m_Buckets[i].key << 4) | m_Buckets[i].valueMask);
			}
			return hash;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The low two bits of the key pick one of the four slots in a bucket, and the rest forms
		/// the bucket signature. For example, key 0x0105 gives slot 1 and signature 0x0104. The
		/// cast to ushort drops the upper 16 bits, so keys that differ only above bit 15 share a
		/// bucket and a slot.
		/// </summary>
		private ushort GetSignature(int key, out byte keyMask)
		{
			keyMask = (byte)(key & 0x0003);
			return (ushort)(key & 0xFFFFFFFC);
		}
		/// <summary>
		/// Performs a binary search for the bucket with the specified signature
		/// </summary>
		/// <param name="signature">Signature to look for.</param>
		/// <param name="bucketIndex">Index of the bucket with the specified signature, index where the bucket should be inserted.</param>
		/// <returns>True if the list contains bucket that matches the specified signature else false.</returns>
		private bool FindBucket(ushort signature, out int bucketIndex)
		{
			// A null array is the empty state. Clear and the removal of the last bucket both go
			// back to null, which is what IsEmpty tests.
			if(m_Buckets == null)
			{
				bucketIndex = 0;
				return false;
			}

			// perform binary search in the m_Buckets list
			int high = m_Buckets.Length - 1;
			int low = 0;
			int mid;

			do
			{
				mid = (high + low) / 2;
				ushort midKey = m_Buckets[mid].key;

				// we found it !!!
				if(midKey == signature)
				{
					bucketIndex = mid;
					return true;
				}
				else if(midKey > signature)
					high = mid - 1;
				else 
					low = mid + 1;
			}
			while(high >= low);

			// The bucketIndex represents the insert position of the item -
			// i.e. where the item would have be if it would have been in the list
			if(signature > m_Buckets[mid].key)
				bucketIndex = mid + 1;
			else 
				bucketIndex = mid;

			// yes - it wasn't found, but bucketIndex is set to point exactly where the bucket must be inserted
			return false;
		}
		/// <summary>
		/// Creates a new bucket at the specified index.
		/// </summary>
		/// <param name="bucketIndex">The index of the new bucket.</param>
		private void CreateBucket(int bucketIndex)
		{
			// special case - list is empty
			if(m_Buckets == null)
			{
				m_Buckets = new NBucket[1];
				return;
			}
			
			// Every insert or removal reallocates the array with an exact size, trading speed for
			// the smallest possible memory use.
			NBucket[] newBuckets = new NBucket[m_Buckets.Length + 1];
		
			// copy all items before index - if any
			if(bucketIndex > 0)
				Array.Copy(m_Buckets, 0, newBuckets, 0, bucketIndex);

			// copy all items after index - if any
			int remainingItems = m_Buckets.Length - bucketIndex;
			if(remainingItems > 0)
				Array.Copy(m_Buckets, bucketIndex, newBuckets, bucketIndex + 1, remainingItems);

			m_Buckets = newBuckets;
		}
		/// <summary>
		/// Removes the bucket at the specified index.
		/// </summary>
		/// <param name="bucketIndex">The index of the bucket to remove.</param>
		private void RemoveBucket(int bucketIndex)
		{
			// special case - there is only one bucket (this one)
			if(m_Buckets.Length == 1)
			{
				m_Buckets = null;
				return;
			}

			NBucket[] newBuckets = new NBucket[m_Buckets.Length - 1];

			// copy all items before index - if any
			if(bucketIndex > 0)
				Array.Copy(m_Buckets, 0, newBuckets, 0, bucketIndex);

			// copy all items after index - if any
			int remainingItems = m_Buckets.Length - bucketIndex - 1;
			if(remainingItems > 0)
				Array.Copy(m_Buckets, bucketIndex + 1, newBuckets, bucketIndex, remainingItems);

			m_Buckets = newBuckets;
		}
		#endregion

		#region ValueMask enumeration
		private enum ValueMask : int
		{
			Value1			= 0x0001,
			Value2			= 0x0002, 
			Value3			= 0x0004,
			Value4			= 0x0008,
		}
		/// <summary>
		/// Each value here is the complement of the matching ValueMask bit within the low four
		/// bits. It is used with &amp;= to clear only that slot.
		/// </summary>
		private enum DropValueMask : int
		{
			Value1			= 0x000E,
			Value2			= 0x000D, 
			Value3			= 0x000B,
			Value4			= 0x0007,
		}
		#endregion

		#region NBucket struct
		[ Serializable ] 
		private struct NBucket : ICloneable
		{
			#region Construction
			public NBucket(ushort key, byte mask, object value1, object value2, object value3, object value4)
			{
				this.key = key;
				valueMask = mask;
				m_Value1 = value1;
				m_Value2 = value2;
				m_Value3 = value3;
				m_Value4 = value4;
			}
			#endregion

			#region ICloneable Members

			public object Clone()
			{
				// Each non-null value goes through NReflector.DeepClone, so the clone shares no
				// value objects reached that way with the source.
				return new NBucket(key, valueMask, m_Value1 != null ? NReflector.DeepClone(m_Value1) : null,
					m_Value2 != null ? NReflector.DeepClone(m_Value2) : null,
					m_Value3 != null ? NReflector.DeepClone(m_Value3) : null,
					m_Value4 != null ? NReflector.DeepClone(m_Value4) : null);
			}

			#endregion
			
			#region Overrides
			public override bool Equals(object obj)
			{
				NBucket bucket = (NBucket)obj;
				if(bucket.valueMask != valueMask || bucket.key != key)
					return false;

				// Only slots whose bit is set are compared, because stale values left behind by
				// Remove must not affect equality.
				if((valueMask & (byte)ValueMask.Value1) != 0 && !NSystem.SafeEquals(this.m_Value1, bucket.m_Value1))
					return false;
				
				if((valueMask & (byte)ValueMask.Value2) != 0 && !NSystem.SafeEquals(this.m_Value2, bucket.m_Value2))
					return false;
				
				if((valueMask & (byte)ValueMask.Value3) != 0 && !NSystem.SafeEquals(this.m_Value3, bucket.m_Value3))
					return false;
				
				if((valueMask & (byte)ValueMask.Value4) != 0 && !NSystem.SafeEquals(this.m_Value4, bucket.m_Value4))
					return false;
				
				return true;
			}
			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
			#endregion

			#region Fields
			public ushort key;
			public byte valueMask;
			public object m_Value1;
			public object m_Value2;
			public object m_Value3;
			public object m_Value4;
			#endregion
		}
		#endregion
		
		#region Private Members
		private NBucket[] m_Buckets;
		#endregion
	}
	#endregion
}
