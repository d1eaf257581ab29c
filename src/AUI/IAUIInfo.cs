using AlraLio.Utility.AUI;

namespace AlraLio.Utility.AUI
{
	/// <summary>
	/// This interface provides information about the AUI.
	/// </summary>
	public interface IAUIInfo
	{
		ELicenseStatus LicenseStatus
		{
			get;
			set;
		}

		/// <summary>
		/// Held as a string rather than a number, so callers must parse it.
		/// </summary>
		string RemainingDays
		{
			get;
			set;
		}

		int AppLevel
		{
			get;
			set;
		}
	}
}
