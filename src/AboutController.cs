/*
 * Drives an about view from application and install information and lets the user register a
 * license by editing the AUI and running an external registration program. The constructor copies
 * the application name and version into the view and subscribes to three view events. A visibility
 * change rereads the AUI and license fields, and editing the AUI only updates a pending value. A
 * register request launches the registration process with that pending value. On the success exit
 * code, the pending AUI is committed to the install info and the license state is set to licensed
 * before the view is refreshed.
 */
using System;
using AlraLio.Utility.AUI;
using AlraLio.Utility.Application;
using AlraLio.Utility.Installer;

namespace AlraLio.Utility
{
    public class AboutController
    {
        #region private variables
        private readonly IAbout m_about;
        private readonly IApplicationInformation m_applicationInformation;
        private readonly IInstallInfo m_installInfo;
        private readonly IAUIInfo m_auiInfo;
        /// <summary>
        /// Pending AUI typed in the view; it starts as the installed AUI and is written back to
        /// install info only after a successful registration.
        /// </summary>
        private string m_strCurrentAUINumber;
        private readonly bool m_bAllowRegistration;
        private readonly IProcessFactory _processFactory;
        private readonly LicenseRegistrationAppInfo _licenseRegistrationAppInfo;

        #endregion

        /// <summary>
        /// Throws ArgumentNullException when any of the first four arguments is null;
        /// bAllowRegistration controls both whether the AUI field is editable and whether the
        /// register button is visible.
        /// </summary>
        public AboutController(IAbout about, IApplicationInformation applicationInformation, IInstallInfo installInfo, IAUIInfo auiInfo, bool bAllowRegistration, IProcessFactory processFactory, LicenseRegistrationAppInfo licenseRegistrationAppInfo)
        {
            if (about == null)
            {
                throw new ArgumentNullException("about");
            }

            if (applicationInformation == null)
            {
                throw new ArgumentNullException("applicationInformation");
            }

            if (installInfo == null)
            {
                throw new ArgumentNullException("installInfo");
            }

            if (auiInfo == null)
            {
                throw new ArgumentNullException("auiInfo");
            }

            m_about = about;
            m_applicationInformation = applicationInformation;
            m_installInfo = installInfo;
            m_auiInfo = auiInfo;

            m_bAllowRegistration = bAllowRegistration;

            _processFactory = processFactory;
            _licenseRegistrationAppInfo = licenseRegistrationAppInfo;

            InitializeAbout();
        }

        private void InitializeAbout()
        {
            InitializeAboutListeners();

            m_about.ApplicationName = m_applicationInformation.ApplicationName;
            m_about.ApplicationVersion = m_applicationInformation.ApplicationVersion;

            m_strCurrentAUINumber = m_installInfo.AUI;
            m_about.AllowAUIEdit = m_bAllowRegistration;

            m_about.RegisterVisible = m_bAllowRegistration;
        }

        #region helper methods

        protected virtual void InitializeAboutListeners()
        {
            m_about.AUIChangedEvent += OnAUIChangedEvent;

            // The view's visibility change refreshes it, so license data is reread each time the
            // view is shown or hidden.
            m_about.VisibleChangedEvent += RefreshAbout;

            m_about.RegisterRequestEvent += OnRegisterEvent;
        }

        #endregion

        #region private helper methods

        protected virtual void RefreshAbout()
        {
            // Every value is read fresh from install info and AUI info, so changes made by
            // OnRegisterEvent appear here; registration details stay visible only while the status
            // is not STATUS_LICENSED.
            m_about.AUI = m_installInfo.AUI;

            ELicenseStatus eStatus = m_auiInfo.LicenseStatus;

            m_about.RegisterInformationVisible = !IsLicensed(eStatus);
            m_about.LicenseStatus = ResourceBundleELicenseStatus.GetResourceBundle().GetString(eStatus);
            m_about.RemainingDays = m_auiInfo.RemainingDays;
        }

        private static bool IsLicensed(ELicenseStatus eLicenseStatus)
        {
            return (eLicenseStatus == ELicenseStatus.STATUS_LICENSED);
        }

        #endregion

        #region Event Handling

        private void OnRegisterEvent()
        {
            IProcess process = _processFactory.Create();

            process.StartInfo = _processFactory.CreateStartInfo(_licenseRegistrationAppInfo.GetLicenseRegistrationEXEPath(),
                _licenseRegistrationAppInfo.CreateLicenseRegistrationCommandLineArgs(m_installInfo.ProductCode, m_strCurrentAUINumber));

            // Blocks the calling thread until the registration program exits, so ExitCode is
            // available on the next line.
            process.StartAndWait();

            if (process.ExitCode == LicenseRegistrationAppInfo.REGISTRATION_SUCCESS_EXIT_CODE)
            {
                m_installInfo.AUI = m_strCurrentAUINumber;
                // The last two characters of the AUI become the application level; an AUI ending
                // in "07" gives level 7, a shorter AUI makes Substring throw, and non-digit
                // endings make int.Parse throw.
                m_auiInfo.AppLevel = int.Parse(m_strCurrentAUINumber.Substring(m_strCurrentAUINumber.Length - 2, 2));
                m_auiInfo.LicenseStatus = ELicenseStatus.STATUS_LICENSED;
                m_auiInfo.RemainingDays = "0";
            }

            // Runs whether or not registration succeeded, so a failed attempt redisplays the
            // stored values.
            RefreshAbout();
        }

        protected virtual void OnAUIChangedEvent(string strAUI)
        {
            m_strCurrentAUINumber = strAUI;
        }


        #endregion
    }
}
