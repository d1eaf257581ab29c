/*
 * Provides an inbox whose accepted file extensions come from the caller instead of being fixed by
 * a subclass; the base class uses them to filter the folder's files and sort them by creation
 * time.
 */
namespace AlraLio.Utility
{
    using System;

    public class GenericInbox : InboxBase
    {
        private string[] m_strFileExtensions;

        #region Constructors

        public GenericInbox(string strRootDir, string strDirectoryName, string[] strFileExtensions)
            : base(strRootDir, strDirectoryName)
        {
            // The base constructor has already created the directory before this check runs, so a
            // null array throws but still leaves the folder on disk.
            if (strFileExtensions == null)
            {
                throw new ArgumentNullException("strFileExtensions");
            }

            m_strFileExtensions = strFileExtensions;
        }

        public GenericInbox(string directory, string[] strFileExtensions)
            : base(directory)
        {
            if (strFileExtensions == null)
            {
                throw new ArgumentNullException("strFileExtensions");
            }

            m_strFileExtensions = strFileExtensions;
        }

        /// <summary>
        /// Leaves the extension array null, so a subclass must override GetValidFileExtensions
        /// before files are listed.
        /// </summary>
        protected GenericInbox()
            : base()
        {
        }

        #endregion

        #region IInbox Members

        public override string[] GetValidFileExtensions()
        {
            // Returns the caller's array itself, so later changes to that array change which files
            // are accepted.
            return m_strFileExtensions;
        }

        #endregion
    }
}
