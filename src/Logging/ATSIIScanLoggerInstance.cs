/*
 * Wraps the static ATSIIScanLogger in virtual instance methods: each call forwards its message
 * unchanged, and subclasses can override either method.
 */
using System.Windows.Forms;

namespace AlraLio.Utility.Logging
{
	/// <summary>
	/// Summary description for ATSIIScanLoggerInstance.
	/// </summary>
	public class ATSIIScanLoggerInstance
	{
		public virtual void LogEvent(string strMessage)
		{
			ATSIIScanLogger.LogEvent(strMessage);
		}

		public virtual void LogWarning(string strMessage)
		{
			ATSIIScanLogger.LogWarning(strMessage);
		}
	}
}
