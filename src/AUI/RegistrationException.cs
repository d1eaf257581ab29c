using System;

namespace AlraLio.Utility.AUI
{
	/// <summary>
	/// Summary description for RegistrationException.
	/// </summary>
	public class RegistrationException :  Exception
	{
		/// <summary>
		/// Carries a message only; no inner exception is passed on.
		/// </summary>
		public RegistrationException(string strError) : base(strError)
		{
		}
	}
}
