using System;

namespace NORTAVIO
{
    // ----------------------------
    // class UnexpectedReturnValueFromNativeMethodException
    // ----------------------------

    /// <summary>
    /// Helper class.
    /// </summary>
    internal class UnexpectedReturnValueFromNativeMethodException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="returnValue">The return value of the native method.</param>
        /// <param name="nativeMethodName">The name of the native method.</param>
        public UnexpectedReturnValueFromNativeMethodException(System.Int32 returnValue, System.String nativeMethodName) :
            base(String.Format("Unexpected return value: \"{0}\" from native method: \"{1}\"", returnValue, nativeMethodName))
        {
        }
    }
}
