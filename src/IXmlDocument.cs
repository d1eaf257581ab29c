using System;
using System.IO;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines an xml document as necessary for desktop.
	/// It should abstract .NET's XmlDocument.
	/// </summary>
	public interface IXmlDocument
	{
		IXmlElement CreateElement(String name);
		bool DoesElementHaveAttribute(String elementName, String attribute);
		IXmlAttribute CreateAttribute(string name, string value);
		/// <summary>
		/// Loads from a path; the Stream overload below takes content that is already open.
		/// </summary>
		void Load(String filename);
		IXmlElement DocumentElement { get; }
		void  WriteContentTo(IXmlWriter writer);
		void RemoveElement(String name);
		void Load(Stream filestream);
	}
}
