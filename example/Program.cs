/*
 * Prints sample results of the conversion helpers: defaults made by Activator.CreateInstance,
 * lookup of Metres' own conversion operators, and the ChangeType fallback between IConvertible
 * types. An operator matches only when its parameter type is exactly the source type, so double
 * reaches Metres and float doesn't.
 */
using System;
using System.Text;
using Ingenious.Utilities;

namespace Ingenious.Utilities.Example
{
	/// <summary>
	/// A length in metres, with a user-defined conversion from and to double.
	/// </summary>
	public class Metres
	{
		public double Value;
		public static implicit operator Metres(double v) { return new Metres { Value = v }; }
		public static explicit operator double(Metres m) { return m.Value; }
	}

	public static class Program
	{
		public static void Main()
		{
			Console.WriteLine("default of int: " + typeof(int).CreateDefault());
			Console.WriteLine("default of StringBuilder is empty: " + (ConvertAny.Default<StringBuilder>().Length == 0));
			Console.WriteLine("double can convert to Metres: " + typeof(double).CanConvertTo(typeof(Metres)));
			// Float matches no operator, because it must be exactly double, and Metres isn't
			// IConvertible, so this prints False.
			Console.WriteLine("float can convert to Metres: " + ConvertAny.CanConvert(typeof(float), typeof(Metres)));
			Console.WriteLine("1 to bool: " + ConvertAny.Convert<bool>(1));
			Console.WriteLine("Metres 2.5 to double: " + ConvertAny.ConvertByType(new Metres { Value = 2.5 }, typeof(double)));
			Metres m;
			Console.WriteLine("try 7.0 to Metres: " + ConvertAny.TryConvert<Metres>(7.0, out m) + ", " + m.Value);
			// The failed lookup throws InvalidCastException, which TryConvert catches, so m is
			// null and reading m.Value would throw.
			Console.WriteLine("try 7.0f to Metres: " + ConvertAny.TryConvert<Metres>(7.0f, out m) + ", " + (m == null ? "null" : "not null"));
			try
			{
				ConvertAny.Convert<Metres>("seven");
			}
			catch (Exception e)
			{
				Console.WriteLine("convert \"seven\" to Metres throws " + e.GetType().Name);
			}
		}
	}
}
