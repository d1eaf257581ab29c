/*
 * Reads CxF2 color files into CxfPalette arrays, and writes one CxfPalette back out as a CxF2
 * document, using the com.colorexchangeformat.v2 document classes. Reading loads the file and
 * turns each palette's colors into CxfSample objects, using spectral values when present and Lab
 * values otherwise. For each color it asks _promptForUnknownCalStandard for a calibration space
 * and drops colors for which it returns NONE. Writing builds a new document with a header, one
 * palette and one color set holding shared color space specifications, then appends one color per
 * sample. Library result codes and validity checks go through AssertNoLmxError and
 * AssertObjectIsValid, which throw ApplicationException, except for the file load in Read, where
 * an error returns an empty array.
 */
using System;
using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using AlraLio.Localization;
using AlraLio.Utility.Application;
using AlraLio.Utility.Cxf;

namespace AlraLio.Utility.CxF2
{
    public class CxfPaletteBuilder : ICxfPaletteBuilder
    {
        /// <summary>
        /// Supplies only the creator name and version written into each new document's header.
        /// </summary>
        private readonly IApplicationInformation _applicationInformation;
        /// <summary>
        /// Used only while reading: it is initialized once per palette, then asked once per
        /// spectral or Lab color for its calibration space, and a NONE answer drops that color.
        /// </summary>
        private readonly IPromptForUnknownCalStandard _promptForUnknownCalStandard;
        /// <summary>
        /// Names the throwException argument of AssertNoLmxError; Read passes its negation, false,
        /// so a failed load returns false instead of throwing.
        /// </summary>
        private const bool THROW_EXCEPTION = true;

        public CxfPaletteBuilder(IApplicationInformation applicationInformation, IPromptForUnknownCalStandard unknownCalStandardPrompt)
        {
            _applicationInformation = applicationInformation;
            _promptForUnknownCalStandard = unknownCalStandardPrompt;
        }

        /// <summary>
        /// Returns one CxfPalette per palette in the file, each carrying libraryName, or an empty
        /// array when the file cannot be loaded. Errors found after loading, such as a color with
        /// neither spectral nor Lab values, throw instead; the using block disposes the document
        /// either way.
        /// </summary>
        public CxfPalette[] Read(string fileName, string libraryName)
        {
            using (com.colorexchangeformat.v2.CxF doc = new com.colorexchangeformat.v2.CxF())
            {
                // Uses the non-throwing form, so a load error gives an empty result instead of an
                // exception.
                if (!AssertNoLmxError(doc.loadFile(fileName), !THROW_EXCEPTION))
                {
                    return new CxfPalette[0];
                }

                return ConvertFromDoc(doc, libraryName);
            }
        }

        /// <summary>
        /// Palette names stored in the file are not read; every resulting CxfPalette gets the same
        /// libraryName. The array is sized from the palette count, so index i of the result matches
        /// palette i of the document.
        /// </summary>
        private CxfPalette[] ConvertFromDoc(com.colorexchangeformat.v2.CxF doc, string libraryName)
        {
            CxfPalette[] palettes = new CxfPalette[doc.size_Palette()];
            for (uint i = 0; i < doc.size_Palette(); ++i)
            {
                com.colorexchangeformat.v2.PaletteType cxfPalette = doc.get_Palette(i);
                CxfSample[] samples = ConvertCxfPatchesToSamples(cxfPalette);

                CxfPalette palette = new CxfPalette(libraryName, samples);
                palettes[i] = palette;
            }

            return palettes;
        }

