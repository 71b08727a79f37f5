/*
 * Wraps one HF multiplexer node of a function unit tree by forwarding every call to the native C
 * API. Each call passes the owning module handle and this element's native pointer. The query
 * methods for firmware version, channel count and current channel throw
 * UnexpectedReturnValueFromNativeMethodException on any nonzero status. The command methods for
 * CPU reset, detection and configuration pages hand the native status back unchanged for the
 * caller to check. child steps one level down the tree by turning the native pointer for an output
 * channel into a typed FunitElement through the base class factory.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// A single HF multiplexer function unit element.
    /// </summary>
    public class FunitHfMuxSingle : FunitElement
    {
        /// <summary>
        /// Internal, so only the library creates instances. The base class keeps the module handle
        /// and element handle, and every call below reuses them.
        /// </summary>
        internal FunitHfMuxSingle(int extModuleHandle, FunitElementSafeHandle safeHandle) :
            base(extModuleHandle, safeHandle) { }

        /// <summary>
        /// Returns the firmware version.
        /// </summary>
        public FunitFirmwareVersion firmwareVersion()
        {
            // The native call fills the struct inside this object in place, so the object is
            // returned only when the status is zero.
            FunitFirmwareVersion fwVersion = new FunitFirmwareVersion();
            int ret = NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_firmwareVersion(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, ref fwVersion.internalFunitFirmwareVersion);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_FunitHfMuxSingle_firmwareVersion");
            }
            return fwVersion;
        }

        /// <summary>
        /// Returns the child on the given output channel.
        /// </summary>
        public FunitElement child(int outChannel)
        {
            // The channel is not range-checked here. The cast through ulong turns a negative value
            // such as -1 into ulong.MaxValue before it reaches the native side.
            IntPtr ptr = NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_child(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, (UIntPtr)(ulong)outChannel);
            return FunitElement.createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(ptr));
        }

        /// <summary>
        /// Returns the number of output channels.
        /// </summary>
        public ulong outChannelCount()
        {
            UIntPtr outputChannelCount = UIntPtr.Zero;
            int ret = NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_outChannelCount(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, out outputChannelCount);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_FunitHfMuxSingle_outChannelCount");
            }
            // The UIntPtr is widened to ulong so the count has the same type in 32-bit and 64-bit
            // processes.
            return outputChannelCount.ToUInt64();
        }

        /// <summary>
        /// Returns the current output channel.
        /// </summary>
        public ulong currentOutChannel()
        {
            UIntPtr outputChannel = UIntPtr.Zero;
            int ret = NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_currentOutChannel(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, out outputChannel);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_FunitHfMuxSingle_currentOutChannel");
            }
            return outputChannel.ToUInt64();
        }

        /// <summary>
        /// Resets the CPU.
        /// </summary>
        public int resetCpu()
        {
            // Returns the native status as is and raises no exception, so the caller must handle a
            // nonzero value.
            return NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_resetCpu(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }

        /// <summary>
        /// Detects the multiplexer.
        /// </summary>
        public int detect()
        {
            return NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_detect(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }

        /// <summary>
        /// Reads a configuration page into the data buffer.
        /// </summary>
        public int readConfig(ulong page, DataBuffer data)
        {
            // The page number and the DataBuffer's native handle are passed through unchanged. The
            // native status is returned without being checked here.
            return NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_readConfig(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, (UIntPtr)page, data.handle);
        }

        /// <summary>
        /// Writes a configuration page from the data buffer.
        /// </summary>
        public int writeConfig(ulong page, DataBuffer data)
        {
            // Same pattern as readConfig: page and buffer handle go straight to the native side,
            // and the status comes back unchecked.
            return NativeMethods.nortavio_FunctionUnit_FunitHfMuxSingle_writeConfig(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, (UIntPtr)page, data.handle);
        }

    }
}
