/*
 * Classifies reader type numbers ((reader assembly << 8) | software type, see
 * ReaderInfo.buildReaderType) and names them, by asking the native library.
 */
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Helper functions for reader type numbers.
    /// </summary>
    public static class ReaderType
    {
        /// <summary>
        /// Returns the reader type as text.
        /// </summary>
        /// <param name="readerType">Reader type number.</param>
        /// <returns>The reader type name.</returns>
        public static String toString(UInt32 readerType)
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(1024);
            Int32 ret = NativeMethods.nortavio_ReaderType_toString(readerType, buffer, (UIntPtr)buffer.Capacity);
            if (ret < 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_ReaderType_toString");
            }
            return buffer.ToString();
        }

        public static bool isHfReader(UInt32 readerType)
        {
            return NativeMethods.nortavio_ReaderType_isHfReader(readerType);
        }

        public static bool isUhfReader(UInt32 readerType)
        {
            return NativeMethods.nortavio_ReaderType_isUhfReader(readerType);
        }

        public static bool isISO14443Reader(UInt32 readerType)
        {
            return NativeMethods.nortavio_ReaderType_isISO14443Reader(readerType);
        }

        public static bool isISO15693Reader(UInt32 readerType)
        {
            return NativeMethods.nortavio_ReaderType_isISO15693Reader(readerType);
        }

        public static bool isISO180003m3Reader(UInt32 readerType)
        {
            return NativeMethods.nortavio_ReaderType_isISO180003m3Reader(readerType);
        }

        public static bool isEPCC1G2Reader(UInt32 readerType)
        {
            return NativeMethods.nortavio_ReaderType_isEPCC1G2Reader(readerType);
        }
    }
}
