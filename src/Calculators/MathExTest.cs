using NUnit.Framework;

namespace AlraLio.Utility.Calculators
{
	/// <summary>
	/// Summary description for TestMathEx.
	/// </summary>
	[TestFixture]
	public class MathExTest
	{

        /// <summary>
        /// The distance is the same in either argument order and is folded to at most 180.
        /// </summary>
        [Test]
		public void TestFindHueDifference()
		{
			double r1 = 3.0,r2 = 6.0;
			Assert.AreEqual(3.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			Assert.AreEqual(3.0, MathEx.FindSmallestCircleDifference(r2,r1),.01);
			r1 = 3.0;
			r2 = 20.0;
			Assert.AreEqual(17.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			Assert.AreEqual(17.0, MathEx.FindSmallestCircleDifference(r2,r1),.01);
			r1 = 3.0;
			r2 = 190.0;
			Assert.AreEqual(173.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			Assert.AreEqual(173.0, MathEx.FindSmallestCircleDifference(r2,r1),.01);

			// 0 and 360 are the same angle, so the distance is 0.
			r1 = 0.0;r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			// 357 - 15 = 342, which exceeds 180, so the result is 360 - 342 = 18.
			r1 = 15.0;r2 = 357.0;
			Assert.AreEqual(18.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			// 349 - 15 = 334, folded to 26.
			r1 = 15.0;r2 = 349.0;
			Assert.AreEqual(26.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			r1 = 177.0;r2 = 13.0;
			Assert.AreEqual(164.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			r1 = 0.0;r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
		}

        /// <summary>
        /// The sign is negative when the first argument is smaller: (3, 6) gives -3.
        /// </summary>
        [Test]
		public void TestFindSmallestCircleDifferenceSigned()
		{
			double r1 = 3.0, r2 = 6.0;
			Assert.AreEqual(-3.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			Assert.AreEqual(+3.0, MathEx.FindSmallestCircleDifferenceSigned(r2,r1),.01);
			r1 = 3.0; r2 = 20.0;
			Assert.AreEqual(-17.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			Assert.AreEqual(+17.0, MathEx.FindSmallestCircleDifferenceSigned(r2,r1),.01);
			r1 = 3.0; r2 = 190.0;
			Assert.AreEqual(-173.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			Assert.AreEqual(+173.0, MathEx.FindSmallestCircleDifferenceSigned(r2,r1),.01);

			r1 = 0.0; r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 15.0; r2 = 357.0;
			Assert.AreEqual(-18.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 357.0;  r2 = 15.0;
			Assert.AreEqual(18.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			// 15 against 349 folds to 26 and is negative because 15 < 349.
			r1 = 15.0;r2 = 349.0;
			Assert.AreEqual(-26.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 349.0;r2 = 15.0;
			Assert.AreEqual(26.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 177.0;r2 = 13.0;
			Assert.AreEqual(164.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 13.0;r2 = 177.0;
			Assert.AreEqual(-164.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 0.0;r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
		}

        [Test]
		public void TestFindSmallestCircleDifferenceSigned2()
		{
			double r1 = 0.0, r2 = 180.0;
			Assert.AreEqual(-180.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
		}
	}
}
