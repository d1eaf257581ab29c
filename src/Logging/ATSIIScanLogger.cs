using System.Diagnostics;

namespace AlraLio.Utility.Logging
{
    /// <summary>
    /// The scan log: events and warnings go to the trace listeners.
    /// </summary>
    public static class ATSIIScanLogger
    {
        public static void LogEvent(string strMessage)
        {
            Trace.TraceInformation(strMessage);
        }

        public static void LogWarning(string strMessage)
        {
            Trace.TraceWarning(strMessage);
        }
    }
}
