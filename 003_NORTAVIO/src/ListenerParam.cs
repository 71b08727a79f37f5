/*
 * Collects the settings for a network listener in a native struct: its type (none, TCP or TLS),
 * bind address, port, TCP keep-alive timing and an optional TLS-PSK identity. The static
 * factories, setTcp and setTls choose the type and address, and setTcpKeepAlive adjusts the
 * keep-alive timing. toString renders the result as colon-separated text. An object counts as
 * valid only once a type other than ListenNone has been set.
 */
using System.Runtime.InteropServices;

namespace NORTAVIO
{
    /// <summary>
    /// Represents an object containing the parameters for ListenerRunnable start.
    /// </summary>
    public class ListenerParam
    {
        // *******************************************************************************
        // Constants

        // ListenerParam type
        public const int ListenNone = 0x00;
        /// <summary>
        /// Listener type values stored in m_listenType; they also select the prefix that toString
        /// writes.
        /// </summary>
        public const int ListenTcp = 0x01;
        public const int ListenTls = 0x02;

        // *******************************************************************************
        // Variables
        /// <summary>
        /// Native listener parameters (listener type, TCP/TLS settings).
        /// </summary>
        internal Native_NORTAVIO_ListenerParam internalListenerParam;


        // *******************************************************************************
        // Operations

        /// <summary>
        /// Creates a listener param object with all members default values.
        /// </summary>
        public ListenerParam()
        {
            // Starts from the defaults in clear(). The string fields start as null, which toString
            // treats like empty.
            clear();
        }

        /// <summary>
        /// Gets the listener type.
        /// </summary>
        /// <returns></returns>
        public int listenType()
        {
            return internalListenerParam.m_listenType;
        }

        /// <summary>
        /// Gets the TCP/IP address.
        /// </summary>
        /// <returns></returns>
        public string tcpIpAddress()
        {
            // Null until setTcp or setTls assigns an address.
            return internalListenerParam.m_tcpIpAddress;
        }

        /// <summary>
        /// Gets the TCP/IP port number.
        /// </summary>
        /// <returns></returns>
        public int tcpPort()
        {
            return internalListenerParam.m_tcpPort;
        }

        /// <summary>
        /// Checks if TCP keep-alive mode is activated.
        /// </summary>
        /// <returns></returns>
        public bool isTcpKeepAlive()
        {
            return internalListenerParam.m_isTcpKeepAlive;
        }

        /// <summary>
        /// Gets the idle time before probes are sent.
        /// </summary>
        /// <returns></returns>
        public int tcpKeepIdle()
        {
            return internalListenerParam.m_tcpKeepIdle;
        }

        /// <summary>
        /// Gets the amount of TCP keep-alive retries.
        /// </summary>
        /// <returns></returns>
        public int tcpKeepCount()
        {
            return internalListenerParam.m_tcpKeepCount;
        }

        /// <summary>
        /// Gets the time in seconds between individual keep alive probes.
        /// </summary>
        /// <returns></returns>
        public int tcpKeepInterval()
        {
            return internalListenerParam.m_tcpKeepInterval;
        }

        /// <summary>
        /// Gets the TLS-PSK Identity.
        /// </summary>
        /// <returns></returns>
        public string tlsPskIdentity()
        {
            return internalListenerParam.m_tlsPskIdentity;
        }

        /// <summary>
        /// Clears the object (resets all members to default values).
        /// </summary>
        public void clear()
        {
            // Defaults are no listener type, port 20002, no address or PSK identity, and
            // keep-alive on with idle 1, count 5 and interval 1.
            internalListenerParam.m_listenType = ListenNone;
            internalListenerParam.m_tcpIpAddress = null;
            internalListenerParam.m_tlsPskIdentity = null;
            internalListenerParam.m_tcpPort = 20002;
            internalListenerParam.m_isTcpKeepAlive = true;
            internalListenerParam.m_tcpKeepIdle = 1;
            internalListenerParam.m_tcpKeepCount = 5;
            internalListenerParam.m_tcpKeepInterval = 1;
        }

        /// <summary>
        /// Checks if the object is valid for use.
        /// </summary>
        /// <returns>True if this object contains a valid configuration.</returns>
        public bool isValid()
        {
            // Only the type is checked; the port and address are not validated. A freshly cleared
            // object is therefore invalid until setTcp or setTls runs.
            return (internalListenerParam.m_listenType != ListenNone);
        }

        /// <summary>
        /// Creates a TCP param object.
        /// </summary>
        /// <param name="port">The TCP/IP port number.</param>
        /// <param name="ipAddr">The TCP/IP address for binding, "0.0.0.0" = listen on all ports.</param>
        /// <param name="keepAlive">If true the TCP keep-alive mode is activated.</param>
        /// <returns></returns>
        public static ListenerParam createTcpListenerParam(int port, string ipAddr = "0.0.0.0", bool keepAlive = true)
        {
            var listenerParam = new ListenerParam();
            listenerParam.setTcp(port, ipAddr, keepAlive);
            return listenerParam;
        }

        /// <summary>
        /// Creates a TLS param object.
        /// </summary>
        /// <param name="port">The TCP/IP port number.</param>
        /// <param name="ipAddr">The TCP/IP address for binding, "0.0.0.0" = listen on all ports.</param>
        /// <param name="keepAlive">If true the TCP keep-alive mode is activated.</param>
        /// <returns></returns>
        public static ListenerParam createTlsListenerParam(int port, string ipAddr = "0.0.0.0", bool keepAlive = true)
        {
            // Same as createTcpListenerParam but with type ListenTls. The PSK identity stays unset
            // until setTlsPskIdentity is called.
            var listenerParam = new ListenerParam();
            listenerParam.setTls(port, ipAddr, keepAlive);
            return listenerParam;
        }

