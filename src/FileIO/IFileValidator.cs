/*
 * Checks whether a file name contains characters treated as illegal.
 */
namespace AlraLio.Utility.FileIO {
    public interface IFileValidator {
        bool ContainsIllegalCharacters(string filename);
    }
}
