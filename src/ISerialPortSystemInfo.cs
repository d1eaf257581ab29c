namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which provides the serial ports available on the system.
	/// </summary>
	public interface ISerialPortSystemInfo
	{
		/// <summary>
		/// Wrapped so tests can supply a fixed list of port names.
		/// </summary>
		string[] GetAvailableSerialPorts();
	}
}
