/*
 * Read-only holder of the combined illuminant and observer of a CxF3 tristimulus specification.
 */
using AlraLio.ColorEnumerations;

namespace AlraLio.Utility.CxF3
{
	internal class CxF3TristimulusSpec
	{
		private readonly EIllumObs _illumObs;

		internal CxF3TristimulusSpec(EIllumObs illumObs)
		{
			_illumObs = illumObs;
		}

		internal EIllumObs IllumObs => _illumObs;
	}
}
