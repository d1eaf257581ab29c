/*
 * Classifies CxF3 measurement geometries, including the Other and Unknown cases.
 */
namespace AlraLio.Utility.CxF3
{
	internal enum Cxf3MeasurementGeometries
	{
		FortyFiveZero,
		ZeroFortyFive,
		SphericalSpecularIncluded,
		SphericalSpecularExcluded,
		MultiAngle,
		Other,
		Unknown
	}
}
