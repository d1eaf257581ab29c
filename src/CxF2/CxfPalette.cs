/*
 * Read-only holder of a palette name and its samples; the samples array is stored and returned as
 * given, with no copy made.
 */
using AlraLio.Utility.Cxf;

namespace AlraLio.Utility.CxF2
{
	public class CxfPalette
	{
		private readonly string _paletteName;
		private readonly CxfSample[] _samples;

		public CxfPalette(string paletteName, CxfSample[] samples)
		{
			_paletteName = paletteName;
			_samples = samples;
		}

		public string PaletteName => _paletteName;

		public CxfSample[] Samples => _samples;
	}
}
