/*
 * Holds a sixteen-byte IPv6 address in a native-layout struct and exposes its size and individual
 * bytes. Instances built from native data come through the internal constructor, which copies the
 * struct.
 */
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace NORTAVIO
{
    /// <summary>
    /// Represents an IP v6 address.
    /// </summary>
    public class IpV6Address
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct Native_NORTAVIO_IpV6Address
        {
            /// <summary>
            /// Marshalled inline as exactly sixteen bytes, matching the native struct layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            internal byte[] m_array;
        }

        internal Native_NORTAVIO_IpV6Address internalIpV6Address;

        public IpV6Address()
        {
            internalIpV6Address = new Native_NORTAVIO_IpV6Address { m_array = new byte[16] };
        }

        /// <summary>
        /// Copies the native struct by value, so this object keeps its own struct.
        /// </summary>
        internal IpV6Address(ref Native_NORTAVIO_IpV6Address ip)
        {
            internalIpV6Address = ip;
        }

        /// <summary>
        /// Gets the number of octets of the IP address.
        /// </summary>
        /// <returns></returns>
        public int size()
        {
            return internalIpV6Address.m_array.Length;
        }

        /// <summary>
        /// Returns an octet.
        /// </summary>
        /// <param name="i">The requested octet number.</param>
        /// <returns>The octet.</returns>
        public byte this[int i]
        {
            // An index outside the array throws IndexOutOfRangeException.
            get { return internalIpV6Address.m_array[i]; }
        }

        /// <summary>
        /// Gets a string representing the IP address (currently always empty).
        /// </summary>
        /// <returns></returns>
        public string toString()
        {
            return "";
        }
    }
}
