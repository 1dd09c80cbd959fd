/*
 * Provides a value wrapper that pairs a value with an IsSet flag. It also provides extension
 * helpers to clone and wrap values and to read through possibly null references. Settable is a
 * struct, so each wrap holds its own value and flag.
 */
using System;

namespace FENDALIO.QuickKeysCycles
{
	public struct Settable<T> : ISettable<T>, ISettable
	{
		/// <summary>
		/// Create, CreateDefault and the implicit conversion from T all leave IsSet false. Only the
		/// wrap methods that take isSet, or a direct assignment to IsSet, mark a value as set.
		/// </summary>
		public static ISettable<T> Create(T obj)
		{
			return new Settable<T> { Value = obj };
		}

		public static ISettable<T> CreateDefault()
		{
			return new Settable<T> { Value = default(T) };
		}

		#region ISettable

		public T Value { get; set; }
		public bool IsSet { get; set; }

		#endregion

		public static implicit operator T(Settable<T> settable)
		{
			return settable.Value;
		}

		public static implicit operator Settable<T>(T obj)
		{
			return new Settable<T> { Value = obj };
		}

		public override string ToString()
		{
			if (IsSet)
			{
				return Value.ToString();
			}
			else
			{
				return "Value is not set";
			}
		}
	}

	public static class SettableEx
	{
		public static ISettable<T> Clone<T>(this ISettable<T> obj)
		{
			return new Settable<T>
			{
				Value = obj.Value,
				IsSet = obj.IsSet
			};
		}

		public static Settable<T> CloneToSettable<T>(this ISettable<T> obj)
		{
			// Clone returns a boxed Settable, so the cast unboxes it back to the struct.
			return (Settable<T>)(Clone(obj));
		}

		public static ISettable<T> WrapToISettable<T>(this T obj)
		{
			return new Settable<T>
			{
				Value = obj,
				IsSet = false
			};
		}

		public static ISettable<T> WrapToISettable<T>(this T obj, bool isSet)
		{
			return new Settable<T>
			{
				Value = obj,
				IsSet = isSet
			};
		}

		public static Settable<T> WrapToSettable<T>(this T obj, bool isSet)
		{
			return new Settable<T>
			{
				Value = obj,
				IsSet = isSet
			};
		}

		public static TOut IfNotNull<T, TOut>(this T obj, Func<T, TOut> path) where T : class
		{
			return (obj != null) ? path(obj) : default(TOut);
		}

		public static TOut IfNotNull<T, TOut>(this T obj, Func<T, TOut> path, TOut defaultValue) where T : class
		{
			return (obj != null) ? path(obj) : defaultValue;
		}
	}
}
