/*
 * Reads CxF3 palette documents from a file or an XML string into CxfPalette arrays through
 * Cxf3PaletteReader, and writes one CxfPalette out as a CxF3 file. Writing builds the document
 * top-down: file information first, then a Resources block with one color specification for each
 * distinct combination of calibration space, illuminant/observer, measurement condition and
 * reflectance presence, then one object per sample whose color values point at the matching
 * specification by id. BuildUniqueColorSpecifications numbers specs with a running counter, and
 * CreateColorSpecifications numbers them by list position, so both must walk the same list in the
 * same order for the references to resolve. Every generated element goes through the assertion
 * helpers, which hand off to Cxf3PaletteUtil.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AlraLio.ColorEnumerations;
using AlraLio.Localization;
using AlraLio.Utility.Application;
using AlraLio.Utility.CxF2;
using AlraLio.Utility.Cxf;
using com.colorexchangeformat.v3;
using AlraLio.Utility.Calculators;
using Object = com.colorexchangeformat.v3.Object;

namespace AlraLio.Utility.CxF3
{
	/// <summary>
	/// Implements ICxfPaletteBuilder; the unknown-calibration-standard prompt is optional and only
	/// takes part in reading.
	/// </summary>
	public class Cxf3PaletteBuilder : ICxfPaletteBuilder
	{
		/// <summary>
		/// Used only to fill the Creator field of the written file information.
		/// </summary>
		private readonly IApplicationInformation _applicationInformation;
        /// <summary>
        /// Null when built with the one-argument constructor, so Read checks it before calling
        /// Initialize.
        /// </summary>
        private readonly IPromptForUnknownCalStandard _promptForUnknownCalStandard;
		/// <summary>
		/// Shared by Read and ReadString, which differ only in the load call and the prompt
		/// initialization.
		/// </summary>
		private readonly Cxf3PaletteReader _paletteReader;

        /// <summary>
        /// Without a prompt, the reader is also given null and Read skips prompt initialization.
        /// </summary>
        public Cxf3PaletteBuilder(IApplicationInformation applicationInformation)
        {
            _applicationInformation = applicationInformation;
            _promptForUnknownCalStandard = null;
            _paletteReader = new Cxf3PaletteReader(null);
        }

        /// <summary>
        /// The same prompt instance goes to the field and to the reader, so the Initialize call in
        /// Read prepares the object the reader was built with.
        /// </summary>
        public Cxf3PaletteBuilder(IApplicationInformation applicationInformation, IPromptForUnknownCalStandard unknownCalStandardPrompt)
		{
			_applicationInformation = applicationInformation;
            _promptForUnknownCalStandard = unknownCalStandardPrompt;
            _paletteReader = new Cxf3PaletteReader(unknownCalStandardPrompt);
		}

		/// <summary>
		/// When the load result fails the non-throwing error check, an empty array comes back
		/// instead of an exception.
		/// </summary>
		public CxfPalette[] Read(string fileName, string libraryName)
		{
            using (CxF cxf = new CxF())
			{
				if (!Cxf3PaletteUtil.AssertNoLmxError(cxf.loadFile(fileName), false))
					return new CxfPalette[0];

				// Initialize runs once per Read, after a successful load and before conversion.
				if (_promptForUnknownCalStandard != null)
					_promptForUnknownCalStandard.Initialize();

				return _paletteReader.ConvertFromDoc(cxf, libraryName);
			}
		}

		/// <summary>
		/// Unlike Read, this path never initializes the prompt before conversion.
		/// </summary>
		public CxfPalette[] ReadString(string rawXml, string libraryName)
		{
            using (CxF cxf = new CxF())
			{
				if (!Cxf3PaletteUtil.AssertNoLmxError(cxf.loadString(rawXml), false))
					return new CxfPalette[0];

				return _paletteReader.ConvertFromDoc(cxf, libraryName);
			}
		}

		/// <summary>
		/// Steps run in a fixed order: the document with file information is created, resources and
		/// colors are attached, the whole tree's occurrence rules are checked, and the file is
		/// written. The write check passes true, so a write failure throws instead of returning a
		/// flag.
		/// </summary>
		public void Write(CxfPalette cxfPalette, string fileName)
			{
                using (CxF cxf = ConvertPaletteToCxfDoc(cxfPalette))
                {
					ConvertPaletteAndColorsToCxf(cxfPalette, cxf);
					
					AssertObjectIsValid(cxf.is_occurs_ok());
					AssertNoLmxError(cxf.writeFile(fileName), true);
				}
			}

		/// <summary>
		/// For a palette with no samples, Resources is still assigned, but it holds neither an
		/// object collection nor a specification collection.
		/// </summary>
		void ConvertPaletteAndColorsToCxf(CxfPalette cxfPalette, CxF cxf)
				{
			Resources resources = new Resources();

			CxfSample[] samples = cxfPalette.Samples;

			if (samples.Length > 0)
					{
				// The unique specs are built before any color so that each color can look up its
				// spec id while it is converted.
				IList<UniqueColorSpecification> uniqueColorSpecifications = BuildUniqueColorSpecifications(cxfPalette.Samples);
				ObjectCollection cxfColors = new ObjectCollection();

				ConvertColorsToCxfColors(samples, uniqueColorSpecifications, cxfColors);

				AddCxfSpecs(resources, uniqueColorSpecifications);

				AssertObjectIsValid(cxfColors.is_occurs_ok());
				resources.assign_ObjectCollection(cxfColors);
					}

			AssertObjectIsValid(resources.is_occurs_ok());
			cxf.assign_Resources(resources);
				}

		/// <summary>
		/// The collection is assigned only when at least one spec was added, so empty input leaves
		/// Resources without a specification collection.
		/// </summary>
		public static void AddCxfSpecs(Resources cxfResources, IEnumerable<UniqueColorSpecification> uniqueColorSpecifications)
		{
            ColorSpecificationCollection cxfColorSpecs = new ColorSpecificationCollection();

			if (AddCxfColorSpecs(cxfColorSpecs, uniqueColorSpecifications))
					{
				AssertObjectIsValid(cxfColorSpecs.is_occurs_ok());
				cxfResources.assign_ColorSpecificationCollection(cxfColorSpecs);
					}
				}

		/// <summary>
		/// Each spec goes in by inserting an empty slot at the index and then assigning into it.
		/// For three specs the indices are 0, 1 and 2, index ends at 3, and the method returns
		/// true.
		/// </summary>
		private static bool AddCxfColorSpecs(ColorSpecificationCollection cxfColorSpecs, IEnumerable<UniqueColorSpecification> uniqueColorSpecifications)
		{
			IEnumerable<ColorSpecification> colorSpecifications = CreateColorSpecifications(uniqueColorSpecifications);

			// add color specs
            uint index = 0;
			foreach (ColorSpecification colorSpec in colorSpecifications)
			{
				cxfColorSpecs.insert_ColorSpecification(index);
				cxfColorSpecs.assign_ColorSpecification(index++, colorSpec);
			}

			return index != 0;
		}

		/// <summary>
		/// Example: samples A and B share calibration space, illuminant/observer, condition and
		/// reflectance data, while C has only Lab values; A creates id 0, B reuses it, and C
		/// creates id 1. IsNetProfiled is always false here, so the Exists test matching four
		/// fields agrees with the struct's Equals.
		/// </summary>
		private static IList<UniqueColorSpecification> BuildUniqueColorSpecifications(IEnumerable<CxfSample> samples)
		{
			List<UniqueColorSpecification> uniqueColorSpecifications = new List<UniqueColorSpecification>();

			int specId = 0;
			foreach (CxfSample sample in samples)
			{
                if (uniqueColorSpecifications.Exists(x => x.CalSpaceType == sample.CalSpaceType && x.IllumObs == sample.IllumObs && x.MeasurementCondition == sample.MeasurementCondition && x.HasRefls == sample.HasReflValues) == false)
				{
					uniqueColorSpecifications.Add(new UniqueColorSpecification(specId++, sample.CalSpaceType, sample.HasReflValues, sample.IllumObs, sample.MeasurementCondition, false));
				}
			}

			return uniqueColorSpecifications;
		}

		/// <summary>
		/// Geometry, wavelength range and measurement type are the same for every spec; only the
		/// device block, calibration standard and tristimulus spec vary with the unique spec.
		/// </summary>
		private static IEnumerable<ColorSpecification> CreateColorSpecifications(IEnumerable<UniqueColorSpecification> uniqueColorSpecifications)
		{
			List<ColorSpecification> colorSpecs = new List<ColorSpecification>();
			foreach (UniqueColorSpecification uniqueColorSpec in uniqueColorSpecifications) {
                SingleAngleType geometry = new SingleAngleType();
				// Geometry is fixed at 45° illumination and 0° measurement whatever the sample was
				// measured with.
				AssertNoLmxError(geometry.set_IlluminationAngle(45.0));
				AssertNoLmxError(geometry.set_MeasurementAngle(0.0));
				AssertObjectIsValid(geometry.setenum_SingleAngleConfiguration(SingleAngleType.Eenum_SingleAngleConfiguration.O45));
				AssertObjectIsValid(geometry.is_occurs_ok());

				GeometryChoice geometryChoice = new GeometryChoice();
				geometryChoice.assign_SingleAngle(geometry);
				AssertObjectIsValid(geometryChoice.is_occurs_ok());

				WavelengthRange wavelengthRange = new WavelengthRange();
				// The start of 400 with a step of 10 matches the StartWL of 400 written on each
				// reflectance spectrum.
				wavelengthRange.set_Increment(10);
				wavelengthRange.set_StartWL(400);
				AssertObjectIsValid(wavelengthRange.is_occurs_ok());

				MeasurementSpec measurement = new MeasurementSpec();

				Device device = new Device();

                // UV, Mx and any other condition without a case map to NONE, so their specs carry
                // no Device element.
                DeviceIllumination.Eenum_DeviceIllumination illuminationType = GetCxFDeviceIllumination(uniqueColorSpec.MeasurementCondition);

                DeviceIllumination deviceIllumination = new DeviceIllumination();
                DeviceFilter deviceFilter = new DeviceFilter();

                // The Device element (polarization, illumination, filter) is written only for
                // conditions that map to an illumination, and only for those are the filter and
                // polarization looked up.
                if(illuminationType != DeviceIllumination.Eenum_DeviceIllumination.NONE)
                {
                    // GetCxFDevicePolarization throws for anything except D, NonFL and AnalysisUV,
                    // which are exactly the conditions with a non-NONE illumination, so the guard
                    // above keeps it from throwing.
                    bool isPolarization = GetCxFDevicePolarization(uniqueColorSpec.MeasurementCondition);
                    DeviceFilterType.Eenum_DeviceFilterType devicefilterType = GetCxFDeviceFilter(uniqueColorSpec.MeasurementCondition);
                    device.set_DevicePolarization(isPolarization);
                    AssertObjectIsValid(deviceIllumination.setenum_DeviceIllumination(illuminationType));
                    device.assign_DeviceIllumination(deviceIllumination);
                    AssertObjectIsValid(deviceFilter.setenum_DeviceFilterType(devicefilterType));
                    device.assign_DeviceFilter(deviceFilter);
                    AssertObjectIsValid(device.is_occurs_ok());
                    measurement.assign_Device(device);
                }

                // BuildUniqueColorSpecifications always sets this flag false, so the fixed string
                // is written only for specs that callers of the public AddCxfSpecs pass in with
                // the flag set.
                if (uniqueColorSpec.IsNetProfiled)
                {
                    AssertNoLmxError(measurement.set_CalibrationStandard("XRGA,Netprofiler"));
                }
                else
                {
                    AssertNoLmxError(measurement.set_CalibrationStandard(Cxf3PaletteUtil.SetCxfStringForCalibrationStandard(uniqueColorSpec.CalSpaceType)));
                }
				
				AssertObjectIsValid(measurement.setenum_MeasurementType(MeasurementSpec.Eenum_MeasurementType.REFL));
				measurement.assign_GeometryChoice(geometryChoice);
				measurement.assign_WavelengthRange(wavelengthRange);
				AssertObjectIsValid(measurement.is_occurs_ok());

				ColorSpecification colorSpec = new ColorSpecification();
				// The id is the count before adding, giving 0, 1, 2 and so on in input order,
				// which matches the specId values assigned in BuildUniqueColorSpecifications.
				AssertNoLmxError(colorSpec.set_Id(colorSpecs.Count.ToString(CultureInfo.InvariantCulture)));
				colorSpec.assign_MeasurementSpec(measurement);
				colorSpec.assign_TristimulusSpec(CreateTristimulusSpec(uniqueColorSpec.IllumObs));
				AssertObjectIsValid(colorSpec.is_occurs_ok());

				colorSpecs.Add(colorSpec);
			}

			return colorSpecs;
		}

        /// <summary>
        /// Reached only under the non-NONE guard, so in practice only D, NonFL and AnalysisUV
        /// arrive here; other values throw ArgumentOutOfRangeException.
        /// </summary>
        private static DeviceFilterType.Eenum_DeviceFilterType GetCxFDeviceFilter(DeviceMeasurementCondition measurementCondition)
        {
            switch (measurementCondition)
            {
            case DeviceMeasurementCondition.D:
                return DeviceFilterType.Eenum_DeviceFilterType.Polarizer;
            case DeviceMeasurementCondition.AnalysisUV:
                return DeviceFilterType.Eenum_DeviceFilterType.UVInStd;
            case DeviceMeasurementCondition.NonFL:
            case DeviceMeasurementCondition.UV:
            case DeviceMeasurementCondition.Mx:
                return DeviceFilterType.Eenum_DeviceFilterType.UVCut;
            default:
                throw new ArgumentOutOfRangeException("measurementCondition", measurementCondition, null);
            }
        }

        /// <summary>
        /// NONE serves as the signal for CreateColorSpecifications to leave out the whole Device
        /// element.
        /// </summary>
        private static DeviceIllumination.Eenum_DeviceIllumination GetCxFDeviceIllumination(DeviceMeasurementCondition measurementCondition)
        {
            switch (measurementCondition)
            {
            case DeviceMeasurementCondition.D:
                return DeviceIllumination.Eenum_DeviceIllumination.OPAQUE;
            case DeviceMeasurementCondition.NonFL:
                return DeviceIllumination.Eenum_DeviceIllumination.UVCUT_CALIB;
            case DeviceMeasurementCondition.AnalysisUV:
                return DeviceIllumination.Eenum_DeviceIllumination.UV_CONST;
            default:
                return DeviceIllumination.Eenum_DeviceIllumination.NONE;
            }
        }

        /// <summary>
        /// Only condition D is polarized; NonFL and AnalysisUV are not, and every other value
        /// throws.
        /// </summary>
        private static bool GetCxFDevicePolarization(DeviceMeasurementCondition measurementCondition)
        {
            switch (measurementCondition)
            {
            case DeviceMeasurementCondition.D:
                return true;
            case DeviceMeasurementCondition.NonFL:
            case DeviceMeasurementCondition.AnalysisUV:
                return false;
            default:
                throw new ApplicationException("invalid measurement condition: " + measurementCondition);
            }
        }

        /// <summary>
        /// Observer and illuminant both come from the single combined illuminant/observer value
        /// through Cxf3PaletteUtil. The illuminant must be wrapped in anon_Illuminant before the
        /// spec accepts it, and the method is always CIE.
        /// </summary>
        private static TristimulusSpec CreateTristimulusSpec(EIllumObs illumObs)
		{
			TristimulusSpec tristimulusSpec = new TristimulusSpec();

			Observer observer = new Observer();
			AssertObjectIsValid(observer.setenum_Observer(Cxf3PaletteUtil.GetObserver(illumObs)));
			AssertObjectIsValid(observer.is_occurs_ok());
			tristimulusSpec.assign_Observer(observer);

			Illuminant illuminant = new Illuminant();
			AssertObjectIsValid(illuminant.setenum_Illuminant(Cxf3PaletteUtil.GetIlluminant(illumObs)));
			AssertObjectIsValid(illuminant.is_occurs_ok());

			anon_Illuminant anonIlluminant = new anon_Illuminant();
			anonIlluminant.assign_Illuminant(illuminant);
			AssertObjectIsValid(anonIlluminant.is_occurs_ok());
			tristimulusSpec.assign_anon_Illuminant(anonIlluminant);

			AssertObjectIsValid(tristimulusSpec.setenum_Method(TristimulusSpec.Eenum_Method.CIE));

			AssertObjectIsValid(tristimulusSpec.is_occurs_ok());
			return tristimulusSpec;
		}

        /// <summary>
        /// Key used to deduplicate specs and to match samples back to their spec id.
        /// </summary>
        public struct UniqueColorSpecification
        {
            /// <summary>
            /// Id takes part in neither equality nor the hash, so two specs that differ only in id
            /// compare equal.
            /// </summary>
            public int Id;
            public ECalSpaceType CalSpaceType;
            public bool HasRefls;
            public EIllumObs IllumObs;
            public DeviceMeasurementCondition MeasurementCondition;
            public bool IsNetProfiled;

            public UniqueColorSpecification(int id, ECalSpaceType calSpaceType, bool hasRefls, EIllumObs illumObs, DeviceMeasurementCondition measurementCondition, bool isNetProfiled)
            {
                CalSpaceType = calSpaceType;
                HasRefls = hasRefls;
                IllumObs = illumObs;
                Id = id;
                MeasurementCondition = measurementCondition;
                IsNetProfiled = isNetProfiled;
            }

            /// <summary>
            /// Compares IsNetProfiled in addition to the four fields used when building and
            /// matching specs.
            /// </summary>
            public bool Equals(UniqueColorSpecification other)
            {
                return (CalSpaceType == other.CalSpaceType && HasRefls == other.HasRefls && IllumObs == other.IllumObs && MeasurementCondition == other.MeasurementCondition && IsNetProfiled == other.IsNetProfiled);
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                return obj is UniqueColorSpecification && Equals((UniqueColorSpecification)obj);
            }

            /// <summary>
            /// Combines fields by multiplying by 397 and xoring, with overflow wrapping in
            /// unchecked context. Id and IsNetProfiled are left out, which keeps equal values
            /// hashing equal because the hashed fields are a subset of those Equals compares.
            /// </summary>
            public override int GetHashCode() {
                unchecked
                {
                    int hashCode = (int)CalSpaceType;
                    hashCode = (hashCode * 397) ^ HasRefls.GetHashCode();
                    hashCode = (hashCode * 397) ^ (int)IllumObs;
                    hashCode = (hashCode * 397) ^ (int)MeasurementCondition;

                    return hashCode;
                }
            }

            #region Operator Overloads
            public static bool operator ==(UniqueColorSpecification left, UniqueColorSpecification right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(UniqueColorSpecification left, UniqueColorSpecification right)
            {
                return !left.Equals(right);
            }
            #endregion
        }

		#region Color Conversion
        /// <summary>
        /// Object ids count from 0 in sample order and are unrelated to spec ids.
        /// </summary>
        void ConvertColorsToCxfColors(IEnumerable<CxfSample> colors, IList<UniqueColorSpecification> colorSpecs, ObjectCollection cxfColors)
		{
			int id = 0;
			foreach (CxfSample color in colors)
			{
				// append adds an empty object at the end, and back_Object returns that new object
				// for filling.
				AssertNoLmxError(cxfColors.append_Object());
				Object cxfColor = cxfColors.back_Object();

				ConvertColorToCxfColor(color, id, cxfColor);
				ConvertAllColorValuesToCxf(color, cxfColor, colorSpecs);

				AssertObjectIsValid(cxfColor.is_occurs_ok());

				id++;
			}
		}

		/// <summary>
		/// Reflectance takes priority over Lab; a sample with neither throws, which aborts the
		/// whole Write.
		/// </summary>
		private void ConvertAllColorValuesToCxf(CxfSample sourceColor, Object cxfColor, IEnumerable<UniqueColorSpecification> colorSpecs)
		{
			ColorValues colorValues = new ColorValues();

			if (sourceColor.HasReflValues)
			{
				ReflectanceSpectrum cxfReflectanceSpectrum = new ReflectanceSpectrum();

				string colorValueSpecId = GetCxfColorValueSpecId(sourceColor, colorSpecs);
				AssertNoLmxError(cxfReflectanceSpectrum.set_ColorSpecification(colorValueSpecId));
				
				AssertNoLmxError(cxfReflectanceSpectrum.set_Name(sourceColor.SampleName));
				
				AssertNoLmxError(cxfReflectanceSpectrum.set_StartWL(400));
						
				for (uint colorCount = 0; colorCount < sourceColor.ReflValues.Length; colorCount++)
						{
					// Values are scaled down by 100 and rounded to five decimals, for example
					// 45.678912 becomes 0.45679.
					double roundedReflValue = MathEx.Round(sourceColor.ReflValues[colorCount] / 100, 5);
					AssertNoLmxError(cxfReflectanceSpectrum.insert_ReflectanceSpectrum(colorCount, roundedReflValue));
						}
				AssertObjectIsValid(cxfReflectanceSpectrum.is_occurs_ok());
						
				AssertNoLmxError(colorValues.append_inner_ColorValues());
				colorValues.back_inner_ColorValues().assign_ReflectanceSpectrum(cxfReflectanceSpectrum);
					}
			else if (sourceColor.HasLabValues)
						{
				ColorCIELab cxfLabColor = new ColorCIELab();

				string colorValueSpecId = GetCxfColorValueSpecId(sourceColor, colorSpecs);
				AssertNoLmxError(cxfLabColor.set_ColorSpecification(colorValueSpecId));
				
				AssertNoLmxError(cxfLabColor.set_Name(sourceColor.SampleName));
				
				// Lab components are rounded to three decimals, for example 52.34567 becomes
				// 52.346.
				double roundedL = MathEx.Round(sourceColor.LabL, 3);
				double roundedA = MathEx.Round(sourceColor.LabA, 3);
				double roundedB = MathEx.Round(sourceColor.LabB, 3);
				
				AssertNoLmxError(cxfLabColor.set_L(roundedL));
				AssertNoLmxError(cxfLabColor.set_A(roundedA));
				AssertNoLmxError(cxfLabColor.set_B(roundedB));
				AssertObjectIsValid(cxfLabColor.is_occurs_ok());
						
				AssertNoLmxError(colorValues.append_inner_ColorValues());
				colorValues.back_inner_ColorValues().assign_ColorCIELab(cxfLabColor);
			}
			else
			{
				throw new ApplicationException(string.Format("The target color '{0}' does not have reflectance or lab data and cannot be exported to Cxf3 file.", sourceColor.SampleName));
			}

			AssertObjectIsValid(colorValues.is_occurs_ok());
			cxfColor.assign_ColorValues(colorValues);
		}

		/// <summary>
		/// Matches on the same four fields BuildUniqueColorSpecifications deduplicates on, so a
		/// list built from the same samples always contains a match; the exception is reached only
		/// with a list built from other samples.
		/// </summary>
		private string GetCxfColorValueSpecId(CxfSample sourceColor, IEnumerable<UniqueColorSpecification> colorSpecs)
		{
			// match up color values to color specs
			foreach (UniqueColorSpecification uniqueColorSpec in colorSpecs)
			{
				if ((sourceColor.HasReflValues == uniqueColorSpec.HasRefls) && (sourceColor.CalSpaceType == uniqueColorSpec.CalSpaceType) && (sourceColor.MeasurementCondition == uniqueColorSpec.MeasurementCondition) && (sourceColor.IllumObs == uniqueColorSpec.IllumObs))
					return uniqueColorSpec.Id.ToString();
			}
			throw new ApplicationException(string.Format("A ColorSpecification could not be found for target color '{0}'", sourceColor.SampleName));
		}

		/// <summary>
		/// A fresh GUID and the current local time are written on every call, so exporting the same
		/// palette twice gives different GUIDs and dates.
		/// </summary>
		private void ConvertColorToCxfColor(CxfSample sourceColor, int colorId, Object cxfColor)
		{
			// Set all the Color Object properties
			AssertNoLmxError(cxfColor.set_Name(sourceColor.SampleName));
			AssertNoLmxError(cxfColor.set_Id(colorId.ToString()));
			AssertNoLmxError(cxfColor.set_GUID(Guid.NewGuid().ToString()));
			AssertNoLmxError(cxfColor.set_ObjectType("Standard"));
			AssertNoLmxError(cxfColor.set_CreationDate(Cxf3PaletteUtil.ConvertDotNetDate(DateTime.Now)));
		}
		#endregion

		/// <summary>
		/// The caller owns the returned document; Write disposes it through its using block.
		/// </summary>
		private CxF ConvertPaletteToCxfDoc(CxfPalette palette)
			{
            CxF cxfDoc = new CxF();

            FileInformation cxfFileInfo = new FileInformation();
			
			// Creator is the application name and version joined by one space.
			AssertNoLmxError(cxfFileInfo.set_Creator(string.Format("{0} {1}", _applicationInformation.ApplicationName, _applicationInformation.ApplicationVersion)));
			AssertNoLmxError(cxfFileInfo.set_CreationDate(Cxf3PaletteUtil.ConvertDotNetDate(DateTime.Now)));
			AssertNoLmxError(cxfFileInfo.set_Description(palette.PaletteName));
			AssertNoLmxError(cxfFileInfo.set_Comment(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("TargetLibraryExport")));
			AssertObjectIsValid(cxfFileInfo.is_occurs_ok());

            cxfDoc.assign_FileInformation(cxfFileInfo);

			return cxfDoc;
				}

		#region Assertions

		/// <summary>
		/// These wrappers only forward to Cxf3PaletteUtil, keeping the call sites short.
		/// </summary>
		private static void AssertObjectIsValid(bool result)
		{
			Cxf3PaletteUtil.AssertObjectIsValid(result);
			}

		/// <summary>
		/// The flag form is used with true for the final file write, so that a failure there
		/// throws.
		/// </summary>
		private static void AssertNoLmxError(elmx_error resultCode, bool throwException)
		{
			Cxf3PaletteUtil.AssertNoLmxError(resultCode, throwException);
		}

		private static void AssertNoLmxError(elmx_error resultCode)
		{
            Cxf3PaletteUtil.AssertNoLmxError(resultCode);
		}

		#endregion
	}
}
