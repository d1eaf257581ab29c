/*
 * Tests CxfPaletteBuilder reading CxF files into CxfPalette objects, converting palettes into the
 * CxF v2 object model, and writing them to disk. The application information and the prompt for an
 * unknown calibration standard are Rhino Mocks mocks. Read tests record one prompt per sample name
 * in file order, then check sample names, reflectance values and the calibration space the prompt
 * returned; answering Unknown drops that sample. Write tests record the two header reads. All
 * expectations are set up before the ReplayAndVerify delegate runs the builder.
 */
using System.Linq;
using System.Xml.Linq;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.Application;
using AlraLio.Utility.Cxf;
using AlraLio.Utility.Rhino;
using Assert=NUnit.Framework.Assert;



namespace AlraLio.Utility.CxF2
{
	[TestFixture]
	public class TestCxfPaletteBuilder : MockTestClass
	{
		#region Instance Variables

				/// <summary>
				/// Both mocks and the builder are rebuilt in SetupImpl, so they are not reused
				/// across tests.
				/// </summary>
				private IApplicationInformation m_applicationInformationMock;
		private IPromptForUnknownCalStandard m_promptForUnknownCalStandardMock;

				private CxfPaletteBuilder _cxfPaletteBuilder;

				/// <summary>
				/// Name carried by every palette built for the write tests and checked by
				/// AssertTestPalette.
				/// </summary>
				private const string DefaultPaletteName = "My Palette";
				private const string DefaultPatchName = "My Patch";

		#endregion Instance Variables


		protected override void SetupImpl()
		{
			// CreateMock gives strict mocks, so any call the test did not record fails it.
			m_applicationInformationMock = Mocks.CreateMock<IApplicationInformation>();
			m_promptForUnknownCalStandardMock = Mocks.CreateMock<IPromptForUnknownCalStandard>();
			_cxfPaletteBuilder = new CxfPaletteBuilder(m_applicationInformationMock, m_promptForUnknownCalStandardMock);
		}

				

				[Test]
				public void TestReadCxF1FileShouldNotThrow()
				{
						// A CxF version 1 file gives an empty array rather than an exception. This
						// path is relative to the working directory, unlike the others, which
						// climb two levels.
						var cxfPalettes = _cxfPaletteBuilder.Read(@".\TestData\refl_test.cxf", "My Library");
						Assert.AreEqual(0, cxfPalettes.Length);
				}


				[Test]
				public void TestReadReflsOnly()
				{
						// Called while recording, this records an expected Initialize call on the
						// prompt.
						m_promptForUnknownCalStandardMock.Initialize();
						// Each sample's prompt answer becomes its CalSpaceType, as the assertions
						// below check for both samples.
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Light Purplish Pink")).Return(ECalSpaceType.SpectralCIExyz);
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Moderate Purplish Pink")).Return(ECalSpaceType.SpectralCIELab);

						ReplayAndVerify(delegate
						{
								// Path climbs two directories from the working directory to the
								// test data.
								var cxfPalettes = _cxfPaletteBuilder.Read(@"..\..\TestData\cxf2_test.cxf", "My Library");

								Assert.AreEqual(1, cxfPalettes.Length);

								var cxfPalette = cxfPalettes[0];
								Assert.AreEqual("My Library", cxfPalette.PaletteName);
								Assert.AreEqual(2, cxfPalette.Samples.Length);

								var cxfSample = cxfPalette.Samples[0];
								Assert.AreEqual("Light Purplish Pink", cxfSample.SampleName);
								Assert.IsTrue(cxfSample.HasReflValues);
								// 31 values means slots from 400 to 700 nm in 10 nm steps,
								// matching the slot rule checked in TestReadWavelengthSteps.
								Assert.AreEqual(31, cxfSample.ReflValues.Length);
								// Reflectances are compared within 0.01, so small rounding in the
								// file does not fail the test.
								Assert.AreEqual(38.45, cxfSample.ReflValues[0], .01);
								Assert.AreEqual(54.32, cxfSample.ReflValues[10], .01);
								Assert.AreEqual(ECalSpaceType.SpectralCIExyz, cxfSample.CalSpaceType);

								cxfSample = cxfPalette.Samples[1];
								Assert.AreEqual("Moderate Purplish Pink", cxfSample.SampleName);
								Assert.IsTrue(cxfSample.HasReflValues);
								Assert.AreEqual(31, cxfSample.ReflValues.Length);
								Assert.AreEqual(28.60, cxfSample.ReflValues[0], .01);
								Assert.AreEqual(55.31, cxfSample.ReflValues[20], .01);
								Assert.AreEqual(ECalSpaceType.SpectralCIELab, cxfSample.CalSpaceType);

						});

				}

