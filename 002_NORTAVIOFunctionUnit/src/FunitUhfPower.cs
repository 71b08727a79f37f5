/*
 * Holds one forward and reflected power reading that FunitUhfMuxSingle.getPower writes into. A
 * negative error-flags value marks that no valid reading is present.
 */
using Microsoft.Win32.SafeHandles;

namespace NORTAVIO.FunctionUnit
{
    public class FunitUhfPower
    {
        internal Native_NORTAVIO_FunctionUnit_FunitUhfPower internalFunitUhfPower;

        public FunitUhfPower()
        {

            internalFunitUhfPower.m_powerForward = 0;
            internalFunitUhfPower.m_powerReflected = 0;
            // Starting at -1 keeps isValid() false until a native call stores a nonnegative value
            // here.
            internalFunitUhfPower.m_errorFlags = -1;
        }

        /// <summary>
        /// Returns the forward power.
        /// </summary>
        public uint powerForward()
        {
            return internalFunitUhfPower.m_powerForward;
        }

        /// <summary>
        /// Returns the reflected power.
        /// </summary>
        public uint powerReflected()
        {
            return internalFunitUhfPower.m_powerReflected;
        }

        public int errorFlags()
        {
            return internalFunitUhfPower.m_errorFlags;
        }

        /// <summary>
        /// Returns whether the structure is valid.
        /// </summary>
        public bool isValid()
        {
            // Only the sign of the error flags is tested. The constructor's -1 gives false, while
            // 0 or any positive flag value gives true.
            return errorFlags() >= 0;
        }

    }
}
