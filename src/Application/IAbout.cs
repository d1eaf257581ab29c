/*
 * Defines an about-dialog view that callers fill through write-only properties and listen to
 * through events for visibility changes, register requests and edits to the AUI string. Because it
 * extends ISynchronizeInvoke, callers can marshal these updates onto the view's own thread.
 */
using System;
using System.ComponentModel;

namespace AlraLio.Utility.Application {
    public interface IAbout : ISynchronizeInvoke {
    	event Action VisibleChangedEvent;
		event Action RegisterRequestEvent;
        event Action<string> AUIChangedEvent;

    	string ApplicationName { set; }
        string ApplicationVersion { set; }
        string AUI { set; }
        string RemainingDays { set; }
        string LicenseStatus { set; }
        bool RegisterInformationVisible { set; }
        bool AllowAUIEdit { set; }
        bool RegisterVisible { set; }

        void BroadcastError(Exception ex);
        void ShowMessage(string strMessage, string strTitle);
        void ShowCopyright(bool show);
    }

}