				[Test]
				public void TestReadSkipSampleWhenPromptedForCalSpace()
				{
						m_promptForUnknownCalStandardMock.Initialize();
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Light Purplish Pink")).Return(ECalSpaceType.SpectralCIEXYZ10);
						// Answering Unknown for the second sample drops it, which is why the
						// palette holds one sample below.
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Moderate Purplish Pink")).Return(ECalSpaceType.Unknown);

						ReplayAndVerify(delegate
						{
								// The palette takes the library name passed to Read, not a name
								// from the file.
								var cxfPalettes = _cxfPaletteBuilder.Read(@"..\..\TestData\cxf2_test.cxf", "My Cool Library");

								Assert.AreEqual(1, cxfPalettes.Length);

								var cxfPalette = cxfPalettes[0];
								Assert.AreEqual("My Cool Library", cxfPalette.PaletteName);
								Assert.AreEqual(1, cxfPalette.Samples.Length);

								var cxfSample = cxfPalette.Samples[0];
								Assert.AreEqual("Light Purplish Pink", cxfSample.SampleName);
								Assert.IsTrue(cxfSample.HasReflValues);
								Assert.AreEqual(31, cxfSample.ReflValues.Length);
								Assert.AreEqual(38.45, cxfSample.ReflValues[0], .01);
								Assert.AreEqual(54.32, cxfSample.ReflValues[10], .01);
								Assert.AreEqual(ECalSpaceType.SpectralCIEXYZ10, cxfSample.CalSpaceType);
						});
				}

				[Test]
				public void TestReadReflsAndLab()
				{
						m_promptForUnknownCalStandardMock.Initialize();
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Light Purplish Pink")).Return(ECalSpaceType.SpectralCIExyz);
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Moderate Purplish Pink")).Return(ECalSpaceType.SpectralCIELab);

						ReplayAndVerify(delegate
						{
								// In this file the second colour carries Lab values and no
								// spectrum, so its sample reports no reflectances.
								var cxfPalettes = _cxfPaletteBuilder.Read(@"..\..\TestData\cxf2_test_withLab.cxf", "Hey, a library");

								Assert.AreEqual(1, cxfPalettes.Length);

								var cxfPalette = cxfPalettes[0];
								Assert.AreEqual("Hey, a library", cxfPalette.PaletteName);
								Assert.AreEqual(2, cxfPalette.Samples.Length);

								var cxfSample = cxfPalette.Samples[0];
								Assert.AreEqual("Light Purplish Pink", cxfSample.SampleName);
								Assert.IsTrue(cxfSample.HasReflValues);
								Assert.AreEqual(31, cxfSample.ReflValues.Length);
								Assert.AreEqual(38.45, cxfSample.ReflValues[0], .01);
								Assert.AreEqual(54.32, cxfSample.ReflValues[10], .01);
								Assert.AreEqual(ECalSpaceType.SpectralCIExyz, cxfSample.CalSpaceType);

								cxfSample = cxfPalette.Samples[1];
								Assert.AreEqual("Moderate Purplish Pink", cxfSample.SampleName);
								Assert.IsFalse(cxfSample.HasReflValues);
								// Lab values are compared exactly, with no tolerance.
								Assert.AreEqual(68.99, cxfSample.LabL);
								Assert.AreEqual(26.63, cxfSample.LabA);
								Assert.AreEqual(-2.66, cxfSample.LabB);
								Assert.AreEqual(ECalSpaceType.SpectralCIELab, cxfSample.CalSpaceType);
						});
				}


