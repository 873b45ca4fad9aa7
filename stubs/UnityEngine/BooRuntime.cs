// Stand-in for the Boo and UnityScript runtime helpers (Unity itself is not available here): written from the game's callers.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsInteger(object o) => o is int || o is long || o is short || o is sbyte || o is byte || o is ushort || o is uint || o is ulong || o is char;
		static bool IsNumber(object o) => IsInteger(o) || o is float || o is double || o is decimal;

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null || rhs == null) return false;
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsInteger(lhs) && IsInteger(rhs) && !(lhs is ulong) && !(rhs is ulong)) return Convert.ToInt64(lhs) == Convert.ToInt64(rhs);
				if (lhs is decimal || rhs is decimal) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value) => Convert.ToInt32(value);

		public static object Coerce(object value, Type toType)
		{
			if (value == null) return null;
			if (toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return value.ToString();
			if (toType.IsEnum) return Enum.ToObject(toType, Convert.ChangeType(value, Enum.GetUnderlyingType(toType)));
			return Convert.ChangeType(value, toType);
		}

		public static string op_Addition(string lhs, object rhs) => (lhs ?? "") + (rhs == null ? "" : rhs.ToString());
		public static string op_Addition(string lhs, string rhs) => (lhs ?? "") + (rhs ?? "");
		public static string op_Addition(object lhs, string rhs) => (lhs == null ? "" : lhs.ToString()) + (rhs ?? "");
	}
}

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }
		public int Push(object value) { List.Add(value); return Count; }
		public void Add(object value) { List.Add(value); }
		public int length
		{
			get { return Count; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
				if (value < Count) InnerList.RemoveRange(value, Count - value);
				else while (Count < value) InnerList.Add(null);
			}
		}
		public object this[int index] { get { return List[index]; } set { List[index] = value; } }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return ((IEnumerable)new object[0]).GetEnumerator();
			if (obj is IEnumerable e) return e.GetEnumerator();
			if (obj is IEnumerator it) return it;
			throw new InvalidCastException("Cannot iterate over an object of type " + obj.GetType().FullName);
		}

		// Unity writes changed value-type items back here; the items enumerated in this project are reference types.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
