/*
 * Wraps the per-reader event queue kept by the native layer, which is reached only through the
 * reader handle given at construction. startNotification registers an optional managed callback
 * and turns on event delivery. The application then drains the queue with popEvent until it yields
 * EventType.Unknown, and can compare eventCount with maxEventCount. popEvent, maxEventCount and
 * eventCount throw on a nonzero native result, while the notification calls return the native
 * status unchanged and clearEvent and setMaxEventCount ignore it.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// This class lets you access an asynchronous event queue inside an active reader instance.
	/// 
	/// You can activate/deactivate the event queue and use numerous inventory commands at the same time without
	/// competing with access for the wireless interface.
	/// 
	/// <example language="cs">
	///   try
	///   {
	///     Reader reader = Reader.create(connector, readerType);
	///     Inventory inv = reader.getInventory(1, TYPE_B, VICINITY_TIMESLOT_63);
	///     Async async = reader.Async;
	///     async.startNotification();
	///     inv.send();
	///     Thread.sleep(18000);
	///     while (true)
	///     {
	///       EventType eventType = async.popEvent();
	///       if (eventType == EventType.Unknown)
	///         break; 
	///       switch (eventType)
	///       {
	///         case TAG: OutputTags(inv); break;
	///         default: break;
	///       }
	///     }
	///   }
	///   catch (Exception e)
	///   {
	///     // error handling
	///   }
	/// </example>
	/// </summary>
	public class Async
	{
		/// <summary>
		/// Handle of the owning reader; every native call in this class passes it to pick that
		/// reader's queue.
		/// </summary>
		private Int32 readerHandle;

		/// <summary>
		/// Kept as a field rather than a local so the callback delegate stored in it stays
		/// reachable as long as this object lives, in case the native side calls it after
		/// startNotification returns.
		/// </summary>
		private Native_NORTAVIO_IReaderListener readerListener;
		internal Async(Int32 readerHandle)
		{
			this.readerHandle = readerHandle;
		}
		/// <summary>
		/// Returns the first event from the event queue (and removes it).
		/// 
		/// Use this function to drain all events from the event queue.
		/// The returned event type defines what type of native specific event object is returned and what
		/// object methods you/should/might use to process this events.
		/// 
		/// This function returns immediately, so you might check the return value against EventType.Unknown
		/// first, for an empty event queue.
		/// </summary>
		/// <returns>The event type.</returns>
		public EventType popEvent()
		{
			// The two shorter overloads declare throwaway locals and forward to the full overload,
			// so all three share one native call and one error check.
			int state;
			byte command;
			return popEvent(out state, out command);
		}
		/// <summary>
		/// Same as above whereby the state is returned in the OUT parameter @e state.
		/// </summary>
		/// <param name="state">Returns an internal state value</param>
		/// <returns>The event type.</returns>
		public EventType popEvent(out Int32 state)
		{
			byte command;
			return popEvent(out state, out command);
		}
		/// <summary>
		/// Same as above whereby the internal state and the serial command is returned through the OUT
		/// parameters.
		/// </summary>
		/// <param name="state">Returns an internal state value</param>
		/// <param name="command">Last serial command</param>
		/// <returns>The event type.</returns>
		public EventType popEvent(out Int32 state, out byte command)
		{
			// Out parameters must be assigned before they are passed by ref; zero is what the
			// caller sees if the native side does not write them.
			state = 0;
			command = 0;
			// Starts as Unknown and is passed by ref, so Unknown comes back whenever the native
			// call leaves it untouched, which is how callers detect an empty queue.
			EventType eventType = EventType.Unknown;
			Int32 ret = NativeMethods.nortavio_async_popEvent(readerHandle, ref eventType, ref state, ref command);
			if (ret != ErrorCode.Ok)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_async_popEvent");
			}
			return eventType;
		}
		/// <summary>
		/// Activates the notification messages from the underlying physical communication layer.
		/// 
		/// We recommend to activate post event messages for all interfaces except the simple UART protocol.
		/// </summary>
		/// <returns>NORTAVIO.NortavioIscReader.NORTAVIO_OK upon success or the reader specific error output.</returns>
		public Int32 startNotification(IReaderListener listener = null)
		{
			if (listener != null)
			{
				// The adapter ignores the native context pointer and calls the listener's
				// parameterless method; a later call with a new listener replaces this delegate.
				readerListener.onNewRequest = (IntPtr any) =>
				{
					listener.onNewRequest(); 
				};
				// No context pointer is handed to the native side, because the closure already
				// captures the listener.
				readerListener.any = IntPtr.Zero;
				return NativeMethods.nortavio_async_startNotification(readerHandle, ref readerListener);
			}
			else
			{
				// Without a listener a null pointer is passed, so notification is turned on with
				// no managed callback.
				return NativeMethods.nortavio_async_startNotification(readerHandle, IntPtr.Zero);
			}
		}
		/// <summary>
		/// Deactivates the notification messages.
		/// </summary>
		/// <returns>NORTAVIO.NortavioIscReader.NORTAVIO_OK upon success or the reader specific error output.</returns>
		public Int32 stopNotification()
		{
			return NativeMethods.nortavio_async_stopNotification(readerHandle);
		}
		/// <summary>
		/// Clears the event queue.
		/// </summary>
		public void clearEvent()
		{
			NativeMethods.nortavio_async_clearEvent(readerHandle);
		}
		/// <summary>
		/// Sets the max. event queue size.
		/// 
		/// If this number is exceeded all other events are dropped.
		/// </summary>
		/// <param name="max">Max number of event items to queue</param>
		public void setMaxEventCount(UInt64 max)
		{
			// The UInt64 is converted to the platform-sized UIntPtr; in a 32-bit process a value
			// above UInt32.MaxValue throws OverflowException here.
			NativeMethods.nortavio_async_setMaxEventCount(readerHandle, (UIntPtr)max);
		}
		/// <summary>
		/// Returns the max. event queue size.
		/// </summary>
		/// <returns>Returns the max. event queue size.</returns>
		public UInt64 maxEventCount()
		{
			UIntPtr max = UIntPtr.Zero;
			Int32 ret = NativeMethods.nortavio_async_maxEventCount(readerHandle, out max);
			if (ret != ErrorCode.Ok)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_async_maxEventCount");
			}
			// Widened back to UInt64 so callers get the same type in 32-bit and 64-bit processes.
			return max.ToUInt64();
		}
		/// <summary>
		/// Returns the number of available events in the queue. 
		/// 
		/// popEvent() reduces this number by one. 
		/// It is important to pop all events regularly 
		/// otherwise the queue size limit might be exceeded.
		/// </summary>
		/// <returns>Returns the number of available events in the queue.</returns>
		public UInt64 eventCount()
		{
			UIntPtr count = UIntPtr.Zero;
			Int32 ret = NativeMethods.nortavio_async_eventCount(readerHandle, out count);
			if (ret != ErrorCode.Ok)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_async_eventCount");
			}
			return count.ToUInt64();
		}
	}
}
