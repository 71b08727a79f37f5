/*
 * Static front end to the native Bluetooth LE discovery. startDiscover begins scanning with an
 * optional callback, popDiscover takes one scan result at a time, readerCount reports how many
 * readers were seen and stopDiscover ends the scan. Errors are read back through the library-wide
 * lastError and lastErrorText.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// This class helps to manage Bluetooth LE readers.
	/// </summary>
	public class BluetoothLeManager
	{
		/// <summary>
		/// Static, so one callback record serves the whole process and its delegate stays reachable
		/// after startDiscover returns; each call with a listener overwrites it.
		/// </summary>
		private static Native_NORTAVIO_IBluetoothLeListener bleListener;
		/// <summary>
		/// Starts the discover process by calling nortavio_BluetoothLeManager_startDiscover with the supplied listener.
		/// </summary>
		/// <param name="listener">The listener.</param>
		/// <returns>NORTAVIO_OK upon success or the specific error output.</returns>
		public static Int32 startDiscover(IBluetoothLeListener listener = null)
		{
			if (listener != null)
			{
				bleListener.onBluetoothLeEvent = (IntPtr any) =>
				{
					listener.onBluetoothLeEvent();
				};
				bleListener.any = IntPtr.Zero;
				return NativeMethods.nortavio_BluetoothLeManager_startDiscover(ref bleListener);
			}
			else
			{
				return NativeMethods.nortavio_BluetoothLeManager_startDiscover(IntPtr.Zero);
			}
		}
		/// <summary>
		/// Returns the next Bluetooth LE scan info object. If there is none, the returned object is not valid.
		/// </summary>
		/// <returns>New BluetoothLeScanInfo object; check it with isValid()</returns>
		public static BluetoothLeScanInfo popDiscover()
		{
			BluetoothLeScanInfo bleScanInfo = new BluetoothLeScanInfo();
			// The native return value is ignored; a result counts only if isValid finds a MAC
			// address, and the new object starts cleared with an empty one.
			NativeMethods.nortavio_BluetoothLeManager_popDiscover(ref bleScanInfo.internalBluetoothLeScanInfo);
			return bleScanInfo;
		}
		/// <summary>
		/// Returns number of detected readers
		/// </summary>
		/// <returns>Number of detected readers.</returns>
		public static UInt64 readerCount()
		{
			return NativeMethods.nortavio_BluetoothLeManager_readerCount().ToUInt64();
		}
		/// <summary>
		/// Stops Bluetooth LE device discover.
		/// </summary>
		/// <returns>NORTAVIO.BluetoothLeManager.NORTAVIO_OK upon success or the specific error output.</returns>
		public static Int32 stopDiscover()
		{
			return NativeMethods.nortavio_BluetoothLeManager_stopDiscover();
		}
		/// <summary>
		/// Returns the last error.
		/// 
		/// This is a global for the whole NORTAVIO library.
		/// </summary>
		/// <returns>Negative error code otherwise NORTAVIO.BluetoothLeManager.NORTAVIO_OK.</returns>
		public static Int32 lastError()
		{
			return NativeMethods.nortavio_BluetoothLeManager_lastError();
		}
		/// <summary>
		/// Returns the last error text message.
		/// 
		/// This is a global for the whole NORTAVIO library.
		/// </summary>
		/// <returns>If no error has happened the text message is empty.</returns>
		public static String lastErrorText()
		{
			// A 1024-character buffer is handed over with its capacity as the size limit; a
			// negative result throws, and any other result returns whatever text was written.
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(1024);
			Int32 ret = NativeMethods.nortavio_BluetoothLeManager_lastErrorText(buffer, (UIntPtr)buffer.Capacity);
			if (ret < 0)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_BluetoothLeManager_lastErrorText");
			}
			return buffer.ToString();
		}
	}
}
