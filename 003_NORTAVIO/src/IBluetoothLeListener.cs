/*
 * Callback interface for BluetoothLeManager.startDiscover: called on Bluetooth LE discovery events.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Listener for Bluetooth LE discovery events.
    /// </summary>
    public interface IBluetoothLeListener
    {
        void onBluetoothLeEvent();
    }
}
