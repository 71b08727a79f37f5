/*
 * Wraps a dual HF multiplexer. It reads firmware, looks up the child unit on an output channel,
 * and reports the number of output channel pairs and the current output channels 1 and 2. The
 * count and current-channel queries return through out parameters and throw on any nonzero status.
 * resetCpu and detect hand back the native status unchanged.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
	public class FunitHfMuxDual : FunitElement
	{
        internal FunitHfMuxDual(int extModuleHandle, FunitElementSafeHandle safeHandle) : base(extModuleHandle, safeHandle){
        }
		/// <summary>
		/// Same fill-by-reference pattern as the other firmwareVersion methods; any nonzero status
		/// throws.
		/// </summary>
		public FunitFirmwareVersion firmwareVersion()
		{
            FunitFirmwareVersion ret = new FunitFirmwareVersion();
            int status = NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_firmwareVersion(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                ref ret.internalFunitFirmwareVersion
            ); 
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitHfMuxDual_firmwareVersion"
                );
            }
            return ret;
        }
		/// <summary>
		/// Returns null when the native side returns a zero pointer. A unit that is found comes
		/// back as its matching subclass, typed as FunitElement.
		/// </summary>
		public FunitElement child(int outChannel)
		{
            IntPtr ptr = NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_child(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                (UIntPtr)outChannel
            );

            return createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(ptr));
        }
		public UInt64 outChannelPairCount()
		{
            // cnt starts at zero and is returned only after a zero status, so a zero count is a
            // real answer.
            UIntPtr cnt = UIntPtr.Zero;
            int status = NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_outChannelPairCount(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                out cnt
            ); 
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitHfMuxDual_outChannelPairCount"
                );
            }
            return cnt.ToUInt64();
        }
        /// <summary>
        /// Each of the two current-channel queries is its own native call, so the pair may be read
        /// at different moments.
        /// </summary>
        public UInt64 currentOutChannel1()
		{
            UIntPtr channel = UIntPtr.Zero;
            int status = NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel1(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                out channel
            ); 
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel1"
                );
            }
            return channel.ToUInt64();
        }
        /// <summary>
        /// Same as currentOutChannel1, but for the second channel; a nonzero status throws.
        /// </summary>
        public UInt64 currentOutChannel2()
		{
            UIntPtr channel = UIntPtr.Zero;
            int status = NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel2(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                out channel
            ); 
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel2"
                );
            }
            return channel.ToUInt64();
        }
        /// <summary>
        /// resetCpu and detect return the raw native status, with no checking here.
        /// </summary>
        public int resetCpu()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_resetCpu(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
        public int detect()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfMuxDual_detect(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }






    }
}
