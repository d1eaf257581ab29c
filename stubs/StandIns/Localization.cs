// Stand-in for the maker's AlraLio.Localization assembly, which is not in the repository:
// ResourceBundle and CultureManager with the members AlraLio.Utility calls.
using System.Globalization;
using System.Resources;
using System.Threading;

namespace AlraLio.Localization
{
    /// <summary>
    /// The culture that localized strings are read in: the current thread's.
    /// </summary>
    public static class CultureManager
    {
        public static CultureInfo Culture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
        }

        public static void SetCurrentCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// Reads strings from the resources that a derived class names, in the derived class's
    /// assembly. A key the resources don't hold is returned as it is.
    /// </summary>
    public abstract class ResourceBundle
    {
        private ResourceManager _resourceManager;

        protected ResourceBundle()
        {
        }

        /// <summary>
        /// Base name of the embedded resources, such as "AlraLio.Utility.ELicenseStatusStrings".
        /// </summary>
        protected abstract string GetResXStringLocation();

        public virtual string GetString(string key)
        {
            if (_resourceManager == null)
            {
                _resourceManager = new ResourceManager(GetResXStringLocation(), GetType().Assembly);
            }
            return _resourceManager.GetString(key, CultureManager.Culture) ?? key;
        }
    }
}
