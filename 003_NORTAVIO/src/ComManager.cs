/*
 * Lists serial port names through the native COM port manager, filtered by an optional name prefix
 * and a port number range. The names come back in a temporary native string list, are copied into
 * the caller's collection, and the list is released before returning. Failures are reported by
 * return code, and lastError and lastErrorText give details of the most recent ComManager error.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORTAVIO
{
	/// <summary>
	/// A Helper class for functions of the COM port manager.
	/// 
	/// This class provides a list of available COM ports.
	/// </summary>
	public class ComManager
	{
        /// <summary>
        /// Returns a list of available COM port names (containing COM ports only).
        /// 
        /// You may pass a COM port name prefix, like "VirCOM" and a minimum and a maximum COM port number 
        /// to restrict the result.
        /// 
        /// Example:
        /// 
        /// You are looking only COM ports like "VirCOM16" until "VirCOM25"
        /// 
        /// <code>
        /// comPortList("VirCOM", 16, 25, list);
        /// </code>
        /// 
        /// Pass a NULL string as prefix to retrieve all COM port names regardless of the name.
        /// </summary>
        /// <param name="portPrefix">COM port prefix like "VirCOM"</param>
        /// <param name="fromPortNo">a minimum and</param>
        /// <param name="toPortNo">a maximum COM port number to restrict the result</param>
        /// <param name="comPortList">The collection that receives the port names (it is cleared first)</param>
        /// <returns>NORTAVIO.ComManager.NORTAVIO_OK or an adequate error code.</returns>
        public static Int32 comPortList(String portPrefix, Int32 fromPortNo, Int32 toPortNo, System.Collections.Generic.ICollection<String> comPortList)
        {
            // Temporary native list that the native call fills; only its handle is passed across.
            NORTAVIO.Internal.NortavioStringList strings = new NORTAVIO.Internal.NortavioStringList();
            // The status is kept and returned at the end rather than checked here, so the copy
            // below runs whatever the native result.
            Int32 err = NativeMethods.nortavio_ComManager_comPortList(portPrefix, fromPortNo, toPortNo, strings.handle);
            // The caller's collection is emptied after the native call, so it ends up holding
            // exactly the names in the list; a null collection throws NullReferenceException here.
            comPortList.Clear();
            UInt64 n = strings.size();
            // Entries are read by index from 0 to size-1, keeping the order of the native list; an
            // empty list leaves the collection empty.
            for (UInt64 i = 0; i < n; i++)
            {
                comPortList.Add(strings.getString(i));
            }
            // Releases the native list once every name has been copied into managed strings.
            strings.Dispose();
            return err;
        }
		/// <summary>
		/// Returns the last error
		/// 
		/// This is a global for NORTAVIO::ComManager functions only.
		/// </summary>
		/// <returns>Negative error code otherwise NORTAVIO.ComManager.NORTAVIO_OK.</returns>
        public static Int32 lastError()
        {
            return NativeMethods.nortavio_ComManager_lastError();
        }
        /// <summary>
        /// Returns the last error text message.
        /// 
        /// This is a global for NORTAVIO::ComManager functions only.
        /// </summary>
        /// <returns>If no error has happened the text message is empty.</returns>
        public static String lastErrorText()
        {
            // Same buffer scheme as the other lastErrorText calls: 1024 characters with the
            // capacity as the limit; a negative result throws, otherwise the written text is
            // returned.
            StringBuilder buffer = new StringBuilder(1024);
            Int32 ret = NativeMethods.nortavio_ComManager_lastErrorText(buffer, (UIntPtr)buffer.Capacity);
            if (ret < 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_ComManager_lastErrorText");
            }
            return buffer.ToString();
		}
	}
}
