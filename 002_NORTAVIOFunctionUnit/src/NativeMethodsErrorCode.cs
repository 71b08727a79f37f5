using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NORTAVIO.FunctionUnit
{

    /// <summary>
    /// Low-level component for C API bindings of the funit module.
    /// </summary>
    internal static partial class NativeMethods
    {
        /// <summary>
        /// Writes the text for an error code into the buffer.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName, EntryPoint = "nortavio_FunctionUnit_FunitErrorCode_toString")]
        internal static extern int nortavio_FunctionUnit_FunitErrorCode_toString(int errorCode, StringBuilder buffer, UIntPtr bufferSize);
    }
}
