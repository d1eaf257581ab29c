using System.Collections.Generic;
using System.Collections;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines an xml attribute as necessary for desktop.
	/// It should abstract .NET's XmlAttributeCollection.
	/// </summary>
	public interface IXmlAttributeCollection : IEnumerable
	{
		/// <summary>
		/// Enumeration comes from non-generic IEnumerable, so items arrive as object.
		/// </summary>
		void Append(IXmlAttribute attribute);
	}
}
