/*
 * Builds an application's display name and version from an AssemblyName, and offers static lookups
 * of a company name and a product name from flags. Each constructor copies the assembly's name and
 * four-part version, then AddServicePack appends the text of a service pack file to the version if
 * that file exists. The file is looked for beside the startup executable unless a directory is
 * given. ApplicationName strips a fixed word from the stored name each time it is read.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using AlraLio.Utility;
using System.Text.RegularExpressions;

namespace AlraLio.Utility.Application
{
    public class ApplicationInformation : IApplicationInformation
    {
        public static readonly string SERVICE_PACK_NUMBER_FILE = "ServicePackNumber.txt";

        private readonly string m_strApplicationName;
        private string m_strApplicationVersion;
        /// <summary>
        /// Field initializers run before the constructor body, so the directory-taking constructor
        /// overwrites this default path.
        /// </summary>
        private readonly string _servicePackNumberFilePath = System.Windows.Forms.Application.StartupPath + "\\" + SERVICE_PACK_NUMBER_FILE;

        /// <summary>
        /// Uses the name and version of the assembly that defines the given type.
        /// </summary>
        public ApplicationInformation(Type type)
            : this(Assembly.GetAssembly(type).GetName())
        {
        }

        public ApplicationInformation(AssemblyName assemblyName)
        {
            m_strApplicationName = assemblyName.Name;
            m_strApplicationVersion = assemblyName.Version.ToString();
            // Must run after the version is set, because it appends to it.
            AddServicePack();
        }

        public ApplicationInformation(string servicePackDirectory, AssemblyName assemblyName)
        {
            _servicePackNumberFilePath = Path.Combine(servicePackDirectory, SERVICE_PACK_NUMBER_FILE);
            m_strApplicationName = assemblyName.Name;
            m_strApplicationVersion = assemblyName.Version.ToString();
            AddServicePack();
        }

        public string ServicePackNumberFilePath
        {
            get
            {
                return _servicePackNumberFilePath;
            }
        }

        /// <summary>
        /// Returns one of two fixed names, chosen only by the flag.
        /// </summary>
        public static string GetCompanyName(bool isBelrero)
        {
            if (isBelrero)
            {
                return "Belrero";
            }
            return "X-Rite";
        }

        /// <summary>
        /// For Belrero only INTELLITRAX and EASYTRAX are valid; ZONECONTROL or any other value
        /// throws. isDensityOnly matters only for Belrero EASYTRAX.
        /// </summary>
        public static string GetProductName(bool isBelrero, EApplicationType applicationType, bool isDensityOnly)
        {
            if (isBelrero)
            {
                switch (applicationType)
                {
                    case EApplicationType.INTELLITRAX:
                        return "COLOR+";
                    case EApplicationType.EASYTRAX:
                        return isDensityOnly ? "PDC-LE" : "PDC-SE";
                };

                // With the flag set, ZONECONTROL and any other type outside the two cases above
                // fall through the switch to here.
                throw new Exception(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("InvalidProduct"), applicationType, true));
            }
            switch (applicationType)
            {
                case EApplicationType.INTELLITRAX:
                    return "IntelliTrax";
                case EApplicationType.EASYTRAX:
                    return "EasyTrax";
                case EApplicationType.ZONECONTROL:
                    return "eXact InkKeyControl";
            };

            throw new Exception(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("InvalidProduct"), applicationType, false));
        }

        private void AddServicePack()
        {
            // When the file is absent, the version stays the bare assembly version.
            if (File.Exists(_servicePackNumberFilePath))
            {
                string strServicePack = File.ReadAllText(_servicePackNumberFilePath);
                m_strApplicationVersion = string.Format("{0} {1}", m_strApplicationVersion, strServicePack);
            }
        }

        public string ApplicationName
        {
            get
            {
                // Removes every occurrence regardless of case, so IntelliTrax_Name becomes _Name.
                return Regex.Replace(m_strApplicationName, "intellitrax", "", RegexOptions.IgnoreCase);
            }
        }

        public string ApplicationVersion
        {
            get
            {
                return m_strApplicationVersion;
            }
        }
    }
}
