/*
 * Reads reflectance samples from a Cxf XML document. Load parses a file or stream and keeps the
 * SampleSet elements under the root. Each NextSampleSet call then returns the samples of the next
 * set, or null once none are left. For each sample, the spectrum fills a 31-slot reflectance
 * array, and the injected prompt supplies the calibration space type; eNone drops the sample. The
 * fixture below checks this with a mock prompt, including under a comma-decimal culture.
 */
using System;
using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using System.IO;
using System.Globalization;
using System.Xml;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Utility.Rhino;

namespace AlraLio.Utility.Cxf
{
	/// <summary>
	/// cxf을 파일을 파싱한다
	/// </summary>
	public class CxfParser
	{
		private const string STR_SAMPLESET = "SampleSet";
		private const string STR_SAMPLE = "Sample";
		private const string STR_NAME = "Name";
		/// <summary>
		/// XPath relative to a Sample node; each matching Value carries its wavelength in a Name
		/// attribute and the reflectance as its text.
		/// </summary>
		private const string STR_SPECTRUM_VALUE = "SampleAttribute/Spectrum/Value";

		private readonly IPromptForUnknownCalStandard _promptForUnknownCalStandard;
		// 샘플 중 반사율의 웨이브 길이는 400 - 700 nm 이다
		private const int NumWaveLengths = 31;
		/// <summary>
		/// Set by Load and read by NextSampleSet, so Load has to be called first.
		/// </summary>
		private XmlNodeList m_nodeList = null;
		/// <summary>
		/// Index of the next SampleSet to hand out; every Load resets it to 0.
		/// </summary>
		private int m_currentIndex = 0;

		// 기본 Measurement 조건은 M1
		private const EIllumObs DefaultIllumObs = EIllumObs.eM1;
		// USB Spectro에서 불러올때, 현재는 Spot이 Default 이다.
		private const DeviceMeasurementCondition DefaultMeasurementCondition = DeviceMeasurementCondition.eSpot;
		
		/// <summary>
		/// Leaves the prompt unset, for subclasses that override the virtual members.
		/// </summary>
		protected CxfParser() {}

		public CxfParser(IPromptForUnknownCalStandard unknownCalStandardPrompt)
		{
			_promptForUnknownCalStandard = unknownCalStandardPrompt;
		}

		/// <summary>
		/// ~.Cxf를 불러온다.
		/// </summary>
		/// <param name="fileName"></param>
		public virtual void Load(string fileName) 
		{
			// FileMode.Open throws if the file does not exist; the stream is closed once
			// Load(stream) has read the document.
			using(FileStream stream = new FileStream(fileName, FileMode.Open)) 
			{
				Load(stream);
			}
		}

		public virtual void Load(Stream stream) 
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the document are not
			// fetched.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(stream);
			XmlElement rootNode = xmlDoc.DocumentElement;
			// Only SampleSet elements that are direct children of the root are selected.
			m_nodeList = rootNode.SelectNodes(STR_SAMPLESET);
			m_currentIndex = 0;
		}
		
		public virtual CxfSample[] NextSampleSet() 
		{
			// Runs on every call, including the last one that returns null; this is why the tests
			// expect Initialize twice for a file with one set.
			_promptForUnknownCalStandard.Initialize();
			// XmlNodeList.Item returns null past the end, which ends the sequence.
			XmlNode curNode = m_nodeList.Item(m_currentIndex);
			if (curNode == null) 
			{
				return null;
			}
			// Advanced only when a set is returned, so further calls after the end keep returning
			// null.
			m_currentIndex++;
			// Sample Node List
			XmlNodeList sampleNodeList = curNode.SelectNodes(STR_SAMPLE);
			List<CxfSample> samples = new List<CxfSample>();
			if (sampleNodeList != null) 
			{
				for (int i = 0; i < sampleNodeList.Count; ++i) 
				{
					CxfSample sample = ParseCxfSample(sampleNodeList[i]);
					if(sample != null)
					{
						samples.Add(sample);						
					}
				}
			}
			// When no sample in the set is usable, the result is an empty array, not null.
			return samples.ToArray();
		}
		
