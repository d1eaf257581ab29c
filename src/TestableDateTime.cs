namespace AlraLio.Utility
{
    using System;

    /// <summary>
    /// Class to provide access to DateTime functions to aid in testing.
    /// </summary>
    public class TestableDateTime : IDateTime
    {
        private readonly DateTime m_dateTime;

        #region Constructors

        /// <summary>
        /// The default constructor holds DateTime.MinValue; use Now to get the current time.
        /// </summary>
        public TestableDateTime()
        {
        }

        public TestableDateTime(DateTime dateTime)
        {
            m_dateTime = dateTime;
        }

        #endregion

        #region IDateTime Members

        /// <summary>
        /// Gets a <see cref="IDateTime"/> object that is set to the current date 
        /// and time on this computer, expressed as the local time.
        /// </summary>
        public IDateTime Now
        {
            get
            {
                // Each read gives a new snapshot, so two reads of Now can differ.
                return new TestableDateTime(DateTime.Now);
            }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
        }

        public long Ticks
        {
            get
            {
                return m_dateTime.Ticks;
            }
        }

        public int CompareTo(IDateTime time)
        {
            // Both Subtract(IDateTime) and this method cast the argument to TestableDateTime, so
            // any other IDateTime throws InvalidCastException.
            return m_dateTime.CompareTo(((TestableDateTime)time).DateTime);
        }

        public IDateTime Subtract(TimeSpan span)
        {
            return new TestableDateTime(m_dateTime.Subtract(span));
        }

        public TimeSpan Subtract(IDateTime time)
        {
            return m_dateTime.Subtract(((TestableDateTime)time).DateTime);
        }

        #endregion
    }
}
