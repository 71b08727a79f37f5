/*
 * Gives access to the pdevice bus attached to one module, identified by the integer module handle
 * that every native call receives. createAllDevices scans the bus to create the devices. Devices
 * are then reached by address, or by calling firstDevice once and nextDevice repeatedly, with each
 * result typed by PdeviceElement.createPdeviceElement. A second group of methods manages the
 * people counter event queue under the same handle: items are popped one at a time, and the
 * queue's size limit can be read and set. Most calls throw on a nonzero native status, but
 * createAllDevices returns its status to the caller.
 */
using System;
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Device enumeration and management.
    /// 
    /// PDEVICE is a bus system for addressing multiple SELRETEC ELECTRONIC stand-alone products.
    /// </summary>
    public class Pdevice
    {

        /// <summary>
        /// The only state in this object. The position that nextDevice advances is not held here,
        /// so it is kept on the native side for this handle.
        /// </summary>
        private int m_extModuleHandle;

        /// <summary>
        /// Internal, so callers receive instances from the library for an existing module handle
        /// rather than building them.
        /// </summary>
        internal Pdevice(int extModuleHandle)
        {
            m_extModuleHandle = extModuleHandle;
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Returns a device list overview.
        ///
        /// Note: The summary may contain all device informations {@link Pdevice}.
        /// ++WIKI
        /// </summary>
        public string summary()
        {
            // The buffer lives until the using block ends, which is after getString has produced
            // the returned string.
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                int ret = NativeMethods.nortavio_FunctionUnit_pdevice_summary(m_extModuleHandle, buffer.Ptr);
                if (ret != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_pdevice_summary");
                }
                return buffer.getString();
            }
        }

        /// <summary>
        /// Removes all pdevice elements.
        /// </summary>
        public void removeAllDevices()
        {
            int ret = NativeMethods.nortavio_FunctionUnit_pdevice_removeAllDevices(m_extModuleHandle);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_pdevice_removeAllDevices");
            }
        }

        /// <summary>
        /// Returns the pdevice element for a given address.
        /// </summary>
        public PdeviceElement deviceByAddress(PdeviceAddress address)
        {
            // The address struct is passed by reference. If the native side returns a zero
            // pointer, the result is null rather than an exception.
            var nativeHandle = NativeMethods.nortavio_FunctionUnit_pdevice_deviceByAddress(m_extModuleHandle, ref address.internalPdeviceAddress);
            return PdeviceElement.createPdeviceElement(m_extModuleHandle, nativeHandle);
        }

        /// <summary>
        /// Returns the first device.
        /// </summary>
        public PdeviceElement firstDevice()
        {
            // A zero pointer from the native side becomes null, which lets a loop over firstDevice
            // and nextDevice stop.
            var nativeHandle = NativeMethods.nortavio_FunctionUnit_pdevice_firstDevice(m_extModuleHandle);
            return PdeviceElement.createPdeviceElement(m_extModuleHandle, nativeHandle);
        }

        /// <summary>
        /// Returns the next device.
        /// </summary>
        public PdeviceElement nextDevice()
        {
            // Takes no argument, so the position it advances lives natively. The element goes
            // through the same typing and null rules as firstDevice.
            var nativeHandle = NativeMethods.nortavio_FunctionUnit_pdevice_nextDevice(m_extModuleHandle);
            return PdeviceElement.createPdeviceElement(m_extModuleHandle, nativeHandle);
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Returns an event from the people counter event queue, if available.
        ///
        /// The event queue is provided, if {@link createAllDevices} was called with active input masking and {@link readDiagnosticAfterInit} was set to true.
        ///
        /// The order of the people counter event call is FIFO (first in first out).
        ///
        /// The maximum size of the queue can be people counter events can be limited {@link setPeopleCounterQueueMaxCount}.
        /// ++WIKI
        /// </summary>
        public PeopleCounterEventItem popPeopleCounterItem()
        {
            // The item is allocated first because the native call fills its struct in place.
            PeopleCounterEventItem peopleCounterEventItem = new PeopleCounterEventItem();
            int ret = NativeMethods.nortavio_FunctionUnit_pdevice_popPeopleCounterItem(m_extModuleHandle, ref peopleCounterEventItem.internalPeopleCounterEventItem);
            // There are three outcomes. A negative status throws, zero returns null, and any
            // positive status returns the filled item. For example, a zero status gives the caller
            // null, which is not an error.
            if (ret < 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_pdevice_popPeopleCounterItem");
            }
            if (ret == 0)
            {
                return null;
            }
            return peopleCounterEventItem;
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Scans the RS485 bus and creates all pdevice elements with their correct type. The addresses used in the scans are usually 1 to 8. You can also define the addresses for the scanning process with filtering options.
        /// ++WIKI
        /// </summary>
        public int createAllDevices()
        {
            // Returns the native status as is instead of throwing.
            return NativeMethods.nortavio_FunctionUnit_pdevice_createAllDevices(m_extModuleHandle);
        }

        // functions for people counter only

        /// <summary>
        /// Clears the people counter event queue.
        /// </summary>
        public void clearPeopleCounterQueue()
        {
            // No status is checked here.
            NativeMethods.nortavio_FunctionUnit_pdevice_clearPeopleCounterQueue(m_extModuleHandle);
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Sets the limit on how many elements the people counter event can be contain without the oldest event being dropped.
        ///
        /// Note:
        ///
        /// * Setting the limit is thread safe.
        /// * The limit only applies to future events. If you increase the queue by a new limit the old limit still applies at first.
        /// * A limit of 0 will remove any possible event element in the queue immediately and it will never collect new events until the limit is increased by calling this function again.
        /// ++WIKI
        /// </summary>
        public void setPeopleCounterQueueMaxCount(ulong max)
        {
            // The ulong limit is converted to UIntPtr to match the native size type.
            NativeMethods.nortavio_FunctionUnit_pdevice_setPeopleCounterQueueMaxCount(m_extModuleHandle, (UIntPtr)max);
        }

        /// <summary>
        /// Returns the maximum queue size.
        /// </summary>
        public ulong maxPeopleCounterQueueCount()
        {
            UIntPtr max = UIntPtr.Zero;
            int ret = NativeMethods.nortavio_FunctionUnit_pdevice_maxPeopleCounterQueueCount(m_extModuleHandle, out max);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_pdevice_maxPeopleCounterQueueCount");
            }
            // Throws on any nonzero status, otherwise widens the native size value to ulong.
            return max.ToUInt64();
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Returns the size of queue elements for people counter events.
        ///
        /// Remarks:
        ///
        /// * The event queue is provided, if {@link createAllDevices} was called with active input masking and {@link readDiagnosticAfterInit} was set to true.
        /// * Use {@link maxPeopleCounterQueueCount} to get the maximum limit and {@link setPeopleCounterQueueMaxCount} to change it.
        /// ++WIKI
        /// </summary>
        public ulong peopleCounterQueueCount()
        {
            UIntPtr count = UIntPtr.Zero;
            int ret = NativeMethods.nortavio_FunctionUnit_pdevice_peopleCounterQueueCount(m_extModuleHandle, out count);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_pdevice_peopleCounterQueueCount");
            }
            // Reads the current number of queued events. Comparing it with
            // maxPeopleCounterQueueCount shows how close the queue is to its limit.
            return count.ToUInt64();
        }

    }
}
