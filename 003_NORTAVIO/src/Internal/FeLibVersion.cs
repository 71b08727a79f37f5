/*
 * Builds the version text of a firmware or hardware part from its numbers: "major.minor.third",
 * each number written with at least `digits` decimal digits (2 gives "01.02.03").
 */
using System;

namespace NORTAVIO.Internal
{
    /// <summary>
    /// Version text helper.
    /// </summary>
    internal static class FeLibVersion
    {
        /// <summary>
        /// Returns "major.minor.third" with each number zero-padded to digits.
        /// </summary>
        internal static String buildString(int digits, uint major, uint minor, uint third)
        {
            string format = "D" + digits;
            return major.ToString(format) + "." + minor.ToString(format) + "." + third.ToString(format);
        }
    }
}
