namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which defines an xml writwe for desktop.
	/// It should abstract .NET's XmlWriter.
	/// </summary>
	public interface IXmlWriter
	{
		/// <summary>
		/// Mirrors XmlWriter.Flush, the only member this abstraction exposes.
		/// </summary>
		void Flush();
	}
}
