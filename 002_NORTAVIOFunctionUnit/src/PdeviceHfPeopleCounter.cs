/*
 * Adds people counter operations to a pdevice element. Each call passes the module handle and
 * element pointer together with a caller-owned data object, whose native struct the C API reads or
 * fills by reference. Every method returns the native status without throwing, so callers should
 * check it before trusting the object.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// A single people counter pdevice element.
    /// </summary>
    public class PdeviceHfPeopleCounter : PdeviceElement
    {
        internal PdeviceHfPeopleCounter(int extModuleHandle, PdeviceElementSafeHandle safeHandle) :
            base(extModuleHandle, safeHandle) { }

        /// <summary>
        /// Resets the CPU of the people counter.
        /// </summary>
        public int resetCpu()
        {
            return NativeMethods.nortavio_FunctionUnit_PdeviceHfPeopleCounter_resetCpu(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr);
        }

        /// <summary>
        /// Reads the pdevice info.
        /// </summary>
        public int readInfo(PdeviceInfo info)
        {
            return NativeMethods.nortavio_FunctionUnit_PdeviceHfPeopleCounter_readInfo(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref info.internalPdeviceInfo);
        }

        /// <summary>
        /// Reads the device diagnostic.
        /// </summary>
        public int readDiagnostic(PdeviceHfPcDiag diag)
        {
            return NativeMethods.nortavio_FunctionUnit_PdeviceHfPeopleCounter_readDiagnostic(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref diag.internalPdeviceHfPcDiag);
        }

        /// <summary>
        /// Returns the counter values.
        /// </summary>
        public int getCounterValues(PdevicePeopleCounterValues values)
        {
            // Fills values in place. Check the status and values.isValid() afterwards, because the
            // object's address stays invalid until something writes it.
            return NativeMethods.nortavio_FunctionUnit_PdeviceHfPeopleCounter_getCounterValues(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref values.internalPdevicePeopleCounterValues);
        }

        /// <summary>
        /// Sets the counter values.
        /// </summary>
        public int setCounterValues(PdevicePeopleCounterValues values)
        {
            // Sends the four counters currently held in values. The setters on
            // PdevicePeopleCounterValues change only the object, so a typical sequence is
            // getCounterValues, then the setters, then this call.
            return NativeMethods.nortavio_FunctionUnit_PdeviceHfPeopleCounter_setCounterValues(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref values.internalPdevicePeopleCounterValues);
        }
    }
}
