/*
 * Declares one method returning a file name without its extension.
 */
namespace AlraLio.Utility
{
	public interface IPath
	{
		string GetFileNameWithoutExtension(string target);
	}
}