		private CxfSample ParseCxfSample(XmlNode sampleNode) 
		{
			// Each Sample needs a Name child; its text is also the name the prompt is asked about.
			string sampleName = sampleNode.SelectSingleNode(STR_NAME).InnerText;
			double[] reflValues = new double[NumWaveLengths];
			// Refl Values
			XmlNodeList reflActNodeList = sampleNode.SelectNodes(STR_SPECTRUM_VALUE);
			foreach (XmlNode actNode in reflActNodeList) 
			{
				// The Name attribute holds the wavelength in nm. Integer division by 10 and the
				// offset of 40 map 400 to slot 0, 520 to 12 and 700 to 30; 701–709 also land in
				// 30, while values below 400 or from 710 up are skipped. Slots with no Value stay
				// 0.
				int nm = int.Parse(actNode.Attributes.GetNamedItem(STR_NAME).Value)/10;
				int index = nm - 40;
				if(index >=0 && index < NumWaveLengths)
				{
					// Uses the fixed en-US culture, so a dot decimal separator is read the same
					// way under any current culture; a reflectance of 0.5 is stored as 50.
					double fActValue = double.Parse(actNode.InnerText, ParseCulture);
					reflValues[index] = fActValue * 100; //we have to multiply by 100 as the images don't actually represent the values.
				}
			}
			// Cal Space Type 
			ECalSpaceType calSpaceType = _promptForUnknownCalStandard.PromptForColor(sampleName);
			if(calSpaceType == ECalSpaceType.eNone)
			{
				return null;
			}
			// The Lab fields stay 0, and HasReflValues is true for every sample built here.
			return new CxfSample(sampleName, reflValues, calSpaceType, DefaultIllumObs, DefaultMeasurementCondition);
		}

