using System;
using System.Xml;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which provides helper functions to manipulate xml.
	/// </summary>
	public interface IXmlHelper
	{
		/// <summary>
		/// Helper function for adding a node to an xml tree.
		/// </summary>
		/// <param name="parent">The parent to add to.</param>
		/// <param name="child">The child to add. (this child could have further children).</param>
		XmlNode AppendChildToNode(XmlNode parent, XmlNode child);

		/// <summary>
		/// Helper function to create an <see cref="XmlElement">XmlElement</see>.
		/// </summary>
		/// <param name="parent">The parent to create the element.</param>
		/// <param name="name">The name of element to create (e.g. 'foo' will be needed to create <foo>xxx</foo>).</param>
		/// <returns>The newly created XmlElement.</returns>
		XmlElement CreateElement(XmlElement parent, String name);
	}
}
