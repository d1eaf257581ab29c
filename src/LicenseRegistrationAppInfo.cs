using System.IO;

namespace AlraLio.Utility
{
    /// <summary>
    /// This is here to allow this object to mock its dependencies out in Unit tests.
    /// </summary>
    public class LicenseRegistrationAppInfo
    {
        private const string LICENSE_REGISTRATION_EXE = "LicenseRegistration.exe";
        public static readonly int REGISTRATION_SUCCESS_EXIT_CODE = 0;
        public static readonly int REGISTRATION_NO_SUCCESS_EXIT_CODE = 1;

        public virtual string GetLicenseRegistrationEXEPath()
        {
            // A relative name resolves against the current working directory; when the tool is
            // missing there, a Release build path three levels up is returned without checking it
            // exists.
            if (File.Exists(LICENSE_REGISTRATION_EXE)) return LICENSE_REGISTRATION_EXE;
            return @"..\..\..\LicenseRegistration\bin\Release\LicenseRegistration.exe";
        }
        /// <summary>
        /// For example, product code A1 and number 42 give "-productCode:A1 -auiNumber:42"; values
        /// are not quoted.
        /// </summary>
        public virtual string CreateLicenseRegistrationCommandLineArgs(string productCode, string auiNumber)
        {
            return string.Format("-productCode:{0} -auiNumber:{1}", productCode, auiNumber);
        }
    }
}