				/// <summary>
				/// Any write path reads ApplicationName and ApplicationVersion once each, so every
				/// write test must record both or the strict mock fails.
				/// </summary>
				private void SetUpWriteHeaderExpectations()
				{
					Expect.Call( m_applicationInformationMock.ApplicationName).Return("Our app");
					Expect.Call( m_applicationInformationMock.ApplicationVersion).Return("2.5");
				}


				private static CxfPalette CreateTestPalette( CxfSample[] samples  )
				{
						return new CxfPalette(DefaultPaletteName, samples);
				}

				/// <summary>
				/// Checks that the CxF object holds exactly one palette, named DefaultPaletteName,
				/// with no custom attributes and two colours, and returns its colour set for
				/// per-colour checks.
				/// </summary>
				private static com.colorexchangeformat.v2.ColorSetType AssertTestPalette( com.colorexchangeformat.v2.CxF cxf )
				{
						Assert.AreEqual(1, cxf.size_Palette());
						var palette = cxf.back_Palette();

						Assert.AreEqual(DefaultPaletteName, palette.PaletteName);
						Assert.AreEqual(0, palette.size_CustomAttribute());
					
						var colorSet = palette.back_ColorSet();
						Assert.AreEqual(2, colorSet.size_Color());

					return colorSet;
				}

				[Test]
				public void TestWriteReflOnly()
				{
						// Reflectances 1 to 4 are written as fractions 0.01 to 0.04 at 400, 410,
						// 420 and 430 nm, as asserted below.
						var cxfSample1 = new CxfSample(DefaultPatchName, new double[] {1.0, 2.0, 3.0, 4.0}, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0);
						var cxfSample2 = new CxfSample(DefaultPatchName, new double[] {5.0, 6.0, 7.0, 8.0}, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0);
						CxfPalette cxfPalette = CreateTestPalette(new CxfSample[] {cxfSample1, cxfSample2});

						SetUpWriteHeaderExpectations();

						ReplayAndVerify(delegate
						                {
												// ConvertFromPalette builds the object model only,
												// so no file is touched here.
												var colorSet = AssertTestPalette(_cxfPaletteBuilder.ConvertFromPalette(cxfPalette));

												var colorType = colorSet.get_Color((uint)0);
												Assert.AreEqual(1, colorType.size_ColorSpace());
						                	var spectralColorSpaceType = colorType.get_ColorSpace((uint)0).ColorSpaceSpectral;
						                	Assert.AreEqual(4, spectralColorSpaceType.size_ReflectancePoint());
						                	Assert.AreEqual(0.01, spectralColorSpaceType.get_ReflectancePoint((uint)0).ReflectancePointType);
						                	Assert.AreEqual(400, spectralColorSpaceType.get_ReflectancePoint((uint)0).Wavelength);
						                	Assert.AreEqual(0.04, spectralColorSpaceType.get_ReflectancePoint((uint)3).ReflectancePointType);
						                	Assert.AreEqual(430, spectralColorSpaceType.get_ReflectancePoint((uint)3).Wavelength);
						                });
				}


