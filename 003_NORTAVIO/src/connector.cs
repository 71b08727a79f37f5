/*
 * Holds the settings for one reader connection in a native-layout struct that is handed to the
 * library, and turns those settings into a one-line description. A connection type taken from the
 * Connect constants decides which fields matter. The COM, TCP, TLS and Bluetooth setters write the
 * type and their own fields directly, while the USB setter lets a native helper fill the struct.
 * Construction always clears to defaults first, so a factory such as createTcpConnector yields a
 * connector whose unrelated fields still hold those defaults. TCP and TLS share one address field,
 * one port field and one connect-timeout field.
 */
using System;


// ======================================================================
//
//    F E D M   I C o n n e c t o r
//
// ======================================================================

namespace NORTAVIO {
  public class Connector {
    // ----------------------------------------------------------------------
    //     Connector Types ( equal to enum nortavio_ConnectorType )
    // ----------------------------------------------------------------------

    public const int ConnectNone = 0;

    /// <summary>
    /// connectorToString switches on these values; any other number, ConnectNone included, produces
    /// an empty description.
    /// </summary>
    public const int ConnectCom = 1;

    public const int ConnectUsb = 2;

    public const int ConnectTcp = 3;

    public const int ConnectTls = 4;

    public const int ConnectBthLe = 5;
    public const int ConnectBthSpp = 6;


    // ----------------------------------------------------------------------
    //    Constructor / Destructor
    // ----------------------------------------------------------------------

    public Connector() {
      // Clearing in the constructor leaves the type at ConnectNone, so isValid stays false until a
      // setter picks a transport.
      clear();
    }


    // ----------------------------------------------------------------------
    //    Member Functions
    // ----------------------------------------------------------------------

    public void clear() {
      // Resets the type to none and every transport to its defaults; the COM values of 38400 baud
      // and bus address 255 and the TCP port 10001 match the default arguments of setCom, setTcp
      // and setTls. m_tcpConnectTimeout and m_tlsPskIdentity are not assigned here, so clear() on
      // a used connector keeps their previous values.
      internalConnector.m_connectType            = ConnectNone;
      // COM default parameter
      internalConnector.m_comPort                = "";
      internalConnector.m_comFrame               = "";
      internalConnector.m_comBaudrate            = 38400;
      internalConnector.m_comBusAddress          = 255;
      // USB default parameter
      internalConnector.m_usbUseFlags            = 0;
      internalConnector.m_usbDeviceId            = 0;
      // TCP default parameter
      internalConnector.m_tcpIpAddress           = "";
      internalConnector.m_tcpPort                = 10001;
      // general default parameter
      internalConnector.m_bluetoothLeMacAddress  = "";
      internalConnector.m_postConnectDelay       = 0;
      internalConnector.m_receiveTimeout         = 5000;
      internalConnector.m_readerInfoPolicy       = ReaderInfoPolicy.All;
      // Bluetooth SPP default parameter
      internalConnector.m_bluetoothSppMacAddress = "";
      // Secure defaults to true, the same as the default of createBluetoothSppConnector.
      internalConnector.m_bluetoothSppSecure = true;
      // authentication
      internalConnector.m_username = "";
      internalConnector.m_password = "";
    }

    public bool isValid() {
      // Only the type is checked, so a connector set to ConnectTcp with an empty IP address still
      // counts as valid.
      return internalConnector.m_connectType != ConnectNone;
    }


    // ----------------------------------------------------------------------
    //    setters
    // ----------------------------------------------------------------------

    public void setCom(string port, string frame = "8E1", int baudrate = 38400, int busAddress = 255) {
      // Only the COM fields and the type change; the fields of other transports keep their earlier
      // values, and connectorToString ignores them once the type is COM.
      internalConnector.m_connectType    = ConnectCom;
      internalConnector.m_comPort        = port;
      internalConnector.m_comFrame       = frame;
      internalConnector.m_comBaudrate    = baudrate;
      internalConnector.m_comBusAddress  = busAddress;
    }

