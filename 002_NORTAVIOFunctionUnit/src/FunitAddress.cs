/*
 * Holds one function-unit address as the native side fills it in: a list of channel numbers, a
 * description, and a cursor for walking the list. readerOutput returns the first entry, and each
 * nextFunitOutput call returns the next one, until the list runs out and UnknownChannel comes
 * back.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
    public class FunitAddress
    {
        public const UInt64 UnknownChannel = UInt64.MaxValue;
        internal Native_NORTAVIO_FunctionUnit_FunitAddress internalFunitAddress;
        public FunitAddress()
        {
            // A fresh cursor sits at the largest index, one step before index 0. A first
            // nextFunitOutput call wraps it back to 0 and returns the first channel.
            internalFunitAddress.m_idx = UIntPtr.MaxValue;
            internalFunitAddress.m_channelsSize = UIntPtr.Zero;
            internalFunitAddress.m_description = "";
        }
		public void clear()
		{
            internalFunitAddress.m_channelsSize = UIntPtr.Zero;
            internalFunitAddress.m_description = "";
        }
        public bool isValid()
		{
            return ((UInt64)internalFunitAddress.m_channelsSize) != 0;
        }
        /// <summary>
        /// Resets the cursor to 0. Example with channels {2, 5}: readerOutput gives 2,
        /// nextFunitOutput gives 5, and the call after that gives UnknownChannel. With no channels,
        /// the first call already gives UnknownChannel.
        /// </summary>
        public UInt64 readerOutput()
		{
            internalFunitAddress.m_idx = (UIntPtr)0;
            int idx = (int)internalFunitAddress.m_idx;
            if (idx >= (int)internalFunitAddress.m_channelsSize)
            {
                return UnknownChannel;
            }
            return (UInt64)internalFunitAddress.m_channels[idx];
        }
        public UInt64 nextFunitOutput()
		{
            UInt64 nIdx = (UInt64)internalFunitAddress.m_idx;
            nIdx++;
            internalFunitAddress.m_idx = (UIntPtr)nIdx;
            int idx = (int)nIdx;
            if (idx >= (int)internalFunitAddress.m_channelsSize)
            {
                return UnknownChannel;
            }
            return (UInt64)internalFunitAddress.m_channels[idx];
        }

		public String toString()
		{
            using (NortavioStringBuffer s = new NortavioStringBuffer())
            {
                int status = NativeMethods.nortavio_FunctionUnit_FunitAddress_toString(ref internalFunitAddress, s.Ptr);
                if (status != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_FunitAddress_toString"
                    );
                }

                return s.getString();
            }
        }
        public String description()
		{
            return internalFunitAddress.m_description;
        }

    }
}
