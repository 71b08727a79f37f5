/*
 * Describes where a pdevice is reached, as a port type plus a bus address, mirrored in a native
 * struct that the C API reads and writes by reference. A fresh address is cleared to no port and
 * bus address -1. The static factories then set the port type, and for RS485 also the bus address,
 * while isValid looks only at the port type. Other pdevice data classes reuse clear() and the
 * internal constructor to expose their embedded addresses.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// The address of a single pdevice communication port.
    /// </summary>
    public class PdeviceAddress
    {
        /// <summary>
        /// The port is inactive.
        /// </summary>
        public const int PortTypeNone = 0;
        public const int PortTypeRs232 = 1;
        /// <summary>
        /// createRs485Address stores this RS4xx value; there is no separate RS485 constant.
        /// </summary>
        public const int PortTypeRs4xx = 2;

        internal Native_NORTAVIO_FunctionUnit_PdeviceAddress internalPdeviceAddress;

        public PdeviceAddress()
        {
            internalPdeviceAddress = new Native_NORTAVIO_FunctionUnit_PdeviceAddress();
            clear(ref internalPdeviceAddress);
        }

        /// <summary>
        /// Static and by reference so it can reset address structs embedded in other native
        /// structs, as the PdeviceHfPcDiag constructor does.
        /// </summary>
        internal static void clear(ref Native_NORTAVIO_FunctionUnit_PdeviceAddress addr)
        {
            addr.m_portType = PdeviceAddress.PortTypeNone;
            addr.m_busAddress = -1;
        }

        /// <summary>
        /// Wraps an address embedded in another struct. The diagnostic, info, counter and event
        /// classes use it in their address() accessors.
        /// </summary>
        internal PdeviceAddress(ref Native_NORTAVIO_FunctionUnit_PdeviceAddress address)
        {
            internalPdeviceAddress = address;
        }

        public int portType()
        {
            return internalPdeviceAddress.m_portType;
        }

        public int busAddress()
        {
            return internalPdeviceAddress.m_busAddress;
        }

        public bool isValid()
        {
            // Only the port type decides. An RS232 address with bus address -1 is valid, while a
            // PortTypeNone address is invalid whatever its bus address.
            return (portType() != PdeviceAddress.PortTypeNone);
        }

        public string toString()
        {
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                int ret = NativeMethods.nortavio_FunctionUnit_PdeviceAddress_toString(ref internalPdeviceAddress, buffer.Ptr);
                if (ret != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_FunctionUnit_PdeviceAddress_toString");
                }
                return buffer.getString();
            }
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Returns an address initialized for an RS232 port.
        ///
        /// Note: Use this address as a parameter for the creation of a device. Devices connected over RS232 do not need an additional bus address.
        /// ++WIKI
        /// </summary>
        public static PdeviceAddress createRs232Address()
        {
            // Starts from the cleared state, so the bus address stays -1 and only the port type
            // changes.
            PdeviceAddress address = new PdeviceAddress();
            address.internalPdeviceAddress.m_portType = PdeviceAddress.PortTypeRs232;
            return address;
        }

        /// <summary>
        /// ++WIKI DOXY
        /// Returns an address initialized for an RS485 port with a bus address.
        ///
        /// Note: Use this address as a parameter for the creation of a device. Devices connected over RS485 need an additional unique bus address.
        /// ++WIKI
        /// </summary>
        public static PdeviceAddress createRs485Address(int busAddress)
        {
            PdeviceAddress address = new PdeviceAddress();
            address.internalPdeviceAddress.m_portType = PdeviceAddress.PortTypeRs4xx;
            // The bus address is stored without any range check.
            address.internalPdeviceAddress.m_busAddress = busAddress;
            return address;

        }

    }
}
