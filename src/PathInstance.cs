/*
 * Forwards file-name stripping to System.IO.Path behind the IPath interface.
 */
using System.IO;

namespace AlraLio.Utility
{
    public class PathInstance : IPath
    {
        public string GetFileNameWithoutExtension(string target)
        {
            return Path.GetFileNameWithoutExtension(target);
        }
    }
}
