/*
 * Holds the firmware identity of a unit as native calls fill it in: software type, major and minor
 * firmware revision, hardware revision and DIP switch value. The firmwareVersion methods of the
 * unit wrappers create one and let the native side fill its struct by reference. The text methods
 * pass the struct back to the native side for formatting, and any nonzero status throws.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
	public class FunitFirmwareVersion
	{
        /// <summary>
        /// Values to compare with swType().
        /// </summary>
        public const int SwTypeHfMux = 10;
        public const int SwTypeHfMuxM5 = 16;
        public const int SwTypeHfAntTuner = 11;
        public const int SwTypeUhfMux =12;
        internal Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion internalFunitFirmwareVersion;
        public FunitFirmwareVersion()
		{
            // Every field starts at -1, so isValid() stays false until a native call writes a
            // nonnegative software type.
            internalFunitFirmwareVersion.m_swType = -1;
            internalFunitFirmwareVersion.m_fwMajorRevision = -1;
            internalFunitFirmwareVersion.m_fwMinorRevision = -1;
            internalFunitFirmwareVersion.m_hwRevision = -1;
            internalFunitFirmwareVersion.m_dipSwitches = -1;
        }
        public int swType()
		{
            return internalFunitFirmwareVersion.m_swType;
        }
        public int fwMajorRevision()
		{
            return internalFunitFirmwareVersion.m_fwMajorRevision;
        }
        public int fwMinorRevision()
		{
            return internalFunitFirmwareVersion.m_fwMinorRevision;
        }
        public int hwRevision()
		{
            return internalFunitFirmwareVersion.m_hwRevision;
        }
        public int dipSwitches()
		{
            return internalFunitFirmwareVersion.m_dipSwitches;
        }
        /// <summary>
        /// Checks only swType; the other fields are not looked at.
        /// </summary>
        public bool isValid()
		{
            return internalFunitFirmwareVersion.m_swType >= 0;
        }


		public String swTypeToString()
		{
            using (NortavioStringBuffer s = new NortavioStringBuffer())
            {
                int status = NativeMethods.nortavio_FunctionUnit_FunitFirmwareVersion_swTypeToString(
                    ref internalFunitFirmwareVersion,
                    s.Ptr
                );
                if (status != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_FunitFirmwareVersion_swTypeToString"
                    );
                }

                return s.getString();
            }
        }
        /// <summary>
        /// The name is lower case, so this is an ordinary method and not an override of
        /// object.ToString. Converting the object to a string does not call it.
        /// </summary>
        public String toString()
		{
            using (NortavioStringBuffer s = new NortavioStringBuffer())
            {
                int status = NativeMethods.nortavio_FunctionUnit_FunitFirmwareVersion_toString(
                    ref internalFunitFirmwareVersion,
                    s.Ptr
                );
                if (status != FunitErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_FunitFirmwareVersion_toString"
                    );
                }

                return s.getString();
            }
        }
    }
}
