using System;

namespace Ingenious.Utilities
{
	/// <summary>
	/// Extension methods on <see cref="Type"/>.
	/// </summary>
	public static class TypeExtensions
	{
		/// <summary>
		/// Returns the zero value of a value type, or a new instance of a class made by its public
		/// parameterless constructor.
		/// </summary>
		public static object CreateDefault(this Type type)
		{
			return Activator.CreateInstance(type);
		}

		/// <summary>
		/// Returns true where a value of this type can be converted to <paramref name="to"/>, by the
		/// rule of <see cref="ConvertAny.CanConvert(Type, Type)"/>.
		/// </summary>
		public static bool CanConvertTo(this Type from, Type to)
		{
			return ConvertAny.CanConvert(from, to);
		}
	}
}