        /// <summary>
        /// Flattens every color set of one palette into a single sample list in document order, so
        /// color set boundaries are not kept.
        /// </summary>
        private CxfSample[] ConvertCxfPatchesToSamples(com.colorexchangeformat.v2.PaletteType cxfPalette)
        {
            List<CxfSample> samples = new List<CxfSample>();
            // Runs before any PromptForColor call for this palette, so a file with two palettes
            // initializes the prompt twice.
            _promptForUnknownCalStandard.Initialize();

            for (uint colorSetInx = 0; colorSetInx < cxfPalette.size_ColorSet(); ++colorSetInx)
            {
                com.colorexchangeformat.v2.ColorSetType colorSet = cxfPalette.get_ColorSet(colorSetInx);

                for (uint colorInx = 0; colorInx < colorSet.size_Color(); ++colorInx)
                {
                    com.colorexchangeformat.v2.ColorType color = colorSet.get_Color(colorInx);

                    // Keyed by color space kind, so the checks below can choose spectral over Lab
                    // when a color has both.
                    var colors = new Dictionary<com.colorexchangeformat.v2.sg_ColorSpace.elmx_chosen, com.colorexchangeformat.v2.sg_ColorSpace>();

                    for (uint i = 0; i < color.size_ColorSpace(); ++i)
                    {
                        var colorSpace = color.get_ColorSpace(i);
                        // When one color lists the same color space kind twice, as for two
                        // measurement conditions, the first is kept.
                        if (!colors.ContainsKey(colorSpace.getchosen()))
                        {
                            colors.Add(colorSpace.getchosen(), colorSpace);
                        }
                    }

                    // Spectral data takes priority; Lab values are read only when no spectral
                    // color space is present.
                    if (colors.ContainsKey(com.colorexchangeformat.v2.sg_ColorSpace.elmx_chosen.CS_elm_ColorSpaceSpectral))
                    {
                        com.colorexchangeformat.v2.ColorSpaceSpectralType spectralVals = colors[com.colorexchangeformat.v2.sg_ColorSpace.elmx_chosen.CS_elm_ColorSpaceSpectral].ColorSpaceSpectral;

                        uint nReflValues = spectralVals.size_ReflectancePoint();
                        // The 31 slots cover 400 to 700 nm in 10 nm steps: (700 - 400) / 10 + 1 =
                        // 31.
                        double[] reflValues = new double[31];
                        for (uint csInx = 0; csInx < nReflValues; ++csInx)
                        {
                            com.colorexchangeformat.v2.ReflectancePointType reflPoint = spectralVals.get_ReflectancePoint(csInx);
                            // Only points from DEFAULT_STARTING_WAVELENGTH (400) to 700 inclusive on
                            // the 10 nm grid are kept, each in the slot of its wavelength, so a 5 nm
                            // step gives every other point. Missing points leave zeros.
                            if (reflPoint.Wavelength < DEFAULT_STARTING_WAVELENGTH || reflPoint.Wavelength > 700 || (reflPoint.Wavelength - DEFAULT_STARTING_WAVELENGTH) % DEFAULT_DELTA_WAVELENGTH != 0)
                            {
                                continue;
                            }
                            // Example: a point at 450 nm with reflectance 0.5 goes to slot (450 -
                            // 400) / 10 = 5 with value 50, the 0 to 100 scale the samples use.
                            reflValues[(reflPoint.Wavelength - DEFAULT_STARTING_WAVELENGTH) / DEFAULT_DELTA_WAVELENGTH] = (double)reflPoint.ReflectancePointType * REFL_SCALE;
                        }

                        // The prompt is asked only after the values are gathered; a NONE answer
                        // discards them, and the color is left out of the palette.
                        ECalSpaceType calSpaceType = this._promptForUnknownCalStandard.PromptForColor(color.ColorName);
                        if (calSpaceType != ECalSpaceType.NONE)
                        {
                            // Every spectral sample read gets the default illuminant/observer and
                            // the same fixed measurement condition, whatever color space
                            // specifications the file holds.
                            var sample = new CxfSample(color.ColorName, reflValues, calSpaceType, DefaultIllumObs, DeviceMeasurementCondition.eDePolExcO_specular_specInc0);
                            samples.Add(sample);
                        }
                    }
                    else if (colors.ContainsKey(com.colorexchangeformat.v2.sg_ColorSpace.elmx_chosen.CS_elm_ColorSpaceCIELab))
                    {
                        com.colorexchangeformat.v2.ColorSpaceCIELabType colorVals = colors[com.colorexchangeformat.v2.sg_ColorSpace.elmx_chosen.CS_elm_ColorSpaceCIELab].ColorSpaceCIELab;

                        ECalSpaceType calSpaceType = this._promptForUnknownCalStandard.PromptForColor(color.ColorName);
                        if (calSpaceType != ECalSpaceType.NONE)
                        {
                            // Lab values are passed as stored, with no scaling, and with the same
                            // default illuminant/observer and measurement condition as spectral
                            // samples.
                            CxfSample sample = new CxfSample(color.ColorName, colorVals.L, colorVals.A, colorVals.B, calSpaceType, DefaultIllumObs, DeviceMeasurementCondition.eDePolExcO_specular_specInc0);
                            samples.Add(sample);
                        }
                    }
                    else
                    {
                        // One such color aborts the whole Read, and no palettes are returned,
                        // including those converted before it.
                        throw new ApplicationException(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Only CxF2 files with spectral or Lab values are supported."));
                    }
                }
            }

            return samples.ToArray();
        }
        /// <summary>
        /// The throwing form, used on write steps so that any failing library call stops the build.
        /// </summary>
        private static void AssertNoLmxError(com.colorexchangeformat.v2.elmx_error resultCode)
        {
            AssertNoLmxError(resultCode, THROW_EXCEPTION);
        }

        /// <summary>
        /// Returns true is no error, false if error and throwException is false.
        /// </summary>
        /// <param name="resultCode"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        private static bool AssertNoLmxError(com.colorexchangeformat.v2.elmx_error resultCode, bool throwException)
        {
            // The message includes the enum name of the result code; a value with no name gives
            // null from Enum.GetName, which concatenates as empty.
            if (resultCode != com.colorexchangeformat.v2.elmx_error.elmx_NO_ERROR)
            {
                if (throwException)
                {
                    throw new ApplicationException("Bad result from CxF2 operation: " + System.Enum.GetName(typeof(com.colorexchangeformat.v2.elmx_error), resultCode));
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        #region Builder
        // ------------------------------------------------------------------------------
        // ---------------- Palette Builder ---------------------------------------------
        // ------------------------------------------------------------------------------

        #region Builder Constants

        private const string PALETTE_ID = "0";

        #region Color Set Constants
        /// <summary>
        /// Shared spectrum settings for both color space specifications written into each color
        /// set: no filter, no polarization, spectrum type eSType_P.
        /// </summary>
        private const com.colorexchangeformat.v2.DeviceFilterType.Eenum_DeviceFilterType PREF_DEVICE_FILTER = com.colorexchangeformat.v2.DeviceFilterType.Eenum_DeviceFilterType.eDeFilterNone;
        private const bool PREF_DEVICE_POLARIZATION = false;
        private const com.colorexchangeformat.v2.SpectrumType.Eenum_SpectrumType PREF_DEVICE_SPECTRUM_TYPE = com.colorexchangeformat.v2.SpectrumType.Eenum_SpectrumType.eSType_P;

        /// <summary>
        /// Unlike the PREF_ values, which are only written, this is attached to every sample
        /// created while reading.
        /// </summary>
        private const ColorEnumerations.EIllumObs DefaultIllumObs = ColorEnumerations.EIllumObs.EIllumObs_Default;
        /// <summary>
        /// The illuminant and field of view go only into the tristimulus specification; the
        /// geometry angle goes only into the spectral one.
        /// </summary>
        private const com.colorexchangeformat.v2.Illuminant.Eenum_Illuminant PREF_ILLUMINANT = com.colorexchangeformat.v2.Illuminant.Eenum_Illuminant.eIll_D65;
        private const com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulusType.Eenum_FieldOfView PREF_FIELD_OF_VIEW = com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulusType.Eenum_FieldOfView.eFilter_circ_10deg;
        private const double PREF_GEOMETRY_ANGLE = 45;
        #endregion

        /// <summary>
        /// These define the wavelength grid used both when reading, to decide which points are kept
        /// and in which slot, and when writing, to decide the wavelength each value gets.
        /// </summary>
        private const int DEFAULT_STARTING_WAVELENGTH = 400;
        private const int DEFAULT_DELTA_WAVELENGTH = 10;
        /// <summary>
        /// Samples hold reflectance as a percentage and the file holds a fraction, so reading
        /// multiplies by this and writing divides by it.
        /// </summary>
        private const double REFL_SCALE = 100;
        #endregion

        /// <summary>
        /// Throws ApplicationException when building fails or the library reports a write error;
        /// the using block disposes the document in both cases.
        /// </summary>
        public virtual void Write(CxfPalette palette, string fileName)
        {
            using (com.colorexchangeformat.v2.CxF cxfDoc = ConvertFromPalette(palette))
            {
                // The file is written only after ConvertFromPalette has fully built and checked
                // the document.
                AssertNoLmxError(cxfDoc.writeFile(fileName));
            }
        }

        /// <summary>
        /// Create a CxF DOM from a CxF palette.
        /// </summary>
        /// <param name="palette"></param>
        /// <returns></returns>
        /// <remarks>The returned CxF doc needs to be disposed when it is no longer used.</remarks>
        public virtual com.colorexchangeformat.v2.CxF ConvertFromPalette(CxfPalette palette)
        {
            // The document returned from here belongs to the caller, who must dispose it; when
            // building fails, it is disposed here.
            com.colorexchangeformat.v2.CxF cxfDoc = CreateStandardCxfDoc();
            try
            {
                // append_Palette adds an empty palette and back_Palette returns it; the same
                // append-then-back pattern is used for color sets, colors and color spaces below.
                AssertNoLmxError(cxfDoc.append_Palette());
                com.colorexchangeformat.v2.PaletteType cxfPalette = cxfDoc.back_Palette();

                // Must run before ConvertSamplesToCxfPatches, which names the color set after the
                // PaletteName set here.
                ConvertPaletteToCxfPaletteType(palette, cxfPalette);
                    ConvertSamplesToCxfPatches(palette.Samples, cxfPalette);

                // Checked after all children are added, so these catch problems in the finished
                // palette and document.
                AssertObjectIsValid(cxfPalette.is_occurs_ok());
                AssertObjectIsValid(cxfDoc.is_occurs_ok());
            }
            catch
            {
                cxfDoc.Dispose();
                throw;
            }

            return cxfDoc;
        }

        /// <summary>
        /// Builds only the header and preamble; ConvertFromPalette adds the palette afterwards.
        /// </summary>
        private com.colorexchangeformat.v2.CxF CreateStandardCxfDoc()
        {
            // We always build a CxF2 doc with one palette, one color set, etc.
            com.colorexchangeformat.v2.CxF cxfDoc = new com.colorexchangeformat.v2.CxF();

            com.colorexchangeformat.v2.Header cxfHeader = new com.colorexchangeformat.v2.Header();
            AssertNoLmxError(cxfHeader.set_Creator(_applicationInformation.ApplicationName));
            AssertNoLmxError(cxfHeader.set_CreatorVersion(_applicationInformation.ApplicationVersion));
            AssertNoLmxError(cxfHeader.set_Purpose(""));    // Override the Application purpose as a purpose deals with the phenotropic attributes of the file
            // The only entry stamped with the current time; every other change history entry
            // written uses DateTime.MinValue.
            AssertNoLmxError(cxfHeader.append_ChangeHistory(ConvertDotNetDate(DateTime.Now)));
            AssertObjectIsValid(cxfHeader.is_occurs_ok());

            com.colorexchangeformat.v2.Preamble cxfPreamble = new com.colorexchangeformat.v2.Preamble();
            // The header is checked on its own before being wrapped, and the preamble is checked
            // once the header is attached.
            cxfPreamble.assign_Header(cxfHeader);
            AssertObjectIsValid(cxfPreamble.is_occurs_ok());

            cxfDoc.assign_Preamble(cxfPreamble);

            return cxfDoc;
        }
        /// <summary>
        /// Copies the date and time fields one by one, dropping sub-second parts; the offset is
        /// that of the local time zone at the given date. Example: DateTime.MinValue gives year 1,
        /// month 1, day 1, 00:00:00.
        /// </summary>
        private static com.colorexchangeformat.v2.c_datetime ConvertDotNetDate(DateTime dotNetDate)
        {
            com.colorexchangeformat.v2.c_datetime cxfDate = new com.colorexchangeformat.v2.c_datetime();

            cxfDate.year = dotNetDate.Year;
            cxfDate.month = (uint)dotNetDate.Month;
            cxfDate.day = (uint)dotNetDate.Day;
            cxfDate.hours = (uint)dotNetDate.Hour;
            cxfDate.mins = (uint)dotNetDate.Minute;
            cxfDate.secs = dotNetDate.Second;

            TimeSpan timeZoneOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(dotNetDate);
            // Only the Hours part of the offset is tested; with a +1:00 offset this branch is
            // skipped and set_offset(1, 0) is called.
            if (timeZoneOffset.Hours == 0)
            {
                cxfDate.is_utc = true;
            }
            else
            {
                // The sign is carried by the hours alone: for negative offsets TimeSpan.Minutes is
                // negative or zero, so -3:30 gives Hours -3 and Minutes 30.
                cxfDate.set_offset(timeZoneOffset.Hours, (uint)Math.Abs(timeZoneOffset.Minutes));
            }

            return cxfDate;
        }
        private static void ConvertPaletteToCxfPaletteType(CxfPalette palette, com.colorexchangeformat.v2.PaletteType paletteType)
        {
            // Every written palette gets the same fixed ID, which fits a document that holds just
            // one palette.
            AssertNoLmxError(paletteType.set_UniqueID(PALETTE_ID));
            AssertNoLmxError(paletteType.set_PaletteName(palette.PaletteName));
            // DateTime.MinValue gives the fixed date year 1, January 1, 00:00:00, so this entry is
            // the same in every file written.
            AssertNoLmxError(paletteType.append_ChangeHistory(ConvertDotNetDate(DateTime.MinValue)));
        }

        /// <summary>
        /// Writes all samples into one new color set, in the order given.
        /// </summary>
        private static void ConvertSamplesToCxfPatches(IEnumerable<CxfSample> samples, com.colorexchangeformat.v2.PaletteType paletteType)
        {
            AssertNoLmxError(paletteType.append_ColorSet());
            com.colorexchangeformat.v2.ColorSetType colorSet = paletteType.back_ColorSet();

            // Reads the name back from the palette element, so set_PaletteName must already have
            // run.
            AssertNoLmxError(colorSet.set_ColorSetName(paletteType.PaletteName));
            AssertNoLmxError(colorSet.append_ChangeHistory(ConvertDotNetDate(DateTime.MinValue)));

            // Added before the colors, so the color set's specifications exist when colors are
            // appended.
            AddColorSetColorSpecs(colorSet);

            foreach (CxfSample sample in samples)
            {
                AssertNoLmxError(colorSet.append_Color());
                com.colorexchangeformat.v2.ColorType color = colorSet.back_Color();

                AssertNoLmxError(color.set_ColorName(sample.SampleName));
                AssertNoLmxError(color.append_ChangeHistory(ConvertDotNetDate(DateTime.MinValue)));

                // A sample with both reflectances and Lab values is written as spectral only,
                // matching the spectral-first choice on reading.
                if (sample.HasReflValues)
                {
                    AddSpectralColorValues(sample, color);
                }
                else if (sample.HasLabValues)
                {
                    AddLabColorValues(sample, color);
                }
                else
                {
                    // This throws partway through building, leaving the document with the colors
                    // appended so far. The caller never receives that partial document;
                    // ConvertFromPalette disposes it.
                    throw new ApplicationException("Template colors have to have either reflectances or Lab values specified.");
                }
                AssertObjectIsValid(color.is_occurs_ok());
            }

            AssertObjectIsValid(colorSet.is_occurs_ok());
        }

        /// <summary>
        /// Adds two specifications to the color set. The tristimulus one uses D65 and a 10 degree
        /// field of view, and the spectral one uses a 45 degree geometry angle. Both also get the
        /// shared filter, polarization and spectrum settings.
        /// </summary>
        private static void AddColorSetColorSpecs(com.colorexchangeformat.v2.ColorSetType colorSet)
        {
            com.colorexchangeformat.v2.CollectionColorSpaceSpecificationType collColorSpecs = new com.colorexchangeformat.v2.CollectionColorSpaceSpecificationType();

            com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulus tristimulusSpecs = new com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulus();
            SetColorSpaceSpecSpectrumRequiredFields(tristimulusSpecs);
            SetColorSpaceSpecTristimulusRequiredFields(tristimulusSpecs);
            collColorSpecs.assign_ColorSpaceSpecificationSpectrumTristimulus(tristimulusSpecs);

            com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumSpectral spectralSpecs = new com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumSpectral();
            SetColorSpaceSpecSpectrumRequiredFields(spectralSpecs);
            SetColorSpaceSpecSpectralRequiredFields(spectralSpecs);
            collColorSpecs.assign_ColorSpaceSpecificationSpectrumSpectral(spectralSpecs);

            AssertObjectIsValid(collColorSpecs.is_occurs_ok());
            colorSet.assign_CollectionColorSpaceSpecification(collColorSpecs);
        }
        /// <summary>
        /// Takes the common base type, so the same setup serves both the tristimulus and the
        /// spectral specification.
        /// </summary>
        private static void SetColorSpaceSpecSpectrumRequiredFields(com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumType colorSpaceSpec)
        {
            com.colorexchangeformat.v2.DeviceFilter devFilter = new com.colorexchangeformat.v2.DeviceFilter();
            devFilter.setenum_DeviceFilterType(PREF_DEVICE_FILTER);
            colorSpaceSpec.assign_DeviceFilter(devFilter);

            com.colorexchangeformat.v2.DevicePolarization devPol = new com.colorexchangeformat.v2.DevicePolarization();
            devPol.set_DevicePolarization(PREF_DEVICE_POLARIZATION);
            colorSpaceSpec.assign_DevicePolarization(devPol);

            com.colorexchangeformat.v2.SpectrumType spectrumType = new com.colorexchangeformat.v2.SpectrumType();
            spectrumType.setenum_SpectrumType(PREF_DEVICE_SPECTRUM_TYPE);
            colorSpaceSpec.assign_Spectrum(spectrumType);

            AssertNoLmxError(colorSpaceSpec.append_ChangeHistory(ConvertDotNetDate(DateTime.MinValue)));
        }
        private static void SetColorSpaceSpecTristimulusRequiredFields(com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulusType colorSpaceSpec)
        {
            com.colorexchangeformat.v2.Illuminant illuminant = new com.colorexchangeformat.v2.Illuminant();
            illuminant.setenum_Illuminant(PREF_ILLUMINANT);
            AssertObjectIsValid(illuminant.is_occurs_ok());

            com.colorexchangeformat.v2.IlluminationOptionsType illuminationOptions = new com.colorexchangeformat.v2.IlluminationOptionsType();
            illuminationOptions.assign_Illuminant(illuminant);
            AssertObjectIsValid(illuminationOptions.is_occurs_ok());

            colorSpaceSpec.assign_IlluminationOptions(illuminationOptions);

            colorSpaceSpec.setenum_FieldOfView(PREF_FIELD_OF_VIEW);

            AssertObjectIsValid(colorSpaceSpec.is_occurs_ok());
        }
        private static void SetColorSpaceSpecSpectralRequiredFields(com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumSpectralType colorSpaceSpec)
        {
            com.colorexchangeformat.v2.GeometryChoiceType geometry = new com.colorexchangeformat.v2.GeometryChoiceType();
            geometry.set_Angle(PREF_GEOMETRY_ANGLE);
            AssertObjectIsValid(geometry.is_occurs_ok());

            colorSpaceSpec.assign_GeometryChoice(geometry);

            AssertObjectIsValid(colorSpaceSpec.is_occurs_ok());
        }

        private static void AddLabColorValues(CxfSample sample, com.colorexchangeformat.v2.ColorType color)
        {
            // L, A and B are written unscaled, mirroring how Lab values are read.
            com.colorexchangeformat.v2.ColorSpaceCIELab labColor = new com.colorexchangeformat.v2.ColorSpaceCIELab();
            AssertNoLmxError(labColor.set_L(sample.LabL));
            AssertNoLmxError(labColor.set_A(sample.LabA));
            AssertNoLmxError(labColor.set_B(sample.LabB));
            AssertNoLmxError(labColor.append_ChangeHistory(ConvertDotNetDate(DateTime.MinValue)));

            com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulus colorSpaceSpec = new com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumTristimulus();
            // A new tristimulus specification is marked nil with setnil_ before being attached, so
            // no field settings are copied onto the color; the full settings are on the color set
            // from AddColorSetColorSpecs.
            colorSpaceSpec.setnil_ColorSpaceSpecificationSpectrumTristimulus();
            labColor.assign_ColorSpaceSpecificationSpectrumTristimulus(colorSpaceSpec);

            AssertObjectIsValid(labColor.is_occurs_ok());

            AssertNoLmxError(color.append_ColorSpace());
            com.colorexchangeformat.v2.sg_ColorSpace labColorSpace = color.back_ColorSpace();
            labColorSpace.assign_ColorSpaceCIELab(labColor);
            AssertObjectIsValid(labColorSpace.is_occurs_ok());
        }

        /// <summary>
        /// Writes one reflectance point per ReflValues entry, at wavelength 400 + 10 × index nm,
        /// with the value divided by 100; for example, ReflValues[5] = 50 becomes 0.5 at 450 nm. A
        /// 31-value array covers 400 to 700 nm, which reading maps back to the same slots, while
        /// entries past index 30 land above 700 nm and are skipped on reading.
        /// </summary>
        private static void AddSpectralColorValues(CxfSample sample, com.colorexchangeformat.v2.ColorType color)
        {
            com.colorexchangeformat.v2.ColorSpaceSpectral spectralColor = new com.colorexchangeformat.v2.ColorSpaceSpectral();
            AssertNoLmxError(spectralColor.append_ChangeHistory(ConvertDotNetDate(DateTime.MinValue)));

            for (uint reflInx = 0; reflInx < sample.ReflValues.Length; ++reflInx)
            {
                com.colorexchangeformat.v2.ReflectancePointType reflPoint = new com.colorexchangeformat.v2.ReflectancePointType();
                AssertNoLmxError(reflPoint.set_ReflectancePointType(sample.ReflValues[reflInx] / REFL_SCALE));
                AssertNoLmxError(reflPoint.set_Wavelength(DEFAULT_STARTING_WAVELENGTH + reflInx * DEFAULT_DELTA_WAVELENGTH));
                AssertObjectIsValid(reflPoint.is_occurs_ok());

                spectralColor.assign_ReflectancePoint(reflInx, reflPoint);
            }

            com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumSpectral colorSpaceSpec = new com.colorexchangeformat.v2.ColorSpaceSpecificationSpectrumSpectral();
            // Marked nil as in the Lab case; the filled-in spectral settings are on the color set.
            colorSpaceSpec.setnil_ColorSpaceSpecificationSpectrumSpectral();
            spectralColor.assign_ColorSpaceSpecificationSpectrumSpectral(colorSpaceSpec);

            AssertObjectIsValid(spectralColor.is_occurs_ok());

            // The color space is appended to the color only after its content passes the validity
            // check, so a failure there leaves the color without it.
            AssertNoLmxError(color.append_ColorSpace());
            com.colorexchangeformat.v2.sg_ColorSpace spectralColorSpace = color.back_ColorSpace();
            spectralColorSpace.assign_ColorSpaceSpectral(spectralColor);
            AssertObjectIsValid(spectralColorSpace.is_occurs_ok());
        }
        #endregion

        /// <summary>
        /// Turns a false validity check from the library into an ApplicationException, so building
        /// stops at the first element that fails its check.
        /// </summary>
        private static void AssertObjectIsValid(bool validityResult)
        {
            if (!validityResult)
            {
                throw new ApplicationException("Object is not recognized as valid, please check.");
            }
        }
    }
}
