/*
 * Returns the serial numbers of connected USB instruments for a USB id.
 */
using System.Collections.Generic;

namespace AlraLio.Utility.USB {
    public interface IXRUsbFinder {
        List<int> GetSerialNumberOfUsbInstrumentsConnected(int usbId);
    }
}
