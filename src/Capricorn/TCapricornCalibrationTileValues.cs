/*
 * Holds a calibration plaque's serial number and two 33-value reflectance arrays. Sequential
 * layout with one-byte packing makes the struct match an unmanaged memory layout.
 */
using System.Runtime.InteropServices;

namespace AlraLio.Utility.Capricorn {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TCapricornCalibrationTileValues {
        public int CalPlaqueSerialNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)] public double[] WhiteNonPolarizedRefls;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)] public double[] WhitePolarizedRefls;
    };
}
