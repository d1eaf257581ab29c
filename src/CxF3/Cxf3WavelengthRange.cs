/*
 * Mutable start wavelength and increment copied from a CxF3 wavelength range.
 */
namespace AlraLio.Utility.CxF3
{
	internal class Cxf3WavelengthRange
	{
		public ushort StartWL;
		public short Increment;
	}
}
