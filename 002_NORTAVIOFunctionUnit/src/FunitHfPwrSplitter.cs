/*
 * Wraps an HF power splitter node. Its only operation resolves the element on a given output
 * channel through the native API and the shared FunitElement factory.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// An HF power splitter function unit element.
    /// </summary>
    public class FunitHfPwrSplitter : FunitElement
    {
        internal FunitHfPwrSplitter(int extModuleHandle, FunitElementSafeHandle safeHandle) :
            base(extModuleHandle, safeHandle) { }

        /// <summary>
        /// Returns the child on the given output channel.
        /// </summary>
        public FunitElement child(int outChannel)
        {
            // As with the multiplexers, the channel is not range-checked, and a negative int
            // becomes a very large unsigned value through the ulong cast.
            IntPtr ptr = NativeMethods.nortavio_FunctionUnit_FunitHfPwrSplitter_child(m_extModuleHandle, internalFunitElementSafeHandle.Ptr, (UIntPtr)(ulong)outChannel);
            return FunitElement.createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(ptr));
        }

    }
}
