using System;
using System.Collections;
using Nevron.Dom;
using Nevron.Utility;
using Xunit;

namespace Nevron.Dom.Tests
{
	public class StorageTests
	{
		class Value
		{
			public ArrayList Items = new ArrayList();
			public Value Self;
			[NonSerialized] public object Cache = new object();
			[NonSerialized, NReferenceField] public object Owner;
		}

		class Bag : NPropertyBag
		{
			public bool Has(int key) { return Contains(key); }
			public object Get(int key) { return GetValue(key); }
			public void Set(int key, object value) { SetValue(key, value); }
			public void Drop(int key) { Remove(key); }
		}

		[Fact]
		public void SequentialStorageSetsGetsRemovesAcrossManyKeys()
		{
			NSequentialPropertyStorage storage = new NSequentialPropertyStorage();
			// keys out of order, sharing buckets (same key / 4) and in distinct buckets
			int[] keys = { 40, 3, 17, 0, 41, 2, 1000, 16, 43, 5 };
			foreach (int key in keys)
				storage.SetValue(key, "v" + key);

			foreach (int key in keys)
				Assert.Equal("v" + key, storage.GetValue(key));
			Assert.False(storage.Contains(42));
			bool found;
			Assert.Null(storage.GetValue(42, out found));
			Assert.False(found);

			storage.SetValue(17, null);
			Assert.True(storage.Contains(17));
			Assert.Null(storage.GetValue(17, out found));
			Assert.True(found);

			storage.Remove(41);
			Assert.False(storage.Contains(41));
			Assert.Equal("v40", storage.GetValue(40));
			Assert.Equal("v43", storage.GetValue(43));

			foreach (int key in keys)
				storage.Remove(key);
			Assert.True(storage.IsEmpty);
		}

		[Fact]
		public void SequentialStorageClonesDeepAndComparesByContent()
		{
			NSequentialPropertyStorage storage = new NSequentialPropertyStorage();
			Value value = new Value();
			value.Items.Add("a");
			value.Self = value;
			value.Owner = this;
			storage.SetValue(1, value);
			storage.SetValue(2, "text");
			storage.SetValue(9, 7);

			NSequentialPropertyStorage clone = (NSequentialPropertyStorage)storage.Clone();
			Value copy = (Value)clone.GetValue(1);

			Assert.NotSame(value, copy);
			Assert.NotSame(value.Items, copy.Items);
			Assert.Equal("a", copy.Items[0]);
			Assert.Same(copy, copy.Self);
			Assert.Null(copy.Cache);
			Assert.Null(copy.Owner);

			// the reference value is a copy, so the storages differ; the same values compare equal
			clone.SetValue(1, value);
			Assert.True(storage.Equals(clone));
			clone.Remove(9);
			Assert.False(storage.Equals(clone));
			clone.SetValue(9, 8);
			Assert.False(storage.Equals(clone));
		}

		[Fact]
		public void PropertyBagStoresByKey()
		{
			Bag bag = new Bag();
			bag.Set(5, "five");
			bag.Set(5, "FIVE");
			Assert.True(bag.Has(5));
			Assert.Equal("FIVE", bag.Get(5));
			bag.Drop(5);
			Assert.False(bag.Has(5));
			Assert.Null(bag.Get(5));
		}

		[Fact]
		public void DelegateStorageCombinesAndRemovesHandlersPerKey()
		{
			NDelegateStorage storage = new NDelegateStorage();
			string calls = "";
			EventHandler a = delegate { calls += "a"; };
			EventHandler b = delegate { calls += "b"; };
			storage.AddDelegate(1, a);
			storage.AddDelegate(1, b);
			storage.AddDelegate(2, b);

			((EventHandler)storage.GetDelegate(1))(null, null);
			Assert.Equal("ab", calls);

			storage.RemoveDelegate(1, a);
			calls = "";
			((EventHandler)storage.GetDelegate(1))(null, null);
			Assert.Equal("b", calls);

			storage.RemoveDelegate(1, b);
			Assert.False(storage.Contains(1));
			storage.RemoveDelegate(2, b);
			Assert.True(storage.IsEmpty());
			Assert.Throws<ArgumentNullException>(() => storage.AddDelegate(3, null));
		}
	}
}
