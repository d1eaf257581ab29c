/*
 * Reads a CxF3 file from its path and from its text and checks that both give the same four
 * samples. It then writes a four-sample palette to a temporary file, checks the file header with
 * the CxF library directly, and reads the file back both ways. Prompt supplies the calibration
 * standard that the file leaves unset, and its counter shows how often the builder asks. The write
 * runs under a changed TZ variable so that the creation date carries an offset that is not a whole
 * number of hours.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.Application;
using AlraLio.Utility.CxF2;
using AlraLio.Utility.Cxf;
using com.colorexchangeformat.v3;

namespace AlraLio.Utility.CxF3
{
	/// <summary>
	/// Reads TestData\cxf3_test.cxf, a 45/0 UV-cut spectrum from 380 nm beside a Lab value, a
	/// 0/45 polarized Lab value with no calibration standard, and two 5 nm spectra, one starting
	/// where its colour specification does and one at its own StartWL; and writes a palette and
	/// reads it back.
	/// </summary>
	[TestFixture]
	public class TestCxf3PaletteBuilder
	{
		/// <summary>
		/// The path is relative to the working folder the tests run in, two levels below the folder
		/// that holds TestData.
		/// </summary>
		private const string TestFile = @"..\..\TestData\cxf3_test.cxf";

		/// <summary>
		/// Answers GMDI for every colour it is asked about, and counts the questions.
		/// </summary>
		private class Prompt : IPromptForUnknownCalStandard
		{
			/// <summary>
			/// Counts the calls to PromptForColor; TestRead expects 2 after its two reads.
			/// </summary>
			public int Asked;

			public void Initialize()
			{
			}

			public ECalSpaceType PromptForColor(string colorName)
			{
				Asked++;
				return ECalSpaceType.GmdiCalSpace;
			}
		}

		[Test]
		public void TestRead()
		{
			Prompt prompt = new Prompt();
			Cxf3PaletteBuilder builder = new Cxf3PaletteBuilder(new ApplicationInformation(GetType()), prompt);

			// The same checks run on the read from the file and on the read of its text, so the
			// two reading paths must agree.
			foreach (CxfPalette[] palettes in new[] { builder.Read(TestFile, "Lib"), builder.ReadString(System.IO.File.ReadAllText(TestFile), "Lib") })
			{
				Assert.AreEqual(1, palettes.Length);
				CxfSample cyan = palettes[0].Samples[0];
				Assert.AreEqual("Cyan", cyan.SampleName);
				Assert.IsTrue(cyan.HasReflValues);
				Assert.AreEqual(31, cyan.ReflValues.Length);
				// Cyan's spectrum is kept as the file gives it: 31 values, the first 12 and the
				// last 42.
				Assert.AreEqual(12.0, cyan.ReflValues[0], 1e-9);
				Assert.AreEqual(42.0, cyan.ReflValues[30], 1e-9);
				Assert.AreEqual(ECalSpaceType.XrgaCalSpace, cyan.CalSpaceType);
				Assert.AreEqual(EIllumObs.IlluminantD50_2Deg, cyan.IllumObs);
				Assert.AreEqual(DeviceMeasurementCondition.UVFilter, cyan.MeasurementCondition);

				CxfSample magenta = palettes[0].Samples[1];
				Assert.AreEqual("Magenta", magenta.SampleName);
				Assert.IsTrue(magenta.HasLabValues);
				Assert.AreEqual(new[] { 48.5, 74.1, -3.2 }, new[] { magenta.LabL, magenta.LabA, magenta.LabB });
				// Magenta has no calibration standard in the file, so its GMDI comes from Prompt.
				Assert.AreEqual(ECalSpaceType.GmdiCalSpace, magenta.CalSpaceType);
				Assert.AreEqual(EIllumObs.IlluminantD65_10Deg, magenta.IllumObs);
				Assert.AreEqual(DeviceMeasurementCondition.Pol, magenta.MeasurementCondition);

				Assert.AreEqual(4, palettes[0].Samples.Length);
				for (int i = 0; i < 31; i++)
				{
					// Both 5 nm spectra give the same 31 values, 40 to 70, so it makes no
					// difference whether the start comes from the colour specification or from the
					// spectrum's own StartWL.
					Assert.AreEqual(40.0 + i, palettes[0].Samples[2].ReflValues[i], 1e-9);
					Assert.AreEqual(40.0 + i, palettes[0].Samples[3].ReflValues[i], 1e-9);
				}
			}
			// Only Magenta lacks a standard, and the file was read twice, so the builder asked
			// twice.
			Assert.AreEqual(2, prompt.Asked);

			// A sample set with no samples, and a file in which the CxF3 reader finds no palette,
			// both give an empty array rather than an exception.
			Assert.AreEqual(0, builder.ReadString("<CxF><SampleSet /></CxF>", "Lib").Length);
			Assert.AreEqual(0, builder.Read(@"..\..\TestData\refl_test.cxf", "Lib").Length);
		}

		[Test]
		public void TestWrite()
		{
			// The creator written to the file is the assembly name and version joined by a space,
			// which the check below sees as "Our app 2.5".
			AssemblyName name = new AssemblyName("Our app");
			name.Version = new Version(2, 5);
			// No Prompt is given here, since every sample written carries its own calibration
			// standard.
			Cxf3PaletteBuilder builder = new Cxf3PaletteBuilder(new ApplicationInformation(name));
			double[] refls = new double[31];
			for (int i = 0; i < 31; i++)
			{
				refls[i] = 40 + i;
			}
			// Values come back rounded to three decimals: 45.123456 returns as 45.123, and the Lab
			// L of 50.12345 returns as 50.123.
			refls[0] = 45.123456;
			CxfPalette palette = new CxfPalette("My Palette", new[] {
				new CxfSample("Spectral", refls, ECalSpaceType.XrgaCalSpace, EIllumObs.IlluminantD50_2Deg, DeviceMeasurementCondition.D),
				new CxfSample("Lab", 50.12345, 1, 2, ECalSpaceType.XrgaCalSpace, EIllumObs.IlluminantD50_2Deg, DeviceMeasurementCondition.NonFL),
				new CxfSample("UV", refls, ECalSpaceType.XrdiCalSpace, EIllumObs.IlluminantD65_10Deg, DeviceMeasurementCondition.AnalysisUV),
				// A condition with no device illumination is written without a Device element.
				new CxfSample("No device", refls, ECalSpaceType.XrdiCalSpace, EIllumObs.IlluminantD65_10Deg, DeviceMeasurementCondition.UV)});
			// GetTempFileName creates an empty file; Write fills it, and the test deletes it at
			// the end.
			string fileName = Path.GetTempFileName();

			// Written in a time zone three and a half hours behind UTC.
			string zone = Environment.GetEnvironmentVariable("TZ");
			Environment.SetEnvironmentVariable("TZ", "America/St_Johns");
			// Cached time zone data is cleared after TZ is set so the local zone is read afresh.
			// It is cleared again after TZ is restored so later tests see the original zone.
			CultureInfo.CurrentCulture.ClearCachedData();
			try
			{
				builder.Write(palette, fileName);
			}
			finally
			{
				// If TZ was unset before, restoring the null value removes it again.
				Environment.SetEnvironmentVariable("TZ", zone);
				CultureInfo.CurrentCulture.ClearCachedData();
			}

			// The CxF library is opened directly to check header fields that the builder's reader
			// doesn't return.
			using (CxF cxf = new CxF())
			{
				Assert.AreEqual(elmx_error.elmx_no_error, cxf.loadFile(fileName));
				Assert.AreEqual("Our app 2.5", cxf.FileInformation.Creator);
				Assert.AreEqual("Target library export", cxf.FileInformation.Comment);
				// The pattern accepts -03:30 and -02:30, so the check holds whether or not
				// daylight saving applies in that zone on the day the test runs.
				StringAssert.IsMatch("-0[23]:30$", cxf.FileInformation.CreationDate.ToText());
			}

			foreach (CxfPalette[] palettes in new[] { builder.Read(fileName, "Lib"), builder.ReadString(System.IO.File.ReadAllText(fileName), "Lib") })
			{
				CxfSample[] samples = palettes[0].Samples;
				Assert.AreEqual(new[] { "Spectral", "Lab", "UV", "No device" }, Array.ConvertAll(samples, sample => sample.SampleName));
				Assert.AreEqual(45.123, samples[0].ReflValues[0], 1e-9);
				// The UV spectrum is compared from its second value on, since the first was
				// rounded on write.
				Assert.AreEqual(refls.Skip(1), samples[2].ReflValues.Skip(1));
				Assert.AreEqual(new[] { 50.123, 1, 2 }, new[] { samples[1].LabL, samples[1].LabA, samples[1].LabB });
				// Calibration standards come back as written.
				Assert.AreEqual(new[] { ECalSpaceType.XrgaCalSpace, ECalSpaceType.XrgaCalSpace, ECalSpaceType.XrdiCalSpace, ECalSpaceType.XrdiCalSpace }, Array.ConvertAll(samples, sample => sample.CalSpaceType));
				Assert.AreEqual(EIllumObs.IlluminantD65_10Deg, samples[2].IllumObs);
				// Conditions change on the way through: D returns as Pol, NonFL as UVFilter and
				// AnalysisUV as UV. UV, which was written with no Device element, returns as
				// General.
				Assert.AreEqual(new[] { DeviceMeasurementCondition.Pol, DeviceMeasurementCondition.UVFilter, DeviceMeasurementCondition.UV, DeviceMeasurementCondition.General }, Array.ConvertAll(samples, sample => sample.MeasurementCondition));
			}
			System.IO.File.Delete(fileName);
		}
	}
}
