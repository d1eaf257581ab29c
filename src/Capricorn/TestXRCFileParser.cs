/*
 * NUnit tests of XRCFileParser against a temporary calibration file holding a serial number and
 * two sections of 33 reflectance values each. One test checks the serial number and every value in
 * both sections. The other rewrites the same text with a tag or a value line removed, then checks
 * which XRCFileParserException message or default serial number results. The tags are upper case
 * in the file, and the parser still matches them because it lowers the whole text first.
 */
using System;
using System.IO;

using NUnit.Framework;

namespace AlraLio.Utility.Capricorn
{
    /// <summary>
    /// Summary description for TestXRCFileParser.
    /// </summary>
    [TestFixture]
    public class TestXRCFileParser
    {
        [Test]
        public void test_someRealFile()
        {
            String testFilePath = CreateTempTestFile();
            XRCFileParser dut = new XRCFileParser();

            // act.
            TCapricornCalibrationTileValues calData = dut.ParseCapricornCalTileFile(testFilePath);

            // assert.
            Assert.AreEqual(450, calData.CalPlaqueSerialNumber);

            // Both sections must hold exactly 33 values, or the parser throws.
            Assert.AreEqual(33, calData.WhiteNonPolarizedRefls.Length);

            // The first value differs from its later repeats (61.86 at index 10), which shows that
            // the first line after the opening tag is kept and not lost to trimming.
            Assert.AreEqual(12.34, calData.WhiteNonPolarizedRefls[0]);
            Assert.AreEqual(71.66, calData.WhiteNonPolarizedRefls[1]);
            Assert.AreEqual(79.32, calData.WhiteNonPolarizedRefls[2]);
            Assert.AreEqual(84.18, calData.WhiteNonPolarizedRefls[3]);
            Assert.AreEqual(85.58, calData.WhiteNonPolarizedRefls[4]);
            Assert.AreEqual(85.59, calData.WhiteNonPolarizedRefls[5]);
            Assert.AreEqual(85.96, calData.WhiteNonPolarizedRefls[6]);
            Assert.AreEqual(86.22, calData.WhiteNonPolarizedRefls[7]);
            Assert.AreEqual(86.63, calData.WhiteNonPolarizedRefls[8]);
            Assert.AreEqual(88.72, calData.WhiteNonPolarizedRefls[9]);

            Assert.AreEqual(61.86, calData.WhiteNonPolarizedRefls[10]);
            Assert.AreEqual(71.66, calData.WhiteNonPolarizedRefls[11]);
            Assert.AreEqual(79.32, calData.WhiteNonPolarizedRefls[12]);
            Assert.AreEqual(84.18, calData.WhiteNonPolarizedRefls[13]);
            Assert.AreEqual(85.58, calData.WhiteNonPolarizedRefls[14]);
            Assert.AreEqual(85.59, calData.WhiteNonPolarizedRefls[15]);
            Assert.AreEqual(85.96, calData.WhiteNonPolarizedRefls[16]);
            Assert.AreEqual(86.22, calData.WhiteNonPolarizedRefls[17]);
            Assert.AreEqual(86.63, calData.WhiteNonPolarizedRefls[18]);
            Assert.AreEqual(88.72, calData.WhiteNonPolarizedRefls[19]);

            Assert.AreEqual(61.86, calData.WhiteNonPolarizedRefls[20]);
            Assert.AreEqual(71.66, calData.WhiteNonPolarizedRefls[21]);
            Assert.AreEqual(79.32, calData.WhiteNonPolarizedRefls[22]);
            Assert.AreEqual(84.18, calData.WhiteNonPolarizedRefls[23]);
            Assert.AreEqual(85.58, calData.WhiteNonPolarizedRefls[24]);
            Assert.AreEqual(85.59, calData.WhiteNonPolarizedRefls[25]);
            Assert.AreEqual(85.96, calData.WhiteNonPolarizedRefls[26]);
            Assert.AreEqual(86.22, calData.WhiteNonPolarizedRefls[27]);
            Assert.AreEqual(86.63, calData.WhiteNonPolarizedRefls[28]);
            Assert.AreEqual(88.72, calData.WhiteNonPolarizedRefls[29]);

            // The last three values appear nowhere else, so a dropped or reordered tail would fail
            // here.
            Assert.AreEqual(33.33, calData.WhiteNonPolarizedRefls[30]);
            Assert.AreEqual(44.44, calData.WhiteNonPolarizedRefls[31]);
            Assert.AreEqual(55.55, calData.WhiteNonPolarizedRefls[32]);

            Assert.AreEqual(33, calData.WhitePolarizedRefls.Length);

            Assert.AreEqual(43.21, calData.WhitePolarizedRefls[0]);
            Assert.AreEqual(71.66, calData.WhitePolarizedRefls[1]);
            Assert.AreEqual(79.32, calData.WhitePolarizedRefls[2]);
            Assert.AreEqual(84.18, calData.WhitePolarizedRefls[3]);
            Assert.AreEqual(85.58, calData.WhitePolarizedRefls[4]);
            Assert.AreEqual(85.59, calData.WhitePolarizedRefls[5]);
            Assert.AreEqual(85.96, calData.WhitePolarizedRefls[6]);
            Assert.AreEqual(86.22, calData.WhitePolarizedRefls[7]);
            Assert.AreEqual(86.63, calData.WhitePolarizedRefls[8]);
            Assert.AreEqual(88.72, calData.WhitePolarizedRefls[9]);

            Assert.AreEqual(61.86, calData.WhitePolarizedRefls[10]);
            Assert.AreEqual(71.66, calData.WhitePolarizedRefls[11]);
            Assert.AreEqual(79.32, calData.WhitePolarizedRefls[12]);
            Assert.AreEqual(84.18, calData.WhitePolarizedRefls[13]);
            Assert.AreEqual(85.58, calData.WhitePolarizedRefls[14]);
            Assert.AreEqual(85.59, calData.WhitePolarizedRefls[15]);
            Assert.AreEqual(85.96, calData.WhitePolarizedRefls[16]);
            Assert.AreEqual(86.22, calData.WhitePolarizedRefls[17]);
            Assert.AreEqual(86.63, calData.WhitePolarizedRefls[18]);
            Assert.AreEqual(88.72, calData.WhitePolarizedRefls[19]);

            Assert.AreEqual(61.86, calData.WhitePolarizedRefls[20]);
            Assert.AreEqual(71.66, calData.WhitePolarizedRefls[21]);
            Assert.AreEqual(79.32, calData.WhitePolarizedRefls[22]);
            Assert.AreEqual(84.18, calData.WhitePolarizedRefls[23]);
            Assert.AreEqual(85.58, calData.WhitePolarizedRefls[24]);
            Assert.AreEqual(85.59, calData.WhitePolarizedRefls[25]);
            Assert.AreEqual(85.96, calData.WhitePolarizedRefls[26]);
            Assert.AreEqual(86.22, calData.WhitePolarizedRefls[27]);
            Assert.AreEqual(86.63, calData.WhitePolarizedRefls[28]);

            // The polarized tail changes at index 29, one earlier than the non-polarized tail, so
            // mixing up the two sections would fail.
            Assert.AreEqual(66.66, calData.WhitePolarizedRefls[29]);
            Assert.AreEqual(77.77, calData.WhitePolarizedRefls[30]);
            Assert.AreEqual(88.88, calData.WhitePolarizedRefls[31]);
            Assert.AreEqual(99.99, calData.WhitePolarizedRefls[32]);
        }

