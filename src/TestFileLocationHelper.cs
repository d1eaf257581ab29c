/*
 * Pins down, through a strict Rhino Mocks double of WindowsHelper, the full folder path that
 * FileLocationHelper returns from four getters: the settings, log, written-output and profile
 * folders. SetupImpl creates the mock and passes StoreConstructor a lambda that builds a default
 * helper into _instance. Every test except TestConstructor records one GetProgramDataDirectory
 * result. Then, inside the block given to ReplayAndVerify, it may replace _instance with a helper
 * built from other inputs, calls one getter and compares the whole string. The mock is the only
 * collaborator the helper and the tests share, so its expectation has to be recorded before that
 * block runs.
 */
using Rhino.Mocks;
using NUnit.Framework;

using AlraLio.Utility.Rhino;

namespace AlraLio.Utility {
	/// <summary>
	/// These fixtures pin down which folder each product edition uses under the machine's shared
	/// program-data directory. Three inputs select the folder: the second constructor argument, the
	/// application type and the fourth argument. The second argument picks between the two vendor
	/// roots. The log and profile folders add a fixed subfolder to the settings folder. The
	/// written-output folder equals the settings folder.
	/// </summary>
	[TestFixture]
	[Platform("Win")]
	public class TestFileLocationHelper : MockTestClass {
		
		/// <summary>
		/// Tests that need a different edition replace this inside the replay block. Otherwise it
		/// keeps the instance that SetupImpl stored.
		/// </summary>
		private FileLocationHelper _instance;

		/// <summary>
		/// This is a strict mock. Every test must record exactly one GetProgramDataDirectory
		/// expectation, so the tests also prove that each getter reads the base directory once.
		/// </summary>
		private WindowsHelper _windowsHelperMock;


		/// <summary>
		/// Setup records no expectation. The Expect.Call in each test is therefore the only
		/// GetProgramDataDirectory call the strict mock is prepared to answer, and building the
		/// default helper must not use it up.
		/// </summary>
		protected override void SetupImpl() {
			// The mock is created before the constructor is stored because the helper receives it
			// at construction. A mock created later would not be the one the helper calls.
			_windowsHelperMock = Mocks.CreateMock<WindowsHelper>();
			// The default instance uses the second argument true, EASYTRAX and the fourth argument
			// true. Tests that call a getter without building their own instance therefore expect
			// the PDC-LE folder.
			StoreConstructor(() => _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true));
		}

		/// <summary>
		/// The other tests build their helpers inside the replay block, after recording their
		/// single expectation. This test shows that construction touches the mock not at all, which
		/// leaves the one expected call for the getter.
		/// </summary>
		[Test]
		public void TestConstructor() {
			// Nothing is recorded, so this test passes only if constructing the helper makes no
			// call on the windows helper. The program-data directory must be read lazily by the
			// getters, not in the constructor.
			ReplayAndVerify(() => { });
		}

		//*** INI File Directory Tests ***//

		[Test]
		public void TestGetIniFileDirectoryNonVistaOrNonWindows7() {
			// This test uses the default instance from SetupImpl, so the expected folder follows
			// from that setup and not from any operating-system check.
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			// The getter is called inside this block, after the expectation is recorded. In Rhino
			// Mocks, a call made on a mock that is still recording is taken as another
			// expectation, not answered with the stored value.
			ReplayAndVerify(() => {
					// Worked example: C:\ProgramData comes from the mock, then the vendor root
					// chosen by the second argument true, then PDC-LE, because the default
					// instance pairs EASYTRAX with the fourth argument true.
					Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE", _instance.GetIniFileDirectory());
			});
		}