    public void setUsb(uint deviceId, bool useWinUsb = false ) {
      // The struct is handed by ref to the native helper, so the type, device id and use flags
      // afterwards are whatever that helper writes; the managed side assigns none of them here.
      NativeMethods.nortavio_Connector_setUsb( ref internalConnector, deviceId, useWinUsb );
    }

    public void setUsb(string hexDeviceId) {
      // Parses the text as base 16, so "1A" and "0000001A" both give 26; non-hex text throws
      // FormatException and values above 0xFFFFFFFF throw OverflowException, both before any
      // native call, and the second setUsb argument stays at its default of false.
      setUsb(Convert.ToUInt32(hexDeviceId, 16));
    }

    public string usbDeviceIdToHexString() {
      // The format "X8" gives eight upper-case hex digits with leading zeros, so 26 becomes
      // "0000001A", which setUsb(string) parses back to the same id.
      return internalConnector.m_usbDeviceId.ToString("X8");
    }

    public void setTcp(string ipAddress, int port = 10001) {
      internalConnector.m_connectType          = ConnectTcp;
      internalConnector.m_tcpIpAddress         = ipAddress;
      internalConnector.m_tcpPort              = port;
    }

    public void setTls(string ipAddress, int port = 10001) {
      // Writes the same address and port fields as setTcp, so only the type tells TCP and TLS
      // apart, and switching between the two keeps the address and port.
      internalConnector.m_connectType          = ConnectTls;
      internalConnector.m_tcpIpAddress         = ipAddress;
      internalConnector.m_tcpPort              = port;
    }

    public void setTlsConnectTimeout(int msec) {
      // There is a single connect-timeout field: this setter and setTcpConnectTimeout write the
      // same value, and tcpConnectTimeout and tlsConnectTimeout both read it.
      internalConnector.m_tcpConnectTimeout     = msec;
    }

    public string tlsIpAddress() {
      // Reads the same field as tcpIpAddress, just as tlsPort reads the same field as tcpPort.
      return internalConnector.m_tcpIpAddress;
    }

    public int tlsPort() {
      return internalConnector.m_tcpPort;
    }

    public int tlsConnectTimeout() {
      return internalConnector.m_tcpConnectTimeout;
    }

    public void setBluetoothLe(string macAddress) {
      internalConnector.m_connectType          = ConnectBthLe;
      internalConnector.m_bluetoothLeMacAddress = macAddress;
    }

    public void setBluetoothSpp(string macAddress, bool secure ) {
      internalConnector.m_connectType = ConnectBthSpp;
      internalConnector.m_bluetoothSppMacAddress = macAddress;
      internalConnector.m_bluetoothSppSecure = secure;
    }


    // ----------------------------------------------------------------------
    //    getters
    // ----------------------------------------------------------------------

    public int connectType() {
      return internalConnector.m_connectType;
    }

    /// <summary>
    /// Any integer is accepted without a check against the Connect constants; an unknown value
    /// makes isValid true but leaves connectorToString empty.
    /// </summary>
    public void setConnectType( int connectType ) {
      internalConnector.m_connectType = connectType;
    }
    
    // COM
    public string comPort() {
      return internalConnector.m_comPort;
    }
    
    public void setComPort( string comPort ) {
      internalConnector.m_comPort = comPort;
    }

    public string comFrame() {
      return internalConnector.m_comFrame;
    }

    public void setComFrame( string comFrame) {
      internalConnector.m_comFrame = comFrame;
    }

    public int comBaudrate() {
      return internalConnector.m_comBaudrate;
    }

    public void setComBaudrate( int comBaudrate ) {
      internalConnector.m_comBaudrate = comBaudrate;
    }

    public int comBusAddress() {
      return internalConnector.m_comBusAddress;
    }

    public void setComBusAddress( int comBusAddress ) {
      internalConnector.m_comBusAddress = comBusAddress;
    }

    // USB
    public uint usbUseFlags() {
      return internalConnector.m_usbUseFlags;
    }

