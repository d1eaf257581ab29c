/*
 * Holds TempDirectoryTest, the base that gives each test a temporary folder path, and
 * TestUtilities. TestUtilities tests many small helpers of the library's root namespace one by
 * one, against files under that folder, stubs or the trace listeners. The tests share only the
 * folder path and, in the event test, the fixture's own event Named.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Utility.Application;
using AlraLio.Utility.Globalization;
using AlraLio.Utility.Keyboard;
using AlraLio.Utility.Logging;

namespace AlraLio.Utility
{
	/// <summary>
	/// Gives each test a fresh folder name under %temp%, not yet created, and deletes the folder
	/// after the test.
	/// </summary>
	public abstract class TempDirectoryTest
	{
		protected string _tempDir;

		[SetUp]
		public void SetUp()
		{
			// Only the name is made here; a test creates the folder itself or lets the code under
			// test create it.
			_tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		}

		[TearDown]
		public void TearDown()
		{
			// The check comes first because a test may never have created the folder.
			if (Directory.Exists(_tempDir))
			{
				Directory.Delete(_tempDir, true);
			}
		}
	}

	/// <summary>
	/// The helpers in the library's root: inbox, data folders, events, text, files by culture,
	/// keyboard maps, the scan log and time.
	/// </summary>
	[TestFixture]
	public class TestUtilities : TempDirectoryTest
	{
		[Test]
		public void TestGenericInbox()
		{
			// Extensions are matched regardless of case: .CXF takes second.cxf and third.cxf, .it8
			// takes first.IT8, and skip.txt is left out.
			GenericInbox inbox = new GenericInbox(_tempDir, "Inbox", new[] { ".CXF", ".it8" });
			string folder = inbox.GetInboxPath();
			Assert.IsTrue(Directory.Exists(folder));
			foreach (string name in new[] { "second.cxf", "skip.txt", "first.IT8", "third.cxf" })
			{
				System.IO.File.WriteAllText(Path.Combine(folder, name), name);
				// The pause gives each file a distinct timestamp, so sorting by time gives the
				// order of writing.
				Thread.Sleep(20);
			}
			Assert.AreEqual(new[] { "second.cxf", "first.IT8", "third.cxf" }, inbox.GetInboxFileNamesSortedByTimeStamp().ToArray());

			Directory.Delete(folder, true);
			// When the inbox folder is gone, the call creates it again and returns an empty list.
			Assert.AreEqual(0, inbox.GetInboxFileNamesSortedByTimeStamp().Count);
			Assert.IsTrue(Directory.Exists(folder));
			// The comparer throws ArgumentException when an argument is not a FileInfo.
			Assert.Throws<ArgumentException>(() => new ComparerFileInfoCreationTime().Compare("a", new FileInfo(folder)));
		}

		[Test]
		public void TestFileLocationHelper()
		{
			WindowsHelper windowsHelper = MockRepository.GenerateStub<WindowsHelper>();
			// The stubbed program data folder makes every path below land inside the temporary
			// folder.
			windowsHelper.Stub(x => x.GetProgramDataDirectory()).Return(_tempDir);
			FileLocationHelper helper = new FileLocationHelper(windowsHelper, false, EApplicationType.ZONECONTROL, false);

			string backups = Path.Combine(Path.Combine(Path.Combine(_tempDir, "X-Rite"), "eXactAutoScan"), "DatabaseBackups");
			// Asking for the backup folder also creates it.
			Assert.AreEqual(backups, helper.GetDatabaseBackupDirectory());
			Assert.IsTrue(Directory.Exists(backups));
			Assert.AreEqual(Path.Combine(_tempDir, "X-Rite", "eXact InkKeyControl", "CustomTargetsOutput"), helper.GetCustomTargetsOutputDirectory());
			Assert.AreEqual("Default.cxf", helper.GetDefaultFileWriterFileName("cxf"));
			// With the second constructor argument set to true, asking for the log folder throws a
			// plain Exception.
			Assert.Throws<Exception>(() => new FileLocationHelper(windowsHelper, true, EApplicationType.ZONECONTROL, false).GetLogFileDirectory());
			Assert.IsNotEmpty(new WindowsHelper().GetProgramDataDirectory());
		}

		/// <summary>
		/// EventHandlerHelper attaches handlers to and detaches them from this event by name,
		/// through the fixture object passed to it.
		/// </summary>
		public event GenericEventWithStringHandler Named;

		[Test]
		public void TestEventHandlers()
		{
			string heard = null;
			GenericEventWithStringHandler handler = s => heard = s;
			EventHandlerHelper helper = new EventHandlerHelper(this);
			helper.AddHandler("Named", handler);
			GenericEventWithStringHandlerHelper.FireEvent(Named, "added");
			Assert.AreEqual("added", heard);
			helper.RemoveHandler("Named", handler);
			// Removing the only handler leaves the event null, and firing a null event does
			// nothing.
			Assert.IsNull(Named);
			GenericEventWithStringHandlerHelper.FireEvent(Named, "nobody hears this");
			Assert.AreEqual("added", heard);
			// A name that the object has no event for makes AddHandler throw
			// NullReferenceException.
			Assert.Throws<NullReferenceException>(() => helper.AddHandler("Missing", handler));
		}

		[Test]
		public void TestFormattedStringBuilder()
		{
			FormattedStringBuilder builder = new FormattedStringBuilder(2);
			// Each level indents two spaces: b sits at one level and c at two. AppendFormat adds
			// no line break, so after two Outdents d goes on c's line, and the next line starts at
			// level zero.
			builder.AppendLine("a").Indent().AppendLine("b").Indent().AppendFormat("{0};", "c").Outdent().Outdent().AppendLine("d");
			Assert.AreEqual("a" + Environment.NewLine + "  b" + Environment.NewLine + "    c;d" + Environment.NewLine, builder.ToString());
			// Outdenting below zero is caught only on the next append, which throws
			// ArgumentOutOfRangeException.
			builder.Outdent();
			Assert.Throws<ArgumentOutOfRangeException>(() => builder.AppendLine("e"));
		}

		[Test]
		public void TestTranslatedFileFinder()
		{
			foreach (string folder in new[] { "fr-CA", "fr", "default" })
			{
				Directory.CreateDirectory(Path.Combine(_tempDir, folder));
				System.IO.File.WriteAllText(Path.Combine(Path.Combine(_tempDir, folder), folder + ".txt"), folder);
				System.IO.File.WriteAllText(Path.Combine(Path.Combine(_tempDir, folder), "help.txt"), folder);
			}
			// Files are sought in the full culture folder, then its language folder, then the
			// default folder. help.txt exists in all three and comes from fr-CA, fr.txt comes from
			// fr, and default.txt comes only from default.
			TranslatedFileFinder finder = new TranslatedFileFinder(new CultureInfo("fr-CA"), _tempDir, Path.Combine(_tempDir, "default"));
			Assert.AreEqual("fr-CA", System.IO.File.ReadAllText(finder.GetTranslatedFile("help.txt")));
			Assert.AreEqual("fr", System.IO.File.ReadAllText(finder.GetTranslatedFile("fr.txt")));
			Assert.AreEqual("default", System.IO.File.ReadAllText(finder.GetTranslatedFile("default.txt")));
			ApplicationException missing = Assert.Throws<ApplicationException>(() => finder.GetTranslatedFile("none.txt"));
			Assert.AreEqual("Could not find file none.txt.", missing.Message);
		}

		[Test]
		public void TestKeyboardMap()
		{
			string[] normal = { "a" }, shift = { "A" }, controlAlt = { "@" };
			KeyboardMap map = new KeyboardMap(normal, shift, controlAlt);
			Assert.AreSame(normal, map.GetKeys(EKeyboardCombination.NORMAL));
			Assert.AreSame(shift, map.GetKeys(EKeyboardCombination.SHIFT));
			Assert.AreSame(controlAlt, map.GetKeys(EKeyboardCombination.CONTROL_ALT));
			// A value outside the three combinations gives null, while a null key array is refused
			// at construction.
			Assert.IsNull(map.GetKeys((EKeyboardCombination)7));
			Assert.Throws<ArgumentNullException>(() => new KeyboardMap(normal, null, controlAlt));
		}

		[Test]
		public void TestScanLogger()
		{
			StringWriter log = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(log);
			Trace.Listeners.Add(listener);
			try
			{
				ATSIIScanLoggerInstance logger = new ATSIIScanLoggerInstance();
				logger.LogEvent("scan started");
				logger.LogWarning("tile dirty");
				// The listener is flushed so the StringWriter holds the text before it is read.
				listener.Flush();
			}
			finally
			{
				// The listener is removed in finally so it doesn't keep collecting trace output
				// from later tests.
				Trace.Listeners.Remove(listener);
			}
			// The text has the Information and Warning forms of trace output, each with event id
			// 0.
			StringAssert.Contains("Information: 0 : scan started", log.ToString());
			StringAssert.Contains("Warning: 0 : tile dirty", log.ToString());
		}

		[Test]
		public void TestTestableDateTime()
		{
			TestableDateTime noon = new TestableDateTime(new DateTime(2026, 12, 18, 12, 0, 0));
			// Subtracting a TimeSpan gives a new IDateTime three hours earlier; subtracting an
			// IDateTime gives the TimeSpan between the two.
			IDateTime morning = noon.Subtract(TimeSpan.FromHours(3));
			Assert.AreEqual(new DateTime(2026, 12, 18, 9, 0, 0).Ticks, morning.Ticks);
			Assert.AreEqual(TimeSpan.FromHours(3), noon.Subtract(morning));
			Assert.Greater(noon.CompareTo(morning), 0);
			Assert.Less(morning.CompareTo(noon), 0);
			// The parameterless constructor holds DateTime.MinValue.
			Assert.AreEqual(DateTime.MinValue, new TestableDateTime().DateTime);
		}
	}
}
