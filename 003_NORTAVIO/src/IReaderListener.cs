/*
 * Callback interface for Async.startNotification: called when the reader has a new event.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Listener for reader notifications.
    /// </summary>
    public interface IReaderListener
    {
        void onNewRequest();
    }
}
