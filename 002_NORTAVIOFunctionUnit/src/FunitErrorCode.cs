/*
 * Names the error codes of the function-unit layer and turns any code into text through the native
 * library.
 */
using NORTAVIO.Internal;
using System;
using System.Text;

namespace NORTAVIO.FunctionUnit
{
	public class FunitErrorCode
	{
        public const int Ok = 0;
        /// <summary>
        /// Codes of this layer run from CodeBase, -300, down to CodeLast, -399. Zero means success.
        /// </summary>
        public const int CodeBase = -300;
        public const int CodeLast = -399;
        public const int CommandParameter = -301;
        public const int PayloadLength = -302;
        public const int PayloadBuilder = -303;
        public const int PayloadParser = -304;
        public const int InvalidParentUnitType = -310;
        public const int InvalidParentUnitChannel = -311;
        public const int ParentUnitChannelOccupied = -312;
        public const int InvalidUnitAddress = -313;
        public const int UnexpectedUnitType = -314;
        public const int UnsupportedByFirmware = -315;
        public const int AutoAddressTooLittle = -320;


        /// <summary>
        /// Private constructor: the class offers only constants and the static toString.
        /// </summary>
        private FunitErrorCode(){}
        public static String toString(int errorCode) {
            // Uses a 512-character buffer. Only a negative native status throws, so zero and
            // positive results both return the text.
            StringBuilder sb = new StringBuilder(512);
            int status = NativeMethods.nortavio_FunctionUnit_FunitErrorCode_toString(errorCode, sb, (UIntPtr)sb.Capacity);
            if (status < 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitErrorCode_toString"
                );
            }
            return sb.ToString();

        }
    }
}
