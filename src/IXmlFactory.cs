using System.Text;
using System.Xml;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines our xml factory. Creates IXmlElement's, IXmlDocument's etc.
	/// It should abstract .NET's XmlDocument.
	/// </summary>
	public interface IXmlFactory
	{
		/// <summary>
		/// Function to create an IXmlDocument.
		/// </summary>
		/// <returns>The created IXmlDocument.</returns>
		IXmlDocument CreateDocument();

		/// <summary>
		/// Function to create an Xml Text Writer
		/// </summary>
		/// <param name="stream">Location to create the output</param>
		/// <param name="encoding">The type of encoding ie utf8</param>
		/// <returns>The XmlTextWriter object</returns>
		IXmlWriter CreateXmlTextWriter(IStream stream, System.Text.Encoding encoding);
	}
}
