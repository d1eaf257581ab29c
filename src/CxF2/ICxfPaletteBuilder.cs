/*
 * Reads CxF palettes from a file's named library and writes one palette back to a file.
 */
namespace AlraLio.Utility.CxF2 {
    public interface ICxfPaletteBuilder
    {
        CxfPalette[] Read(string fileName, string libraryName);
        void Write(CxfPalette cxfPalette, string fileName);
    }
}
