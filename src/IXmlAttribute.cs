using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines an xml attribute as necessary for desktop.
	/// It should abstract .NET's XmlAttribute.
	/// </summary>
	public interface IXmlAttribute
	{
		/// <summary>
		/// Write-only; reading the value back is not part of this abstraction.
		/// </summary>
		String Value { set; }
	}
}
