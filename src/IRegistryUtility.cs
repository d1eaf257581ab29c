namespace AlraLio.Utility
{
	/// <summary>
	/// Interface for reading values from the registry.
	/// </summary>
	public interface IRegistryUtility
	{
		/// <summary>
		/// defaultValue is the fallback result, and its type also fixes T when none is given
		/// explicitly.
		/// </summary>
		T GetKeyValue<T>(string keyPath, string valueName, T defaultValue);
		string GetLocalMachineStringValue(string keyName, string valueName);
		string GetCurrentUserStringValue(string keyName, string valueName);
		string ProgramFilesFilePath { get; }
		string ProgramFilesX86FilePath { get; }
	}
}
