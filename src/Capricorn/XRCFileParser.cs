using System;
using System.Globalization;
using System.IO;

namespace AlraLio.Utility.Capricorn
{
    /// <summary>
    /// A parser for .XRC files, such as found on the Cal Plaque that comes with the Capricorn's
    /// calibration tool kit.  This file contains supplemental white reflectance data for additional
    /// tiles.  It was found that this is needed to work around some ASIC limitations in low-light
    /// situations.
    /// </summary>
    public class XRCFileParser : IXRCFileParser
    {
        /// <summary>
        /// A fixed culture keeps '.' as the decimal separator and stops lower-casing from depending
        /// on the user's locale.
        /// </summary>
        private static readonly CultureInfo PARSE_CULTURE = new CultureInfo("en-US");
        /// <summary>
        /// Each white section must hold exactly this many values.
        /// </summary>
        public const int NUM_CALIBRATION_TILE_VALUES = 33;

        public TCapricornCalibrationTileValues ParseCapricornCalTileFile(String filePath)
        {
            TCapricornCalibrationTileValues calTileValues = new TCapricornCalibrationTileValues();

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (var sr = new StreamReader(fs))
            {
                // Tags are matched in lower case, so <SERIAL_NUMBER> and <serial_number> both
                // match.
                String xrcFileText = sr.ReadToEnd().ToLower(PARSE_CULTURE);   // warning, lower-casing enforcing some reliability here.

                // 15 is the length of "<serial_number>"; once the tag is found, the start moves past it.
                int startIndex = xrcFileText.IndexOf("<serial_number>");
                int endIndex = xrcFileText.IndexOf("</serial_number>");
                // If either tag is missing, the serial number is 0 instead of an error.
                if (startIndex < 0 || endIndex < 0 || endIndex < (startIndex += 15))
                {
                    calTileValues.CalPlaqueSerialNumber = 0;
                }
                else
                {
                    String serialText = xrcFileText.Substring(startIndex, endIndex - startIndex);
                    // Leading zeros are dropped: "000450" parses to 450.
                    calTileValues.CalPlaqueSerialNumber = int.Parse(serialText, PARSE_CULTURE);
                }

                // 15 and 16 are the lengths of the two opening tags, added once each tag is found.
                startIndex = xrcFileText.IndexOf("<white_np_data>");
                endIndex = xrcFileText.IndexOf("</white_np_data>");
                int startIndexPolarized = xrcFileText.IndexOf("<white_pol_data>");
                int endIndexPolarized = xrcFileText.IndexOf("</white_pol_data>");
                if (startIndex < 0 || endIndex < 0 || endIndex < (startIndex += 15))
                {
                    throw new XRCFileParserException("File is missing white non polarized data section.");
                }

                if (startIndexPolarized < 0 || endIndexPolarized < 0 || endIndexPolarized < (startIndexPolarized += 16))
                {
                    throw new XRCFileParserException("File is missing white polarized data section.");
                }

                double[] whiteNonPolarized = ParseRefls(xrcFileText, startIndex, endIndex);
                calTileValues.WhiteNonPolarizedRefls = whiteNonPolarized;

                double[] whitePolarized = ParseRefls(xrcFileText, startIndexPolarized, endIndexPolarized);
                calTileValues.WhitePolarizedRefls = whitePolarized;
            }

            return calTileValues;
        }

        private static double[] ParseRefls(String xrcFileContents, int startIndex, int endIndex)
        {
            // Trim drops the newlines next to the tags, so no empty first or last line gets
            // parsed.
            string chunk = xrcFileContents.Substring(startIndex, endIndex - startIndex).Trim();
            String[] lines = chunk.Split('\n');
            double[] refls = new double[lines.Length];
            for (int i = 0; i < lines.Length; ++i)
            {
                // A trailing carriage return from CRLF files is accepted as whitespace; an empty
                // line throws FormatException.
                refls[i] = double.Parse(lines[i], PARSE_CULTURE);
            }
            // Checked after parsing, so a bad number fails before a wrong count does.
            if (refls.Length != NUM_CALIBRATION_TILE_VALUES)
            {
                throw new XRCFileParserException("Invalid number of reflectance values data section.");
            }

            return refls;
        }
    }
}