		private static readonly CultureInfo ParseCulture = new CultureInfo("en-US");
	}

	#region TEST ClASS

	[TestFixture]
	public class CxfParserTest : MockTestClass
	{
		CxfParser _parser;
		IPromptForUnknownCalStandard _promptForUnknownCalStandardMock;

		/// <summary>
		/// Each test gets a new mock and a new parser, so recorded expectations do not carry over
		/// between tests.
		/// </summary>
		protected override void SetupImpl()
		{			
			_promptForUnknownCalStandardMock = Mocks.CreateMock<IPromptForUnknownCalStandard>();
			_parser = new CxfParser(_promptForUnknownCalStandardMock);
		}

		[Test]
		public void TestGetSampleSet() 
		{
			// Records the expected calls: one Initialize for the returned set, one prompt per
			// sample name, then a second Initialize for the last NextSampleSet call, which returns
			// null.
			_promptForUnknownCalStandardMock.Initialize();
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Sample")).Return(ECalSpaceType.eQTXYZ);
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Exciting")).Return(ECalSpaceType.eLAB);
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Black")).Return(ECalSpaceType.eNml);
			_promptForUnknownCalStandardMock.Initialize();
			ReplayAndVerify(delegate {
			                	_parser.Load("..\\..\\TestData\\refl_test.cxf");
			                	CxfSample[] samples = _parser.NextSampleSet();
			                	Assert.AreEqual(3, samples.Length);
			                	CxfSample sample0 = samples[0];
			                	Assert.AreEqual("Sample", sample0.SampleName);
			                	// 반사율은 400 - 700 nm, 31개로 이루어져있다
			                	Assert.AreEqual(31, sample0.ReflValues.Length);
			                	Assert.AreEqual(43.2516, sample0.ReflValues[0]);
			                	Assert.AreEqual(ECalSpaceType.eQTXYZ, sample0.CalSpaceType);
			                	// Slot 12 holds the 520 nm value of the second sample.
			                	Assert.AreEqual(72.68679999999999, samples[1].ReflValues[12]);
			                	Assert.AreEqual(ECalSpaceType.eLAB, samples[1].CalSpaceType);
			                	CxfSample sample2 = samples[2];
			                	Assert.AreEqual("Black", sample2.SampleName);
			                	// The last slot, 30, holds the 700 nm value.
			                	Assert.AreEqual(4.23615, sample2.ReflValues[sample2.ReflValues.Length - 1]);
			                	Assert.AreEqual(ECalSpaceType.eNml, sample2.CalSpaceType);
			                	Assert.IsNull(_parser.NextSampleSet());
			                });
		}
		[Test]
		public void TestGetSampleSetSkipUnknoownCalStandard() 
		{
			_promptForUnknownCalStandardMock.Initialize();
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Sample")).Return(ECalSpaceType.eQTXYZ);
			// Answering eNone for the second sample makes the parser drop it, so only two samples
			// remain.
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Exciting")).Return(ECalSpaceType.eNone);
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Black")).Return(ECalSpaceType.eNml);
			_promptForUnknownCalStandardMock.Initialize();	
			ReplayAndVerify(delegate {
			                	_parser.Load("..\\..\\TestData\\refl_test.cxf");
			                	CxfSample[] samples = _parser.NextSampleSet();
			                	Assert.AreEqual(2, samples.Length);
			                	CxfSample sample0 = samples[0];
			                	Assert.AreEqual("Sample", sample0.SampleName);
			                	Assert.AreEqual(31, sample0.ReflValues.Length);
			                	Assert.AreEqual(43.2516, sample0.ReflValues[0]);
			                	Assert.AreEqual(ECalSpaceType.eQTXYZ, sample0.CalSpaceType);
			                	CxfSample sample2 = samples[1];
			                	Assert.AreEqual("Black", sample2.SampleName);
			                	Assert.AreEqual(4.23615, sample2.ReflValues[sample2.ReflValues.Length - 1]);
			                	Assert.AreEqual(ECalSpaceType.eNml, sample2.CalSpaceType);
			                	Assert.IsNull(_parser.NextSampleSet());
			                });
		}

		[Test]
		public void TestGetSampleSetCommaLang() 
		{
			_promptForUnknownCalStandardMock.Initialize();
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Sample")).Return(ECalSpaceType.eQTXYZ);
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Exciting")).Return(ECalSpaceType.eLAB);
			Expect.Call(_promptForUnknownCalStandardMock.PromptForColor("Black")).Return(ECalSpaceType.eNml);
			_promptForUnknownCalStandardMock.Initialize();
			ReplayAndVerify(delegate {
			                	// CultureInfo를 쉼표를 쓰는 지방으로 바꾼다.
			                	CultureInfo culture = Localization.CultureManager.Culture;
			                	try 
			                	{
			                		// fr-FR writes decimals with a comma, yet the parsed values
			                		// must equal those of the default-culture test.
			                		Localization.CultureManager.SetCurrentCulture(new CultureInfo("fr-FR"));
			                		_parser.Load("..\\..\\TestData\\refl_test.cxf");
			                		CxfSample[] samples = _parser.NextSampleSet();
			                		Assert.AreEqual(3, samples.Length);
			                		CxfSample sample0 = samples[0];
			                		Assert.AreEqual("Sample", sample0.SampleName);
			                		Assert.AreEqual(31, sample0.ReflValues.Length);
			                		Assert.AreEqual(43.2516, sample0.ReflValues[0]);
			                		Assert.AreEqual(72.68679999999999, samples[1].ReflValues[12]);
			                		CxfSample sample2 = samples[2];
			                		Assert.AreEqual("Black", sample2.SampleName);
			                		Assert.AreEqual(4.23615, sample2.ReflValues[sample2.ReflValues.Length - 1]);
			                		Assert.IsNull(_parser.NextSampleSet());
			                	} 
			                	finally 
			                	{
			                		// Restores the previous culture even when an assertion fails,
			                		// so later tests run under it.
			                		Localization.CultureManager.SetCurrentCulture(culture);
			                	}
			                });
		}
	}
	#endregion
}
