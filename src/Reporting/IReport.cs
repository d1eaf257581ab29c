/*
 * Runs a report with a parent window and returns its name.
 */
using System.Windows.Forms;

namespace AlraLio.Utility.Reporting {
    public interface IReport {

        void Run(IWin32Window parent);
        string GetName();
    }
}
