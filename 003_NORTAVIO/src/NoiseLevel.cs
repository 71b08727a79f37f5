/*
 * Carries three noise readings, minimum, average and maximum, in a native struct that library code
 * fills. The getters read those fields and clear() zeroes all three.
 */
namespace NORTAVIO
{
    /// <summary>
    /// Represents the noise level object.
    /// </summary>
    public class NoiseLevel
    {
        /// <summary>
        /// Starts as the default struct value, so all three levels read 0 until library code fills
        /// it.
        /// </summary>
        internal Native_NORTAVIO_NoiseLevel internalNoiseLevel;

        /// <summary>
        /// Gets the minimum noise level.
        /// </summary>
        /// <returns></returns>
        public uint minNoiseLevel()
        {
            return internalNoiseLevel.m_minNoiseLevel;
        }

        /// <summary>
        /// Gets the average noise level.
        /// </summary>
        /// <returns></returns>
        public uint avgNoiseLevel()
        {
            return internalNoiseLevel.m_avgNoiseLevel;
        }

        /// <summary>
        /// Gets the maximum noise level.
        /// </summary>
        /// <returns></returns>
        public uint maxNoiseLevel()
        {
            return internalNoiseLevel.m_maxNoiseLevel;
        }

        /// <summary>
        /// Clears the noise level object.
        /// </summary>
        public void clear()
        {
            // Sets all three levels back to 0, the same state as a new object.
            internalNoiseLevel.m_minNoiseLevel = 0;
            internalNoiseLevel.m_avgNoiseLevel = 0;
            internalNoiseLevel.m_maxNoiseLevel = 0;
        }
    }
}
