/*
 * Holds the native library name that the function unit DllImport declarations load.
 */
using Microsoft.Win32.SafeHandles;

namespace NORTAVIO.FunctionUnit
{
    internal static class NortavioFunit
    {

        internal const string LibNortavioFunitCApiName = "nortavio-funit-c-api";

    }
}
