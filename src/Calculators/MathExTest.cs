/*
 * NUnit tests of MathEx. They cover the unsigned and signed shortest distances between two angles
 * in degrees, half-up rounding, truncation, range checks, and array minimum and maximum. Expected
 * values follow from the arithmetic in MathEx, with a tolerance of 0.01 for angles and 1e-9 for
 * the rest.
 */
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
        /// The unsigned distance does not depend on argument order, so each pair is checked both
        /// ways.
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
			// 190 - 3 = 187 exceeds 180, so it folds to 360 - 187 = 173.
			Assert.AreEqual(173.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			Assert.AreEqual(173.0, MathEx.FindSmallestCircleDifference(r2,r1),.01);

			// Both ends of the allowed range pass the checks, and their raw difference of 360
			// folds to 0.
			r1 = 0.0;r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			// 357 - 15 = 342 folds to 18.
			r1 = 15.0;r2 = 357.0;
			Assert.AreEqual(18.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			r1 = 15.0;r2 = 349.0;
			Assert.AreEqual(26.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			r1 = 177.0;r2 = 13.0;
			Assert.AreEqual(164.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
			r1 = 0.0;r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifference(r1,r2),.01);
		}

        /// <summary>
        /// The sign is negative when the first argument lies behind the second on the short arc:
        /// (3, 6) gives -3 and (15, 357) gives +18.
        /// </summary>
        [Test]
		public void TestFindSmallestCircleDifferenceSigned()
		{
			// 3 < 6 holds and the gap of 3 does not exceed 180, so the sign condition is true and
			// 3 becomes -3.
			double r1 = 3.0, r2 = 6.0;
			Assert.AreEqual(-3.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			Assert.AreEqual(+3.0, MathEx.FindSmallestCircleDifferenceSigned(r2,r1),.01);
			r1 = 3.0; r2 = 20.0;
			Assert.AreEqual(-17.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			Assert.AreEqual(+17.0, MathEx.FindSmallestCircleDifferenceSigned(r2,r1),.01);
			// 3 against 190 takes the short arc through 0, so 3 lies 173 ahead of 190.
			r1 = 3.0; r2 = 190.0;
			Assert.AreEqual(+173.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			Assert.AreEqual(-173.0, MathEx.FindSmallestCircleDifferenceSigned(r2,r1),.01);

			r1 = 0.0; r2 = 360.0;
			Assert.AreEqual(0.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			// Both parts of the sign test are true, so they are equal and the result stays +18.
			r1 = 15.0; r2 = 357.0;
			Assert.AreEqual(18.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 357.0;  r2 = 15.0;
			Assert.AreEqual(-18.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			// 15 against 349 folds to 26 and is positive because the short arc from 349 to 15
			// passes 0.
			r1 = 15.0;r2 = 349.0;
			Assert.AreEqual(26.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
			r1 = 349.0;r2 = 15.0;
			Assert.AreEqual(-26.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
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
			// An exact half circle does not fold, since 180 is not above 180, and 0 < 180 then
			// makes it negative.
			double r1 = 0.0, r2 = 180.0;
			Assert.AreEqual(-180.0, MathEx.FindSmallestCircleDifferenceSigned(r1,r2),.01);
		}

		[Test]
		public void TestRoundTruncateMinMax()
		{
			// 1.25 * 10 = 12.5 has fraction 0.5, so it rounds up to 13 / 10 = 1.3.
			Assert.AreEqual(1.3, MathEx.Round(1.25, 1), 1e-9);
			// -12.5 floors to -13 with fraction 0.5, giving -12 / 10, so halves round toward
			// positive infinity.
			Assert.AreEqual(-1.2, MathEx.Round(-1.25, 1), 1e-9);
			Assert.AreEqual(3.0, MathEx.Round(2.5, 0), 1e-9);
			// 378.9 cast to int is 378, giving 3.78. The cast drops the fraction toward zero,
			// which turns -12.7 into -12 on the next line.
			Assert.AreEqual(3.78, MathEx.Truncate(3.789, 2), 1e-9);
			Assert.AreEqual(-1.2, MathEx.TruncateWithMultiplier(-1.27, 10), 1e-9);
			Assert.Throws<System.ArgumentException>(() => MathEx.Round(1.0, -1));
			Assert.Throws<System.ArgumentException>(() => MathEx.FindSmallestCircleDifference(-1.0, 10.0));
			Assert.Throws<System.ArgumentException>(() => MathEx.FindSmallestCircleDifference(10.0, 361.0));
			// The boxed doubles are compared through IComparable, and the matching array element
			// is returned.
			Assert.AreEqual(-2.0, MathEx.Min(new System.IComparable[] { 3.0, -2.0, 5.0 }));
			Assert.AreEqual(5.0, MathEx.Max(new System.IComparable[] { 3.0, -2.0, 5.0 }));
			Assert.IsNull(MathEx.Min(new System.IComparable[0]));
			Assert.IsNull(MathEx.Max(null));
		}
	}
}
