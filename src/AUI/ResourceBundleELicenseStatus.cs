using System.Text;
using AlraLio.Utility.AUI;
using AlraLio.Localization;

namespace AlraLio.Utility.AUI
{
    /// <summary>
    /// Class to provide localization for the ELicenseStatus enumeration
    /// </summary>
    public class ResourceBundleELicenseStatus : ResourceBundle
    {
        #region Variables
        /// <summary>
        /// Created on first use by GetResourceBundle and reused afterwards.
        /// </summary>
        private static ResourceBundleELicenseStatus m_resourceBundle;
        /// <summary>
        /// Base name of the embedded resources; it must match their namespace and file name.
        /// </summary>
        private const string RESX_LOCATION = "AlraLio.Utility.ELicenseStatusStrings";
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so the single shared instance is only available through GetResourceBundle.
        /// </summary>
        private ResourceBundleELicenseStatus() : base()
        {
        }
        #endregion

        public static ResourceBundleELicenseStatus GetResourceBundle()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleELicenseStatus();
            }

            return m_resourceBundle;
        }

        protected override string GetResXStringLocation()
        {
            return RESX_LOCATION;
        }

        /// <summary>
        /// Virtual method to get localized string based on a license status
        /// </summary>
        /// <param name="eLicenseStatus">The enum to get the message for</param>
        /// <returns>a localized string</returns>
        public virtual string GetString(ELicenseStatus eLicenseStatus)
        {
            // The key is the enum member name, e.g. STATUS_EXPIRED; an undefined value becomes its
            // number as text.
            return base.GetString(eLicenseStatus.ToString());
        }
    }
}
