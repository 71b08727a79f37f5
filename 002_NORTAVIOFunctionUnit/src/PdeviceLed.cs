/*
 * Adds LED module operations to a pdevice element. CPU reset, info and diagnostic reads, and
 * output setting go to the native API, with caller-owned data objects passed by reference. All
 * four methods return the native status unchanged.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// A single led pdevice element.
    /// </summary>
    public class PdeviceLed : PdeviceElement
    {
        internal PdeviceLed(int extModuleHandle, PdeviceElementSafeHandle safeHandle) :
            base(extModuleHandle, safeHandle) { }

        /// <summary>
        /// Resets the CPU of the led module.
        /// </summary>
        public int resetCpu()
        {
            return NativeMethods.nortavio_FunctionUnit_PdeviceLed_resetCpu(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr);
        }

        /// <summary>
        /// Reads the pdevice info.
        /// </summary>
        public int readInfo(PdeviceInfo info)
        {
            return NativeMethods.nortavio_FunctionUnit_PdeviceLed_readInfo(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref info.internalPdeviceInfo);
        }

        /// <summary>
        /// Reads the device diagnostic.
        /// </summary>
        public int readDiagnostic(PdeviceLedDiag diag)
        {
            // Fills diag in place; check the status and diag.isValid() before using its values.
            return NativeMethods.nortavio_FunctionUnit_PdeviceLed_readDiagnostic(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref diag.internalPdeviceLedDiag);
        }

        /// <summary>
        /// Sets the led output state.
        /// </summary>
        public int setOutput(PdeviceLedOutput value)
        {
            // The output object is passed as is. A cleared PdeviceLedOutput (mode -1) is not
            // filtered out here, so check isValid() first if that matters.
            return NativeMethods.nortavio_FunctionUnit_PdeviceLed_setOutput(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref value.internalPdeviceLedOutput);
        }
    }
}
