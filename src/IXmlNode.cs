namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines a xml node necessary for desktop.
	/// It should abstract .NET's xml node.
	/// </summary>
	public interface IXmlNode
	{
		IXmlNodeList ChildNodes { get; }
		/// <summary>
		/// Takes an IXmlElement, so only elements, not text or other nodes, can be prepended.
		/// </summary>
		void PrependChild(IXmlElement element);
		string Name { get;}
	}
}
