/*
 * Where Config.resetCompleteConfiguration(ReaderResetMode) resets the reader configuration.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Reset mode of the complete configuration.
    /// </summary>
    public enum ReaderResetMode
    {
        /// <summary>
        /// Reset the configuration in RAM only.
        /// </summary>
        Ram = 0,

        /// <summary>
        /// Reset the configuration in RAM and in persistent memory.
        /// </summary>
        Persistent = 1
    }
}
