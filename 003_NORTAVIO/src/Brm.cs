/*
 * Gives access to a reader's buffered tag data through the reader handle set at construction. Data
 * is fetched by readReaderBuffer or collects in an internal queue, which popItem drains one
 * BrmItem at a time and whose size queueItemCount and queueMaxItemCount report.
 * readReaderBufferInfo fills a caller-supplied BufferInfo, and createTagHandler turns a popped
 * item's tag into a tag handler. Reader commands return the native status for the caller to check,
 * while the queue queries, popItem and createTagHandler throw on native failure.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// Buffer Read Mode (BRM) retrieves the transponder data which were buffered in the reader.
	/// </summary>
	public class Brm
	{
		/// <summary>
		/// Handle of the owning reader; every native call here passes it to select that reader's
		/// buffer and queue.
		/// </summary>
		private Int32 readerHandle;
		internal Brm(Int32 readerHandle)
		{
			this.readerHandle = readerHandle;
		}
		/// <summary>
		/// Retrieves transponder data from the Buffer Read Mode (BRM).
		/// </summary>
		/// <param name="dataSets">Number of transponder data sets to be read. Set to zero to read all.</param>
		/// <returns>This function returns the error number. NORTAVIO.BrmError.NORTAVIO_OK means no error occurred.</returns>
		public Int32 readReaderBuffer(UInt64 dataSets)
		{
			// The count is converted to UIntPtr; zero reads every buffered data set, and in a
			// 32-bit process a count above UInt32.MaxValue throws OverflowException during the
			// conversion.
			return NativeMethods.nortavio_brm_readReaderBuffer(readerHandle, (UIntPtr)dataSets);
		}
		/// <summary>
		/// Clears the Buffer Read Mode (BRM).
		/// 
		/// This method deletes the data buffered in the Buffer Read Mode (BRM).
		/// </summary>
		/// <returns>NORTAVIO.BrmError.NORTAVIO_OK upon success or any other error number.</returns>
		public Int32 clearReaderBuffer()
		{
			return NativeMethods.nortavio_brm_clearReaderBuffer(readerHandle);
		}
		/// <summary>
		/// Initializes the reader buffer.
		/// 
		/// Use this method to reset the data buffer in the reader.
		/// </summary>
		/// <returns>NORTAVIO.BrmError.NORTAVIO_OK upon success or any other error number.</returns>
		public Int32 initializeReaderBuffer()
		{
			return NativeMethods.nortavio_brm_initializeReaderBuffer(readerHandle);
		}
		/// <summary>
		/// Returns information about the reader buffer.
		/// </summary>
		/// <param name="bufferInfo">Buffer object.</param>
		/// <returns>NORTAVIO.BrmError.NORTAVIO_OK upon success or any other error number.</returns>
		public Int32 readReaderBufferInfo(BufferInfo bufferInfo)
		{
			// Writes straight into the caller's BufferInfo record, so that object holds the
			// reader's figures only when the returned status is OK.
			return NativeMethods.nortavio_brm_readReaderBufferInfo(readerHandle, ref bufferInfo.internalBufferInfo);
		}
		/// <summary>
		/// Sends a confirmation to the reader that the received data has been read.
		/// </summary>
		/// <returns>NORTAVIO.BrmError.NORTAVIO_OK upon success or any other error number.</returns>
		public Int32 triggerNotification()
		{
			return NativeMethods.nortavio_brm_triggerNotification(readerHandle);
		}
		/// <summary>
		/// If called, SetSendAcknowlegdeToBrmEvent_0x22(true) will instruct NortavioIscReader to send an
		/// acknowledgement receipt back to the reader for each transponder event received. 
		/// 
		/// Responds to the BRM events with a single ack code (0x22) per an event.
		/// </summary>
		/// <param name="yes">True to activate this behavior otherwise false</param>
		public void setSendAcknowlegdeToBrmEvent_0x22(bool yes)
		{
			NativeMethods.nortavio_brm_setSendAcknowlegdeToBrmEvent_0x22(readerHandle, yes);
		}
		/// <summary>
		/// Removes all data from the internal queue.
		/// </summary>
		public void clearQueue()
		{
			NativeMethods.nortavio_brm_clearQueue(readerHandle);
		}
		/// <summary>
		/// Sets the maximum number of items in the queue (default is 1000).
		/// </summary>
		/// <param name="max">Max number of items in queue</param>
		public void setQueueMaxItemCount(UInt64 max)
		{
			NativeMethods.nortavio_brm_setQueueMaxItemCount(readerHandle, (UIntPtr)max);
		}
		/// <summary>
		/// Returns the maximum number of items in the queue.
		/// </summary>
		/// <returns>Maximum number of items in the queue (default is 1000).</returns>
		public UInt64 queueMaxItemCount()
		{
			UIntPtr max = UIntPtr.Zero;
			Int32 ret = NativeMethods.nortavio_brm_queueMaxItemCount(readerHandle, out max);
			if (ret != ErrorCode.Ok)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_brm_queueMaxItemCount");
			}
			return max.ToUInt64();
		}
		/// <summary>
		/// Returns the current number of items in the queue.
		/// </summary>
		/// <returns>Current number of items in the queue.</returns>
		public UInt64 queueItemCount()
		{
			UIntPtr count = UIntPtr.Zero;
			Int32 ret = NativeMethods.nortavio_brm_queueItemCount(readerHandle, out count);
			if (ret != ErrorCode.Ok)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_brm_queueItemCount");
			}
			return count.ToUInt64();
		}
		/// <summary>
		/// Returns FIFO queue item.
		/// </summary>
		/// <returns>The next queue item or null if queue is empty.</returns>
		public BrmItem popItem()
		{
			// A fresh native record receives the next queue entry.
			Native_NORTAVIO_BrmItem brmItem = new Native_NORTAVIO_BrmItem();
			Int32 ret = NativeMethods.nortavio_brm_popItem(readerHandle, ref brmItem);
			// A negative result means native failure and throws, zero means the queue is empty and
			// returns null, and any positive result means the record was filled.
			if (ret < 0)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_brm_popItem");
			}
			if (ret == 0)
			{
				return null;
			}
			// The item wraps the filled record and builds its section objects from it.
			return new BrmItem(ref brmItem);
		}
		/// <summary>
		/// Creates and returns brm tag handler.
		/// 
		/// This is a copy of the current created tag.
		/// </summary>
		/// <param name="brmItem">BRM object</param>
		/// <returns>The read transponder</returns>
		public TagHandler.ThBase createTagHandler(BrmItem brmItem)
		{
			TagHandlerSafeHandle handle;
			// Only the item's tag record is passed; the native side builds the handler into a safe
			// handle, and any nonzero result throws before the handle is used.
			Int32 ret = NativeMethods.nortavio_hm_createTagHandler(readerHandle, ref brmItem.internalBrmItem.m_tag, out handle);
			if (ret != ErrorCode.Ok)
			{
				throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_hm_createTagHandler");
			}
			// The safe handle is turned into the matching managed tag handler type.
			return Internal.TagHandlerHelper.createTagHandler(handle);
		}
	}
}
