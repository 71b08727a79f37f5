/*
 * One RSSI value of a tag and the antenna it was measured on, copied from a native record.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Represents an RSSI value.
    /// </summary>
    public class RssiItem
    {
        internal Native_NORTAVIO_RssiItem internalRssiItem;

        /// <summary>
        /// Returns the antenna number.
        /// </summary>
        public byte antennaNo()
        {
            return internalRssiItem.m_antennaNo;
        }

        /// <summary>
        /// Returns the RSSI value.
        /// </summary>
        public int rssi()
        {
            return internalRssiItem.m_rssi;
        }
    }
}
