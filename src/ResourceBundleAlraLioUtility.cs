using AlraLio.Localization;

namespace AlraLio.Utility
{
    /// <summary>
    /// Localized strings of this library. A key that the resources don't hold, such as a whole
    /// English sentence, is given back as it is.
    /// </summary>
    public class ResourceBundleAlraLioUtility : ResourceBundle
    {
        private static ResourceBundleAlraLioUtility m_resourceBundle;
        /// <summary>
        /// Base name of the embedded resources; it must match their namespace and file name.
        /// </summary>
        private const string RESX_LOCATION = "AlraLio.Utility.AlraLioUtilityStrings";

        private ResourceBundleAlraLioUtility() : base()
        {
        }

        public static ResourceBundleAlraLioUtility GetResourceBundle()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleAlraLioUtility();
            }

            return m_resourceBundle;
        }

        protected override string GetResXStringLocation()
        {
            return RESX_LOCATION;
        }
    }
}
