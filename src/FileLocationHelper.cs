/*
 * Builds per-product folder paths under the program data directory, each of the form
 * ProgramData\company\product with an optional subfolder. Company and product names are resolved
 * again on every call from the stored variant flag, application type and density-only flag, so one
 * instance keeps returning the same tree. Only the database backup folder is created on disk; the
 * other methods just return paths.
 */
namespace AlraLio.Utility
{
    using System.IO;
    using Application;

    public class FileLocationHelper : IProfileDirectoryHelper, ICalibrationCheckDirectoryHelper
    {
        private const string LogDirectory = "LogFiles";
        private const string DatabaseBackupDirectory = "DatabaseBackups";
        private readonly WindowsHelper _windowsHelper;
        private readonly bool _isBelrero;
        private readonly EApplicationType _applicationType;
        private readonly bool _isDensityOnly;

        /// <summary>
        /// Leaves every field at its default, including a null WindowsHelper, so any path method
        /// that reads _windowsHelper throws unless a subclass overrides it.
        /// </summary>
        protected FileLocationHelper()
        {
        }

        public FileLocationHelper(WindowsHelper windowsHelper, bool isBelrero,
           EApplicationType applicationType, bool isDensityOnly)
        {
            _windowsHelper = windowsHelper;
            _isBelrero = isBelrero;
            _applicationType = applicationType;
            _isDensityOnly = isDensityOnly;
        }

        /// <summary>
        /// Supplies a new WindowsHelper; the other overload lets callers pass their own.
        /// </summary>
        public FileLocationHelper(bool isBelrero, EApplicationType applicationType, bool isDensityOnly)
            : this(new WindowsHelper(), isBelrero, applicationType, isDensityOnly)
        {
        }

        public virtual string GetLogFileDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            // The nested two-argument Path.Combine calls yield, for example,
            // ProgramData\Company\Product\LogFiles; the folder is not created here.
            return Path.Combine(Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(),
                companyName), productName), LogDirectory);
        }

        public virtual string GetDatabaseBackupDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);
            // This one product name is replaced by another, so backups for it land in the other
            // product's folder and the two share one DatabaseBackups directory.
            if (productName == "eXact InkKeyControl")
            {
                productName = "eXactAutoScan";
            }


            var backupDirectory = Path.Combine(Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(),
                companyName), productName), DatabaseBackupDirectory);

            // Created on demand so callers can write backups straight into the returned path;
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(backupDirectory))
            {
                Directory.CreateDirectory(backupDirectory);
            }

            return backupDirectory;
        }

        /// <summary>
        /// Returns the same product root, with no subfolder, as GetFileWriterDirectory and
        /// GetCalibrationCheckOutputDirectory.
        /// </summary>
        public virtual string GetIniFileDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            return Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(), companyName), productName);
        }

        public virtual string GetFileWriterDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            return Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(), companyName), productName);
        }

        public virtual string GetExactScanVirtualDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            // Uses the three-argument Path.Combine overload, giving
            // ProgramData\company\product\Virtual.
            return Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(), companyName), productName,"Virtual");
        }

        public virtual string GetDefaultFileWriterFileName(string extension)
        {
            // The extension is given without a leading dot, for example "cxf" gives "Default.cxf",
            // or "Belrero.cxf" when the Belrero variant is set.
            return string.Format("{0}.{1}", _isBelrero ? "Belrero" : "Default", extension);
        }

        private const string ProfileFolder = "Profiles";

        /// <summary>
        /// Profiles subfolder under the product root, for example
        /// ProgramData\Company\Product\Profiles; it is not created here.
        /// </summary>
        public virtual string GetProfileOutputDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            return Path.Combine(Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(),
                                                          companyName), productName), ProfileFolder);
        }

        private const string CustomTargetsOutputFolder = "CustomTargetsOutput";

        /// <summary>
        /// Output and input custom-target folders are separate siblings under the product root:
        /// CustomTargetsOutput here and CustomTargets below.
        /// </summary>
        public virtual string GetCustomTargetsOutputDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            return Path.Combine(Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(),
                companyName), productName), CustomTargetsOutputFolder);
        }

        private const string CustomTargetsInputFolder = "CustomTargets";
        public virtual string GetCustomTargetsInputDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            return Path.Combine(Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(),
                companyName), productName), CustomTargetsInputFolder);
        }

        /// <summary>
        /// Calibration check output goes directly into the product root, with no subfolder.
        /// </summary>
        public virtual string GetCalibrationCheckOutputDirectory()
        {
            var companyName = ApplicationInformation.GetCompanyName(_isBelrero);
            var productName = ApplicationInformation.GetProductName(_isBelrero, _applicationType, _isDensityOnly);

            return Path.Combine(Path.Combine(_windowsHelper.GetProgramDataDirectory(), companyName), productName);
        }
    }
}
