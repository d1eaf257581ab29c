/*
 * Represents a folder that files are dropped into, created on construction if absent, and lists
 * the names of the files that end in one of the subclass's extensions, oldest creation time first.
 * Subclasses supply only the extension list; matching ignores case, and sorting uses the
 * creation-time comparer made in each public-path constructor.
 */
namespace AlraLio.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Base class for all Inbox's.
    /// </summary>
    public abstract class InboxBase
    {
        /// <summary>
        /// The application's startup folder, read once when the class is first used.
        /// </summary>
        public static readonly string ROOT_DIRECTORY_STR = System.Windows.Forms.Application.StartupPath;
        protected DirectoryInfo m_dir;
        protected ComparerFileInfoCreationTime m_comparer;

        /// <summary>
        /// Returns a string array of the valid file extensions for this directory.  Ex: .cxf, .fms, .it8
        /// </summary>
        /// <returns>Array of strings - the extensions</returns>
        public abstract string[] GetValidFileExtensions();

        #region Constructors

        protected InboxBase()
        {
        }

        protected InboxBase(string directory)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            m_dir = new DirectoryInfo(directory);
            m_comparer = new ComparerFileInfoCreationTime();
        }

        protected InboxBase(string strRootDir, string strDirectoryName)
        {
            if (strRootDir == null)
            {
                throw new ArgumentNullException("strRootDir");
            }

            if (strDirectoryName == null)
            {
                throw new ArgumentNullException("strDirectoryName");
            }

            // The parts are joined with a literal backslash instead of Path.Combine, so a root
            // that already ends in a separator gives a doubled one.
            var path = strRootDir + "\\" + strDirectoryName;

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            m_dir = new DirectoryInfo(path);
            m_comparer = new ComparerFileInfoCreationTime();
        }

        #endregion

        protected virtual ArrayList FindValidFiles(FileInfo[] allFiles)
        {
            var validFiles = new ArrayList();
            string file;
            var extensions = GetValidFileExtensions();

            for (var i = 0; i < allFiles.Length; i++)
            {
                file = allFiles[i].Name.ToLower();

                for (var j = 0; j < extensions.Length; j++)
                {
                    // A name that matches more than one extension is added once per match, for
                    // example extensions ".cxf" and "cxf" both match "a.cxf" and list it twice. An
                    // extension without a dot matches any name ending in those letters.
                    if (file.EndsWith(extensions[j].ToLower()))
                    {
                        validFiles.Add(allFiles[i]);
                    }
                }
            }

            return validFiles;
        }

        #region IInbox Members

        public virtual string GetInboxPath()
        {
            return m_dir.FullName;
        }

        public virtual List<string> GetInboxFileNamesSortedByTimeStamp()
        {
            // Recreates the folder if it was deleted after construction, so GetFiles below does
            // not throw DirectoryNotFoundException.
            if (!Directory.Exists(m_dir.FullName))
            {
                m_dir = new DirectoryInfo(m_dir.FullName);
                m_dir.Create();
            }

            var allFiles = m_dir.GetFiles();
            var validFiles = FindValidFiles(allFiles);

            // ArrayList.Sort is not stable, so files with equal creation times can come out in any
            // order.
            validFiles.Sort(m_comparer);

            var fileList = new List<string>();

            for (var i = 0; i < validFiles.Count; i++)
            {
                // Only bare file names are returned; combine them with GetInboxPath to get full
                // paths.
                fileList.Add(((FileInfo) validFiles[i]).Name);
            }

            return fileList;
        }

        #endregion
    }
}
