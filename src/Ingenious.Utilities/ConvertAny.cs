using System;
using System.Linq;
using System.Reflection;

namespace Ingenious.Utilities
{
	/// <summary>
	/// Converts values between types through user-defined conversion operators or, where both
	/// types are <see cref="IConvertible"/>, through <see cref="System.Convert.ChangeType(object, Type)"/>.
	/// </summary>
	public static class ConvertAny
	{
		/// <summary>
		/// Returns true where a conversion from <paramref name="from"/> to <paramref name="to"/> exists.
		/// </summary>
		public static bool CanConvert(Type from, Type to)
		{
			return FindConversion(from, to) != null;
		}

		/// <summary>
		/// Returns true where the value can be converted to <typeparamref name="T"/>.
		/// </summary>
		public static bool CanConvert<T>(object value)
		{
			return CanConvert(value.GetType(), typeof(T));
		}

		/// <summary>
		/// Converts the value to <paramref name="type"/>; throws <see cref="InvalidCastException"/>
		/// where no conversion exists.
		/// </summary>
		public static object ConvertByType(object value, Type type)
		{
			var conversion = FindConversion(value.GetType(), type);
			if (conversion == null)
			{
				throw new InvalidCastException("No conversion from " + value.GetType() + " to " + type + ".");
			}
			return conversion(value);
		}

		/// <summary>
		/// Converts the value to <typeparamref name="T"/>; throws <see cref="InvalidCastException"/>
		/// where no conversion exists.
		/// </summary>
		public static T Convert<T>(object value)
		{
			return (T)ConvertByType(value, typeof(T));
		}

		/// <summary>
		/// Converts the value to <typeparamref name="T"/> and returns true, or returns false with
		/// <paramref name="result"/> set to default(T) where the value can't be converted.
		/// </summary>
		public static bool TryConvert<T>(object value, out T result)
		{
			try
			{
				result = Convert<T>(value);
				return true;
			}
			catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
			{
				result = default(T);
				return false;
			}
		}

		/// <summary>
		/// Returns the default of <typeparamref name="T"/>, as <see cref="TypeExtensions.CreateDefault"/> gives it.
		/// </summary>
		public static T Default<T>()
		{
			return (T)typeof(T).CreateDefault();
		}

		/// <summary>
		/// Returns the default of the type, as <see cref="TypeExtensions.CreateDefault"/> gives it.
		/// </summary>
		public static object DefaultByType(Type type)
		{
			return type.CreateDefault();
		}

		/// <summary>
		/// Finds the conversion from one type to another: a public implicit or explicit operator of
		/// either type that takes exactly <paramref name="from"/> and returns exactly
		/// <paramref name="to"/>, else ChangeType where both are IConvertible; null where neither exists.
		/// </summary>
		private static Func<object, object> FindConversion(Type from, Type to)
		{
			var flags = BindingFlags.Public | BindingFlags.Static;
			foreach (var method in from.GetMethods(flags).Concat(to.GetMethods(flags)))
			{
				var parameters = method.GetParameters();
				if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == to
					&& parameters.Length == 1 && parameters[0].ParameterType == from)
				{
					return value => method.Invoke(null, new[] { value });
				}
			}
			if (typeof(IConvertible).IsAssignableFrom(from) && typeof(IConvertible).IsAssignableFrom(to))
			{
				return value => System.Convert.ChangeType(value, to);
			}
			return null;
		}
	}
}
