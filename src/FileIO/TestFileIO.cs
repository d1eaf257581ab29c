/*
 * Tests the library's File helpers and DirectoryEnsurer inside a fresh temporary folder from
 * TempDirectoryTest. Here the bare name File means the library's class, and System.IO.File is
 * written in full wherever the framework's class is meant.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace AlraLio.Utility.FileIO
{
	[TestFixture]
	public class TestFileIO : TempDirectoryTest
	{
		[Test]
		public void TestFile()
		{
			Directory.CreateDirectory(_tempDir);
			string readOnly = Path.Combine(_tempDir, "locked.txt");
			System.IO.File.WriteAllText(readOnly, "x");
			System.IO.File.SetAttributes(readOnly, FileAttributes.ReadOnly);
			// File.Delete removes a read-only file, and a second call on the file that is now gone
			// doesn't throw.
			File.Delete(readOnly);
			Assert.IsFalse(System.IO.File.Exists(readOnly));
			File.Delete(readOnly);

			// The characters /, : and ? each become a hyphen; an empty name is refused.
			Assert.AreEqual("a-b-c-d", File.ConvertToValidFilename("a/b:c?d"));
			Assert.Throws<ArgumentException>(() => File.ConvertToValidFilename(""));
			Assert.IsTrue(File.CheckAndTestFileCreation(Path.GetRandomFileName()));
			// A name the file system can't take makes CheckAndTestFileCreation return false rather
			// than throw.
			Assert.IsFalse(File.CheckAndTestFileCreation("a:b"));
			// A file of that name already in the application data folder is left as it was.
			string name = Path.GetRandomFileName();
			string existing = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
			System.IO.File.WriteAllText(existing, "user data");
			Assert.IsTrue(File.CheckAndTestFileCreation(name));
			Assert.AreEqual("user data", System.IO.File.ReadAllText(existing));
			System.IO.File.Delete(existing);
			Assert.IsTrue(new FileValidator().ContainsIllegalCharacters("a|b"));
			Assert.IsFalse(new FileValidator().ContainsIllegalCharacters("a b.txt"));
		}

		[Test]
		public void TestDirectoryEnsurer()
		{
			string file = Path.Combine(Path.Combine(_tempDir, "sub"), "file.txt");
			// EnsureDirectory takes a file path and creates only the file's folder, not the file.
			DirectoryEnsurer.EnsureDirectory(file);
			Assert.IsTrue(Directory.Exists(Path.Combine(_tempDir, "sub")));
			Assert.IsFalse(System.IO.File.Exists(file));

			DirectoryEnsurer ensurer = new DirectoryEnsurer(new DirectoryInfo(_tempDir));
			// EnsureSubDirectory returns the full path and can be called again on a folder that
			// already exists.
			Assert.AreEqual(Path.Combine(_tempDir, "logs"), ensurer.EnsureSubDirectory("logs"));
			Assert.AreEqual(Path.Combine(_tempDir, "logs"), ensurer.EnsureSubDirectory("logs"));
			Assert.IsTrue(Directory.Exists(Path.Combine(_tempDir, "logs")));
		}
	}
}
