/*
 * Wraps one UHF multiplexer node with the same split as the HF multiplexer. Firmware version and
 * channel queries throw on a nonzero native status. CPU reset, per-channel DC power switching and
 * the power reading return the native status for the caller to check. getPower fills a
 * caller-supplied FunitUhfPower in place, so its values mean something only after a successful
 * call, which FunitUhfPower.isValid reflects through its error flags. child resolves the element
 * on a given output channel through the FunitElement factory.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// A single UHF multiplexer function unit element.
    /// </summary>
    public class FunitUhfMuxSingle : FunitElement
    {
        internal FunitUhfMuxSingle(int extModuleHandle, FunitElementSafeHandle safeHandle) :
            base(extModuleHandle, safeHandle) { }

        /// <summary>
        /// Returns the firmware version.
        /// </summary>
        public FunitFirmwareVersion firmwareVersion()
        {
            // The native call writes into the struct held by fwVersion. On any nonzero status that
            // object is dropped and an exception is thrown instead.
            FunitFirmwareVersion fwVersion = new FunitFirmwareVersion();
            int ret = NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_firmwareVersion(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, ref fwVersion.internalFunitFirmwareVersion);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_FunitUHfMuxSingle_firmwareVersion");
            }
            return fwVersion;
        }

        /// <summary>
        /// Returns the child on the given output channel.
        /// </summary>
        public FunitElement child(int outChannel)
        {
            // The outChannel argument selects the child, and currentOutChannel is not consulted. A
            // negative value becomes a huge unsigned index through the ulong cast.
            IntPtr ptr = NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_child(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, (UIntPtr)(ulong)outChannel);
            return FunitElement.createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(ptr));
        }

        /// <summary>
        /// Returns the number of output channels.
        /// </summary>
        public ulong outChannelCount()
        {
            UIntPtr outputChannelCount = UIntPtr.Zero;
            int ret = NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_outChannelCount(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, out outputChannelCount);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_FunitUhfMuxSingle_outChannelCount");
            }
            return outputChannelCount.ToUInt64();
        }

        /// <summary>
        /// Returns the current output channel.
        /// </summary>
        public ulong currentOutChannel()
        {
            UIntPtr outputChannel = UIntPtr.Zero;
            int ret = NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_currentOutChannel(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, out outputChannel);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_FunitUhfMuxSingle_currentOutChannel");
            }
            // Widened to ulong, like outChannelCount, so the two results can be compared directly.
            return outputChannel.ToUInt64();
        }

        /// <summary>
        /// Sets the DC power supply to on/off for the selected output channel.
        /// </summary>
        public int setDcPowerSupply(ulong outChannel, bool on)
        {
            // The ulong channel is converted to UIntPtr and the bool is passed as is. The native
            // status comes back without any check.
            return NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_setDcPowerSupply(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, (UIntPtr)outChannel, on);
        }

        /// <summary>
        /// Resets the CPU.
        /// </summary>
        public int resetCpu()
        {
            return NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_resetCpu(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }

        /// <summary>
        /// Returns the power status.
        /// </summary>
        public int getPower(FunitUhfPower power)
        {
            // Fills power's internal struct in place. Check both the returned status and
            // power.isValid(), because a new FunitUhfPower starts with error flags of -1 and stays
            // invalid if nothing is written.
            return NativeMethods.nortavio_FunctionUnit_FunitUhfMuxSingle_getPower(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, ref power.internalFunitUhfPower);
        }

    }
}
