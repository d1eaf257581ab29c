using System.ComponentModel;
using System.Windows.Forms;

namespace AlraLio.Utility
{
	/// <summary>
	/// Interface which runs a delegate on the thread that created an object.
	/// </summary>
	public interface ISynchronizedInvoker
	{
		/// <summary>
		/// obj supplies the target thread, as with ISynchronizeInvoke.Invoke and BeginInvoke.
		/// </summary>
		void ExecuteOnCreateThread(ISynchronizeInvoke obj, MethodInvoker del);
		void BeginExecuteOnCreateThread(ISynchronizeInvoke obj, MethodInvoker del);
	}
}
