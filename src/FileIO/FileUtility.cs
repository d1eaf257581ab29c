/*
 * Thin wrappers over System.IO path, file and directory calls behind the IFileUtility and
 * IDirectory interfaces, so callers can swap in other implementations. DirectoryInstance wraps a
 * directory's last write time in TestableDateTime. The NUnit fixture tests FileUtility against
 * real files: SetUp creates a fresh random temporary directory containing one empty file, and
 * TearDown deletes that directory with all its contents.
 */
namespace AlraLio.Utility.FileIO
{
    using System;
    using System.IO;
    using NUnit.Framework;

    public class FileUtility : IFileUtility
    {
        public string GetParentDirectory(string name)
        {
            return Path.GetDirectoryName(name);
        }

        public string GetShortFileName(string name)
        {
            return Path.GetFileName(name);
        }

        public string RemoveExtension(string name)
        {
            var extension = Path.GetExtension(name);

            if (extension.Length > 0)
            {
                // Cuts at the last occurrence of the extension, so only the final extension goes:
                // "test.txt.txt" gives "test.txt", and a name without an extension is returned
                // unchanged.
                name = name.Substring(0, name.LastIndexOf(extension));
            }

            return name;
        }

        public string CombinePath(string directory, string name)
        {
            return Path.Combine(directory, name);
        }

        public bool DirectoryExists(string name)
        {
            return Directory.Exists(name);
        }

        public void DeleteDirectory(string name, bool recursive)
        {
            Directory.Delete(name, recursive);
        }

        public void CreateDirectory(string name)
        {
            Directory.CreateDirectory(name);
        }

        public void WriteFile(string name, string contents)
        {
            System.IO.File.WriteAllText(name, contents);
        }

        public void DeleteFile(string name)
        {
            System.IO.File.Delete(name);
        }

        public string GetFileContentsAsString(string path)
        {
            // The reader is disposed when the method returns, closing the file.
            using (var streamReader = new StreamReader(path))
            {
                return streamReader.ReadToEnd();
            }
        }

        public bool IsFile(string path)
        {
            // Same as FileExists, so a path naming a directory returns false.
            return FileExists(path);
        }

        public bool FileExists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }

    public class DirectoryInstance : IDirectory
    {
        public string[] GetDirectories(string target)
        {
            return Directory.GetDirectories(target);
        }

        public IDateTime GetLastWriteTime(string target)
        {
            // Wraps the time so callers get an IDateTime rather than a DateTime.
            return new TestableDateTime(Directory.GetLastWriteTime(target));
        }

        public void Delete(string target, bool recursive)
        {
            Directory.Delete(target, recursive);
        }
    }

    [TestFixture]
    public class TestFileUtility
    {
        private FileUtility _target;
        private string _tempDir;
        private string _tempFile;

        [SetUp]
        public void SetUp()
        {
            // A random name under the temp path keeps each test's files apart from other runs.
            _tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_tempDir);
            _tempFile = Path.Combine(_tempDir, Path.GetRandomFileName());
            // Leaves an empty file in the directory so parent-directory lookups have a real file
            // to work on.
            System.IO.File.WriteAllBytes(_tempFile, new byte[0]);
            _target = new FileUtility();
        }

        [TearDown]
        public void TearDown()
        {
            // test_DeleteDirectory already removes the directory, so the existence check keeps
            // TearDown from failing there.
            if (Directory.Exists(_tempDir))
            {
                Directory.Delete(_tempDir, true);
            }
        }

        [Test]
        public void test_GetParentDirectory()
        {
            Assert.AreEqual(_tempDir, _target.GetParentDirectory(_tempFile));

            var temp = Path.GetTempPath();
            // GetTempPath ends with a separator, which GetDirectoryName does not return, so it is
            // dropped before comparing.
            temp = temp.Substring(0, temp.Length - 1);
            //remove trailing \

            Assert.AreEqual(temp, _target.GetParentDirectory(_tempDir));
        }


        [Test]
        public void test_GetShortFileName()
        {
            var helloWorld = Path.Combine(_tempDir, "hello_world.txt");
            System.IO.File.WriteAllBytes(_tempFile, new byte[0]);
            // GetFileName works on the string alone, so hello_world.txt need not exist.
            Assert.AreEqual("hello_world.txt", _target.GetShortFileName(helloWorld));
        }

        [Test]
        public void test_RemoveExtension()
        {
            Assert.AreEqual("test", _target.RemoveExtension("test"));
            Assert.AreEqual("test", _target.RemoveExtension("test.txt"));
            // Only the last extension is removed.
            Assert.AreEqual("test.txt", _target.RemoveExtension("test.txt.txt"));
            Assert.AreEqual("c:\\test", _target.RemoveExtension("c:\\test.txt"));
        }

        [Test]
        [Platform("Win")]
        public void test_CombinePath()
        {
            Assert.AreEqual("hello\\test.txt", _target.CombinePath("hello", "test.txt"));
            Assert.AreEqual("hello\\test.txt", _target.CombinePath("hello\\", "test.txt"));
            Assert.AreEqual("hello\\world\\test.txt", _target.CombinePath("hello\\world", "test.txt"));
        }

        [Test]
        public void test_DirectoryExists()
        {
            Assert.IsTrue(_target.DirectoryExists(_tempDir));
            Assert.IsFalse(_target.DirectoryExists(Path.Combine(_tempDir, "test")));
        }

        [Test]
        public void test_DeleteDirectory()
        {
            Assert.IsTrue(Directory.Exists(_tempDir));
            _target.DeleteDirectory(_tempDir, true);

            Assert.IsFalse(Directory.Exists(_tempDir));
        }

        [Test]
        public void test_CreateDirectory()
        {
            var dir = Path.Combine(_tempDir, Path.GetRandomFileName());
            Assert.IsFalse(Directory.Exists(dir));

            _target.CreateDirectory(dir);
            Assert.IsTrue(Directory.Exists(dir));
        }


        [Test]
        public void test_WriteFile()
        {
            var text = "hello world";
            var fileName = Path.Combine(_tempDir, "test_file.txt");
            _target.WriteFile(fileName, text);

            Assert.AreEqual(text, System.IO.File.ReadAllText(fileName));
        }
    }
}
