/*
 * Holds one Bluetooth LE discovery result in a native record that BluetoothLeManager.popDiscover
 * fills in place. The MAC address doubles as the validity flag: it is empty after clear, and only
 * a filled result has one. A state field tells whether the reader has just appeared or has left.
 * connector turns the stored MAC address into a Bluetooth LE connector for that reader, and the
 * setters write single fields of the record directly.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// Represents a Bluetooth LE reader response to a Bluetooth discover request.
	/// </summary>
	public class BluetoothLeScanInfo
	{
		/// <summary>
		///  Unknown network type.
		/// </summary>
		public const Int32 NetworkTypeUnknown = 0;
		/// <summary>
		///  Ethernet network type.
		/// </summary>
		public const Int32 NetworkTypeEthernet = 1;
		/// <summary>
		///  WiFi network type.
		/// </summary>
		public const Int32 NetworkTypeWifi = 2;
		/// <summary>
		/// Native record read by every getter; popDiscover passes it by ref so the native layer
		/// writes into this object's field.
		/// </summary>
		internal Native_NORTAVIO_BluetoothLeScanInfo internalBluetoothLeScanInfo;
		/// <summary>
		/// Class constructor.
		/// </summary>
		public BluetoothLeScanInfo()
		{
			// Clearing on construction leaves an empty MAC address, so an instance the native side
			// never filled reports isValid false.
			clear();
		}
		internal BluetoothLeScanInfo(ref Native_NORTAVIO_BluetoothLeScanInfo nativeBluetoothLeScanInfo)
		{
			// Wraps a record already filled by native code; clear is not run, so state and fields
			// stay as given.
			internalBluetoothLeScanInfo = nativeBluetoothLeScanInfo;
		}
		/// <summary>
		/// Returns the reader type this device is from.
		/// </summary>
		/// <returns>One of the NORTAVIO::ReaderType::ReaderType numbers.</returns>
		public UInt32 readerType()
		{
			return internalBluetoothLeScanInfo.m_readerType;
		}
		/// <summary>
		/// Returns the device id the Bluetooth reader is configured with.
		/// </summary>
		/// <returns>A serial number from 00000000 up to 7FFFFFFF.</returns>
		public UInt32 deviceId()
		{
			return internalBluetoothLeScanInfo.m_deviceId;
		}
		/// <summary>
		/// Returns the mac address of the reader.
		/// </summary>
		/// <returns>A string in the format "xx:xx:xx:xx:xx:xx" where xx is a single byte value in hexadecimal number.</returns>
		public String macAddress()
		{
			return internalBluetoothLeScanInfo.m_macAddress;
		}
		/// <summary>
		/// Returns the configured name of the Bluetooth module.
		/// </summary>
		/// <returns>A text string if any.</returns>
		public String localName()
		{
			return internalBluetoothLeScanInfo.m_localName;
		}
		/// <summary>
		/// Returns Bluetooth connector for this reader.
		/// </summary>
		/// <returns>Bluetooth connector.</returns>
		public Connector connector()
		{
			// A new connector is built from the MAC address on every call, and on an invalid
			// result that address is empty.
			return Connector.createBluetoothLeConnector(internalBluetoothLeScanInfo.m_macAddress);
		}
		/// <summary>
		/// Clears the info packet (internal use only).
		/// </summary>
		public void clear()
		{
			// State 0 is neither new (1) nor gone (2), so a cleared result answers false to both
			// isNewReader and isReaderGone.
			internalBluetoothLeScanInfo.m_state = 0;
			internalBluetoothLeScanInfo.m_readerType = 0;
			internalBluetoothLeScanInfo.m_deviceId = 0;
			internalBluetoothLeScanInfo.m_macAddress = "";
			internalBluetoothLeScanInfo.m_localName = "";
		}
		/// <summary>
		/// Checks this info instance for a valid content.
		/// </summary>
		/// <returns>True or false.</returns>
		public bool isValid()
		{
			return !String.IsNullOrEmpty(internalBluetoothLeScanInfo.m_macAddress);
		}
		/// <summary>
		/// Checks if this is a new reader.
		/// </summary>
		/// <returns>True or false are possible.</returns>
		public bool isNewReader()
		{
			// State 1 marks a reader seen for the first time in this discovery.
			return internalBluetoothLeScanInfo.m_state == 1;
		}
		/// <summary>
		/// Checks if this reader has gone.
		/// </summary>
		/// <returns>True or false are possible.</returns>
		public bool isReaderGone()
		{
			// State 2 marks a reader that has dropped out of the discovery.
			return internalBluetoothLeScanInfo.m_state == 2;
		}
        /// <summary>
        /// Returns as string the reader type.
        /// 
        /// This is a shortcut for:
        /// <code>
        /// ReaderType.toString(readerType())
        /// </code>
        /// </summary>
        /// <returns>The string representation of the reader type values.</returns>
        public String readerTypeToString()
        {
			return ReaderType.toString(internalBluetoothLeScanInfo.m_readerType);
        }
		/// <summary>
		/// Same as deviceId() but the output is formatted in hex.
		/// </summary>
		/// <returns>A string in the format "8HHHHHHH".</returns>
		public String deviceIdToHexString()
		{
			// Zero-padded to eight uppercase hex digits; e.g. device id 255 gives "000000FF".
			return deviceId().ToString("X8");
		}
		/// <summary>
		/// Sets the device Id. (internal use only).
		/// </summary>
		/// <param name="id">The device id number.</param>
		public void setDeviceId(UInt32 id)
		{
			internalBluetoothLeScanInfo.m_deviceId = id;
		}
		/// <summary>
		/// Sets the mac address. (internal use only).
		/// </summary>
		/// <param name="macAddr">A null terminated string.</param>
		public void setMacAddress(System.String macAddr)
		{
			internalBluetoothLeScanInfo.m_macAddress = macAddr;
		}
		/// <summary>
		/// Sets the reader type. (internal use only).
		/// </summary>
		/// <param name="type">A reader type</param>
		public void setReaderType(UInt32 type)
		{
			internalBluetoothLeScanInfo.m_readerType = type;
		}
		/// <summary>
		/// Sets the name of the Bluetooth module. (internal use only).
		/// </summary>
		/// <param name="localName">A null terminated string.</param>
		public void setLocalName(System.String localName)
		{
			internalBluetoothLeScanInfo.m_localName = localName;
		}
	}
}