				[Test]
				public void TestWriteLabOnly()
				{
						// This constructor takes L, a and b before the calibration space; each
						// such sample becomes a single CIELab colour space.
						var cxfSample1 = new CxfSample(DefaultPatchName, 3.0, 4.0, 5.0, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0);
						var cxfSample2 = new CxfSample(DefaultPatchName, 6.0, 7.0, 8.0, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0);
						CxfPalette cxfPalette = CreateTestPalette(new CxfSample[] {cxfSample1, cxfSample2});

						SetUpWriteHeaderExpectations();

						ReplayAndVerify(delegate
						                {
						                	var colorSet = AssertTestPalette(
						                		_cxfPaletteBuilder.ConvertFromPalette(cxfPalette));
						                	var colorType = colorSet.get_Color((uint) 0);
						                	Assert.AreEqual(1, colorType.size_ColorSpace());
						                	var labColorSpaceType = colorType.get_ColorSpace((uint) 0).ColorSpaceCIELab;
						                	Assert.AreEqual(3, labColorSpaceType.L);
						                	Assert.AreEqual(4, labColorSpaceType.A);
						                	Assert.AreEqual(5, labColorSpaceType.B);

						                	colorType = colorSet.get_Color((uint) 1);
						                	labColorSpaceType = colorType.get_ColorSpace((uint) 0).ColorSpaceCIELab;
						                	Assert.AreEqual(6, labColorSpaceType.L);
						                	Assert.AreEqual(7, labColorSpaceType.A);
						                	Assert.AreEqual(8, labColorSpaceType.B);
						                });

				}


				[Test]
				public void TestWriteMixed()
				{
						// The colour space is chosen per sample: the Lab sample is written as
						// CIELab and the spectral one as spectral, in palette order.
						var cxfSample1 = new CxfSample(DefaultPatchName, 3.0, 4.0, 5.0, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0);
						var cxfSample2 = new CxfSample(DefaultPatchName, new double[] {5.0, 6.0, 7.0, 8.0}, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0);
						CxfPalette cxfPalette = CreateTestPalette(new CxfSample[] {cxfSample1, cxfSample2});

						SetUpWriteHeaderExpectations();

						ReplayAndVerify(delegate
						                {
						                	var colorSet = AssertTestPalette(_cxfPaletteBuilder.ConvertFromPalette(cxfPalette));

						                	var colorType = colorSet.get_Color((uint)0);
						                	Assert.AreEqual(1, colorType.size_ColorSpace());
						                	var labColorSpaceType = colorType.get_ColorSpace((uint)0).ColorSpaceCIELab;
						                	Assert.AreEqual(3, labColorSpaceType.L);
						                	Assert.AreEqual(4, labColorSpaceType.A);
						                	Assert.AreEqual(5, labColorSpaceType.B);

						                	colorType = colorSet.get_Color((uint)1);
						                	var spectralColorSpaceType = colorType.get_ColorSpace((uint)0).ColorSpaceSpectral;
						                	Assert.AreEqual(4, spectralColorSpaceType.size_ReflectancePoint());
						                	// 5.0 is written as 0.05 at 400 nm, and 8.0 as 0.08 at
						                	// 430 nm.
						                	Assert.AreEqual(0.05, spectralColorSpaceType.get_ReflectancePoint((uint)0).ReflectancePointType);
						                	Assert.AreEqual(400, spectralColorSpaceType.get_ReflectancePoint((uint)0).Wavelength);
						                	Assert.AreEqual(0.08, spectralColorSpaceType.get_ReflectancePoint((uint)3).ReflectancePointType);
						                	Assert.AreEqual(430, spectralColorSpaceType.get_ReflectancePoint((uint)3).Wavelength);
						                });
				}

