/*
 * Selects which requests a ReaderModule serves; passed to the native reader when it is created.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Request mode of a ReaderModule.
    /// </summary>
    public enum RequestMode
    {
        /// <summary>
        /// All requests.
        /// </summary>
        All = 0,

        /// <summary>
        /// ISO 15693 requests.
        /// </summary>
        Iso15693Mode = 1
    }
}
