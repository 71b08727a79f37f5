using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Low-level component for C API bindings.
    /// </summary>
    internal static partial class NativeMethods
    {
        /// <summary>
        /// Creates an empty element list.
        /// </summary>
        /// <param name="list">only set if the return value is zero</param>
        /// <returns>error code or zero</returns>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName, EntryPoint = "nortavio_FunctionUnit_createFunitElementList")]
        internal static extern int nortavio_FunctionUnit_createFunitElementList(out IntPtr list);

        /// <summary>
        /// Destroys a list.
        /// 
        /// You can call this function multiple times or using a null pointer with no consequences.
        /// </summary>
        /// <param name="listPtr">a pointer of a list</param>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName, EntryPoint = "nortavio_FunctionUnit_destroyFunitElementList")]
        internal static extern void nortavio_FunctionUnit_destroyFunitElementList(IntPtr listPtr);

        /// <summary>
        /// Returns an element securely.
        /// 
        /// Note: Pointer returned is valid until the destruction or a size modification for the memory, which the list stands for.
        /// </summary>
        /// <param name="list">pointer of an element list</param>
        /// <param name="index">element index</param>
        /// <param name="outputElementPtr">pointer of the element</param>
        /// <returns>error code or zero</returns>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName, EntryPoint = "nortavio_FunctionUnit_FunitElementList_get")]
        internal static extern int nortavio_FunctionUnit_FunitElementList_get(IntPtr list, UIntPtr index, out IntPtr outputElementPtr);

        /// <summary>
        /// Returns the number of elements.
        /// </summary>
        /// <param name="list">pointer of an element list</param>
        /// <returns>size of the list in elements</returns>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName, EntryPoint = "nortavio_FunctionUnit_FunitElementList_size")]
        internal static extern UIntPtr nortavio_FunctionUnit_FunitElementList_size(IntPtr list);
    }
}
