namespace AlraLio.Utility
{
	/// <summary>
	/// Creates IStream objects.
	/// </summary>
	public interface IStreamFactory
	{
		/// <summary>
		/// The result is IDisposable, so wrap it in a using block.
		/// </summary>
		IStream CreateMemoryStream();
	}
}
