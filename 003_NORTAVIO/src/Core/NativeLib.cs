/*
 * Names the native library that the reader, USB, string and tag item imports of
 * NativeMethodsReader.cs load.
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
