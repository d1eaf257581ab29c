/*
 * Static helpers that translate between CxF3 library values and the application's enumerations.
 * Cxf3PaletteReader uses GetMeasurementConditionFor and GetIllumObsEnum, while the string,
 * illuminant, observer and date converters produce CxF3 values from application ones. The
 * calibration-standard converters round-trip, and so do the illuminant/observer split and merge
 * for the eighteen named combinations. AssertNoLmxError and AssertObjectIsValid turn library
 * result codes and validity flags into ApplicationException.
 */
using System;
using com.colorexchangeformat.v3;
using AlraLio.ColorEnumerations;

namespace AlraLio.Utility.CxF3
{
	public static class Cxf3PaletteUtil
	{
		/// <summary>
		/// Returns true for elmx_no_error. Any other code either throws ApplicationException naming
		/// the code, or returns false when throwException is false.
		/// </summary>
		public static bool AssertNoLmxError(elmx_error resultCode, bool throwException)
		{
			if( resultCode != elmx_error.elmx_no_error )
			{
				if( throwException )
					throw new ApplicationException("Bad result from CxF3 operation: " + Enum.GetName(typeof(elmx_error), resultCode));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Throwing form: any code other than elmx_no_error raises ApplicationException.
		/// </summary>
		public static void AssertNoLmxError(elmx_error resultCode)
		{
			AssertNoLmxError(resultCode, true);
		}

		/// <summary>
		/// Throws ApplicationException when the validity flag is false, and does nothing otherwise.
		/// </summary>
		public static void AssertObjectIsValid(bool validityResult)
		{
			if (!validityResult)
			{
				throw new ApplicationException("CxF object failed the validity check, please check the data.");
			}
		}

        /// <summary>
        /// converts a string representing a calibration standard from a CxF file to the EcalspaceType enum.
        /// </summary>
        /// <param name="calibrationStandard">The calibration standard we are trying to convert to the type.</param>
        /// <returns>the EcalspaceType corresponding to the calibration standard or Unknown if it is not found or known.</returns>
        public static ECalSpaceType SetCalibrationStandardForCxfString( string calibrationStandard )
        {
            // Matching is case-insensitive, in any culture, and by prefix, so any text beginning
            // with a known name maps to it; a null argument throws here.
            string comparisonString = calibrationStandard.ToLowerInvariant();

            // Example: "XRGA Standard" becomes "xrga standard" and maps to XrgaCalSpace, while
            // "XR" matches no prefix and gives Unknown. The prefixes do not overlap, so the order
            // of the checks does not change the result.
            if( comparisonString.StartsWith( "xrga" ) )
            {
                return ECalSpaceType.XrgaCalSpace;
            }
            else if( comparisonString.StartsWith( "gmdi" ) )
            {
                return ECalSpaceType.GmdiCalSpace;
            }
            else if( comparisonString.StartsWith( "xrdi" ) )
            {
                return ECalSpaceType.XrdiCalSpace;
            }
            else if( comparisonString.StartsWith( "reference" ) )
            {
                return ECalSpaceType.ReferenceCalSpace;
            }

            return ECalSpaceType.Unknown;
        }

		/// <summary>
		/// Illumination mapping: UV to UV, VISOnly to UVFilter, UVPlusVIS to Pol, and anything else
		/// to General. The reader calls it only when polarization and filter left the condition
		/// General.
		/// </summary>
		public static DeviceMeasurementCondition GetMeasurementConditionFor(DeviceIllumination.Eenum_DeviceIllumination cxfDeviceIllumination)
		{
			switch (cxfDeviceIllumination)
			{
				case DeviceIllumination.Eenum_DeviceIllumination.eenum_UV:
					return DeviceMeasurementCondition.UV;
				case DeviceIllumination.Eenum_DeviceIllumination.eenum_VISOnly:
					return DeviceMeasurementCondition.UVFilter;
				case DeviceIllumination.Eenum_DeviceIllumination.eenum_UVPlusVIS:
					return DeviceMeasurementCondition.Pol;
				default:
					return DeviceMeasurementCondition.General;
			}
		}

		/// <summary>
		/// Filter mapping: Unfiltered to UV, UVCutFilter to UVFilter, and any other type to
		/// General, which lets the reader go on to the illumination.
		/// </summary>
		public static DeviceMeasurementCondition GetMeasurementConditionFor(DeviceFilterType.Eenum_DeviceFilterType cxfDeviceFilter)
		{
			switch (cxfDeviceFilter)
			{
				case DeviceFilterType.Eenum_DeviceFilterType.eenum_Unfiltered:
					return DeviceMeasurementCondition.UV;
				case DeviceFilterType.Eenum_DeviceFilterType.eenum_UVCutFilter:
					return DeviceMeasurementCondition.UVFilter;
				default:
					return DeviceMeasurementCondition.General;
			}
		}

        /// <summary>
        /// converts an EcalspaceType to the string representing that calibration standard in a CxF file.
        /// </summary>
        /// <param name="calSpaceType">The EcalspaceType.</param>
        /// <returns>the string corresponding to the calibration standard or "Unknown" if it is not found or known.</returns>
		public static string SetCxfStringForCalibrationStandard( ECalSpaceType calSpaceType )
		{
			// Round-trips with SetCalibrationStandardForCxfString: each name here, once
			// lowercased, starts with the prefix that maps back to the same value. Example:
			// ReferenceCalSpace gives "Reference", read back as "reference" and so as
			// ReferenceCalSpace. "Unknown" matches no prefix and reads back as Unknown.
			switch (calSpaceType)
			{
				case ECalSpaceType.XrgaCalSpace:
					return "XRGA";
				case ECalSpaceType.XrdiCalSpace:
					return "XRDI";
				case ECalSpaceType.GmdiCalSpace:
					return "GMDI";
				case ECalSpaceType.ReferenceCalSpace:
					return "Reference";
				default:
					return "Unknown";
			}
		}

		/// <summary>
		/// Drops the observer, so the 2 and 10 degree forms of an illuminant give the same CxF3
		/// illuminant. Any value outside the eighteen named ones gives eenum_Unknown.
		/// </summary>
		public static Illuminant.Eenum_Illuminant GetIlluminant(EIllumObs illumObs)
		{
			switch (illumObs)
			{
				case EIllumObs.IlluminantA_2Deg:
				case EIllumObs.IlluminantA_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_A;
				case EIllumObs.IlluminantB_2Deg:
				case EIllumObs.IlluminantB_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_B;
				case EIllumObs.IlluminantC_2Deg:
				case EIllumObs.IlluminantC_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_C;
				case EIllumObs.IlluminantD65_2Deg:
				case EIllumObs.IlluminantD65_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_D65;
				case EIllumObs.IlluminantF11_2Deg:
				case EIllumObs.IlluminantF11_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_F11;
				case EIllumObs.IlluminantF7_2Deg:
				case EIllumObs.IlluminantF7_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_F7;
				case EIllumObs.IlluminantF2_2Deg:
				case EIllumObs.IlluminantF2_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_F2;
				case EIllumObs.IlluminantD50_2Deg:
				case EIllumObs.IlluminantD50_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_D50;
				case EIllumObs.IlluminantD75_2Deg:
				case EIllumObs.IlluminantD75_10Deg:
					return Illuminant.Eenum_Illuminant.eenum_D75;
				default:
					return Illuminant.Eenum_Illuminant.eenum_Unknown;
			}
		}

		/// <summary>
		/// Drops the illuminant and keeps only the 2 or 10 degree observer. Values outside the
		/// eighteen named ones give eenum_Unknown.
		/// </summary>
		public static Observer.Eenum_Observer GetObserver(EIllumObs illumObs)
		{
			switch (illumObs)
			{
				case EIllumObs.IlluminantA_2Deg:
				case EIllumObs.IlluminantB_2Deg:
				case EIllumObs.IlluminantC_2Deg:
				case EIllumObs.IlluminantD65_2Deg:
				case EIllumObs.IlluminantD50_2Deg:
				case EIllumObs.IlluminantD75_2Deg:
				case EIllumObs.IlluminantF7_2Deg:
				case EIllumObs.IlluminantF11_2Deg:
				case EIllumObs.IlluminantF2_2Deg:
					return Observer.Eenum_Observer.eenum_O2;
				case EIllumObs.IlluminantA_10Deg:
				case EIllumObs.IlluminantB_10Deg:
				case EIllumObs.IlluminantC_10Deg:
				case EIllumObs.IlluminantD65_10Deg:
				case EIllumObs.IlluminantD50_10Deg:
				case EIllumObs.IlluminantD75_10Deg:
				case EIllumObs.IlluminantF7_10Deg:
				case EIllumObs.IlluminantF11_10Deg:
				case EIllumObs.IlluminantF2_10Deg:
					return Observer.Eenum_Observer.eenum_O10;
				default:
					return Observer.Eenum_Observer.eenum_Unknown;
			}
		}

		/// <summary>
		/// Merges an illuminant and an observer back into one EIllumObs. Example: eenum_D50 with
		/// eenum_O10 gives IlluminantD50_10Deg, which GetIlluminant and GetObserver split back into
		/// the same pair. An illuminant outside the nine listed, or an observer other than 2 or 10
		/// degrees, throws ApplicationException with a message formatted from both values. So an
		/// Unknown pair from the split cannot be merged back.
		/// </summary>
		public static EIllumObs GetIllumObsEnum(Illuminant.Eenum_Illuminant cxfIlum,  Observer.Eenum_Observer cxfObserver)
		{
			switch( cxfObserver )
			{
				case Observer.Eenum_Observer.eenum_O2:
					switch (cxfIlum)
					{
						case Illuminant.Eenum_Illuminant.eenum_A:
							return EIllumObs.IlluminantA_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_B:
							return EIllumObs.IlluminantB_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_C:
							return EIllumObs.IlluminantC_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_D65:
							return EIllumObs.IlluminantD65_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_F11:
							return EIllumObs.IlluminantF11_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_F7:
							return EIllumObs.IlluminantF7_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_F2:
							return EIllumObs.IlluminantF2_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_D50:
							return EIllumObs.IlluminantD50_2Deg;
						case Illuminant.Eenum_Illuminant.eenum_D75:
							return EIllumObs.IlluminantD75_2Deg;
						default:
							throw new ApplicationException(String.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString(@"ImportIllumObserverNotSupported"), cxfIlum, cxfObserver));
					}
				case Observer.Eenum_Observer.eenum_O10:
					switch (cxfIlum)
					{
						case Illuminant.Eenum_Illuminant.eenum_A:
							return EIllumObs.IlluminantA_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_B:
							return EIllumObs.IlluminantB_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_C:
							return EIllumObs.IlluminantC_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_D65:
							return EIllumObs.IlluminantD65_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_F11:
							return EIllumObs.IlluminantF11_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_F7:
							return EIllumObs.IlluminantF7_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_F2:
							return EIllumObs.IlluminantF2_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_D50:
							return EIllumObs.IlluminantD50_10Deg;
						case Illuminant.Eenum_Illuminant.eenum_D75:
							return EIllumObs.IlluminantD75_10Deg;
						default:
							throw new ApplicationException(String.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString(@"ImportIllumObserverNotSupported"), cxfIlum, cxfObserver));
					}
				default:
					throw new ApplicationException(String.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString(@"ImportIllumObserverNotSupported"), cxfIlum, cxfObserver));
			}
		}

		/// <summary>
		/// Copies the calendar and clock fields of the date and then marks its zone from the
		/// current time zone's offset at that date. As a result, the same DateTime can produce
		/// different results on machines set to different zones.
		/// </summary>
		public static c_datetime ConvertDotNetDate(DateTime dotNetDate)
		{
			c_datetime cxfDate = new c_datetime();
			cxfDate.year = dotNetDate.Year;
			cxfDate.month = (uint) dotNetDate.Month;
			cxfDate.day = (uint) dotNetDate.Day;
			cxfDate.hours = (uint) dotNetDate.Hour;
			cxfDate.mins = (uint) dotNetDate.Minute;
			cxfDate.secs = dotNetDate.Second;

			// Only whole hours decide UTC, so an offset of 0 hours 30 minutes is marked UTC and
			// its minutes lost; the sign is carried by the hours, so -3:30 gives -3 and 30.
			TimeSpan utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(dotNetDate);
			if ( utcOffset.Hours == 0 )
			{
				cxfDate.is_utc = true;
			}
			else
			{
				cxfDate.set_offset(utcOffset.Hours, (uint) Math.Abs(utcOffset.Minutes));
			}

			return cxfDate;
		}
	}
}
