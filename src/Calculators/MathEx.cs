using System;

namespace AlraLio.Utility.Calculators
{
	/// <summary>
	/// Summary description for MathEx.
	/// </summary>
	public class MathEx
	{
		/// <summary>
		/// Protected so the class cannot be created directly but can still be derived from; all
		/// members are static.
		/// </summary>
		protected MathEx()
		{
		}

		/// <summary>
		/// Null or empty input returns null. Elements must be non-null and mutually comparable; on
		/// ties the first one wins.
		/// </summary>
		public static IComparable Min(IComparable[] dArray)
		{
			if (dArray == null || dArray.Length == 0)
			{
				return null;
			}

			if (dArray.Length == 1)
			{
				return dArray[0];
			}

			IComparable result = dArray[0];
			foreach (IComparable d in dArray)
			{
				if (d.CompareTo(result) < 0)
				{
					result = d;
				}
			}

			return result;
		}

		/// <summary>
		/// Same rules as Min, but the largest element is returned.
		/// </summary>
		public static IComparable Max(IComparable[] dArray)
		{
			if (dArray == null || dArray.Length == 0)
			{
				return null;
			}

			if (dArray.Length == 1)
			{
				return dArray[0];
			}

			IComparable result = dArray[0];
			foreach (IComparable d in dArray)
			{
				if (d.CompareTo(result) > 0)
				{
					result = d;
				}
			}

			return result;
		}

		/// <summary>
		/// The Hue for L*a*b* is measured around a circle and can therefore make the other side of the Circle,
		/// or 180 degrees off.  So if you were to do a comparison, it would be a circular comparison.
		/// This function measure both the absolute signed distance, both from 0 to 180.
		/// </summary> 
		/// <param name="d1">Hue 1</param>
		/// <param name="d2">Hue 2</param>
		/// <returns>The signed value of the arc distance</returns>
		public static double FindSmallestCircleDifferenceSigned(double d1, double d2)
		{
			double result = FindSmallestCircleDifference(d1, d2);

			// Negative when d1 lies behind d2 on the short arc: (3, 6) gives -3 and (6, 3) gives +3,
			// while (15, 357), whose short arc passes 0, gives +18.
			if ((d1 < d2) != (Math.Abs(d1 - d2) > 180.0))
			{
				result *= -1.0;
			}

			return result;
		}

		/// <summary>
		/// Find Hue Difference will take both hues (in degrees), possibly wrap it 
		/// around, and then return the absolute difference in degrees.
		/// </summary>
		/// <param name="d1">Hue 1</param>
		/// <param name="d2">Hue 2</param>
		/// <returns>Return the absolute difference</returns>
		public static double FindSmallestCircleDifference(double d1, double d2)
		{
			// Both hues must lie in 0..360 inclusive, otherwise ArgumentException is thrown.
			double dMax = Math.Max(d1, d2);
			double dMin = Math.Min(d1, d2);

			if (dMax > 360.0)
			{
				throw new ArgumentException("Input is too large");
			}
			if (dMin < 0.0)
			{
				throw new ArgumentException("Input is too small");
			}

			// go get the difference of the both
			double dResult = dMax - dMin;

			// make sure we are taking the smallest delta.
			if (dResult > 180.0)
			{
				// Goes the short way round: 15 and 357 differ by 342, giving 18.
				dResult = 360.0 - dResult;
			}

			return dResult;
		}


		/// <summary>
		/// Round a double half up to the given number of decimal digits
		/// </summary>
		/// <param name="value"></param>
		/// <param name="iDigits"></param>
		/// <returns></returns>
		public static double Round(double value, int iDigits)
		{
			if (iDigits < 0)
			{
				throw new ArgumentException("Must be > 0", "iDigits");
			}

			// convert 0 digits to one.
			long iconvert;
			if (iDigits == 0)
			{
				iconvert = 1L;
			}
			else
			{
				iconvert = (long)Math.Pow(10,iDigits);
			}

			// convert the value up to an integer
			double dconvert = value * iconvert;
			// Halves round toward +infinity: 1.25 to 1 digit gives 1.3, and -1.25 gives -1.2.
			if (dconvert - Math.Floor(dconvert) >= .5)
			{
				// round up with the remainder
				return (Math.Floor(dconvert) + 1) / iconvert;
			}
			else
			{
				// floor and convert back into its original
				return Math.Floor(dconvert) / iconvert;
			}

		}

		public static double TruncateWithMultiplier(double value, int multiplier)
		{
			// The int cast truncates toward zero: -1.27 with 10 gives -1.2. value * multiplier
			// must fit in an int.
			return (int)(value*multiplier)/(double)multiplier;
		}

		public static double Truncate(double value, int iDigits)
		{
			if (iDigits < 0)
			{
				throw new ArgumentException("Must be > 0", "iDigits");
			}

			// convert 0 digits to one.
			int iMultiplierToEliminateDecimalDigits;
			if (iDigits == 0)
			{
				iMultiplierToEliminateDecimalDigits = 1;
			}
			else
			{
				iMultiplierToEliminateDecimalDigits = (int)Math.Pow(10.0, iDigits);
			}

			// Truncate(3.789, 2) uses multiplier 100: 378.9 becomes 378, giving 3.78.
			return MathEx.TruncateWithMultiplier( value, iMultiplierToEliminateDecimalDigits);
		}
	}
}
