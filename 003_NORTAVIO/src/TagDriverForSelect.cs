/*
 * Tag driver that Hm.select asks the native side to use for the new tag handler.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Tag driver for Hm.select.
    /// </summary>
    public enum TagDriverForSelect : int
    {
        /// <summary>
        /// No special driver (default).
        /// </summary>
        None = 0
    }
}
