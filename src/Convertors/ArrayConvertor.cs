/*
 * Widens a float array element by element into a new double array. A null input returns null, and
 * an empty one gives an empty array.
 */
using AlraLio.Utility.Calculators;

namespace AlraLio.Utility.Convertors
{
  public class ArrayConvertor
  {
    #region Public Methods

    public static double[] ConvertToDoubleArray(float[] fArr)
    {
      if (fArr == null) return null;
      double[] dArr = new double[fArr.Length];
      for (int i = 0; i < fArr.Length; i++)
      {
        dArr[i] = fArr[i];
      }
      return dArr;
    }

    #endregion Public Methods
  }

}
