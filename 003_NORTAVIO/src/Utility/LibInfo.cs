/*
 * Reports the native library's version details through static calls. Numeric parts come straight
 * from the native functions. The string queries share one pattern: a 1024-character StringBuilder
 * is passed with its capacity as the buffer size, and a negative native result throws
 * UnexpectedReturnValueFromNativeMethodException naming the function; otherwise the filled text is
 * returned.
 */
using System;
using System.Text;

namespace NORTAVIO.Utility
{
    public class LibInfo
    {
        public static bool evaluateLibDependencies()
        {
            // Returns the native result as is; no exception is raised here.
            return NativeMethods.nortavio_Utility_LibInfo_evaluateLibDependencies();
        }

        public static String libVersion()
        {
            StringBuilder libVersionData = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_Utility_LibInfo_libVersion(libVersionData, (UIntPtr)libVersionData.Capacity);
            // Only negative values count as failure here, so zero and all positive results return
            // the buffer text.
            if (errorCode < 0)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_Utility_LibInfo_libVersion");
            }
            return libVersionData.ToString();
        }

        public static int libVersionMajor()
        {
            // The major, minor and devel parts are returned without any error check.
            return NativeMethods.nortavio_Utility_LibInfo_libVersionMajor();
        }

        public static int libVersionMinor()
        {
            return NativeMethods.nortavio_Utility_LibInfo_libVersionMinor();
        }

        public static int libVersionDevel()
        {
            return NativeMethods.nortavio_Utility_LibInfo_libVersionDevel();
        }

        public static String libVersionRevision()
        {
            StringBuilder revisionData = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_Utility_LibInfo_libVersionRevision(revisionData, (UIntPtr)revisionData.Capacity);
            if (errorCode < 0)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_Utility_LibInfo_libVersionRevision");
            }
            return revisionData.ToString();
        }

        public static String getDependentLibVersions()
        {
            StringBuilder depLibVersionsData = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_Utility_LibInfo_getDependentLibVersions(depLibVersionsData, (UIntPtr)depLibVersionsData.Capacity);
            if (errorCode < 0)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_Utility_LibInfo_getDependentLibVersions");
            }
            return depLibVersionsData.ToString();
        }
    }
}
