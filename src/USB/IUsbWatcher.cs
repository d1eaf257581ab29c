/*
 * Raises UsbConnectionsChanged through a parameterless delegate when USB connections change.
 */
namespace AlraLio.Utility.USB {
    public delegate void UsbWatcherEvent();

    public interface IUsbWatcher {
        event UsbWatcherEvent UsbConnectionsChanged;
    }
}
