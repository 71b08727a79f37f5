/*
 * Names the native library that every nortavio-c-api import of NativeMethods and UserManagement
 * loads.
 */

namespace NORTAVIO.Core
{
    /// <summary>
    /// Native library name.
    /// </summary>
    internal static class NativeLib
    {
        internal const string Name = "nortavio-c-api";
    }
}
