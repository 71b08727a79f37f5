/*
 * MAC address helpers: formats six bytes as "00:1A:2B:3C:4D:5E" and asks the native library
 * whether such an address belongs to a SELRETEC device.
 */
using NORTAVIO.Utility;
using System;

namespace NORTAVIO.Internal
{
    /// <summary>
    /// MAC address helper.
    /// </summary>
    internal static class FeHelper
    {
        internal static String macAddressToString(byte[] macAddress)
        {
            return HexConvert.toHexString(macAddress, ":");
        }

        internal static Boolean isSelretecMacAddress(byte[] macAddress)
        {
            return NativeMethods.nortavio_FeHelper_isSelretecMacAddress(macAddressToString(macAddress));
        }
    }
}
