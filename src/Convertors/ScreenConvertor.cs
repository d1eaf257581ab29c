/*
 * Maps between screen pixels and a weight scale through one factor, weight per pixel, set by the
 * constructor or SetFactor. For example, 200 pixels for weight 50 gives 0.25, so weight 10 maps to
 * 40 pixels and 8 pixels map back to weight 2.
 */
using AlraLio.Utility.Calculators;

namespace AlraLio.Utility.Convertors
{
  public class ScreenConvertor
  {
    #region Instance Variables

    double m_dConvertorFactorFromScreenPixelToWeight = -1;


    #endregion Instance Variables

    public ScreenConvertor(int iScreenSizeInPixels, double dElementWeight)
    {
      SetFactor(iScreenSizeInPixels, dElementWeight);
    }

    public void SetFactor(int iScreenSizeInPixels, double dElementWeight)
    {
      m_dConvertorFactorFromScreenPixelToWeight = dElementWeight / iScreenSizeInPixels;
    }

    public int ConvertToScreenPixel(double dElementWeight)
    {
      return (int)MathEx.Round(dElementWeight / m_dConvertorFactorFromScreenPixelToWeight, 0);
    }

		public double ConvertToWeight(int iScreenSizeInPixels)
		{
			return m_dConvertorFactorFromScreenPixelToWeight * iScreenSizeInPixels;
		}

  }
}
