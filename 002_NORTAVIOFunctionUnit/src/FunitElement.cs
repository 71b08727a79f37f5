/*
 * Base wrapper for one unit in the native tree, holding the extension-module handle and a safe
 * handle to the native element. Its shared queries call into the native side with both handles.
 * The static createFunitElement is where native pointers become managed objects. It reads the
 * native type code and builds the matching subclass, so every create, child, parent and list call
 * returns objects of the right kind.
 */
using NORTAVIO.Internal;
using System;
using System.Collections.Generic;
using System.Text;

namespace NORTAVIO.FunctionUnit
{
	public class FunitElement
	{
        /// <summary>
        /// Codes returned by the native type query. createFunitElement maps each of them except
        /// TypeNone to a subclass.
        /// </summary>
        public const int TypeNone = 0;
        public const int TypeHfMuxSingle = 1;
        public const int TypeHfMuxDual = 2;
        public const int TypeHfPwrSplitter = 3;
        public const int TypeHfAntDynamic = 4;
        public const int TypeHfAntStatic = 5;
        public const int TypeUhfMuxSingle = 10;
        public const int TypeUhfAntStatic = 11;

        public const UInt64 UnknownChannel = UInt64.MaxValue;

        internal int m_extModuleHandle = 0;
        internal FunitElementSafeHandle internalFunitElementSafeHandle;
        /// <summary>
        /// Internal, so wrappers are built inside this library, normally through
        /// createFunitElement.
        /// </summary>
        internal FunitElement(int extModuleHandle, FunitElementSafeHandle handle) {
            m_extModuleHandle = extModuleHandle;
            internalFunitElementSafeHandle = handle;
        }
        /// <summary>
        /// The native call fills the new address's struct by reference. Any nonzero status throws,
        /// and the address is not returned.
        /// </summary>
        public FunitAddress address()
        {
            FunitAddress ret = new FunitAddress();
            int status = NativeMethods.nortavio_FunctionUnit_FunitElement_address(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                ref ret.internalFunitAddress
            ); 
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitElement_address"
                );
            }
            return ret;
        }
		/// <summary>
		/// Only a negative status throws. Every returned pointer gets a new wrapper, so the result
		/// never holds the same objects as an earlier call.
		/// </summary>
		public List<FunitElement> elementPath()
		{
            using (NortavioFunitElementList list = new NortavioFunitElementList())
            {
                int status = NativeMethods.nortavio_FunctionUnit_FunitElement_elementPath(
                    m_extModuleHandle,
                    internalFunitElementSafeHandle.Ptr,
                    list.handle.Ptr
                );
                if (status < 0) {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_lastErrorStatusText"
                    );
                }
                List<FunitElement> ret = new List<FunitElement>();
                uint size = list.size();
                for (uint i = 0; i < size; i++) {
                    IntPtr elementPtr = list.getItem(i);
                    ret.Add(createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(elementPtr)));
                }
                return ret;
            }
        }
        public UInt64 parentChannel()
		{
            int channel = NativeMethods.nortavio_FunctionUnit_FunitElement_parentChannel(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr
            );
            // A negative native result is an error code and throws; otherwise the value is widened
            // to UInt64.
            if (channel < 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    channel,
                    "nortavio_FunctionUnit_FunitElement_parentChannel"
                );
            }
            return (UInt64)channel;
        }
        /// <summary>
        /// A zero pointer from the native side gives null, because createFunitElement returns null
        /// for it.
        /// </summary>
        public FunitElement parentElement()
		{
            IntPtr parentElementPtr = NativeMethods.nortavio_FunctionUnit_FunitElement_parentElement(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr
            );
            return createFunitElement(m_extModuleHandle, new FunitElementSafeHandle(parentElementPtr));
        }
        /// <summary>
        /// Returns the raw code unchecked. Negative values are errors, as createFunitElement treats
        /// them.
        /// </summary>
        public int type()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitElement_type(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
        
		/// <summary>
		/// Gives the native side a 1024-character buffer together with its capacity. A nonzero
		/// status throws.
		/// </summary>
		public virtual String typeToString()
		{
            StringBuilder sb = new StringBuilder(1024);

            int status = NativeMethods.nortavio_FunctionUnit_FunitElement_typeToString(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                sb,
                (UIntPtr)sb.Capacity
            );

            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitElement_typeToString"
                );
            }
            return sb.ToString();
        }

		/// <summary>
		/// Identity is the pair of module handle and native pointer. Two wrapper objects made by
		/// separate calls for the same unit are therefore equal.
		/// </summary>
		public override bool Equals(object obj)
		{
            FunitElement other = obj as FunitElement;
            if (other == null) {
                return false;
            }
            return other.m_extModuleHandle == m_extModuleHandle && other.internalFunitElementSafeHandle.Ptr == internalFunitElementSafeHandle.Ptr;
        }
        /// <summary>
        /// Hashes only the pointer. Objects that are equal under Equals share the pointer, so equal
        /// objects always get equal hashes.
        /// </summary>
        public override int GetHashCode()
		{
            return internalFunitElementSafeHandle.Ptr.GetHashCode();
        }
        internal static FunitElement createFunitElement(int extModuleHandle, FunitElementSafeHandle nativeHandle) {
            // A zero pointer means there is no element and gives null, not an exception.
            if (nativeHandle.Ptr == IntPtr.Zero) {
                return null;
            }
            int type = NativeMethods.nortavio_FunctionUnit_FunitElement_type(extModuleHandle, nativeHandle.Ptr);
            if (type < 0) {
                // The handle is disposed before throwing, because no wrapper will own it.
                nativeHandle.Dispose();
                throw new UnexpectedReturnValueFromNativeMethodException(
                    type,
                    "nortavio_FunctionUnit_FunitElement_type"
                );
            }
            // Example: a type code of 4 builds a FunitHfAntDynamic. A code of 0 (TypeNone), or any
            // code not listed, falls to the default case.
            switch (type) {
                case TypeUhfMuxSingle:
                    return new FunitUhfMuxSingle(extModuleHandle, nativeHandle);
                case TypeHfPwrSplitter:
                    return new FunitHfPwrSplitter(extModuleHandle, nativeHandle);
                case TypeHfAntStatic:
                    return new FunitHfAntStatic(extModuleHandle, nativeHandle);
                case TypeHfMuxDual:
                    return new FunitHfMuxDual(extModuleHandle, nativeHandle);
                case TypeHfAntDynamic:
                    return new FunitHfAntDynamic(extModuleHandle, nativeHandle);
                case TypeUhfAntStatic:
                    return new FunitUhfAntStatic(extModuleHandle, nativeHandle);
                case TypeHfMuxSingle:
                    return new FunitHfMuxSingle(extModuleHandle, nativeHandle);
                default:
                    // Disposes the handle as well, then throws a plain Exception that names the
                    // code.
                    nativeHandle.Dispose();
                    throw new Exception("Unknown funit element type '" + type + "'");
            }

        }
    }
}
