using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using RBF = System.Reflection.BindingFlags;

namespace Nevron.Utility
{
	/// <summary>
	/// Reflection helpers: deep clones and field copies that leave the [NonSerialized] and
	/// [NReferenceField] fields alone, property and field swaps by name, and walks over the
	/// reference holders an object keeps in its fields.
	/// </summary>
	public sealed class NReflector
	{
		private NReflector()
		{
		}

		#region Deep clone

		/// <summary>
		/// Clones the object graph. Fields marked [NonSerialized] or [NReferenceField] keep their
		/// default value in the clone, delegates are not carried over, and MarshalByRefObject
		/// instances (fonts, images, components) are cloned through ICloneable or shared.
		/// </summary>
		public static object DeepClone(object obj)
		{
			return Clone(obj, new Hashtable(new NIdentityComparer()));
		}
		/// <summary>
		/// Properties keep their state in fields, so both member kinds are copied through the
		/// fields, as by DeepClone(object).
		/// </summary>
		public static object DeepClone(object obj, MemberType cloneMembers, MemberType copyMembers)
		{
			return DeepClone(obj);
		}

		private static object Clone(object obj, Hashtable clones)
		{
			if (obj == null || obj is Delegate)
				return null;

			Type type = obj.GetType();
			if (IsImmutable(type))
				return obj;
			if (obj is MarshalByRefObject)
				return obj is ICloneable ? ((ICloneable)obj).Clone() : obj;

			object clone = clones[obj];
			if (clone != null)
				return clone;

			Array array = obj as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				clones[obj] = copy;
				if (!IsImmutable(type.GetElementType()))
				{
					int[] index = new int[array.Rank];
					for (int i = 0; i < array.Length; i++)
					{
						for (int d = array.Rank - 1, rest = i; d >= 0; d--)
						{
							int length = array.GetLength(d);
							index[d] = array.GetLowerBound(d) + rest % length;
							rest /= length;
						}
						copy.SetValue(Clone(array.GetValue(index), clones), index);
					}
				}
				return copy;
			}

			clone = FormatterServices.GetUninitializedObject(type);
			clones[obj] = clone;
			foreach (FieldInfo field in GetFields(type, RBF.Public | RBF.NonPublic))
			{
				if (!IsReferenceField(field))
					field.SetValue(clone, Clone(field.GetValue(obj), clones));
			}
			return clone;
		}