				[Test]
				public void TestReadWavelengthSteps()
				{
						XNamespace cxf = "http://colorexchangeformat.com/v2";
						XDocument doc = XDocument.Load(@"..\..\TestData\cxf2_test.cxf");
						// Relies on the test file's first two spectral elements belonging to the
						// two colours, in order.
						XElement[] spectra = doc.Descendants(cxf + "ColorSpaceSpectral").ToArray();
						// The first colour at 5 nm from 380 to 730 nm, the second at 20 nm from 420 nm;
						// each reflectance is its wavelength in thousandths.
						int[][] steps = { new[] { 380, 5 }, new[] { 420, 20 } };
						for (int i = 0; i < 2; i++)
						{
								// The file's own points are removed first, so only the generated
								// grid is read.
								spectra[i].Elements(cxf + "ReflectancePoint").Remove();
								// The first colour gets 380, 385 up to 730, which is 71 points.
								// The second gets 420, 440 up to 720, which is 16 points, since
								// 740 passes 730.
								for (int nm = steps[i][0]; nm <= 730; nm += steps[i][1])
								{
										// Reflectance is nm / 1000, so 400 nm carries 0.4; Read
										// scales this by 100 to 40, matching the write tests'
										// division.
										spectra[i].Add(new XElement(cxf + "ReflectancePoint", new XAttribute("Wavelength", nm), new XAttribute("ReflectancePointType", nm / 1000.0)));
								}
						}
						// The first colour carries a second spectral measurement too; the first one is read.
						spectra[0].Parent.Parent.Add(new XElement(spectra[1].Parent));
						// The edited document goes to a temp file, which is deleted inside the
						// delegate right after Read.
						string fileName = System.IO.Path.GetTempFileName();
						doc.Save(fileName);

						m_promptForUnknownCalStandardMock.Initialize();
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Light Purplish Pink")).Return(ECalSpaceType.SpectralCIELab);
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Moderate Purplish Pink")).Return(ECalSpaceType.SpectralCIELab);

						ReplayAndVerify(delegate
						{
								var samples = _cxfPaletteBuilder.Read(fileName, "Steps")[0].Samples;
								System.IO.File.Delete(fileName);

								// Each value sits in the slot of its wavelength, (nm - 400) / 10.
								Assert.That(samples[0].ReflValues, Is.EqualTo(Enumerable.Range(0, 31).Select(i => 40.0 + i)).Within(1e-9));
								// The 20 nm grid from 420 fills only the even slots 2 to 30 (420
								// to 700 nm). Slot 0 (400 nm) and the odd slots stay 0, and 720 nm
								// lies past the last slot.
								Assert.That(samples[1].ReflValues, Is.EqualTo(Enumerable.Range(0, 31).Select(i => i > 0 && i % 2 == 0 ? 40.0 + i : 0)).Within(1e-9));
						});
				}

				[Test]
				public void TestWriteThenRead()
				{
						// Reflectances 20 to 50 fill all 31 slots, so the round trip through Write
						// and Read must return each one within 1e-9.
						var refls = new double[31];
						for (int i = 0; i < refls.Length; i++)
						{
								refls[i] = 20 + i;
						}
						var palette = CreateTestPalette(new[] {
								new CxfSample("Spectral", refls, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0),
								new CxfSample("Lab", 68.99, 26.63, -2.66, ECalSpaceType.SpectralCIExyz, EIllumObs.Observer2Degree, DeviceMeasurementCondition.M0)});
						string fileName = System.IO.Path.GetTempFileName();

						// Write reads the header values and Read prompts once per sample name, so
						// both sets of expectations are recorded before replay.
						SetUpWriteHeaderExpectations();
						m_promptForUnknownCalStandardMock.Initialize();
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Spectral")).Return(ECalSpaceType.SpectralCIELab);
						Expect.Call(m_promptForUnknownCalStandardMock.PromptForColor("Lab")).Return(ECalSpaceType.SpectralCIELab);

						ReplayAndVerify(delegate
						{
								_cxfPaletteBuilder.Write(palette, fileName);
								var samples = _cxfPaletteBuilder.Read(fileName, "Read back")[0].Samples;
								System.IO.File.Delete(fileName);

								Assert.AreEqual("Spectral", samples[0].SampleName);
								Assert.That(samples[0].ReflValues, Is.EqualTo(refls).Within(1e-9));
								Assert.AreEqual("Lab", samples[1].SampleName);
								// The Lab values must come back exactly, since arrays are compared
								// without tolerance.
								Assert.AreEqual(new[] { 68.99, 26.63, -2.66 }, new[] { samples[1].LabL, samples[1].LabA, samples[1].LabB });
						});
				}
	}
}
