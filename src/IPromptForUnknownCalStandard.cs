using AlraLio.ColorEnumerations;

namespace AlraLio.Utility
{
    /// <summary>
    /// This is part of the service for asking a user whether the standard they are importing is a density standard or reflectance standard.
    /// </summary>
    public interface IPromptForUnknownCalStandard
    {
        void Initialize();
        /// <summary>
        /// Returns the calibration space the user chose for the named colour.
        /// </summary>
        ECalSpaceType PromptForColor(string colorName);
    }
}