		private static bool IsImmutable(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type.IsPointer || type == typeof(string) || type == typeof(decimal) ||
				type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) ||
				typeof(MemberInfo).IsAssignableFrom(type);
		}

		#endregion

		#region Field and property copies

		/// <summary>
		/// Copies the instance fields of source into target (target must be of the source's type
		/// or derive from it), leaving the [NonSerialized] and [NReferenceField] fields of the
		/// target as they are. fields picks the visibilities to copy; with DeepCopy the values of
		/// the fields whose visibility is in deepCopyFields are deep cloned, the others shared.
		/// Names in skipFields are not copied.
		/// </summary>
		public static void DeepCopyFields(object source, object target, string[] skipFields, BindingFlags fields, BindingFlags deepCopyFields)
		{
			if ((fields & BindingFlags.Instance) == 0)
				return;

			bool deep = (fields & BindingFlags.DeepCopy) != 0;
			foreach (FieldInfo field in GetFields(source.GetType(), Visibility(fields)))
			{
				if (IsReferenceField(field) || (skipFields != null && Array.IndexOf(skipFields, field.Name) != -1))
					continue;

				object value = field.GetValue(source);
				bool deepField = deep && (Visibility(deepCopyFields) & (field.IsPublic ? RBF.Public : RBF.NonPublic)) != 0;
				field.SetValue(target, deepField ? DeepClone(value) : value);
			}
		}
		/// <summary>
		/// Copies the instance fields of the given visibility from source into target, the way
		/// DeepCopyFields with BindingFlags does; CloneSameObject hands the target clones of
		/// the values.
		/// </summary>
		public static void DeepCopyFields(object source, object target, string[] skipFields, EReferenceCopyMode mode, FF fields)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.DeepCopy;
			if ((fields & FF.Public) != 0)
				flags |= BindingFlags.Public;
			if ((fields & FF.NonPublic) != 0)
				flags |= BindingFlags.NonPublic;

			DeepCopyFields(source, target, skipFields, flags, BindingFlags.Public | BindingFlags.NonPublic);
		}

		public static object GetFieldValueCopy(object obj, string fieldName)
		{
			return DeepClone(FindField(obj, fieldName).GetValue(obj));
		}
		/// <summary>
		/// Sets the field and returns its previous value.
		/// </summary>
		public static object ReplaceFieldValue(object obj, string fieldName, object value)
		{
			FieldInfo field = FindField(obj, fieldName);
			object old = field.GetValue(obj);
			field.SetValue(obj, value);
			return old;
		}
		public static object GetPropertyValueCopy(object obj, string propertyName)
		{
			return DeepClone(FindProperty(obj, propertyName).GetValue(obj, null));
		}
		/// <summary>
		/// Sets the property and returns its previous value.
		/// </summary>
		public static object ReplacePropertyValue(object obj, string propertyName, object value)
		{
			PropertyInfo property = FindProperty(obj, propertyName);
			object old = property.GetValue(obj, null);
			property.SetValue(obj, value, null);
			return old;
		}

		#endregion

		#region Reference holders

		/// <summary>
		/// Hands the reference holders kept in the object's fields (directly or in a collection)
		/// the object itself as provider when it is one, else the given provider.
		/// </summary>
		public static void UpdateReferences(object obj, INReferenceProvider provider)
		{
			INReferenceProvider childProvider = obj as INReferenceProvider;
			if (childProvider == null)
				childProvider = provider;

			foreach (INReferenceHolder holder in GetHolders(obj))
				holder.UpdateReferences(childProvider);
		}
		/// <summary>
		/// Asks the reference holders kept in the object's fields to create their non-serialized
		/// objects.
		/// </summary>
		public static void CreateNonSerializedObjects(object obj)
		{
			foreach (INReferenceHolder holder in GetHolders(obj))
				holder.CreateNonSerializedObjects();
		}

		private static ArrayList GetHolders(object obj)
		{
			ArrayList holders = new ArrayList();
			foreach (FieldInfo field in GetFields(obj.GetType(), RBF.Public | RBF.NonPublic))
			{
				if (IsReferenceField(field))
					continue;

				object value = field.GetValue(obj);
				if (value is INReferenceHolder)
				{
					if (value != obj && !holders.Contains(value))
						holders.Add(value);
				}
				else if (value is ICollection)
				{
					foreach (object item in (ICollection)value)
					{
						if (item is INReferenceHolder && item != obj && !holders.Contains(item))
							holders.Add(item);
					}
				}
			}
			return holders;
		}

		#endregion

		#region Implementation

		private static ArrayList GetFields(Type type, RBF visibility)
		{
			ArrayList fields = new ArrayList();
			for (; type != null; type = type.BaseType)
				fields.AddRange(type.GetFields(RBF.Instance | RBF.DeclaredOnly | visibility));
			return fields;
		}
		private static bool IsReferenceField(FieldInfo field)
		{
			return field.IsNotSerialized || field.IsDefined(typeof(NReferenceFieldAttribute), true);
		}
		private static RBF Visibility(BindingFlags flags)
		{
			RBF result = 0;
			if ((flags & BindingFlags.Public) != 0)
				result |= RBF.Public;
			if ((flags & BindingFlags.NonPublic) != 0)
				result |= RBF.NonPublic;
			return result;
		}
		private static FieldInfo FindField(object obj, string name)
		{
			for (Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, RBF.Instance | RBF.Public | RBF.NonPublic | RBF.DeclaredOnly);
				if (field != null)
					return field;
			}
			throw new ArgumentException("No field named " + name + " in " + obj.GetType());
		}
		private static PropertyInfo FindProperty(object obj, string name)
		{
			for (Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				PropertyInfo property = type.GetProperty(name, RBF.Instance | RBF.Public | RBF.NonPublic | RBF.DeclaredOnly);
				if (property != null)
					return property;
			}
			throw new ArgumentException("No property named " + name + " in " + obj.GetType());
		}

		private class NIdentityComparer : IEqualityComparer
		{
			bool IEqualityComparer.Equals(object x, object y)
			{
				return x == y;
			}
			public int GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}

		#endregion
	}
}
