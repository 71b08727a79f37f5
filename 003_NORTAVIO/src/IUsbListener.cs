/*
 * Callback interface for UsbManager.startDiscover: called when a USB reader appears or goes.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Listener for USB discovery events.
    /// </summary>
    public interface IUsbListener
    {
        void onUsbEvent();
    }
}
