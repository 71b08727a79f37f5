/*
 * Base class for devices found on the pdevice bus. It pairs a module handle with a native element
 * handle, and every call forwards both to the C API. createPdeviceElement is the factory Pdevice
 * uses: it asks the native side for the type code and builds the matching subclass, so callers
 * downcast to PdeviceHfPeopleCounter or PdeviceLed according to type(). Equality means the same
 * native pointer within the same module, so wrappers from separate lookups compare equal when they
 * carry the same pointer.
 */
using System;
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// An element of the device list.
    /// </summary>
    public class PdeviceElement
    {
        /// <summary>
        /// The type is undefined (Returned for protocol errors or broken elements).
        /// </summary>
        public const int TypeNone = 0;
        /// <summary>
        /// Codes 1 and 3 are the only types the factory below maps to subclasses.
        /// </summary>
        public const int TypeHfPeopleCounter = 1;
        public const int TypeLed = 3;

        internal PdeviceElementSafeHandle internalPdeviceElementSafeHandle;

        internal int m_extModuleHandle;

        internal PdeviceElement(int extModuleHandle, PdeviceElementSafeHandle handle)
        {
            m_extModuleHandle = extModuleHandle;
            internalPdeviceElementSafeHandle = handle;
        }

        public override bool Equals(object obj)
        {
            var otherObj = obj as PdeviceElement;
            if (otherObj == null)
            {
                return false;
            }
            // Compares the module handle and the native pointer. The handle objects themselves may
            // be different instances.
            return (otherObj.m_extModuleHandle == m_extModuleHandle && otherObj.internalPdeviceElementSafeHandle.Ptr == internalPdeviceElementSafeHandle.Ptr);
        }

        public override int GetHashCode()
        {
            // Uses only the pointer, which stays consistent with Equals because equal objects
            // always share the pointer.
            return internalPdeviceElementSafeHandle.Ptr.GetHashCode();
        }

        /// <summary>
        /// Returns the address of this element.
        /// </summary>
        public PdeviceAddress address()
        {
            PdeviceAddress pdeviceAddress = new PdeviceAddress();
            int ret = NativeMethods.nortavio_FunctionUnit_PdeviceElement_address(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, ref pdeviceAddress.internalPdeviceAddress);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceElement_address");
            }
            return pdeviceAddress;
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Returns the type of this element.
        ///
        /// The return value can be mapped using the type constants (in the reference section):
        ///
        /// * **0:** There is an error or the object is invalid. The function success reason is undefined. ({@link TypeNone})
        /// * **1:** Indicates a valid pdevice HF People Counter.
        ///
        /// **Note to developers:** You can increase the size of the table any time together with notes about the new devices. The numbers must be crosschecked with the firmware/device maintainer.
        ///
        /// ++WIKI
        /// </summary>
        public int type()
        {
            // Queries the native side on every call instead of reading a cached value.
            return NativeMethods.nortavio_FunctionUnit_PdeviceElement_type(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr);
        }

        public virtual string typeToString()
        {
            // The builder's capacity of 1024 is passed as the buffer size, which tells the native
            // side how much it may write.
            var stringBuilder = new System.Text.StringBuilder(1024);
            int ret = NativeMethods.nortavio_FunctionUnit_PdeviceElement_typeToString(m_extModuleHandle, internalPdeviceElementSafeHandle.Ptr, stringBuilder, (UIntPtr)stringBuilder.Capacity);
            if (ret != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceElement_typeToString");
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Creates the pdevice element subobject like {@link Pdevice}.
        /// </summary>
        internal static PdeviceElement createPdeviceElement(int extModuleHandle, PdeviceElementSafeHandle nativeHandle)
        {
            // A zero pointer means no element, so null is returned without calling the native API.
            if (nativeHandle.Ptr == IntPtr.Zero)
            {
                return null;
            }
            int type = NativeMethods.nortavio_FunctionUnit_PdeviceElement_type(extModuleHandle, nativeHandle.Ptr);
            // On a negative type the handle is disposed before throwing, because no wrapper will
            // take ownership of it.
            if (type < 0)
            {
                nativeHandle.Dispose();
                throw new UnexpectedReturnValueFromNativeMethodException(type, "nortavio_FunctionUnit_PdeviceElement_type");
            }
            PdeviceElement pdeviceElement;
            switch (type)
            {
                case TypeHfPeopleCounter:
                    pdeviceElement = new PdeviceHfPeopleCounter(extModuleHandle, nativeHandle);
                    break;
                case TypeLed:
                    pdeviceElement = new PdeviceLed(extModuleHandle, nativeHandle);
                    break;
                // Any other code disposes the handle and throws, including TypeNone (0) and 2. For
                // example, a native type of 2 produces the message "Unknown pdevice element type
                // '2'".
                default:
                    nativeHandle.Dispose();
                    throw new Exception("Unknown pdevice element type '" + type + "'");
            }
            return pdeviceElement;
        }

    }
}
