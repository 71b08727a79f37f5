/*
 * Holds a four-byte IPv4 address in a native-layout struct and formats it as dotted decimal.
 * Library code builds instances from native structs through the internal constructor. The indexer
 * and size() read the byte array directly.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace NORTAVIO
{
    /// <summary>
    /// Represents an IP v4 address.
    /// </summary>
    public class IpV4Address
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct Native_NORTAVIO_IpV4Address
        {
            /// <summary>
            /// Marshalled inline as exactly four bytes, matching the native struct layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal byte[] m_array;
        }

        internal Native_NORTAVIO_IpV4Address internalIpV4Address;

        /// <summary>
        /// Constructs a new IP v4 address.
        /// </summary>
        public IpV4Address()
        {
            internalIpV4Address = new Native_NORTAVIO_IpV4Address { m_array = new byte[4] };
        }

        /// <summary>
        /// Copies the native struct by value; the byte array reference inside it is shared with the
        /// source struct.
        /// </summary>
        internal IpV4Address(ref Native_NORTAVIO_IpV4Address ip)
        {
            internalIpV4Address = ip;
        }

        /// <summary>
        /// Gets the number of octets of the IP address.
        /// </summary>
        /// <returns></returns>
        public int size()
        {
            return internalIpV4Address.m_array.Length;
        }

        /// <summary>
        /// Returns an octet.
        /// </summary>
        /// <param name="i">The requested octet number, value must be between 0 - size()-1</param>
        /// <returns>The octet.</returns>
        public byte this[int i]
        {
            // An index outside the array throws IndexOutOfRangeException.
            get { return internalIpV4Address.m_array[i]; }
        }

        /// <summary>
        /// Gets a std::string representing the IP address.
        /// </summary>
        /// <returns></returns>
        public string toString()
        {
            int count = internalIpV4Address.m_array.Length;
            var s = new StringBuilder(count * 3);
            for (int i = 0; i < count; ++i)
            {
                if (i > 0)
                    s.Append(".");
                s.Append(internalIpV4Address.m_array[i]);
            }
            return s.ToString();
        }
    }
}