        [Test]
        public void test_brokenFiles()
        {
            // Each case below writes a changed copy of the original text back to the same path, so
            // the cases do not build on one another.
            String path = CreateTempTestFile();
            String text = File.ReadAllText(path);
            XRCFileParser dut = new XRCFileParser();

            // Removing a closing or opening tag makes IndexOf return -1 for it, which the parser
            // reports as a missing section.
            foreach (string tag in new[] { "</WHITE_POL_DATA>", "<WHITE_POL_DATA>", "<WHITE_NP_DATA>" })
            {
                File.WriteAllText(path, text.Replace(tag, ""));
                XRCFileParserException missing = Assert.Throws<XRCFileParserException>(() => dut.ParseCapricornCalTileFile(path));
                // The non-polarized section is checked first, so only the tag that names it yields
                // the non-polarized message. The two polarized tags leave that section intact and
                // reach the polarized check.
                Assert.AreEqual(tag.Contains("POL") ? "File is missing white polarized data section." : "File is missing white non polarized data section.", missing.Message);
            }

            // 55.55 occurs once, as the last non-polarized value. Removing its line with either
            // line ending leaves 32 values, so the count check throws.
            File.WriteAllText(path, text.Replace("55.55\n", "").Replace("55.55\r\n", ""));
            XRCFileParserException count = Assert.Throws<XRCFileParserException>(() => dut.ParseCapricornCalTileFile(path));
            Assert.AreEqual("Invalid number of reflectance values data section.", count.Message);

            // Without the opening serial tag, the parser sets the serial number to 0 instead of
            // throwing.
            File.WriteAllText(path, text.Replace("<SERIAL_NUMBER>", ""));
            Assert.AreEqual(0, dut.ParseCapricornCalTileFile(path).CalPlaqueSerialNumber);
            // Removes the temporary file this test created.
            File.Delete(path);
        }

        /// <summary>
        /// This creates a file in %temp% with a genuine data extract from
        /// a real calibration cal plaque file.
        /// </summary>
        /// <returns></returns>
        private static String CreateTempTestFile()
        {
            // GetTempFileName creates an empty file with a unique name, which WriteAllText then
            // overwrites.
            String strArbitraryPath = Path.GetTempFileName();

            // The text starts with a line break and keeps one value per line. The parser trims
            // each section before splitting on line feeds, so the breaks next to the tags add no
            // empty entries. A carriage return left by CRLF endings is accepted by double.Parse as
            // trailing white space. The VERS element is not read by the parser.
            File.WriteAllText(strArbitraryPath, @"
<VERS>0.91</VERS>
<SERIAL_NUMBER>000450</SERIAL_NUMBER>
<WHITE_NP_DATA>
12.34
71.66
79.32
84.18
85.58
85.59
85.96
86.22
86.63
88.72
61.86
71.66
79.32
84.18
85.58
85.59
85.96
86.22
86.63
88.72
61.86
71.66
79.32
84.18
85.58
85.59
85.96
86.22
86.63
88.72
33.33
44.44
55.55
</WHITE_NP_DATA>
<WHITE_POL_DATA>
43.21
71.66
79.32
84.18
85.58
85.59
85.96
86.22
86.63
88.72
61.86
71.66
79.32
84.18
85.58
85.59
85.96
86.22
86.63
88.72
61.86
71.66
79.32
84.18
85.58
85.59
85.96
86.22
86.63
66.66
77.77
88.88
99.99
</WHITE_POL_DATA>
");
            return strArbitraryPath;
        }
    }
}