    public void setUsbUseFlags( uint usbUseFlags ) {
      internalConnector.m_usbUseFlags = usbUseFlags;
    }

    public uint usbDeviceId() {
      return internalConnector.m_usbDeviceId;
    }

    public void setUsbDeviceId( uint usbDeviceId ) {
      internalConnector.m_usbDeviceId = usbDeviceId;
    }

    // TCP
    public string tcpIpAddress() {
      return internalConnector.m_tcpIpAddress;
    }

    public void setTcpIpAddress( string tcpIpAddress ) {
      internalConnector.m_tcpIpAddress = tcpIpAddress;
    }

    public int tcpPort() {
      return internalConnector.m_tcpPort;
    }

    public void setTcpPort( int tcpPort ) {
      internalConnector.m_tcpPort = tcpPort;
    }

    public int tcpConnectTimeout() {
      return internalConnector.m_tcpConnectTimeout;
    }

    public void setTcpConnectTimeout( int tcpConnectTimeout ) {
      internalConnector.m_tcpConnectTimeout = tcpConnectTimeout;
    }

    public string tlsPskIdentity() {
      // The PSK identity is reachable only through this getter and its setter; no transport setter
      // writes it and connectorToString does not print it.
      return internalConnector.m_tlsPskIdentity;
    }

    public void setTlsPskIdentity( string tlsPskIdentity ) {
      internalConnector.m_tlsPskIdentity = tlsPskIdentity;
    }

    // Bluetooth LE
    public string bluetoothLeMacAddress() {
      return internalConnector.m_bluetoothLeMacAddress;
    }

    public void setBluetoothLeMacAddress( string bluetoothLeMacAddress ) {
      internalConnector.m_bluetoothLeMacAddress = bluetoothLeMacAddress;
    }

    // Bluetooth SPP
    public string bluetoothSppMacAddress() {
      return internalConnector.m_bluetoothSppMacAddress;
    }
    
    public void setBluetoothSppMacAddress( string bluetoothSppMacAddress ) {
      internalConnector.m_bluetoothSppMacAddress = bluetoothSppMacAddress;
    }

    public bool isBluetoothSppSecure() {
      return internalConnector.m_bluetoothSppSecure;
    }

    public void setBluetoothSppSecure( bool bluetoothSppSecure ) {
      internalConnector.m_bluetoothSppSecure = bluetoothSppSecure;
    }

    // general
    public int postConnectDelay() {
      return internalConnector.m_postConnectDelay;
    }
    
    public void setPostConnectDelay( int postConnectDelay ) {
      internalConnector.m_postConnectDelay = postConnectDelay;
    }

    public int receiveTimeout() {
      return internalConnector.m_receiveTimeout;
    }

    public void setReceiveTimeout( int receiveTimeout ) {
      internalConnector.m_receiveTimeout = receiveTimeout;
    }

    public ReaderInfoPolicy readerInfoPolicy() {
      return internalConnector.m_readerInfoPolicy;
    }

    public void setReaderInfoPolicy( ReaderInfoPolicy readerInfoPolicy ) {
      internalConnector.m_readerInfoPolicy = readerInfoPolicy;
    }

    // authentication
    public string username() {
      return internalConnector.m_username;
    }
    
    public void setUsername( string username ) {
      internalConnector.m_username = username;
    }

    public string password() {
      return internalConnector.m_password;
    }
    
    public void setPassword( string password ) {
      internalConnector.m_password = password;
    }

    public void setAuthentication( string username, string password ) {
      internalConnector.m_username = username;
      internalConnector.m_password = password;
    }

    public bool isAuthentication() {
      // Authentication counts as set only when both username and password are non-null and
      // non-empty, so a username with an empty password gives false.
      if (string.IsNullOrEmpty(internalConnector.m_username) || string.IsNullOrEmpty(internalConnector.m_password))
        return false;
      else
        return true;
    }


    // ----------------------------------------------------------------------
    //     Static functions
    // ----------------------------------------------------------------------

