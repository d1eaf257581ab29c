using System;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines an xml element as necessary for desktop.
	/// It should abstract .NET's XmlElement.
	/// </summary>
	public interface IXmlElement
	{
		IXmlNode FirstChild { get; }
		IXmlAttributeCollection Attributes { get;}
		/// <summary>
		/// Write-only; content can be replaced but not read through this interface.
		/// </summary>
		String InnerText { set; }
		bool HasAttribute(string attributeName);
	}
}
