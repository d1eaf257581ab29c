namespace AlraLio.Utility.AUI
{
	/// <summary>
	/// Status of the E-Licensing AUI.
	/// </summary>
	public enum ELicenseStatus : int
	{
		/// <summary>
		/// Member names double as resource keys in ResourceBundleELicenseStatus, so renaming one
		/// breaks its lookup.
		/// </summary>
		OCX_NOT_REGISTER		= -1,
		STATUS_ERROR			= 0,
		STATUS_EXPIRED			= 1,
		STATUS_EVALUATION		= 2,
		STATUS_LICENSED			= 3, 
	};
}
