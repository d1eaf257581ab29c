/*
 * Checks that ArrayConvertor widens floats to doubles and passes null through. Also checks that
 * ScreenConvertor converts between weight and pixels by a factor made from a pixel count and a
 * weight.
 */
using NUnit.Framework;

namespace AlraLio.Utility.Convertors
{
	[TestFixture]
	public class TestConvertors
	{
		[Test]
		public void TestArrayConvertor()
		{
			Assert.AreEqual(new[] { 1.5, -2.0 }, ArrayConvertor.ConvertToDoubleArray(new[] { 1.5f, -2f }));
			Assert.IsNull(ArrayConvertor.ConvertToDoubleArray(null));
		}

		[Test]
		public void TestScreenConvertor()
		{
			ScreenConvertor convertor = new ScreenConvertor(500, 100);
			Assert.AreEqual(100.0, convertor.ConvertToWeight(500), 1e-9);
			// 0.25 / 0.2 = 1.25 pixels, rounded to 1; 0.5 / 0.2 = 2.5, rounded half up to 3.
			Assert.AreEqual(1, convertor.ConvertToScreenPixel(0.25));
			Assert.AreEqual(3, convertor.ConvertToScreenPixel(0.5));
			// With equal pixel count and weight, one unit of weight is one pixel.
			convertor.SetFactor(100, 100);
			Assert.AreEqual(40, convertor.ConvertToScreenPixel(40));
		}
	}
}
