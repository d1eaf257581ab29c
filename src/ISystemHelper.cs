using System.Drawing;
using System.IO;
using System.Reflection;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which wraps system calls for images and resources.
	/// </summary>
	public interface ISystemHelper
	{
		/// <summary>
		/// Grouped here so image and resource access can be faked in tests.
		/// </summary>
		Bitmap CreateBitmap(Stream stream);
		void SaveImage(Image logo, string file);
		Stream GetResourceStreamFromAssembly(Assembly assembly, string resourceName);
	}
}
