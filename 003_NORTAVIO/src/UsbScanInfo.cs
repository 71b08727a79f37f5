/*
 * Holds one USB discovery result in a native record that UsbManager.popDiscover fills in place.
 * The state field tells whether the reader has just appeared (1) or has gone (2); a cleared result
 * has state 0 and is not valid. connector turns the device id into a USB connector.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// Represents a USB reader found by the USB discovery.
	/// </summary>
	public class UsbScanInfo
	{
		internal Native_NORTAVIO_UsbScanInfo internalUsbScanInfo;
		/// <summary>
		/// Class constructor.
		/// </summary>
		public UsbScanInfo()
		{
			clear();
		}
		/// <summary>
		/// Returns the reader type this device is from.
		/// </summary>
		/// <returns>A reader type number.</returns>
		public UInt32 readerType()
		{
			return internalUsbScanInfo.m_readerType;
		}
		/// <summary>
		/// Returns the device id of the reader.
		/// </summary>
		/// <returns>The device id.</returns>
		public UInt32 deviceId()
		{
			return internalUsbScanInfo.m_deviceId;
		}
		/// <summary>
		/// Returns a USB connector for this reader.
		/// </summary>
		/// <returns>USB connector.</returns>
		public Connector connector()
		{
			return Connector.createUsbConnector(internalUsbScanInfo.m_deviceId);
		}
		/// <summary>
		/// Clears the info packet.
		/// </summary>
		public void clear()
		{
			internalUsbScanInfo.m_state = 0;
			internalUsbScanInfo.m_readerType = 0;
			internalUsbScanInfo.m_deviceId = 0;
		}
		/// <summary>
		/// Checks this info instance for a valid content.
		/// </summary>
		/// <returns>True or false.</returns>
		public bool isValid()
		{
			return internalUsbScanInfo.m_state != 0;
		}
		/// <summary>
		/// Checks if this is a new reader.
		/// </summary>
		/// <returns>True or false.</returns>
		public bool isNewReader()
		{
			return internalUsbScanInfo.m_state == 1;
		}
		/// <summary>
		/// Checks if this reader has gone.
		/// </summary>
		/// <returns>True or false.</returns>
		public bool isReaderGone()
		{
			return internalUsbScanInfo.m_state == 2;
		}
		/// <summary>
		/// Same as deviceId() but formatted as eight hex digits.
		/// </summary>
		/// <returns>A string in the format "HHHHHHHH".</returns>
		public String deviceIdToHexString()
		{
			return deviceId().ToString("X8");
		}
	}
}
