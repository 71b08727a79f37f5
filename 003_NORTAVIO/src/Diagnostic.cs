/*
 * Gives diagnostic access to one reader by passing its stored integer handle to native functions.
 * readReaderDiagnostic and readDiagnosticBuffer return the native result unchanged. Diagnostic
 * events held in a native queue are taken one at a time by popItem and wrapped as DiagEventItem
 * objects. The queue's size limit can be set and read and its item count read; those two getters
 * throw on any non-zero native status.
 */
using NORTAVIO.Utility;
using System;

namespace NORTAVIO
{
    using System;


    public class Diagnostic
    {
        /// <summary>
        /// Stored as given and never checked here; every native call receives it unchanged.
        /// </summary>
        private int readerHandle;

        internal Diagnostic(int readerHandle)
        {
            this.readerHandle = readerHandle;
        }

        /// <summary>
        /// Returns the obtained diagnostic status values and the reader info model.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public ReaderDiag data()
        {
            ReaderDiag readerDiag = new ReaderDiag();
            // The native function fills the ReaderDiag's field through the reference. No result is
            // checked here, so a failure on the native side is not reported as an exception by
            // this method.
            NativeMethods.nortavio_diagnostic_dataWithReport(this.readerHandle, ref readerDiag.readerDiagWithReport);
            return readerDiag;
        }

        /// <summary>
        /// Returns a diagnostic event.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public DiagEventItem popItem()
        {
            // Starts empty; the native call fills it only when an item is taken.
            Native_NORTAVIO_DiagEventItem item = new Native_NORTAVIO_DiagEventItem();
            int retVal = NativeMethods.nortavio_diagnostic_popItem(this.readerHandle, ref item);
            // A result of 1 means an item was taken, and 0 means the queue was empty, so null is
            // returned. Any other result throws, which means draining the queue is a loop that
            // calls this until null comes back.
            if (1 == retVal)
            {
                // ok
                return new DiagEventItem(ref item);
            }
            else if (0 == retVal)
            {
                // is empty
                return null;
            }

            throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_diagnostic_popDiagStatusItem");
        }

        /// <summary>
        /// Receive the eight diagnostic bytes of the reader.
        /// </summary>
        /// <returns>==0 Reader response false; !=0 Reader response OK</returns>
        /// <exception cref="System.Exception">System.Exception</exception>
        public int readReaderDiagnostic()
        {
            // The native result is returned unchanged rather than turned into an exception.
            return NativeMethods.nortavio_diagnostic_readReaderDiagnostic(this.readerHandle);
        }

        /// <summary>
        /// Reads a diagnostic buffer with status values.
        /// </summary>
        /// <param name="dataSets">The number of the returned status data sets.</param>
        /// <returns>==0 Reader response false; !=0 Reader response OK.</returns>
        /// <exception cref="System.Exception">System.Exception</exception>
        public int readDiagnosticBuffer(System.UInt64 dataSets)
        {
            // The count is converted to UIntPtr; in a 32-bit process a value above UInt32.MaxValue
            // throws OverflowException before any native call.
            return NativeMethods.nortavio_diagnostic_readDiagnosticBuffer(this.readerHandle, new UIntPtr(dataSets));
        }

        /// <summary>
        /// Clear the diagnostic buffer in the reader.
        /// </summary>
        /// <returns>!=0 if succeeded, 0 if failed.</returns>
        public int clearDiagnosticBuffer()
        {
            return NativeMethods.nortavio_diagnostic_clearDiagnosticBuffer(this.readerHandle);
        }

        /// <summary>
        /// Clear the diagnostic events in the queue.
        /// </summary>
        public void clearQueue()
        {
            NativeMethods.nortavio_diagnostic_clearQueue(this.readerHandle);
        }

        /// <summary>
        /// Sets the queue size.
        /// </summary>
        /// <param name="max">The queue size.</param>
        /// <exception cref="System.Exception">
        /// </exception>
        public void setQueueMaxItemCount(UInt64 max)
        {
            // Same UIntPtr conversion as readDiagnosticBuffer, with the same overflow rule in a
            // 32-bit process.
            NativeMethods.nortavio_diagnostic_setQueueMaxItemCount(this.readerHandle, new UIntPtr(max));
        }

        /// <summary>
        /// Returns the queue size.
        /// </summary>
        /// <returns>The queue size.</returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public UInt64 queueMaxItemCount()
        {
            UIntPtr max = UIntPtr.Zero;
            // max is written through the out parameter and used only when the result is 0; any
            // other result throws.
            int retVal = NativeMethods.nortavio_diagnostic_queueMaxItemCount(this.readerHandle, out max);
            if (retVal != ErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_diagnostic_queueMaxItemCount");
            }

            return max.ToUInt64();
        }

        /// <summary>
        /// Returns the count of recorded diagnostic events.
        /// </summary>
        /// <returns>The queue size.</returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public UInt64 queueItemCount()
        {
            UIntPtr count = UIntPtr.Zero;
            // Same status rule as queueMaxItemCount: count is used only when the result is 0.
            int retVal = NativeMethods.nortavio_diagnostic_queueItemCount(this.readerHandle, out count);
            if (retVal != ErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_diagnostic_queueItemCount");
            }

            return count.ToUInt64();
        }
    }
}
