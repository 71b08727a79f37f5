/*
 * Holds a native heart-beat structure and a DateTime wrapper built over that structure's date-time
 * field. ModeSlow and ModeFast are the two mode values the class exposes, and clear resets only
 * the date-time part.
 */
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Represents the heart beat of a reader.
    /// </summary>
    public class HeartBeat
    {
        /// <summary>
        /// Specifies the slow mode of the heart beat.
        /// </summary>
        public const int ModeSlow = 0;
        /// <summary>
        /// Specifies the fast mode of the heart beat.
        /// </summary>
        public const int ModeFast = 1;

        internal Native_NORTAVIO_HeartBeat internalHeartBeat;
        private DateTime m_dateTime;

        /// <summary>
        /// Constructs a new heart beat.
        /// </summary>
        public HeartBeat()
        {
            internalHeartBeat = new Native_NORTAVIO_HeartBeat();
            // Built from the struct's date-time field by ref, after the struct has been assigned
            // on the line above.
            m_dateTime = new DateTime(ref internalHeartBeat.m_dateTime);
        }

        /// <summary>
        /// The date time of the latest heart beat.
        /// </summary>
        /// <returns>The date time object.</returns>
        public DateTime dateTime()
        {
            return m_dateTime;
        }

        /// <summary>
        /// Clears the heart beat object.
        /// </summary>
        public void clear()
        {
            m_dateTime.clear();
        }
    }
}
