/*
 * Controls the native application log of one reader and drains its message queue. startLogging
 * passes the caller's AppLoggingParam struct by ref, stopLogging ends the logging, and
 * appendLogMessage adds application text to the same stream. popItem takes one native item at a
 * time, copies its text into a managed string and always frees the item. The queue methods read or
 * set the queue limits.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Represents the application logging object.
    /// This object allows to log the messages of the NORTAVIO software components
    /// outside of the native NORTAVIO DLL using callbacks.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Native reader handle; the internal constructor sets it once.
        /// </summary>
        private int readerHandle;
        internal Log(int readerHandle) { this.readerHandle = readerHandle; }

        /// <summary>
        /// Starts the application logging with specified logging paramter object
        /// that contains the callback information.
        /// </summary>
        /// <param name="param">Logging paramter object</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int startLogging(AppLoggingParam param)
        {
            // The parameter struct is passed by ref, so param must be non-null; the status is
            // returned, not thrown.
            return NativeMethods.nortavio_log_startLogging(readerHandle, ref param.internalAppLoggingParam);
        }

        /// <summary>
        /// Pops the next item from the queue.
        /// </summary>
        /// <returns>The log message or null if the queue is empty.</returns>
        public string popItem()
        {
            IntPtr item = IntPtr.Zero;
            // A negative status throws; zero or a null item pointer means the queue is empty, and
            // null is returned.
            int rc = NativeMethods.nortavio_log_popItem(readerHandle, out item);
            if (rc < 0)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_log_popItem");
            else if (rc == 0 || item == IntPtr.Zero)
                return null;
            else
            {
                // From here on this method holds the native item and must free it exactly once,
                // which the finally block ensures.
                try
                {
                    IntPtr message = IntPtr.Zero;
                    // The text pointer is fetched from the item. A failed status throws, but the
                    // item is still freed.
                    rc = NativeMethods.nortavio_log_popItemGetText(item, out message);
                    if (rc != ErrorCode.Ok)
                        throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_log_popItemGetText");
                    // The UTF-8 text is copied into a managed string before the finally block
                    // runs, so it is read while the item is still allocated.
                    return NortavioStringList.intPtrToUtf8String(message);
                }
                finally
                {
                    // Runs on success and on both exception paths, so a popped item is always
                    // released.
                    NativeMethods.nortavio_log_popItemFree(item);
                }
            }
        }

        /// <summary>
        /// Stops the currently running application logging.
        /// </summary>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int stopLogging()
        {
            return NativeMethods.nortavio_log_stopLogging(readerHandle);
        }

        /// <summary>
        /// Appends a message to application logging.
        /// This may be helpful to write messages about the current application state
        /// using the same logging callback functions.
        /// </summary>
        /// <param name="message">Message text.</param>
        public void appendLogMessage(string message)
        {
            // The native status is discarded, so this method never reports a failure.
            NativeMethods.nortavio_log_appendLogMessage(readerHandle, message);
        }



        /// <summary>
        /// Clears the queue of the application logging.
        /// </summary>
        public void clearQueue()
        {
            NativeMethods.nortavio_log_clearQueue(readerHandle);
        }

        /// <summary>
        /// Sets the maximum number of items that are inserted into the queue
        /// of the application logging.
        /// <param name="max">Maximum number, maximum is >= 1000</param>
        /// </summary>
        public void setQueueMaxItemCount(ulong max)
        {
            // The status is discarded; queueMaxItemCount reads the limit back.
            NativeMethods.nortavio_log_setQueueMaxItemCount(readerHandle, (UIntPtr)max);
        }

        /// <summary>
        /// Gets the maximum number of items that can be inserted into the queue
        /// of the application logging.
        /// </summary>
        /// <returns>The maximum number if >= 0, else an error number.</returns>
        public ulong queueMaxItemCount()
        {
            UIntPtr max = UIntPtr.Zero;
            int rc = NativeMethods.nortavio_log_queueMaxItemCount(readerHandle, out max);
            // The getters throw on a failed status, so a returned count is never an error number.
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_log_queueMaxItemCount");
            return max.ToUInt64();
        }

        /// <summary>
        /// Gets the number of available items in the queue of the application logging.
        /// </summary>
        /// <returns>The number of items if >= 0, else an error number.</returns>
        public ulong queueItemCount()
        {
            UIntPtr count = UIntPtr.Zero;
            int rc = NativeMethods.nortavio_log_queueItemCount(readerHandle, out count);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_log_queueItemCount");
            return count.ToUInt64();
        }
    }
}