        /// <summary>
        /// Sets a TCP param object.
        /// </summary>
        /// <param name="port">The TCP/IP port number.</param>
        /// <param name="ipAddr">The TCP/IP address for binding, "0.0.0.0" = listen on all ports.</param>
        /// <param name="keepAlive">If true the TCP keep-alive mode is activated.</param>
        public void setTcp(int port, string ipAddr = "0.0.0.0", bool keepAlive = true)
        {
            // Only the type, port, address and keep-alive switch change; idle, count and interval
            // keep their values. With keepAlive false those values stay stored, but toString does
            // not print them.
            internalListenerParam.m_listenType = ListenTcp;
            internalListenerParam.m_tcpPort = port;
            internalListenerParam.m_tcpIpAddress = ipAddr;
            internalListenerParam.m_isTcpKeepAlive = keepAlive;
        }

        /// <summary>
        /// Sets a TLS param object.
        /// </summary>
        /// <param name="port">The TCP/IP port number.</param>
        /// <param name="ipAddr">The TCP/IP address for binding, "0.0.0.0" = listen on all ports.</param>
        /// <param name="keepAlive">If true the TCP keep-alive mode is activated.</param>
        public void setTls(int port, string ipAddr = "0.0.0.0", bool keepAlive = true)
        {
            // Identical to setTcp apart from the type, so switching a TCP object to TLS keeps its
            // keep-alive timing and any PSK identity.
            internalListenerParam.m_listenType = ListenTls;
            internalListenerParam.m_tcpPort = port;
            internalListenerParam.m_tcpIpAddress = ipAddr;
            internalListenerParam.m_isTcpKeepAlive = keepAlive;
        }

        /// <summary>
        /// Sets the TLS-PSK Identity object.
        /// </summary>
        /// <param name="identity">Optional TLS-PSK identity, only valid when listener is of type Reader::ListenTls. If not set, ANY identity is accepted by the TLS-PSK callback.</param>
        public void setTlsPskIdentity(string identity)
        {
            // Stored for any listener type, but toString prints it only for ListenTls. A null or
            // empty identity is not shown.
            internalListenerParam.m_tlsPskIdentity = identity;
        }

        /// <summary>
        /// Activates TCP keep-alive mode.
        /// </summary>
        /// <param name="idle">The idle time before probes are sent.</param>
        /// <param name="count">The amount of TCP keep-alive retries.</param>
        /// <param name="interval">The time in seconds between individual keep alive probes.</param>
        public void setTcpKeepAlive(int idle, int count, int interval)
        {
            // Always switches keep-alive on, even if an earlier setTcp passed false.
            internalListenerParam.m_isTcpKeepAlive = true;
            internalListenerParam.m_tcpKeepIdle = idle;
            internalListenerParam.m_tcpKeepCount = count;
            internalListenerParam.m_tcpKeepInterval = interval;
        }

        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns></returns>
        public string toString()
        {
            string str = "";

            // ListenNone, or any type value not listed, matches no case and yields an empty
            // string.
            switch (internalListenerParam.m_listenType)
            {
                case ListenTcp:
                    {
                        str = "TCP:Port=" + internalListenerParam.m_tcpPort;
                        // A null or empty address is left out entirely.
                        if (!string.IsNullOrEmpty(internalListenerParam.m_tcpIpAddress))
                            str += ":IpAddress=\"" + internalListenerParam.m_tcpIpAddress + "\"";
                        str += ":KeepAlive=" + (internalListenerParam.m_isTcpKeepAlive ? "1" : "0");
                        // The timing fields are written only while keep-alive is on, so with it
                        // off the text ends at KeepAlive=0.
                        if (internalListenerParam.m_isTcpKeepAlive)
                        {
                            str += ":KeepIdle=" + internalListenerParam.m_tcpKeepIdle;
                            str += ":KeepCount=" + internalListenerParam.m_tcpKeepCount;
                            str += ":KeepInterval=" + internalListenerParam.m_tcpKeepInterval;
                        }
                        break;
                    }
                case ListenTls:
                    {
                        // The TLS output repeats the TCP layout under a TLS prefix and may add the
                        // PSK identity at the end.
                        str = "TLS:Port=" + internalListenerParam.m_tcpPort;
                        if (!string.IsNullOrEmpty(internalListenerParam.m_tcpIpAddress))
                            str += ":IpAddress=\"" + internalListenerParam.m_tcpIpAddress + "\"";
                        str += ":KeepAlive=" + (internalListenerParam.m_isTcpKeepAlive ? "1" : "0");
                        if (internalListenerParam.m_isTcpKeepAlive)
                        {
                            str += ":KeepIdle=" + internalListenerParam.m_tcpKeepIdle;
                            str += ":KeepCount=" + internalListenerParam.m_tcpKeepCount;
                            str += ":KeepInterval=" + internalListenerParam.m_tcpKeepInterval;
                        }
                        // The identity is quoted and appended last, and only when it is non-empty.
                        if (!string.IsNullOrEmpty(internalListenerParam.m_tlsPskIdentity))
                            str += ":PskIdentity=\"" + internalListenerParam.m_tlsPskIdentity + "\"";
                        break;
                    }
            }
            return str;
        }
        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lets string concatenation and formatting use the same text as toString().
            return toString();
        }
    }
}