		/// <summary>
		/// This is the first case with the second argument false. The vendor root changes, and the
		/// last segment is named after the application type instead of one of the COLOR+ or PDC
		/// editions used under the other root.
		/// </summary>
		[Test]
		public void TestGetIniFileDirectoryVistaIntelliTrax() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					// The instance is built inside the replay block. The expectation recorded
					// above then applies to this new instance's call, not to the one from setup.
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					// Assert.AreEqual on strings is an exact, case-sensitive comparison. A
					// trailing backslash, a doubled separator or a change of letter case in any
					// segment would make this case fail.
					Assert.AreEqual(@"C:\ProgramData\X-Rite\IntelliTrax", _instance.GetIniFileDirectory());
			});
		}

        /// <summary>
        /// This case differs from the previous one only in the application type. The two expected
        /// paths therefore share the base and vendor root and differ only in their last segment.
        /// </summary>
        [Test]
        public void TestGetIniFileDirectoryVistaEasyTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
                // Compare with the PDC-LE cases further down. EASYTRAX with the fourth argument
                // true gives this segment under the second argument false but PDC-LE under true,
                // so the second argument changes both the root and the edition name.
                Assert.AreEqual(@"C:\ProgramData\X-Rite\EasyTrax", _instance.GetIniFileDirectory());
            });
        }

        [Test]
        public void TestGetIniFileDirectoryVistaPDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                // With the second argument true and INTELLITRAX, the fourth argument does not
                // change the folder. Both values give COLOR+, as the next test confirms.
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+", _instance.GetIniFileDirectory());
            });
        }

        /// <summary>
        /// The inputs match the previous test except for the fourth argument. If the helper began
        /// to split INTELLITRAX by that argument, as it does for EASYTRAX, exactly one of this pair
        /// would fail.
        /// </summary>
        [Test]
        public void TestGetIniFileDirectoryVistaPDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+", _instance.GetIniFileDirectory());
            });
        }

        [Test]
        public void TestGetIniFileDirectoryVistaPDCSE()
        {
            // The mock returns a base path that differs from the usual one. The expected result
            // then proves the folder is built from the returned value rather than a fixed drive
            // path.
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                // With the second argument true and EASYTRAX, the fourth argument chooses the
                // folder. False gives PDC-SE and true gives PDC-LE.
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-SE", _instance.GetIniFileDirectory());
            });
        }

        /// <summary>
        /// These are the inputs SetupImpl uses for the default instance, built explicitly here.
        /// This test and the NonVistaOrNonWindows7 one above therefore expect the same string and
        /// have to change together.
        /// </summary>
        [Test]
		public void TestGetIniFileDirectoryVistaPDCLE() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
                    _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
                    Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE", _instance.GetIniFileDirectory());
			});
		}

		[Test]
		public void TestGetIniFileDirectoryWindows7IntelliTrax() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					// Apart from their names, the Windows7 variants use the same inputs as the
					// Vista ones. The helper takes no operating-system input beyond the returned
					// base path, so both sets expect identical results.
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					Assert.AreEqual(@"C:\ProgramData\X-Rite\IntelliTrax", _instance.GetIniFileDirectory());
			});
		}

        [Test]
        public void TestGetIniFileDirectoryWindows7EasyTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
                Assert.AreEqual(@"C:\ProgramData\X-Rite\EasyTrax", _instance.GetIniFileDirectory());
            });
        }

        /// <summary>
        /// Input for input, this mirrors the Vista PDCSII case, and the expected strings are
        /// identical. A change to the folder for one combination has to be made in both the Vista
        /// and the Windows7 test.
        /// </summary>
        [Test]
        public void TestGetIniFileDirectoryWindows7PDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+", _instance.GetIniFileDirectory());
            });
        }

        [Test]
        public void TestGetIniFileDirectoryWindows7PDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+", _instance.GetIniFileDirectory());
            });
        }


        /// <summary>
        /// Unlike its Vista counterpart, this case keeps the usual base path. Only the Vista PDCSE
        /// test checks that the PDC-SE folder is built from whatever base the mock returns.
        /// </summary>
        [Test]
        public void TestGetIniFileDirectoryWindows7PDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-SE", _instance.GetIniFileDirectory());
            });
        }

		/// <summary>
		/// This is the last settings-folder case. Its inputs and base match SetupImpl's default, so
		/// it expects the same value as the default-instance test at the top of the group.
		/// </summary>
		[Test]
		public void TestGetIniFileDirectoryWindows7PDCLE() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
					Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE", _instance.GetIniFileDirectory());
			});
		}

		//*** Log File Directory Tests ***//

		[Test]
		public void TestGetLogFileDirectoryNonVistaOrNonWindows7() {
			// The log getter is held to the same single read of the base directory as the settings
			// getter, even though its result carries one more segment.
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					// The log folder is the settings folder plus a LogFiles subfolder. For the
					// default instance this gives C:\ProgramData + vendor root + PDC-LE +
					// LogFiles.
					Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE\LogFiles", _instance.GetLogFileDirectory());
			});
		}

		/// <summary>
		/// From here to the end of this group, every Vista case returns C:\ProgrummDuta and every
		/// Windows7 case returns C:\ProgramData. Each pair therefore checks the base value and the
		/// LogFiles suffix together.
		/// </summary>
		[Test]
		public void TestGetLogFileDirectoryVistaIntelliTrax()
		{
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

			ReplayAndVerify(() =>
			{
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					// Worked example: C:\ProgrummDuta, then the root for the second argument
					// false, then the INTELLITRAX segment, then LogFiles, each joined by a single
					// backslash.
					Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\IntelliTrax\LogFiles", _instance.GetLogFileDirectory());
			});
		}

		[Test]
        public void TestGetLogFileDirectoryVistaEasyTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\EasyTrax\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryVistaZoneControl()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                // ZONECONTROL is covered only with the second argument false. Its folder name does
                // not follow the application-type name.
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.ZONECONTROL, true);
                // The expected segment contains a space. The exact match shows the space is
                // carried into the path unchanged, with no trimming or substitution, and that
                // LogFiles is still appended after it.
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\eXact InkKeyControl\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        /// <summary>
        /// This COLOR+ log case and the next one expect the same path. The fourth argument still
        /// has no effect for INTELLITRAX once the LogFiles segment is added.
        /// </summary>
        [Test]
        public void TestGetLogFileDirectoryVistaPDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\COLOR+\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryVistaPDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\COLOR+\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryVistaPDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                // PDC-SE here against PDC-LE in the next test shows that the fourth argument's
                // choice of edition carries into the log path unchanged.
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-SE\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
		public void TestGetLogFileDirectoryVistaPDCLE() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
					Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-LE\LogFiles", _instance.GetLogFileDirectory());
			});
		}

		/// <summary>
		/// The constructor inputs match the Vista IntelliTrax log case, and only the returned base
		/// differs. A getter that ignored the mock's value would fail one test of the pair.
		/// </summary>
		[Test]
		public void TestGetLogFileDirectoryWindows7IntelliTrax() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					Assert.AreEqual(@"C:\ProgramData\X-Rite\IntelliTrax\LogFiles", _instance.GetLogFileDirectory());
			});
		}

		[Test]
        public void TestGetLogFileDirectoryWindows7EasyTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
                Assert.AreEqual(@"C:\ProgramData\X-Rite\EasyTrax\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryWindows7ZoneControl()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.ZONECONTROL, true);
                // This case and the Vista ZONECONTROL log case start from two different bases and
                // end in the same tail. The edition segment therefore depends on the constructor
                // inputs, not on the base path.
                Assert.AreEqual(@"C:\ProgramData\X-Rite\eXact InkKeyControl\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryWindows7PDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryWindows7PDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
        public void TestGetLogFileDirectoryWindows7PDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                // The inputs and base match the Windows7 PDCSE settings-folder case. The expected
                // string is that case's result with \LogFiles appended.
                Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-SE\LogFiles", _instance.GetLogFileDirectory());
            });
        }

        [Test]
		public void TestGetLogFileDirectoryWindows7PDCLE() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
					// This is paired with the Vista PDCLE log case, which uses C:\ProgrummDuta.
					// Everything after the base is identical in the two expected strings.
					Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE\LogFiles", _instance.GetLogFileDirectory());
			});
		}
		
		//*** File Writer Directory Tests ***//

		[Test]
		public void TestGetFileWriterDirectoryNonVistaOrNonWindows7() {
			// In this group, the NonVistaOrNonWindows7 and Vista cases return C:\ProgrummDuta and
			// the Windows7 cases return C:\ProgramData, the same split by base value as in the log
			// group.
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

			ReplayAndVerify(() => {
					// This test builds the same instance as the Vista IntelliTrax case. Its name
					// does not reflect a separate code path.
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					// The written-output folder has no subfolder. It equals the settings folder
					// for the same inputs.
					Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\IntelliTrax", _instance.GetFileWriterDirectory());
			});
		}

		/// <summary>
		/// Every expected string in this group ends at the edition segment. Giving this getter a
		/// suffix, as the log and profile getters have, would break every case here.
		/// </summary>
		[Test]
		public void TestGetFileWriterDirectoryVistaIntelliTrax() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\IntelliTrax", _instance.GetFileWriterDirectory());
			});
		}

		[Test]
        public void TestGetFileWriterDirectoryVistaEasyTrax()
		{
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

			ReplayAndVerify(() =>
			{
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
					Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\EasyTrax", _instance.GetFileWriterDirectory());
			});
		}

        [Test]
        public void TestGetFileWriterDirectoryVistaZoneControl()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.ZONECONTROL, true);
                // The inputs match the ZONECONTROL log case, and the expected value is that log
                // path without its LogFiles segment.
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\eXact InkKeyControl", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
        public void TestGetFileWriterDirectoryVistaPDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                // This is the same COLOR+ folder as in the settings and log cases. With the second
                // argument true, INTELLITRAX stays on COLOR+ even when the fourth argument is
                // false.
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\COLOR+", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
        public void TestGetFileWriterDirectoryVistaPDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\COLOR+", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
        public void TestGetFileWriterDirectoryVistaPDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-SE", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
		public void TestGetFileWriterDirectoryVistaPDCLE() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
					// The base and inputs match the Vista PDCLE log case, so the written-output
					// path is that log path minus its last segment: C:\ProgrummDuta, then the
					// root, then PDC-LE.
					Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-LE", _instance.GetFileWriterDirectory());
			});
		}

		[Test]
		public void TestGetFileWriterDirectoryWindows7IntelliTrax() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
					// The Windows7 written-output cases repeat the Vista inputs one for one with
					// C:\ProgramData as base. Each expected string differs from its Vista twin
					// only in the base.
					Assert.AreEqual(@"C:\ProgramData\X-Rite\IntelliTrax", _instance.GetFileWriterDirectory());
			});
		}

		[Test]
        public void TestGetFileWriterDirectoryWindows7EasyTrax()
		{
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() =>
			{
					_instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
					Assert.AreEqual(@"C:\ProgramData\X-Rite\EasyTrax", _instance.GetFileWriterDirectory());
			});
		}

        [Test]
        public void TestGetFileWriterDirectoryWindows7ZoneControl()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.ZONECONTROL, true);
                Assert.AreEqual(@"C:\ProgramData\X-Rite\eXact InkKeyControl", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
        public void TestGetFileWriterDirectoryWindows7PDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
        public void TestGetFileWriterDirectoryWindows7PDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
        public void TestGetFileWriterDirectoryWindows7PDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                // Like every Windows7 case in this group, this constructs a fresh helper inside
                // the block, so the default instance from SetupImpl never calls the getter here.
                Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-SE", _instance.GetFileWriterDirectory());
            });
        }

        [Test]
		public void TestGetFileWriterDirectoryWindows7PDCLE() {
			Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

			ReplayAndVerify(() => {
					_instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
					// This is the last written-output case. With SetupImpl's default inputs, it
					// expects the same string as the Windows7 PDCLE settings case, so the two
					// tests together show that the two folders coincide for these inputs.
					Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE", _instance.GetFileWriterDirectory());
			});
		}

        //*** Profile Output Directory Tests ***//

        [Test]
        public void TestGetProfileOutputDirectoryNonVistaOrNonWindows7()
        {
            // This case builds its own helper with the same inputs and base as the Vista
            // IntelliTrax case below, as in the written-output group. Both tests assert one string
            // and have to change together.
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
                // The profile folder is the settings folder plus a Profiles subfolder. For
                // example, C:\ProgrummDuta plus the vendor root, IntelliTrax and Profiles.
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\IntelliTrax\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaIntelliTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
                // Profiles is appended in the same place as LogFiles in the log group, directly
                // after the edition segment. The two getters therefore differ only in the final
                // folder name.
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\IntelliTrax\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaEasyTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\EasyTrax\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaZoneControl()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.ZONECONTROL, true);
                // The spaced ZONECONTROL segment is followed by Profiles and checked by exact
                // match, as in the log and written-output groups.
                Assert.AreEqual(@"C:\ProgrummDuta\X-Rite\eXact InkKeyControl\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaPDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                // With the second argument true and INTELLITRAX, the result is COLOR+ plus
                // Profiles. The next test expects the same result with the fourth argument true.
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\COLOR+\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaPDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\COLOR+\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaPDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                // The PDC-SE and PDC-LE profile folders differ only in the edition segment. The
                // Profiles suffix is the same for every edition.
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-SE\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryVistaPDCLE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgrummDuta");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
                // Worked example: C:\ProgrummDuta, then the root for the second argument true,
                // then PDC-LE for EASYTRAX with the fourth argument true, then Profiles.
                Assert.AreEqual(@"C:\ProgrummDuta\Belrero\PDC-LE\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7IntelliTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.INTELLITRAX, true);
                // From here on, the profile group uses C:\ProgramData throughout. Each Windows7
                // case matches its Vista twin's inputs, so only the base segment of the expected
                // strings changes.
                Assert.AreEqual(@"C:\ProgramData\X-Rite\IntelliTrax\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7EasyTrax()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.EASYTRAX, true);
                Assert.AreEqual(@"C:\ProgramData\X-Rite\EasyTrax\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7ZoneControl()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, false, Application.EApplicationType.ZONECONTROL, true);
                // This case and the Vista ZONECONTROL profile case cover both base values for an
                // application type that appears only with the second argument false.
                Assert.AreEqual(@"C:\ProgramData\X-Rite\eXact InkKeyControl\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7PDCSII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, false);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7PDCLiteII()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.INTELLITRAX, true);
                Assert.AreEqual(@"C:\ProgramData\Belrero\COLOR+\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7PDCSE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, false);
                // This checks PDC-SE with Profiles under the usual base. Together with the Vista
                // PDCSE profile case, it covers both base values for this edition.
                Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-SE\Profiles", _instance.GetProfileOutputDirectory());
            });
        }

        [Test]
        public void TestGetProfileOutputDirectoryWindows7PDCLE()
        {
            Expect.Call(_windowsHelperMock.GetProgramDataDirectory()).Return(@"C:\ProgramData");

            ReplayAndVerify(() =>
            {
                _instance = new FileLocationHelper(_windowsHelperMock, true, Application.EApplicationType.EASYTRAX, true);
                // Final case: the default-instance inputs under C:\ProgramData give the base, the
                // root, PDC-LE and Profiles. This has the same shape as the log result for these
                // inputs, with Profiles in place of LogFiles.
                Assert.AreEqual(@"C:\ProgramData\Belrero\PDC-LE\Profiles", _instance.GetProfileOutputDirectory());
            });
        }
	}
}
