/*
 * Static front end to the native USB reader discovery, shaped like BluetoothLeManager:
 * startDiscover begins watching with an optional callback, popDiscover takes one result at a
 * time, readerCount reports how many results wait and stopDiscover ends the discovery.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// This class helps to manage USB readers.
	/// </summary>
	public static class UsbManager
	{
		/// <summary>
		/// Static, so the callback delegate stays reachable after startDiscover returns.
		/// </summary>
		private static Native_NORTAVIO_IUsbListener usbListener;
		/// <summary>
		/// Starts the discover process with the supplied listener.
		/// </summary>
		/// <param name="listener">The listener.</param>
		/// <returns>ErrorCode.Ok upon success or the specific error output.</returns>
		public static Int32 startDiscover(IUsbListener listener = null)
		{
			if (listener != null)
			{
				usbListener.onUsbEvent = (IntPtr any) =>
				{
					listener.onUsbEvent();
				};
				usbListener.any = IntPtr.Zero;
				return NativeMethods.nortavio_UsbManager_startDiscover(ref usbListener);
			}
			else
			{
				return NativeMethods.nortavio_UsbManager_startDiscover(IntPtr.Zero);
			}
		}
		/// <summary>
		/// Returns the next USB scan info object. If there is none, the returned object is not valid.
		/// </summary>
		/// <returns>New UsbScanInfo object; check it with isValid()</returns>
		public static UsbScanInfo popDiscover()
		{
			UsbScanInfo usbScanInfo = new UsbScanInfo();
			NativeMethods.nortavio_UsbManager_popDiscover(ref usbScanInfo.internalUsbScanInfo);
			return usbScanInfo;
		}
		/// <summary>
		/// Returns the number of results waiting for popDiscover.
		/// </summary>
		/// <returns>Number of detected readers.</returns>
		public static UInt64 readerCount()
		{
			return NativeMethods.nortavio_UsbManager_readerCount().ToUInt64();
		}
		/// <summary>
		/// Stops USB device discover.
		/// </summary>
		/// <returns>ErrorCode.Ok upon success or the specific error output.</returns>
		public static Int32 stopDiscover()
		{
			return NativeMethods.nortavio_UsbManager_stopDiscover();
		}
	}
}
