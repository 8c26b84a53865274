using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Ingenious.Utilities.UnitTests
{
	[TestClass]
	public class ConvertAnyFailureTests
	{
		/// <summary>
		/// A conversion that exists between the types but fails for the value gives false and the
		/// default, as one that doesn't exist does.
		/// </summary>
		[TestMethod]
		public void TestTryConvertFailsForValue()
		{
			int i = 5;
			Assert.IsFalse(ConvertAny.TryConvert<int>("abc", out i));
			Assert.AreEqual(0, i);

			byte b = 5;
			Assert.IsFalse(ConvertAny.TryConvert<byte>(300, out b));
			Assert.AreEqual((byte)0, b);
		}
	}
}
