using System.Collections.Generic;
using System.Collections;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines a indexing into a list of xmlnodes necessary for desktop.
	/// It should abstract .NET's XmlNodeList class.
	/// </summary>
	public interface IXmlNodeList : IEnumerable
	{
		/// <summary>
		/// Pairs with Count for indexed loops; the list is also enumerable through IEnumerable.
		/// </summary>
		IXmlNode Item(int index);
		int Count { get; }
	}
}
