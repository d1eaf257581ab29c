namespace AlraLio.Utility
{
    using System;
    using System.Collections;
    using System.IO;

    /// <summary>
    /// General compareTo method used for sorting inbox's by the creation time of the file.  The object passed in to the compare MUST
    /// be a FileInfo object.
    /// </summary>
    public class ComparerFileInfoCreationTime : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Orders two FileInfo objects oldest creation time first, for use with ArrayList.Sort; any
        /// other type throws ArgumentException.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (!(x is FileInfo))
            {
                throw new ArgumentException("First Argument is not a FileInfo object.");
            }

            if (!(y is FileInfo))
            {
                throw new ArgumentException("Second Argument is not a FileInfo object.");
            }

            var fileInfo1 = (FileInfo) x;
            var fileInfo2 = (FileInfo) y;
            var timeStamp1 = fileInfo1.CreationTime;
            var timeStamp2 = fileInfo2.CreationTime;

            return Compare(timeStamp1, timeStamp2);
        }

        #endregion

        /// <summary>
        /// Subclasses can override this to change the ordering, for example to sort newest first,
        /// without repeating the type checks.
        /// </summary>
        protected virtual int Compare(DateTime timeStamp1, DateTime timeStamp2)
        {
            return DateTime.Compare(timeStamp1, timeStamp2);
        }
    }
}
