/*
 * Builds and queries the native tree of add-on units attached to the reader's RF channels. Each
 * create method asks the native side to add one kind of unit on a channel, either a reader channel
 * or one belonging to a parent element. It then wraps the returned pointer through
 * FunitElement.createFunitElement, which picks the subclass from the native type code. The list
 * queries copy native element lists into new managed wrappers. The remaining calls clear the tree,
 * count reader channels and switch channel DC power, all through the handle that ExtensionModule
 * passes in.
 */
using NORTAVIO.Internal;
using System;
using System.Collections.Generic;

namespace NORTAVIO.FunctionUnit
{
	public class Funit
	{
        /// <summary>
        /// Handle value copied from ExtensionModule; this class never creates or destroys it.
        /// </summary>
        int m_extModuleHandle = 0;

        internal Funit(int extModuleHandle) {
            m_extModuleHandle = extModuleHandle;
        }
        /// <summary>
        /// A null parentElement becomes a zero pointer, which is how the create calls are told
        /// there is no parent element.
        /// </summary>
        static IntPtr getParentPtr(FunitElement parentElement) {
            if (parentElement != null) {
                return parentElement.internalFunitElementSafeHandle.Ptr;
            }
            return IntPtr.Zero;
        }

		/// <summary>
		/// Any nonzero status throws. On success the text is read from the buffer before the using
		/// block frees it.
		/// </summary>
		public String summary()
		{
            using (NortavioStringBuffer s = new NortavioStringBuffer())
            {
                int status = NativeMethods.nortavio_FunctionUnit_funit_summary(m_extModuleHandle, s.Ptr);
                if (status != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_funit_summary"
                    );
                }

                return s.getString();
            }
        }
        /// <summary>
        /// A zero native pointer comes back as null, because createFunitElement returns null for it
        /// and casting null does not throw. If the native type code names another kind of unit, the
        /// cast throws InvalidCastException.
        /// </summary>
        public FunitHfMuxSingle createHfMuxSingle_1to8(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createHfMuxSingle_1to8(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitHfMuxSingle) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		/// <summary>
		/// Returns the same wrapper class as the 1-to-8 variant. Only the native create call
		/// differs, so the two cannot be told apart by their C# type.
		/// </summary>
		public FunitHfMuxSingle createHfMuxSingle_1to5(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createHfMuxSingle_1to5(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitHfMuxSingle) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		/// <summary>
		/// Works like the other create methods: null for a zero pointer, and InvalidCastException
		/// if the native type code is not TypeHfMuxDual.
		/// </summary>
		public FunitHfMuxDual createHfMuxDual_1to4(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createHfMuxDual_1to4(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitHfMuxDual) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		public FunitHfPwrSplitter createHfPwrSplitter(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createHfPwrSplitter(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitHfPwrSplitter) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		public FunitHfAntDynamic createHfAntDynamic(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createHfAntDynamic(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitHfAntDynamic) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		public FunitHfAntStatic createHfAntStatic(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createHfAntStatic(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitHfAntStatic) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		/// <summary>
		/// UHF counterpart of the single multiplexer create calls, with the same null and cast
		/// behaviour.
		/// </summary>
		public FunitUhfMuxSingle createUhfMuxSingle_1to8(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createUhfMuxSingle_1to8(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitUhfMuxSingle) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		public FunitUhfAntStatic createUhfAntStatic(
            int parentChannel,
            FunitElement parentElement = null
        )
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_createUhfAntStatic(
                m_extModuleHandle,
                (UIntPtr)parentChannel,
                getParentPtr(parentElement)
            );
            return (FunitUhfAntStatic) FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		/// <summary>
		/// Returns the element the native side reports for this reader channel, or null when it
		/// returns a zero pointer.
		/// </summary>
		public FunitElement firstParent(int channel)
		{
            FunitElementSafeHandle nativeHandle = NativeMethods.nortavio_FunctionUnit_Funit_firstParent(
                m_extModuleHandle,
                (UIntPtr)channel
            );
            return FunitElement.createFunitElement(m_extModuleHandle, nativeHandle);
        }

		/// <summary>
		/// Only a negative status counts as failure, so a zero or positive value leads on to the
		/// copy. The native list buffer is disposed when the using block ends, but each element
		/// pointer is first wrapped in its own FunitElementSafeHandle. Repeated calls therefore
		/// give new wrapper objects, which still compare equal through FunitElement.Equals because
		/// it compares pointers.
		/// </summary>
		public List<FunitElement> allAntennas()
		{
            using (NortavioFunitElementList list = new NortavioFunitElementList())
            {
                int status = NativeMethods.nortavio_FunctionUnit_Funit_allAntennas(
                    m_extModuleHandle,
                    list.handle.Ptr
                );
                if (status < 0) {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_lastErrorStatusText"
                    );
                }
                List<FunitElement> ret = new List<FunitElement>();
                // The size is read once, and an empty list gives an empty result rather than null.
                uint size = list.size();
                for (uint i = 0; i < size; i++) {
                    IntPtr elementPtr = list.getItem(i);
                    ret.Add(FunitElement.createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(elementPtr)));
                }
                return ret;
            }
        }

		/// <summary>
		/// Same copy pattern as allAntennas, with its own native query.
		/// </summary>
		public List<FunitElement> allFirstParents()
		{
            using (NortavioFunitElementList list = new NortavioFunitElementList())
            {
                int status = NativeMethods.nortavio_FunctionUnit_Funit_allFirstParents(
                    m_extModuleHandle,
                    list.handle.Ptr
                );
                if (status < 0) {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_allFirstParents"
                    );
                }
                List<FunitElement> ret = new List<FunitElement>();
                uint size = list.size();
                for (uint i = 0; i < size; i++) {
                    IntPtr elementPtr = list.getItem(i);
                    ret.Add(FunitElement.createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(elementPtr)));
                }
                return ret;
            }
        }
        public void removeAllUnits()
		{
            int status = NativeMethods.nortavio_FunctionUnit_Funit_removeAllUnits(m_extModuleHandle);
            // Any nonzero status throws, unlike the list queries, which accept positive values.
            if (status != FunitErrorCode.Ok) {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_Funit_removeAllUnits"
                );
            }
        }
		public int readerRfChannelCount()
		{
            int cnt = NativeMethods.nortavio_FunctionUnit_Funit_readerRfChannelCount(m_extModuleHandle);
            // A negative count throws, and zero is returned as a valid count.
            if (cnt < 0) {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    cnt,
                    "nortavio_FunctionUnit_Funit_readerRfChannelCount"
                );
            }
            return cnt;
        }
        /// <summary>
        /// Returns the native status unchecked. The channel is passed as a plain int, not as a
        /// UIntPtr like the parentChannel of the create methods.
        /// </summary>
        public int setReaderRfChannelDcPowerSupply(int channel, bool on)
		{
            return NativeMethods.nortavio_FunctionUnit_Funit_setReaderRfChannelDcPowerSupply(m_extModuleHandle, channel, on);
        }
    }
}
