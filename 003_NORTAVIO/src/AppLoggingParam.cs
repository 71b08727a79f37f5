/*
 * Holds a set of logging options in a native parameter record that the wrapper hands to the driver
 * layer, with one field per channel: the queue flag, the file name, the UDP address and port, and
 * the Android Logcat flag. The use* setters write straight into that record and the is* getters
 * read it back, so any mix of channels can be active at once. Each static create* factory starts
 * from the all-off constructor and switches on exactly one channel. toString reads only through
 * the public getters, so it always shows the record's current content.
 */
using System;
using System.Text;

namespace NORTAVIO
{
	/// <summary>
	/// This class represents an additional logging channel for transfer of log messages 
	/// with a reader driver plug-in to the underlying abstraction layer.
	/// 
	/// Possible logging protocols are:
	/// 
	/// 1) Local logging queue: appLoggingParam.useQueueLogging(true)
	///    Log messages are buffered in an internal queue (you have to processed this queue by your own).
	/// 
	/// 2) Local log file: appLoggingParam.useFileLogging("log.txt")
	///    Log messages are appended to the given file in append mode (creating it if it doesn't exists yet).
	///    If the log file doesn't fit into memory, you can delete the first lines with a text editor of your own choice.
	/// 
	/// 3) UDP logging to another host (messages are send to UDP port 1427): appLoggingParam.useUdpLogging("192.168.1.255", 1427)
	///    This option lets you send the log output to another host connected through a UDP port.
	///    We recommend to use SocketTest or the open source tool nortavioLogUdp for monitoring the UDP socket.
	/// 
	/// 4) Log through Android log (Logcat manager): appLoggingParam.useAndroidLogCatLogging(true)
	///    This option lets you dump the log through the Android log so that you can monitor it through the Android device.
	/// 
	/// 5) Any combination of the above mentioned options.
	/// 
	/// <example language="cs">
	///   AppLoggingParam appLoggingParam = new AppLoggingParam();
	///   appLoggingParam.useQueueLogging(true);
	///   appLoggingParam.useFileLogging("nortavio_log.txt");
	/// </example>
	/// 
	/// <example language="cs">
	///   AppLoggingParam appLoggingParam = AppLoggingParam.createFileLogger("detail.log");
	/// </example>
	/// </summary>
	public class AppLoggingParam
	{
		/// <summary>
		/// Native record shared with the layer below; every getter and setter in this class reads
		/// or writes it directly, and no other copy of the values is kept.
		/// </summary>
		internal Native_NORTAVIO_AppLoggingParam internalAppLoggingParam;
		/// <summary>
		/// Class constructor.
		/// 
		/// By default none of the internal protocols are activated.
		/// </summary>
		public AppLoggingParam()
		{
			// Queue logging and the UDP port start in their off state; file name, address and
			// Logcat flag are not assigned here, and the file and UDP checks below treat a null or
			// empty string as off.
			internalAppLoggingParam.m_logToQueue = false;
			// -1 marks "no port set"; logUdpPort returns it until useUdpLogging runs, while
			// isUdpLogging looks only at the address.
			internalAppLoggingParam.m_logToUdpPort = -1;
		}
		/// <summary>
		/// Returns true if the log queue is activated.
		/// </summary>
		/// <returns>True or false</returns>
		public bool isQueueLogging()
		{
			return internalAppLoggingParam.m_logToQueue;
		}
		/// <summary>
		/// Returns true if the log file is defined.
		/// </summary>
		/// <returns>True or false</returns>
		public bool isFileLogging()
		{
			// File logging counts as on as soon as a non-empty name is stored, and passing null or
			// "" to useFileLogging turns it back off.
			return !String.IsNullOrEmpty(internalAppLoggingParam.m_logToFile);
		}
		/// <summary>
		/// Returns true if the UDP protocol is activated.
		/// </summary>
		/// <returns>True or false</returns>
		public bool isUdpLogging()
		{
			// Only the address decides whether UDP logging is active, so a port set together with
			// an empty address still reads as off.
			return !String.IsNullOrEmpty(internalAppLoggingParam.m_logToUdpAddr);
		}
		/// <summary>
		/// Returns true if Android log is activated.
		/// </summary>
		/// <returns>True or false</returns>
		public bool isLogToAndroidLogCat()
		{
			return internalAppLoggingParam.m_logToAndroidLogCat;
		}
		/// <summary>
		/// Returns the file name of the log file.
		/// </summary>
		/// <returns>A file name with path.</returns>
		public string logFile()
		{
			return internalAppLoggingParam.m_logToFile;
		}
		/// <summary>
		/// Returns the IP V4 address for the UDP broadcast logging.
		/// </summary>
		/// <returns>IP v4 address as string.</returns>
		public string logUdpIpAddress()
		{
			return internalAppLoggingParam.m_logToUdpAddr;
		}
		/// <summary>
		/// Returns the UDP destination port for UDP broadcast logging.
		/// </summary>
		/// <returns>Port number</returns>
		public int logUdpPort()
		{
			return internalAppLoggingParam.m_logToUdpPort;
		}
		/// <summary>
		/// Activates queue logging.
		/// </summary>
		/// <param name="on">True or false</param>
		public void useQueueLogging(bool on)
		{
			internalAppLoggingParam.m_logToQueue = on;
		}
		/// <summary>
		/// Activate file logging.
		/// 
		/// Passing an empty filename or a null will turn off file logging.
		/// </summary>
		/// <param name="filename">File name with or without full path to the log file</param>
		public void useFileLogging(string filename)
		{
			internalAppLoggingParam.m_logToFile = filename;
		}
		/// <summary>
		/// Activates UDP logging.
		/// </summary>
		/// <param name="ipAddress">A valid IP V4 address as string (like "192.168.1.255" for broadcast)</param>
		/// <param name="port">The destination UDP port (like 1427)</param>
		public void useUdpLogging(string ipAddress, int port)
		{
			// Address and port are stored together; a null or empty address leaves UDP logging off
			// whatever port is given.
			internalAppLoggingParam.m_logToUdpAddr = ipAddress;
			internalAppLoggingParam.m_logToUdpPort = port;
		}
		/// <summary>
		/// Activates Android logging.
		/// </summary>
		/// <param name="on">True or false</param>
		public void useAndroidLogCatLogging(bool on)
		{
			internalAppLoggingParam.m_logToAndroidLogCat = on;
		}
		/// <summary>
		/// This class method creates a queue logging instance.
		/// </summary>
		/// <returns>A newly create AppLoggingParam instance.</returns>
		/// 
		/// <example language="cs">
		/// AppLoggingParam appLoggingParam = AppLoggingParam.createQueueLogger();
		/// </example>
		public static AppLoggingParam createQueueLogger()
		{
			// Starts from the all-off constructor, so the returned instance has only the queue
			// channel on.
			AppLoggingParam p = new AppLoggingParam();
			p.useQueueLogging(true);
			return p;
		}
		/// <summary>
		/// This class method creates a file logging instance.
		/// </summary>
		/// <param name="filename">File name with or without full path to the log file</param>
		/// <returns>A newly create AppLoggingParam instance.</returns>
		/// 
		/// <example language="cs">
		/// AppLoggingParam appLoggingParam = AppLoggingParam.createFileLogger("log.txt");
		/// </example>
		public static AppLoggingParam createFileLogger(string filename)
		{
			AppLoggingParam p = new AppLoggingParam();
			p.useFileLogging(filename);
			return p;
		}
		/// <summary>
		/// This class method creates a UDP logging instance.
		/// </summary>
		/// <param name="ipAddress">A valid IP address (like "192.168.0.255" for broadcast)</param>
		/// <param name="port">The destination UDP port (like 1427)</param>
		/// <returns>A newly create AppLoggingParam instance.</returns>
		/// 
		/// <example language="cs">
		/// AppLoggingParam appLoggingParam = AppLoggingParam.createUdpLogger("192.168.1.255", 1427);
		/// </example>
		public static AppLoggingParam createUdpLogger(string ipAddress, int port)
		{
			AppLoggingParam p = new AppLoggingParam();
			p.useUdpLogging(ipAddress, port);
			return p;
		}
		/// <summary>
		/// This class method creates a Android logging instance.
		/// </summary>
		/// <returns>A newly create AppLoggingParam instance.</returns>
		/// 
		/// <example language="cs">
		/// AppLoggingParam appLoggingParam = AppLoggingParam.createAndroidLogCatLogger();
		/// </example>
		public static AppLoggingParam createAndroidLogCatLogger()
		{
			AppLoggingParam p = new AppLoggingParam();
			p.useAndroidLogCatLogging(true);
			return p;
		}
		/// <summary>
		/// Returns a string instance with the current setting.
		/// </summary>
		/// <returns>String representation of this instance.</returns>
		public string toString()
		{
			// Builds one colon-separated line; e.g. queue on, file "a.log", no UDP and Logcat off
			// give LogToQueue=on:LogToFile="a.log":LogToUdp=:LogToAndroidLogCat=off.
			StringBuilder strbuf = new StringBuilder();
			strbuf.Append("LogToQueue=");
			if (isQueueLogging())
			{
				strbuf.Append("on");
			}
			else
			{
				strbuf.Append("off");
			}
			strbuf.Append(":LogToFile=");
			if (isFileLogging())
			{
				// The file name is wrapped in quotes; when file logging is off, the value after
				// LogToFile= stays empty.
				strbuf.Append("\"").Append(logFile()).Append("\"");
			}
			strbuf.Append(":LogToUdp=");
			if (isUdpLogging())
			{
				// Written as address:port only when an address is set; otherwise the LogToUdp=
				// value stays empty even if a port is stored.
				strbuf.Append(logUdpIpAddress()).Append(":").Append(logUdpPort());
			}
			strbuf.Append(":LogToAndroidLogCat=");
			if (isLogToAndroidLogCat())
			{
				strbuf.Append("on");
			}
			else
			{
				strbuf.Append("off");
			}
			return strbuf.ToString();
		}
	}
}