    static public Connector createComConnector(string port, string frame = "8E1", int baudrate = 38400, int busAddress = 255) {
      // Each factory builds a cleared connector and then applies one setter, so every field that
      // setter does not touch keeps its clear() default.
      Connector connector = new Connector();
      connector.setCom(port, frame, baudrate, busAddress);
      return connector;
    }

    static public Connector createUsbConnector(uint deviceId = 0, bool useWinUsb = false) {
      Connector connector = new Connector();
      // With the default deviceId of 0 the value still goes through the native helper, which
      // decides what it writes for that id.
      connector.setUsb(deviceId, useWinUsb);
      return connector;
    }

    static public Connector createTcpConnector(string ipAddress, int port = 10001) {
      Connector connector = new Connector();
      connector.setTcp(ipAddress, port);
      return connector;
    }

    static public Connector createTlsConnector(string ipAddress, int port = 10001) {
      Connector connector = new Connector();
      connector.setTls(ipAddress, port);
      return connector;
    }

    static public Connector createBluetoothLeConnector(string macAddr) {
      Connector connector = new Connector();
      connector.setBluetoothLe(macAddr);
      return connector;
    }

    static public Connector createBluetoothSppConnector(string macAddr, bool secure = true) {
      Connector connector = new Connector();
      connector.setBluetoothSpp(macAddr, secure);
      return connector;
    }


    // ----------------------------------------------------------------------
    //     Conversion functions
    // ----------------------------------------------------------------------

    public string connectorToString() {
      // Builds a colon-separated description that starts with the transport name; for example,
      // createComConnector("COM3") gives COM:Device=COM3:Frame=8E1:Baud=38400:BusAddress=255, and
      // a type not listed in the switch leaves the result empty.
      String result = "";
      switch (internalConnector.m_connectType) {
      case ConnectCom:
        result += "COM:Device=" + internalConnector.m_comPort;
        result += ":Frame=" + internalConnector.m_comFrame;
        result += ":Baud=" + internalConnector.m_comBaudrate;
        result += ":BusAddress=" + internalConnector.m_comBusAddress;
        break;
      case ConnectUsb:
        {
          // Bit 0 of the use flags picks the prefix: flags 1 with device id 26 give
          // USB:DeviceId=0000001A, and flags 0 give USB2:DeviceId=0000001A.
          if ((internalConnector.m_usbUseFlags & 1u) != 0u) {
            result += "USB:DeviceId=" + this.usbDeviceIdToHexString();
          }
          else {
            result += "USB2:DeviceId=" + this.usbDeviceIdToHexString();
          }
        }
        break;
      case ConnectTcp:
        // The address is wrapped in double quotes while the port and the connect timeout are not;
        // the TLS case below builds the same layout under the TLS prefix.
        result += "TCP:IpAddress=\"" + internalConnector.m_tcpIpAddress + "\"";
        result += ":Port=" + internalConnector.m_tcpPort;
        result += ":ConnectTimeout=" + internalConnector.m_tcpConnectTimeout;
        break;
      case ConnectTls:
        result += "TLS:IpAddress=\"" + internalConnector.m_tcpIpAddress + "\"";
        result += ":Port=" + internalConnector.m_tcpPort;
        result += ":ConnectTimeout=" + internalConnector.m_tcpConnectTimeout;
        break;
      case ConnectBthLe:
        result += "BTHLE:MacAddress=\"" + internalConnector.m_bluetoothLeMacAddress + "\"";
        break;
      case ConnectBthSpp:
        result += "BTHSPP:MacAddress=\"" + internalConnector.m_bluetoothSppMacAddress + "\"";
        // The flag is written as lower-case true or false, so a default SPP connector ends with
        // :Secure=true.
        result += ":Secure=" + (internalConnector.m_bluetoothSppSecure ? "true" : "false");
        break;
      }
      return result;
    }

    public override string ToString() {
      return connectorToString();
    }


    // ----------------------------------------------------------------------
    //    Class Members
    // ----------------------------------------------------------------------

    internal Native_NORTAVIO_Connector internalConnector;

  }  // End of class Connector

}  // End of namespace NORTAVIO
