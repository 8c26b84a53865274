/*
 * Unit tests for the type extensions CreateDefault and CanConvertTo and for the ConvertAny
 * helpers, using MSTest. TestCastibleClass declares conversions to and from double (explicit) and
 * int (implicit) but none for float, so the tests can check both that these operators are used and
 * that a type without one is refused. On failure, the tests expect TryConvert to return false and
 * set its out value to the type's default, and Convert to throw. For a class type, default
 * creation is expected to give a constructed instance, not null.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Ingenious.Utilities;

namespace Ingenious.Utilities.UnitTests
{
	public class TestCastibleClass
	{
		/// <summary>
		/// The constructor body runs after this initializer and overwrites it, so every new
		/// instance holds "24.24"; the default-creation tests assert that value.
		/// </summary>
		public string value = "42.42";
		public TestCastibleClass()
		{
			value = "24.24";
		}
		
		/// <summary>
		/// If the text does not parse, TryParse leaves d at 0 and that is returned, so this cast
		/// never fails on bad text; a null argument throws when value is read.
		/// </summary>
		public static explicit operator double(TestCastibleClass v)
		{
			double d;
			// Parsing uses the current culture, so "22.4" gives 22.4 only where '.' is the decimal
			// separator.
			double.TryParse(v.value,out d);
			return d;
		}

		public static explicit operator TestCastibleClass(double v)
		{
			var r = new TestCastibleClass();
			// ToString also uses the current culture; the test expects 10.4 to become "10.4".
			r.value = v.ToString();
			return r;
		}
		
		public static implicit operator int(TestCastibleClass v)
		{
			// The cast to double picks the explicit double operator; the int part truncates toward
			// zero, so "42.42" gives 42.
			return (int)(double)v;
		}

		/// <summary>
		/// Lets an int become an instance: 12 gives value "12".
		/// </summary>
		public static implicit operator TestCastibleClass(int v)
		{
			var r = new TestCastibleClass();
			r.value = v.ToString();
			return r;
		}

	}

	[TestClass]
	public class TypeExtensionsTests
	{
		[TestMethod]
		public void TestCreateDefault() 
		{
			Type t = typeof(int);
			var obj = t.CreateDefault();
			
			Assert.IsInstanceOfType(obj,typeof(int));
			Assert.AreEqual(0,obj);
			
			t = typeof(TestCastibleClass);
			obj = t.CreateDefault();
			
			Assert.IsInstanceOfType(obj,typeof(TestCastibleClass));
			// "24.24", not "42.42", shows the constructor ran after the field initializer.
			Assert.AreEqual("24.24", ((TestCastibleClass)obj).value);
		}

		[TestMethod]
		public void TestCanConvertTo() 
		{
			Assert.IsTrue(typeof(int).CanConvertTo(typeof(double)));
			Assert.IsTrue(typeof(int).CanConvertTo(typeof(float)));
			Assert.IsTrue(typeof(double).CanConvertTo(typeof(long)));
			Assert.IsTrue(typeof(TestCastibleClass).CanConvertTo(typeof(double)));
			Assert.IsTrue(typeof(double).CanConvertTo(typeof(TestCastibleClass)));
			Assert.IsTrue(typeof(TestCastibleClass).CanConvertTo(typeof(int)));
			Assert.IsTrue(typeof(int).CanConvertTo(typeof(TestCastibleClass)));
			// IPAddress declares no conversion to byte[], so this pair must be refused.
			Assert.IsFalse(typeof(System.Net.IPAddress).CanConvertTo(typeof(byte[])));
		}
	}

	[TestClass]
	public class ConvertAnyTests
	{
		
		[TestMethod]
		public void TestCanConvertT() 
		{
			Assert.IsTrue(ConvertAny.CanConvert<bool>(1));
			Assert.IsTrue(ConvertAny.CanConvert<int>(true));
			Assert.IsTrue(ConvertAny.CanConvert<TestCastibleClass>(1.0));
			Assert.IsTrue(ConvertAny.CanConvert<double>(new TestCastibleClass()));
			Assert.IsTrue(ConvertAny.CanConvert<TestCastibleClass>(1));
			Assert.IsTrue(ConvertAny.CanConvert<int>(new TestCastibleClass()));
			// The class has operators only for double and int, so float is expected to fail in
			// both directions.
			Assert.IsFalse(ConvertAny.CanConvert<float>(new TestCastibleClass()));
			Assert.IsFalse(ConvertAny.CanConvert<TestCastibleClass>(0.0f));
			Assert.IsFalse(ConvertAny.CanConvert<byte[]>(new System.Net.IPAddress(0)));
		}
		
		[TestMethod]
		public void TestCanConvert() 
		{
			Assert.IsTrue(ConvertAny.CanConvert(typeof(bool),typeof(int)));
			Assert.IsTrue(ConvertAny.CanConvert(typeof(int),typeof(bool)));
			Assert.IsTrue(ConvertAny.CanConvert(typeof(TestCastibleClass),typeof(double)));
			Assert.IsTrue(ConvertAny.CanConvert(typeof(double),typeof(TestCastibleClass)));
			Assert.IsTrue(ConvertAny.CanConvert(typeof(TestCastibleClass),typeof(int)));
			Assert.IsTrue(ConvertAny.CanConvert(typeof(int),typeof(TestCastibleClass)));
			Assert.IsFalse(ConvertAny.CanConvert(typeof(float),typeof(TestCastibleClass)));
			Assert.IsFalse(ConvertAny.CanConvert(typeof(TestCastibleClass),typeof(float)));
			Assert.IsFalse(ConvertAny.CanConvert(typeof(byte[]),typeof(System.Net.IPAddress)));
		}
		
		[TestMethod]
		public void TestTryConvert() 
		{
			bool b = false;
			
			Assert.IsTrue(ConvertAny.TryConvert<bool>(1,out b));
			Assert.IsTrue(b);

			int i = 100;
			Assert.IsTrue(ConvertAny.TryConvert<int>(true,out i));
			// true is expected to convert to 1, replacing the starting 100.
			Assert.IsTrue(i==1);

			TestCastibleClass o = null;
			Assert.IsTrue(ConvertAny.TryConvert<TestCastibleClass>(42.42,out o));
			Assert.IsNotNull(o);
			Assert.IsTrue(o.value== "42.42");

			double d = -1000.1;
			Assert.IsTrue(ConvertAny.TryConvert<double>(o,out d));
			// o holds "42.42" from the conversion above, so the explicit double operator parses it
			// back to 42.42.
			Assert.IsTrue(d==42.42);

			Assert.IsTrue(ConvertAny.TryConvert<int>(o,out i));
			Assert.IsTrue(i==42);

			Assert.IsTrue(ConvertAny.TryConvert<TestCastibleClass>(12,out o));
			Assert.IsNotNull(o);
			Assert.IsTrue(o.value== "12");

			float f = -10.1f;
			Assert.IsFalse(ConvertAny.TryConvert<float>(o,out f));
			// A failed conversion must still assign the out value: -10.1f is expected to become
			// 0.0f, the default for float.
			Assert.IsTrue(f==0.0f);

			Assert.IsFalse(ConvertAny.TryConvert<TestCastibleClass>(2.2f,out o));
			// For a class type the default written on failure is null, which clears the instance
			// from the earlier conversion.
			Assert.IsNull(o);

			var ip = new System.Net.IPAddress(new byte[]{192,168,100,2});
			var bytes = new byte[]{192,168,10,4};
			
			// The ip created above is expected to be replaced with null by the failed conversion.
			Assert.IsFalse(ConvertAny.TryConvert<System.Net.IPAddress>(bytes,out ip));
			Assert.IsNull(ip);
		}

		[TestMethod]
		public void TestConvert() 
		{
			// ThrowsException returns true when Convert throws, so IsFalse asserts a conversion
			// that succeeds.
			Assert.IsFalse(ThrowsException<bool>(1));
			Assert.IsFalse(ThrowsException<int>(false));
			Assert.IsFalse(ThrowsException<TestCastibleClass>(10.0));
			Assert.IsFalse(ThrowsException<double>(new TestCastibleClass()));
			Assert.IsFalse(ThrowsException<TestCastibleClass>(10));
			Assert.IsFalse(ThrowsException<int>(new TestCastibleClass()));
			Assert.IsTrue(ThrowsException<float>(new TestCastibleClass()));
			Assert.IsTrue(ThrowsException<TestCastibleClass>(10.0f));
			Assert.IsTrue(ThrowsException<System.Net.IPAddress>(new byte[]{192,168,10,4}));
		}

		[TestMethod]
		public void TestConvertByType() 
		{
			object b = ConvertAny.ConvertByType(1,typeof(bool));
			
			Assert.IsInstanceOfType(b,typeof(bool));
			Assert.AreEqual(true,b);

			var i = ConvertAny.ConvertByType(true,typeof(int));
			Assert.IsInstanceOfType(i,typeof(int));
			Assert.AreEqual(1,i);

			var o = ConvertAny.ConvertByType(10.4,typeof(TestCastibleClass));
			Assert.IsInstanceOfType(o,typeof(TestCastibleClass));
			Assert.IsTrue(((TestCastibleClass)o).value=="10.4");

			TestCastibleClass o2 = new TestCastibleClass();
			o2.value = "22.4";

			// The explicit double operator parses "22.4"; the result comes back boxed as a double.
			var d = ConvertAny.ConvertByType(o2,typeof(double));
			Assert.IsInstanceOfType(d,typeof(double));
			Assert.AreEqual(22.4,d);

			o = ConvertAny.ConvertByType(12,typeof(TestCastibleClass));
			Assert.IsInstanceOfType(o,typeof(TestCastibleClass));
			Assert.IsTrue(((TestCastibleClass)o).value=="12");

			o2 = new TestCastibleClass();
			o2.value = "18";
			// The implicit int operator parses "18" as 18.0 and truncates it to 18.
			i = ConvertAny.ConvertByType(o2,typeof(int));
			Assert.IsInstanceOfType(i,typeof(int));
			Assert.AreEqual(18,i);
		}

		[TestMethod]
		public void TestDefaultT() 
		{
			object obj = ConvertAny.Default<int>();
			Assert.IsInstanceOfType(obj,typeof(int));
			Assert.AreEqual(0,obj);

			obj = ConvertAny.Default<TestCastibleClass>();
			object obj2 = null;
			Assert.IsNotNull(obj);
			Assert.IsNull(obj2);
			Assert.AreEqual(((TestCastibleClass)obj).value,"24.24");

		}
		
		[TestMethod]
		public void TestDefaultByType() 
		{
			object obj = ConvertAny.DefaultByType(typeof(int));

			Assert.IsInstanceOfType(obj,typeof(int));
			Assert.AreEqual(0,obj);

			obj = ConvertAny.DefaultByType(typeof(TestCastibleClass));
			object obj2 = null;
			Assert.IsNotNull(obj);
			Assert.IsNull(obj2);
			Assert.AreEqual(((TestCastibleClass)obj).value,"24.24");

		}

		/// <summary>
		/// The bare catch treats any exception as a throw, so the tests check only whether Convert
		/// failed, not which exception it raised.
		/// </summary>
		public bool ThrowsException<T>(Object value)
		{
			try
			{
				ConvertAny.Convert<T>(value);
				return(false);
			}
			catch{return(true);}
		}
		
	}

	public enum TestEnum
	{
		Zero=0,
		One=1,
		Two=2,
		Three=3
	}
}
