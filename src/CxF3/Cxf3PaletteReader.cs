/*
 * Turns a parsed CxF3 document into at most one palette of samples. BuildColorSpecifications first
 * reads every color specification into a dictionary keyed by its Id. Each object's color values
 * then look up their specification by that key, both to decide whether they qualify and to fill in
 * calibration, illuminant/observer and measurement condition. Qualifying reflectance spectra win
 * over CIELab values of the same object, and every resulting sample passes through
 * VerifyCalSpaceType, which may ask the injected prompt and drops samples left Unknown. An object
 * with no qualifying value, a spectrum without a start wavelength or with fewer than 31 values, or
 * an unsupported illuminant/observer pair throws ApplicationException and ends the whole read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.colorexchangeformat.v3;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.Cxf;
using AlraLio.Utility.CxF2;

namespace AlraLio.Utility.CxF3
{
	public class Cxf3PaletteReader
	{
		/// <summary>
		/// The only state of the reader; it is called once for each sample whose calibration
		/// standard is Unknown, so one document may prompt many times.
		/// </summary>
		private readonly IPromptForUnknownCalStandard _promptForUnknownCalStandard;

		public Cxf3PaletteReader( IPromptForUnknownCalStandard unknownCalStandardPrompt )
		{
			_promptForUnknownCalStandard = unknownCalStandardPrompt;
		}

		/// <summary>
		/// Wraps every sample of the document in a single palette named libraryName. A document
		/// with no samples, or whose samples were all dropped by the calibration prompt, yields an
		/// empty array rather than an empty palette. Exceptions from the conversion reach the
		/// caller unchanged.
		/// </summary>
		public CxfPalette[] ConvertFromDoc(CxF doc, string libraryName)
		{
			List<CxfSample> samples = ConvertCxfToSamples( doc );
			if (samples.Count == 0)
			{
				return new CxfPalette[0];
			}
			else
			{
				return new CxfPalette[] {new CxfPalette(libraryName, samples.ToArray())};
			}
		}

		/// <summary>
		/// Returns an empty list when the document has no Resources or no ObjectCollection.
		/// Otherwise samples come out in object order, and within an object in color value order.
		/// </summary>
		private List<CxfSample> ConvertCxfToSamples( CxF cxf )
		{
			List<CxfSample> cxfSamples = new List<CxfSample>();
			if( !cxf.isset_Resources() )
				return cxfSamples;

			Resources resources = cxf.Resources;
			if( !resources.isset_ObjectCollection() )
				return cxfSamples;

			// build color specification dictionary
			Dictionary<string, CxF3ColorSpecification> colorSpecifications = BuildColorSpecifications( resources );

			// extract samples
			ObjectCollection objCollection = resources.ObjectCollection;
			// Each object adds one sample per qualifying color value of the chosen kind, so one
			// object may yield several samples sharing its name.
			for( uint objectIndex = 0; objectIndex < objCollection.size_Object(); objectIndex++ )
			{
				com.colorexchangeformat.v3.Object colorObject = objCollection.get_Object( objectIndex );
				string sampleName = colorObject.Name;
				
				// lab and spectral index lists
				List<int> labIndices = new List<int>();
				List<int> spectralIndices = new List<int>();

				// walk through ColorValues looking for CIELab and spectral ones with a supported measurement geometry and collect the indices
				ColorValues colorValues = colorObject.ColorValues;
				// A value qualifies only if its referenced specification exists. The geometry
				// check lets a missing one through, but the condition check rejects it, so values
				// whose reference is absent from the dictionary are skipped silently.
				for( uint colorIndex = 0; colorIndex < colorValues.size_inner_ColorValues(); colorIndex++ )
				{
					com.colorexchangeformat.v3.inner_ColorValues currentColorValue = colorValues.get_inner_ColorValues( colorIndex );

					// Example: a Lab value whose specification has single-angle 45/0 geometry and
					// device polarization set (condition Pol) qualifies. The same value under a
					// sphere SCI specification fails the geometry check and is skipped.
					if( (currentColorValue.getchosen() == inner_ColorValues.elmx_chosen.elmx_ColorCIELab) 
						&& IsColorSpecification045or450Geometry( GetCIELabCxF3ColorSpecForColorIndex( colorSpecifications, colorObject, colorIndex ) )
						&& IsValidMeasurementCondition( GetCIELabCxF3ColorSpecForColorIndex( colorSpecifications, colorObject, colorIndex ) ) )
					{
						labIndices.Add( (int)colorIndex );
					}
					else if ( (currentColorValue.getchosen() == inner_ColorValues.elmx_chosen.elmx_ReflectanceSpectrum)  
						&& IsColorSpecification045or450Geometry( GetReflectanceSpectrumCxF3ColorSpecForColorIndex(colorSpecifications, colorObject, colorIndex))
						&& IsValidMeasurementCondition( GetReflectanceSpectrumCxF3ColorSpecForColorIndex(colorSpecifications, colorObject, colorIndex)) )
					{
						spectralIndices.Add( (int)colorIndex );
					}
				}

				// when we have a mixture of spectral and lab colors, we grab only the spectral for the sample
				if( spectralIndices.Any() )
				{
					// AddRange runs the Where immediately, so any prompting happens here and may
					// change a sample's CalSpaceType before it is stored. The Lab values of this
					// object are ignored entirely.
					cxfSamples.AddRange( spectralIndices.Select( spectralIndex => GetSpectralCxFSample( colorSpecifications, sampleName, spectralIndex, colorObject ) ).Where( VerifyCalSpaceType ) );
				}
				// otherwise, we use the Labs
				else if( labIndices.Any() )
				{
					cxfSamples.AddRange( labIndices.Select( labIndex => GetLabCxFSample( colorSpecifications, sampleName, labIndex, colorObject ) ).Where( VerifyCalSpaceType ) );
				}
				else
				{
					// One object whose values all failed the checks aborts the whole conversion,
					// and the samples gathered from earlier objects are lost with it.
					throw new ApplicationException( String.Format( ResourceBundleAlraLioUtility.GetResourceBundle().GetString( @"CxF3NoSpectralOrLabData" ), sampleName ) );
				}
			} // end 'extract samples'

			return cxfSamples;
		}

		/// <summary>
		/// Geometry filter: 45/0, 0/45 and Unknown pass, while sphere, MultiAngle and Other fail.
		/// GetMeasurementGeometry maps other single-angle pairs and special measurements to
		/// Unknown, so those pass as well. A null specification or measurement spec passes here and
		/// is left to IsValidMeasurementCondition.
		/// </summary>
		private bool IsColorSpecification045or450Geometry( CxF3ColorSpecification colorSpecification )
		{
			return (colorSpecification == null)
				|| ((colorSpecification.MeasurementSpec == null) 
				|| ((colorSpecification.MeasurementSpec.Geometry == Cxf3MeasurementGeometries.FortyFiveZero)
					|| (colorSpecification.MeasurementSpec.Geometry == Cxf3MeasurementGeometries.ZeroFortyFive)
					|| (colorSpecification.MeasurementSpec.Geometry == Cxf3MeasurementGeometries.Unknown)));
		}

		/// <summary>
		/// Unlike the geometry check, a missing spec fails here; General, the condition of a spec
		/// with no device polarization, filter or illumination, passes with UV, Pol and UVFilter.
		/// </summary>
		private bool IsValidMeasurementCondition(CxF3ColorSpecification colorSpecification)
		{
			if(colorSpecification == null || colorSpecification.MeasurementSpec == null)
				return false;
			DeviceMeasurementCondition dmc = colorSpecification.MeasurementSpec.MeasurementCondition;
			return dmc == DeviceMeasurementCondition.UV 
				|| dmc == DeviceMeasurementCondition.General
				|| dmc == DeviceMeasurementCondition.Pol 
				|| dmc == DeviceMeasurementCondition.UVFilter;
		}

		/// <summary>
		/// Resolves the specification referenced by the CIELab value at colorIndex, or null when
		/// that Id was not built by BuildColorSpecifications. The caller passes only indices whose
		/// chosen element is CIELab.
		/// </summary>
		private CxF3ColorSpecification GetCIELabCxF3ColorSpecForColorIndex(IDictionary<string, CxF3ColorSpecification> colorSpecifications, com.colorexchangeformat.v3.Object colorObject, uint colorIndex)
		{
			com.colorexchangeformat.v3.inner_ColorValues cxf3ColorValue = colorObject.ColorValues.get_inner_ColorValues(colorIndex);
			if(colorSpecifications.ContainsKey(cxf3ColorValue.ColorCIELab.ColorSpecification))
				return colorSpecifications[cxf3ColorValue.ColorCIELab.ColorSpecification];
			return null;
		}

		/// <summary>
		/// Same lookup for a reflectance spectrum value; the caller calls it only after confirming
		/// the chosen element is ReflectanceSpectrum.
		/// </summary>
		private static CxF3ColorSpecification GetReflectanceSpectrumCxF3ColorSpecForColorIndex(IDictionary<string, CxF3ColorSpecification> colorSpecifications, com.colorexchangeformat.v3.Object colorObject, uint colorIndex)
		{
			com.colorexchangeformat.v3.inner_ColorValues cxf3ColorValue = colorObject.ColorValues.get_inner_ColorValues(colorIndex);
			if(colorSpecifications.ContainsKey(cxf3ColorValue.ReflectanceSpectrum.ColorSpecification))
				return colorSpecifications[cxf3ColorValue.ReflectanceSpectrum.ColorSpecification];
			return null;
		}

		/// <summary>
		/// A predicate that may modify its argument: an Unknown calibration standard is replaced by
		/// the prompt's answer, and the sample is kept only if that answer is not Unknown. Example:
		/// if the prompt returns XrgaCalSpace, the sample is kept with that value; if it returns
		/// Unknown, the sample is dropped.
		/// </summary>
		private bool VerifyCalSpaceType( CxfSample cxfSample )
		{
			if( cxfSample.CalSpaceType == ECalSpaceType.Unknown )
			{
				cxfSample.CalSpaceType = _promptForUnknownCalStandard.PromptForColor( cxfSample.SampleName );
				if( cxfSample.CalSpaceType == ECalSpaceType.Unknown )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Maps the geometry choice of a measurement spec onto Cxf3MeasurementGeometries, comparing
		/// angles with a tolerance of 0.0001. Example: illumination 45.00005 with measurement 0
		/// gives FortyFiveZero, while 45 with 8 gives Unknown.
		/// </summary>
		private static Cxf3MeasurementGeometries GetMeasurementGeometry(MeasurementSpec measurementSpecCxf)
		{
			switch (((GeometryChoiceType) measurementSpecCxf.GeometryChoice).getchosen())
			{
				case GeometryChoiceType.elmx_chosen.elmx_Sphere:
					// A sphere choice that is neither SCI nor SCE maps to Other, which the
					// geometry filter rejects.
					switch(((GeometryChoiceType) measurementSpecCxf.GeometryChoice).getenum_SphereGeometry())
					{
						case GeometryChoiceType.Eenum_SphereGeometry.eenum_SCI:
							return Cxf3MeasurementGeometries.SphericalSpecularIncluded;
						case GeometryChoiceType.Eenum_SphereGeometry.eenum_SCE:
							return Cxf3MeasurementGeometries.SphericalSpecularExcluded;
						default:
							return Cxf3MeasurementGeometries.Other;
					}
				case GeometryChoiceType.elmx_chosen.elmx_SingleAngle:
					var singleAngle = ((GeometryChoiceType) measurementSpecCxf.GeometryChoice).SingleAngle;
					double illuminationAngle = singleAngle.IlluminationAngle;
					double measurementAngle = singleAngle.MeasurementAngle;
					if (Math.Abs(illuminationAngle - 45) < 0.0001 && Math.Abs(measurementAngle - 0) < 0.0001)
					{
						return Cxf3MeasurementGeometries.FortyFiveZero;
					}
					else if (Math.Abs(illuminationAngle - 0) < 0.0001 && Math.Abs(measurementAngle - 45) < 0.0001)
					{
						return Cxf3MeasurementGeometries.ZeroFortyFive;
					}
					// Any other pair of single angles maps to Unknown, which the geometry filter
					// still accepts.
					return Cxf3MeasurementGeometries.Unknown;
				case GeometryChoiceType.elmx_chosen.elmx_MultiAngle:
					return Cxf3MeasurementGeometries.MultiAngle;
				case GeometryChoiceType.elmx_chosen.elmx_Other:
					return Cxf3MeasurementGeometries.Other;
				// Special measurements become Unknown rather than Other, so they pass the geometry
				// filter.
				case GeometryChoiceType.elmx_chosen.elmx_SpecialMeasurement:
					return Cxf3MeasurementGeometries.Unknown;
				default:
					return Cxf3MeasurementGeometries.Unknown;
			}
		}

		/// <summary>
		/// Builds one CxF3ColorSpecification per entry of the color specification collection, keyed
		/// by its Id. A missing collection gives an empty dictionary, which later makes every color
		/// value fail the condition check. A repeated Id makes Dictionary.Add throw
		/// ArgumentException, and an unsupported illuminant/observer pair throws from
		/// GetIllumObsEnum, so one bad specification stops the read.
		/// </summary>
		private static Dictionary<string, CxF3ColorSpecification> BuildColorSpecifications( Resources cxfResources )
		{
			Dictionary<string,CxF3ColorSpecification> specifications = new Dictionary<string, CxF3ColorSpecification>();
			if( cxfResources.isset_ColorSpecificationCollection() )
			{
				uint nSpecs = cxfResources.ColorSpecificationCollection.size_ColorSpecification();
				for( uint colorspecIndex = 0; colorspecIndex < nSpecs; colorspecIndex++ )
				{
					var cxfColorSpec = cxfResources.ColorSpecificationCollection.get_ColorSpecification( colorspecIndex );

					// attributes from the measurement spec
					var cxfMeasurementSpec = cxfColorSpec.MeasurementSpec;
					// The geometry is derived once here and stored, so the filter in
					// ConvertCxfToSamples compares enum values rather than raw angles.
					CxF3MeasurementSpec measurementSpec = new CxF3MeasurementSpec(GetMeasurementGeometry(cxfMeasurementSpec));

					if( cxfMeasurementSpec.isset_CalibrationStandard() )
					{
						measurementSpec.SetCalibrationStandard(cxfMeasurementSpec.CalibrationStandard);
					}

					// Condition precedence is polarization, then filter, then illumination, each
					// consulted only while the condition is still General. Example: an
					// unpolarized, unfiltered device gets UV from the filter, and its illumination
					// is never read. An unpolarized device with an unmapped filter type gets
					// General from the filter, then UV from UV illumination.
					if( cxfMeasurementSpec.isset_Device()  )
					{
						var cxfDevice = cxfMeasurementSpec.Device;
						if( cxfDevice.isset_DevicePolarization() && cxfDevice.DevicePolarization )
						{
							measurementSpec.MeasurementCondition = DeviceMeasurementCondition.Pol;
						}

						// if the polarization isn't set, check for the filter and illumination values
						if( measurementSpec.MeasurementCondition == DeviceMeasurementCondition.General )
						{
							if( cxfDevice.isset_DeviceFilter() )
							{
								var cxfDeviceFilter = cxfDevice.DeviceFilter.getenum_DeviceFilterType();
								measurementSpec.MeasurementCondition = Cxf3PaletteUtil.GetMeasurementConditionFor( cxfDeviceFilter );
							}

							if( measurementSpec.MeasurementCondition == DeviceMeasurementCondition.General && cxfDevice.isset_DeviceIllumination() )
							{
								var cxfDeviceIllumination = cxfDevice.DeviceIllumination.getenum_DeviceIllumination();
								measurementSpec.MeasurementCondition = Cxf3PaletteUtil.GetMeasurementConditionFor( cxfDeviceIllumination );
							}
						}
					}

					// waveLengthRange
					if( cxfMeasurementSpec.isset_WavelengthRange() )
					{
						// Start and increment are copied together. GetSpectralCxFSample uses the
						// start when a spectrum omits its own, and uses the increment as the step
						// between values.
						measurementSpec.WavelengthRangeValue = new Cxf3WavelengthRange();
						measurementSpec.WavelengthRangeValue.StartWL = cxfMeasurementSpec.WavelengthRange.StartWL;
						measurementSpec.WavelengthRangeValue.Increment = cxfMeasurementSpec.WavelengthRange.Increment;
					}

					// tristimulus spec, if present
					CxF3TristimulusSpec tristimulusSpec = null;
					// Without a tristimulus spec, samples referencing this specification keep
					// UnknownIlluminantTypeAndDegObserver.
					if (cxfColorSpec.isset_TristimulusSpec())
					{
						var cxfTristimulusSpec = cxfColorSpec.TristimulusSpec;
						tristimulusSpec = new CxF3TristimulusSpec(Cxf3PaletteUtil.GetIllumObsEnum( 
							cxfTristimulusSpec.anon_Illuminant.Illuminant.getenum_Illuminant(), 
							cxfTristimulusSpec.Observer.getenum_Observer()));
					}

					// create our new colorSpec now
					CxF3ColorSpecification colorSpecification = new CxF3ColorSpecification(measurementSpec, tristimulusSpec);

					// add it to the colorSpecs
					specifications.Add(cxfColorSpec.Id, colorSpecification );
				}
			}

			return specifications;
		}

		/// <summary>
		/// Builds a Lab sample from the CIELab value at colorValueIndex. When its reference
		/// resolves, the measurement spec and any tristimulus illuminant/observer come from it.
		/// Otherwise calibration is Unknown, the condition General and the illuminant/observer
		/// unknown.
		/// </summary>
		private static CxfSample GetLabCxFSample(IDictionary<string, CxF3ColorSpecification> colorSpecifications, string sampleName, int colorValueIndex, com.colorexchangeformat.v3.Object colorObject)
		{
			var cxf3ColorValue = colorObject.ColorValues.get_inner_ColorValues((uint) colorValueIndex);

			CxF3MeasurementSpec measurementSpec = null;
			EIllumObs illumObs = EIllumObs.UnknownIlluminantTypeAndDegObserver;
			if(colorSpecifications.ContainsKey(cxf3ColorValue.ColorCIELab.ColorSpecification))
			{
				CxF3ColorSpecification colorSpecification = colorSpecifications[cxf3ColorValue.ColorCIELab.ColorSpecification];
				measurementSpec = colorSpecification.MeasurementSpec;
				if(colorSpecification.TristimulusSpec != null)
					illumObs = colorSpecification.TristimulusSpec.IllumObs;
			}

			ECalSpaceType calSpaceType = GetCalSpaceTypeForColorSpecification(measurementSpec);
			DeviceMeasurementCondition deviceMeasurementCondition = GetMeasurementConditionForColorSpecification( measurementSpec );

			return new CxfSample(sampleName, cxf3ColorValue.ColorCIELab.L, cxf3ColorValue.ColorCIELab.A,
				cxf3ColorValue.ColorCIELab.B, calSpaceType, illumObs, deviceMeasurementCondition);
		}

		/// <summary>
		/// Builds a spectral sample resampled onto 31 slots for 400 to 700 in steps of 10, each
		/// value multiplied by 100 and rounded to five decimals. Calibration, condition and
		/// illuminant/observer are resolved exactly as in GetLabCxFSample.
		/// </summary>
		private static CxfSample GetSpectralCxFSample(IDictionary<string, CxF3ColorSpecification> colorSpecifications, string sampleName, int colorValueIndex, com.colorexchangeformat.v3.Object colorObject)
		{
			var cxfReflectanceSpectrum = colorObject.ColorValues.get_inner_ColorValues((uint) colorValueIndex).ReflectanceSpectrum;

			CxF3MeasurementSpec measurementSpec = null;
			EIllumObs illumObs = EIllumObs.UnknownIlluminantTypeAndDegObserver;
			if(colorSpecifications.ContainsKey(cxfReflectanceSpectrum.ColorSpecification))
			{
				CxF3ColorSpecification colorSpecification = colorSpecifications[cxfReflectanceSpectrum.ColorSpecification];
				measurementSpec = colorSpecification.MeasurementSpec;
				if(colorSpecification.TristimulusSpec != null)
					illumObs = colorSpecification.TristimulusSpec.IllumObs;
			}

			// get values from color specification references
			ECalSpaceType calSpaceType = GetCalSpaceTypeForColorSpecification(measurementSpec);
			DeviceMeasurementCondition deviceMeasurementCondition = GetMeasurementConditionForColorSpecification( measurementSpec );


			// the color specification's increment when it has one, else 10nm
			short increment = (measurementSpec != null && measurementSpec.WavelengthRangeValue != null) ? measurementSpec.WavelengthRangeValue.Increment : (short)10;
			// derive the start WL just like it says in the spec.
			// if the wavelength range was not set for the reflectance spectrum, then use the color specification,
			// if the color specification doesn't have the wavelength range,
			// then we've got to throw
			ushort startWL;
			if (cxfReflectanceSpectrum.isset_StartWL())
			{
				startWL = cxfReflectanceSpectrum.StartWL;
			}
			else if ( measurementSpec != null && measurementSpec.WavelengthRangeValue != null)
			{
				startWL = measurementSpec.WavelengthRangeValue.StartWL;
			}
			else
			{
				throw new ApplicationException(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("The Reflectance Spectrum element is malformed because it does not contain a starting wave length element."));
			}

			uint reflectanceDataSize = cxfReflectanceSpectrum.size_ReflectanceSpectrum();

			// At least 31 values are required whatever the start or step, even though values
			// outside 400 to 700 are not stored; more than 31 are accepted.
			if (reflectanceDataSize < 31)
			{
				throw new ApplicationException(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("The Reflectance Spectrum element contains less than 31 reflectance values."));
			}

			// Slots whose wavelength is never reached stay 0. Example: start 380, step 10, 36
			// values. Values 0 and 1 (380, 390) are skipped, value 2 fills slot 0 (400), value 32
			// fills slot 30 (700), and values 33 to 35 (710 to 730) are skipped. A start of 405
			// with step 10 never lands on a slot, leaving all zeros.
			double[] dataArray = new double[31];

			uint cxfspec_index = startWL;
			// Walks every value of the spectrum, not just 31, so the tail of a longer spectrum is
			// stepped through and ignored.
			for (uint reflect_index = 0; reflect_index < reflectanceDataSize; reflect_index++)
			{
				// account for wavelengths below 400 nm or above 700 nm
				if (cxfspec_index >= 400 && cxfspec_index <= 700 && (cxfspec_index - 400) % 10 == 0)
				{
					// copy back to the array, in the slot of its wavelength
					dataArray[(cxfspec_index - 400) / 10] = Math.Round((cxfReflectanceSpectrum.get_ReflectanceSpectrum(reflect_index) * 100.0d), 5);
				}
				
				// The wavelength advances for every value read, stored or not. With step 5 from
				// 400, the values at 400, 410 and so on are kept, and those at 405, 415 and so on
				// are skipped.
				cxfspec_index = (uint)(cxfspec_index + increment);
			}

			// the cxf reflectance values get converted into percents for our object.
			return new CxfSample(sampleName, dataArray, calSpaceType, illumObs, deviceMeasurementCondition);
		}

		/// <summary>
		/// No measurement spec gives Unknown, which makes VerifyCalSpaceType prompt for the sample.
		/// </summary>
		private static ECalSpaceType GetCalSpaceTypeForColorSpecification(CxF3MeasurementSpec measurementSpec)
		{
			if( measurementSpec == null )
				return ECalSpaceType.Unknown;

			return measurementSpec.CalSpaceType;
		}

		/// <summary>
		/// No measurement spec gives General.
		/// </summary>
		private static DeviceMeasurementCondition GetMeasurementConditionForColorSpecification(CxF3MeasurementSpec measurementSpec)
		{
			if( measurementSpec == null )
				return DeviceMeasurementCondition.General;

			return measurementSpec.MeasurementCondition;
		}
	}
}
