/*
 * Tests AboutController by raising the events of a stub IAbout and checking the properties the
 * controller sets on the view, on IInstallInfo and on IAUIInfo. The controller is not kept; it
 * works through the handlers it attaches to the view. Showing the view fills it in, and changing
 * the AUI and then asking to register runs the registration program through the IProcessFactory. A
 * refused registration leaves the stored AUI and license as they were.
 */
using System.Diagnostics;
using System.Reflection;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Utility.Application;
using AlraLio.Utility.AUI;
using AlraLio.Utility.Installer;

namespace AlraLio.Utility
{
	/// <summary>
	/// Drives the About box through a stub view, as the calling program's view would drive it.
	/// </summary>
	[TestFixture]
	public class TestAboutController
	{
		private IAbout _about;
		private IInstallInfo _installInfo;
		private IAUIInfo _auiInfo;
		private IApplicationInformation _applicationInformation;

		[SetUp]
		public void SetUp()
		{
			_about = MockRepository.GenerateStub<IAbout>();
			_installInfo = MockRepository.GenerateStub<IInstallInfo>();
			// AUI is a plain property that the controller writes back on success; ProductCode is
			// only read, to build the registration arguments.
			_installInfo.AUI = "AUI-1234-56";
			_installInfo.Stub(x => x.ProductCode).Return("P1");
			_auiInfo = MockRepository.GenerateStub<IAUIInfo>();
			_auiInfo.LicenseStatus = ELicenseStatus.STATUS_EVALUATION;
			_auiInfo.RemainingDays = "12";
			AssemblyName name = new AssemblyName("Colour Tool");
			name.Version = new System.Version(3, 1);
			_applicationInformation = new ApplicationInformation(name);
		}

		[Test]
		public void TestShowAndRefusedRegistration()
		{
			new AboutController(_about, _applicationInformation, _installInfo, _auiInfo, true, new ProcessFactory(), new LicenseRegistrationAppInfo());
			_about.Raise(x => x.VisibleChangedEvent += null);

			_about.AssertWasCalled(x => x.ApplicationName = "Colour Tool");
			_about.AssertWasCalled(x => x.ApplicationVersion = "3.1");
			_about.AssertWasCalled(x => x.AllowAUIEdit = true);
			_about.AssertWasCalled(x => x.AUI = "AUI-1234-56");
			// The license status enum reaches the view as the text Evaluation.
			_about.AssertWasCalled(x => x.LicenseStatus = "Evaluation");
			_about.AssertWasCalled(x => x.RemainingDays = "12");
			_about.AssertWasCalled(x => x.RegisterInformationVisible = true);

			// The registration stand-in always refuses, so nothing stored changes.
			_about.Raise(x => x.AUIChangedEvent += null, "AUI-9999-77");
			_about.Raise(x => x.RegisterRequestEvent += null);
			Assert.AreEqual("AUI-1234-56", _installInfo.AUI);
			Assert.AreEqual(ELicenseStatus.STATUS_EVALUATION, _auiInfo.LicenseStatus);
			// After the refusal the view is given the stored AUI again, so it is set twice with
			// the old value and the edited one is dropped.
			_about.AssertWasCalled(x => x.AUI = "AUI-1234-56", o => o.Repeat.Twice());
		}

		[Test]
		public void TestSuccessfulRegistration()
		{
			IProcessFactory processFactory = MockRepository.GenerateStub<IProcessFactory>();
			IProcess process = MockRepository.GenerateStub<IProcess>();
			processFactory.Stub(x => x.Create()).Return(process);
			// The stubbed start info matches only these arguments: the product code and the edited
			// AUI, each after its own switch.
			processFactory.Stub(x => x.CreateStartInfo("LicenseRegistration.exe", "-productCode:P1 -auiNumber:AUI-9999-77")).Return(new ProcessStartInfo());
			process.Stub(x => x.ExitCode).Return(LicenseRegistrationAppInfo.REGISTRATION_SUCCESS_EXIT_CODE);
			new AboutController(_about, _applicationInformation, _installInfo, _auiInfo, true, processFactory, new LicenseRegistrationAppInfo());

			_about.Raise(x => x.AUIChangedEvent += null, "AUI-9999-77");
			_about.Raise(x => x.RegisterRequestEvent += null);

			process.AssertWasCalled(x => x.StartAndWait());
			Assert.AreEqual("AUI-9999-77", _installInfo.AUI);
			// The level 77 matches the last group of the new AUI.
			Assert.AreEqual(77, _auiInfo.AppLevel);
			Assert.AreEqual(ELicenseStatus.STATUS_LICENSED, _auiInfo.LicenseStatus);
			_about.AssertWasCalled(x => x.LicenseStatus = "Licensed");
			// Once the license is granted, the registration information is hidden.
			_about.AssertWasCalled(x => x.RegisterInformationVisible = false);
		}
	}
}
