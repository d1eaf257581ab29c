/*
 * Turns a Capricorn calibration tile file path into its calibration values.
 */
namespace AlraLio.Utility.Capricorn {
    public interface IXRCFileParser {
        TCapricornCalibrationTileValues ParseCapricornCalTileFile( string filePath );
    }
}
