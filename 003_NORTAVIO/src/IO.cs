/*
 * Controls a reader's outputs and reads its inputs. setOutput copies the caller's OutputSetting
 * objects into a temporary native list for a single call. Input changes arrive in a native queue,
 * which popInItem drains one InputEventItem at a time and whose limits the queue methods manage.
 * All calls use the reader handle given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NORTAVIO
{
    /// <summary>
    /// Represents the input/output object for controlling of outputs and receiving of inputs.
    /// </summary>
    public class IO
    {
        /// <summary>
        /// Native reader handle for every call; the internal constructor sets it once.
        /// </summary>
        private int readerHandle;
        internal IO(int readerHandle) { this.readerHandle = readerHandle; }

        /// <summary>
        /// Sets one or more outputs.
        /// </summary>
        /// <param name="mode">Mode: IOMode</param>
        /// <param name="outputSettings">List of output settings.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int setOutput(byte mode, IList<OutputSetting> outputSettings)
        {
            var list = NativeMethods.nortavio_createOutputSettingList();
            // If the native list cannot be created, ErrorCode.OutOfMemory is returned and no output
            // command is sent.
            if (list == IntPtr.Zero)
                return ErrorCode.OutOfMemory;
            // The finally block destroys the native list on every path, including when an add or
            // the output call throws.
            try
            {
                // Each setting's struct is appended by ref. An empty outputSettings sends an empty
                // list, and a null one throws inside the try, so the list is still freed.
                foreach (var outputSetting in outputSettings)
                    NativeMethods.nortavio_OutputSettingList_add(list, ref outputSetting.internalOutputSetting);

                // The return value is computed before the finally block runs, so the list still
                // exists during the call.
                return NativeMethods.nortavio_io_setOutput(readerHandle, mode, list);
            } finally
            {
                NativeMethods.nortavio_destroyOutputSettingList(list);
            }
        }

        /// <summary>
        /// Gets and pops the next input event from the queue.
        /// </summary>
        /// <returns>The input event item if an item is available, else null.</returns>
        public InputEventItem popInItem()
        {
            Native_NORTAVIO_InputEventItem nativeInputEventItem = new Native_NORTAVIO_InputEventItem();
            int rc = NativeMethods.nortavio_io_popInItem(readerHandle, ref nativeInputEventItem);
            // A negative status throws, zero means no event was queued and null is returned, and a
            // positive value means the record was filled and the item is built over it.
            if (rc < 0)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_io_popInItem");
            else if (rc == 0)
                return null;
            else
                return new InputEventItem(ref nativeInputEventItem);
        }

        /// <summary>
        /// Switches the integrated buzzer and optical signaling of the RFID system with one command.
        /// </summary>
        /// <param name="on">On/Off</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int findReader(bool on)
        {
            return NativeMethods.nortavio_io_findReader(readerHandle, on);
        }
        
        /// <summary>
        /// Gets the currently set input value of an RFID system.
        /// </summary>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int getInput(out uint input)
        {
            // input is always assigned, so read it only after checking rc.
            uint value = 0;
            var rc = NativeMethods.nortavio_io_getInput(readerHandle, out value);
            input = value;
            return rc;
        }

        /// <summary>
        /// Clears the input queue if the RFID system has one (e.g. some UBR readers).
        /// </summary>
        public void clearInQueue()
        {
            // The native status is discarded, so this method never reports a failure.
            NativeMethods.nortavio_io_clearInQueue(readerHandle);
        }

        /// <summary>
        /// Sets the maximum number of input event items that are inserted into the queue.
        /// </summary>
        /// <param name="max">Maximum number, value is greater or equal to 1000</param>
        public void setInQueueMaxItemCount(ulong max)
        {
            // The status is discarded here as well; inQueueMaxItemCount reads the limit back.
            NativeMethods.nortavio_io_setInQueueMaxItemCount(readerHandle, (UIntPtr)max);
        }

        /// <summary>
        /// Gets the maximum number of items that can be inserted into the queue.
        /// </summary>
        /// <returns>The maximum number if >= 0, else an error number.</returns>
        public ulong inQueueMaxItemCount()
        {
            UIntPtr max = UIntPtr.Zero;
            int rc = NativeMethods.nortavio_io_inQueueMaxItemCount(readerHandle, out max);
            // Unlike the setters, the getters throw on a failed status, so a returned count is
            // never an error number.
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_io_inQueueMaxItemCount");
            return max.ToUInt64();
        }

        /// <summary>
        /// Gets the number of available input items in the queue of the RFID system.
        /// </summary>
        /// <returns>The number of items if >= 0, else an error number.</returns>
        public ulong inQueueItemCount()
        {
            UIntPtr count = UIntPtr.Zero;
            int rc = NativeMethods.nortavio_io_inQueueItemCount(readerHandle, out count);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_io_inQueueItemCount");
            return count.ToUInt64();
        }
    }
}
