/*
 * Carries the reader buffer figures that Brm.readReaderBufferInfo writes into its native record.
 * The getters widen the platform-sized counts to UInt64, and clear sets all three back to zero.
 */
using System;

namespace NORTAVIO
{
	/// <summary>
	/// This class represents the buffer read mode status information.
	/// </summary>
	public class BufferInfo
	{
		/// <summary>
		/// Native record passed by ref to the reader-buffer query; its three counts are UIntPtr
		/// values.
		/// </summary>
		internal Native_NORTAVIO_BufferInfo internalBufferInfo;
		/// <summary>
		/// Returns the maximum number of tags to keep track of (0 = no limit).
		/// </summary>
		/// <returns>Maximum number of tags to keep track of (0 = no limit).</returns>
		public UInt64 maxTags()
		{
			return (UInt64)internalBufferInfo.m_maxTags;
		}
		/// <summary>
		/// Returns the first tag position in the buffer.
		/// </summary>
		/// <returns>First tag position in the buffer.</returns>
		public UInt64 firstTag()
		{
			return (UInt64)internalBufferInfo.m_firstTag;
		}
		/// <summary>
		/// Returns the total number of tags.
		/// </summary>
		/// <returns>Total number of tags.</returns>
		public UInt64 numTags()
		{
			return (UInt64)internalBufferInfo.m_numTags;
		}
		/// <summary>
		/// Resets this container object.
		/// </summary>
		public void clear()
		{
			// All three counts return to zero; for maxTags, zero is also the value that means no
			// limit.
			internalBufferInfo.m_maxTags = UIntPtr.Zero;
			internalBufferInfo.m_firstTag = UIntPtr.Zero;
			internalBufferInfo.m_numTags = UIntPtr.Zero;
		}
	}
}
