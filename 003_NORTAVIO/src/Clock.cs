/*
 * Sets and reads a reader's clock and timezone through the reader handle given at construction,
 * passing the library's own DateTime record to the native layer by ref. Every method returns the
 * native status unchanged and never throws.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// This class lets you change and retrieve the internal reader clock.
	/// </summary>
	public class Clock
	{
		private Int32 readerHandle;
		internal Clock(Int32 readerHandle)
		{
			this.readerHandle = readerHandle;
		}
		/// <summary>
		/// Sets the reader clock to a given date/time.
		/// 
		/// The timezone of the reader is also set to the local timezone of the connected host PC.
		/// </summary>
		/// <returns>NORTAVIO.NortavioIscReader.NORTAVIO_OK upon success otherwise reader specific error output.</returns>
		public Int32 setSystemClock(DateTime dateTime)
		{
			// The caller's DateTime record is passed by ref, and the native side takes the time
			// from it.
			return NativeMethods.nortavio_clock_setSystemClock(readerHandle, ref dateTime.internalDateTime);
		}
		/// <summary>
		/// Gets the current reader clock.
		/// </summary>
		/// <returns>NORTAVIO.NortavioIscReader.NORTAVIO_OK upon success or otherwise reader specific error output.</returns>
		public Int32 getSystemClock(DateTime dateTime)
		{
			// The caller supplies the DateTime object and the native side writes the reader's time
			// into its record, so its content is meaningful only when the returned status is OK.
			return NativeMethods.nortavio_clock_getSystemClock(readerHandle, ref dateTime.internalDateTime);
		}
		/// <summary>
		/// Sets the reader clock to a given timezone.
		/// </summary>
		/// <param name="timezone">A timezone string (GMT, MET, MEZ, CET, EST, HST, US/Eastern, etc.).</param>
		/// <returns>NORTAVIO.NortavioIscReader.NORTAVIO_OK upon success or otherwise reader specific error output.</returns>
		public Int32 setSystemTimezone(string timezone)
		{
			// The timezone text goes to the native layer as given, with no check on this side.
			return NativeMethods.nortavio_clock_setSystemTimezone(readerHandle, timezone);
		}
	}
}
