/*
 * Tells the native side how much reader information to read on connect (Connector) or on
 * detection (DetectorSerial).
 */

namespace NORTAVIO
{
    /// <summary>
    /// Reader information policy.
    /// </summary>
    public enum ReaderInfoPolicy
    {
        /// <summary>
        /// Read no reader information.
        /// </summary>
        NoReaderInfo = 0,

        /// <summary>
        /// Read all reader information.
        /// </summary>
        All = 1
    }
}
