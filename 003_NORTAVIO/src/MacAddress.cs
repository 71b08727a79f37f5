/*
 * Holds a MAC address as a byte array in a native struct. It formats the address as
 * colon-separated hex and compares instances by that array. Instances built from native data come
 * through the internal constructor, which copies the struct.
 */
using System.Collections;
using System.Text;

namespace NORTAVIO
{
    /// <summary>
    /// Represents a MAC address.
    /// </summary>
    public class MacAddress
    {
        internal Native_NORTAVIO_MacAddress internalMacAddress;

        /// <summary>
        /// Constructs an empty MAC address object.
        /// </summary>
        public MacAddress()
        {
            internalMacAddress = new Native_NORTAVIO_MacAddress { m_array = new byte[NativeRecordSizes.NORTAVIO_MAC_LEN] };
        }

        internal MacAddress(ref Native_NORTAVIO_MacAddress macAddress)
        {
            internalMacAddress = macAddress;
        }

        /// <summary>
        /// Gets the number of octets of the MAC address.
        /// </summary>
        /// <returns></returns>
        public int size()
        {
            return internalMacAddress.m_array.Length;
        }

        /// <summary>
        /// Returns an octet.
        /// </summary>
        /// <param name="i">The requested octet number.</param>
        /// <returns>The octet.</returns>
        public byte this[int i]
        {
            // An index outside the array throws IndexOutOfRangeException.
            get { return internalMacAddress.m_array[i]; }
        }

        /// <summary>
        /// Gets a std::string object containing the MAC address.
        /// </summary>
        /// <returns></returns>
        public string toString()
        {
            // Each byte becomes two upper-case hex digits, so the bytes 0x00, 0x1A, 0x2B, 0x3C,
            // 0x4D, 0x5E give 00:1A:2B:3C:4D:5E. Three characters per byte covers the 3n-1
            // characters of the result.
            int count = internalMacAddress.m_array.Length;
            StringBuilder s = new StringBuilder(count * 3);
            for (int i = 0; i < count; ++i)
            {
                if (i > 0)
                    s.Append(":");
                s.Append(internalMacAddress.m_array[i].ToString("X2"));
            }
            return s.ToString();
        }

        /// <summary>
        /// A null or non-MacAddress argument returns false; otherwise the two arrays are compared
        /// octet by octet.
        /// </summary>
        public override bool Equals(object obj)
        {
            var address = obj as MacAddress;
            return address != null &&
                   StructuralComparisons.StructuralEqualityComparer.Equals(internalMacAddress.m_array, address.internalMacAddress.m_array);
        }

        public override int GetHashCode()
        {
            // The hash comes from the octets through the same comparer that Equals uses, so equal
            // objects give equal hashes.
            return -1436881143 + StructuralComparisons.StructuralEqualityComparer.GetHashCode(internalMacAddress.m_array);
        }
    }
}
