/*
 * Drives tag inventories on one reader and turns the results into tag handlers. A typical sequence
 * is inventory, then itemCount, then tagItem, createTagHandler or select for each index. In
 * UseQueue mode, popItem drains items from a queue whose limits the queue methods manage. All
 * calls go to native functions with the reader handle given at construction. Query methods throw
 * UnexpectedReturnValueFromNativeMethodException on a failed status, while inventory returns its
 * status and the queue setters discard theirs.
 */
using NORTAVIO.Internal;
using NORTAVIO.TagHandler;
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Represents the host management command channel.
    /// </summary>
    public class Hm
    {
        // enum: UsageMode
        public enum UsageMode
        {
            /// <summary>
            /// (Default) In this type of operation each taghandler class like TH_ISO_15693 etc.
            /// has its own table and therefore its own Regulatory/Berlin handling.
            /// (= usual state to date; e.g. each tag class has its own table,
            /// if tag class changes, regulatory handling must be done for this tag class).
            /// </summary>
            UseTable = 1,

            /// <summary>
            /// All TagHandlers uses a common queue. The data of the inventory
            /// are collected (and reset if the count of the fields already reached the maximum) and the tags are inserted
            /// into a global queue for all inventory objects (common taghandler function already in use,
            /// e.g. UPK 2500 identproc mirror queue).
            /// </summary>
            UseQueue = 2
        }

        /// <summary>
        /// Native reader handle used by every call; the internal constructor sets it once and
        /// nothing changes it afterwards.
        /// </summary>
        private int readerHandle;
        internal Hm(int readerHandle) { this.readerHandle = readerHandle; }

        /// <summary>
        /// Performs an inventory for RFID transponders.
        /// </summary>
        /// <param name="all">If true all tags in the field are read.</br>
        /// Else Reader::trStateNew or Reader::TrStateInNew will be interpreted.</param>
        /// <param name="param">Inventory parameter object that specifies the behavior of the inventory.</param>
        /// <returns>Error number if failed, otherwise Reader::noError.</returns>
        public int inventory(bool all, InventoryParam param)
        {
            // The parameter struct is passed by ref, so param must be non-null; the native status
            // is returned rather than thrown.
            return NativeMethods.nortavio_hm_inventory(readerHandle, all, ref param.internalInventoryParam);
        }

        /// <summary>
        /// Performs an inventory for RFID transponders with the default inventory parameters.
        /// </summary>
        /// <param name="all">If true all tags in the field are read.</br>
        /// Else Reader::trStateNew or Reader::TrStateInNew will be interpreted.</param>
        /// <returns>Error number if failed, otherwise Reader::noError.</returns>
        public int inventory(bool all)
        {
            // A fresh InventoryParam has its mode, antenna mask and type list cleared, so the
            // inventory runs with no optional mode flags set.
            return inventory(all, new InventoryParam());
        }

        /// <summary>
        /// Performs an inventory for RFID transponders with the default inventory parameters.
        /// </summary>
        /// <returns>Error number if failed, otherwise Reader::noError.</returns>
        public int inventory()
        {
            // Shortcut for inventory(true) with default parameters, so all tags in the field are
            // read.
            return inventory(true, new InventoryParam());
        }

        /// <summary>
        /// Gets the number of read tags of the latest inventory.
        /// </summary>
        /// <returns>The number of read tags of the latest inventory if>= 0, else an error number.</returns>
        public ulong itemCount()
        {
            UIntPtr itemCount = UIntPtr.Zero;
            // Despite the documented error result, a failed status throws here, so any value that
            // is returned is a real count.
            int rc = NativeMethods.nortavio_hm_itemCount(readerHandle, out itemCount);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_itemCount");
            // The UIntPtr is widened to 64 bits, giving the same result type on 32-bit and 64-bit
            // processes.
            return itemCount.ToUInt64();
        }

        /// <summary>
        /// Gets the tag handler type of a tag item of the latest inventory.
        /// </summary>
        /// <param name="itemIndex">Index of the tag item in the list of previously read tags.</param>
        /// <returns>The tag handler type if> 0, else an error number.</returns>
        public uint getTagHandlerType(ulong itemIndex)
        {
            uint tagHandlerType = 0;
            // A failed status throws, so the returned type is never an error number despite the
            // summary.
            int rc = NativeMethods.nortavio_hm_getTagHandlerType(readerHandle, (UIntPtr)itemIndex, out tagHandlerType);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_getTagHandlerType");
            return tagHandlerType;
        }

        /// <summary>
        /// Clears the queue if the host management is into UseQueue mode.
        /// </summary>
        public void clearQueue()
        {
            // The native status is discarded, so this method never reports a failure.
            NativeMethods.nortavio_hm_clearQueue(readerHandle);
        }

        /// <summary>
        /// Sets the maximum number of items that are inserted into the queue
        /// of the host management.
        /// <param name="max">Maximum number, maximum is >= 1000</param>
        /// </summary>
        public void setQueueMaxItemCount(ulong max)
        {
            // The count is passed at native word size. The status is discarded, so the caller
            // cannot tell from here whether the value was accepted; queueMaxItemCount reads it
            // back.
            NativeMethods.nortavio_hm_setQueueMaxItemCount(readerHandle, (UIntPtr)max);
        }

        /// <summary>
        /// Gets the maximum number of items that can be inserted into the queue
        /// of the host management.
        /// </summary>
        /// <returns>The maximum number if >= 0, else an error number.</returns>
        public ulong queueMaxItemCount()
        {
            UIntPtr max = UIntPtr.Zero;
            // Throws on a failed status; otherwise it returns the limit the native side reports.
            int rc = NativeMethods.nortavio_hm_queueMaxItemCount(readerHandle, out max);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_queueMaxItemCount");
            return max.ToUInt64();
        }

        /// <summary>
        /// Gets the number of available items in the queue of the host management.
        /// </summary>
        /// <returns>The number of items if >= 0, else an error number.</returns>
        public ulong queueItemCount()
        {
            UIntPtr count = UIntPtr.Zero;
            // Throws on a failed status, so the returned count is never an error number.
            int rc = NativeMethods.nortavio_hm_queueItemCount(readerHandle, out count);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_queueItemCount");
            return count.ToUInt64();
        }

        /// <summary>
        /// Gets the tag item of the latest inventory.
        /// </summary>
        /// <param name="itemIndex">Index of the tag item in the list of previously read tags.</param>
        /// <returns>The tag item if>= 0, else an error number.</returns>
        public TagItem tagItem(ulong itemIndex)
        {
            // The native call fills the new TagItem's struct in place through ref.
            TagItem tagItem = new TagItem();
            int rc = NativeMethods.nortavio_hm_tagItem(readerHandle, (UIntPtr)itemIndex, ref tagItem.internalTagItem);
            if (rc != ErrorCode.Ok)
            {
                // A status of -187 is turned into IndexOutOfRangeException naming the index. Every
                // other failure becomes UnexpectedReturnValueFromNativeMethodException carrying
                // the native function name.
                if (rc == ErrorCode.WrpIndexOutOfRange)
                    throw new System.IndexOutOfRangeException("Invalid index '" + itemIndex.ToString() + "'");
                else
                    throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_tagItem");
            }
            return tagItem;
        }

        /// <summary>
        /// Creates a TagHandler from an item of the tag list of the latest inventory.
        /// The caller is responsible for deleting the tag handler.
        /// </summary>
        /// <param name="tagItem">The tag item for that the TagHandler should be created.</param>
        /// <returns>The new tag handler.</returns>
        /// <exception cref="UnexpectedReturnValueFromNativeMethodException"></exception>
        public ThBase createTagHandler(TagItem tagItem)
        {
            TagHandlerSafeHandle handle;
            // The native side hands back the new handler as a TagHandlerSafeHandle, which
            // TagHandlerHelper wraps in a ThBase. A failure throws instead of returning null.
            int rc = NativeMethods.nortavio_hm_createTagHandler(readerHandle, ref tagItem.internalTagItem, out handle);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_createTagHandler");
            return TagHandlerHelper.createTagHandler(handle);
        }

        /// <summary>
        /// Creates a TagHandler from an item of the tag list of the latest inventory.
        /// </summary>
        /// <param name="itemIndex">Index of the tag item in the list of previously read tags.</param>
        /// <returns>The new tag handler.</returns>
        public ThBase createTagHandler(uint itemIndex)
        {
            // The item is looked up first, so an invalid index throws from tagItem before any
            // handler is created.
            return createTagHandler(tagItem(itemIndex));
        }

        /// <summary>
        /// Selects a tag in the activated antenna field with the specified TagDriver.
        /// </summary>
        /// <param name="tagItem">Object specifying the transponder to be addressed.</param>
        /// <param name="tagDriver">TagDriver for the TagHandler creation (DEFAULT or EXTRACTION).</param>
        /// <returns>The new tag handler or nullptr if an error occurred.</returns>
        public ThBase select(TagItem tagItem, TagDriverForSelect tagDriver = TagDriverForSelect.None)
        {
            TagHandlerSafeHandle handle;
            // The chosen driver goes to the native select together with the item's struct. A
            // failure throws rather than returning null as the summary says.
            int rc = NativeMethods.nortavio_hm_select(readerHandle, ref tagItem.internalTagItem, tagDriver, out handle);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_select");
            return TagHandlerHelper.createTagHandler(handle);
        }

        /// <summary>
        /// Selects a tag in the activated antenna field with the specified TagDriver.
        /// </summary>
        /// <param name="itemIndex">Index of the tag item in the list of previously read tags.</param>
        /// <param name="tagDriver">TagDriver for the TagHandler creation (DEFAULT or EXTRACTION).</param>
        /// <returns>The new tag handler or nullptr if an error occurred.</returns>
        public ThBase select(uint itemIndex, TagDriverForSelect tagDriver = TagDriverForSelect.None)
        {
            // The index lookup is the same as in createTagHandler(uint): an invalid index throws
            // before the select command is sent.
            return select(tagItem(itemIndex), tagDriver);
        }

        /// <summary>
        /// Creates a non-addressed tag handler corresponding to the specified tag handler type.
        /// </summary>
        /// <param name="tagHandlerType">Tag handler type.</param>
        /// <returns>The new tag handler or nullptr if an error occurred.</returns>
        public ThBase createNonAddressedTagHandler(uint tagHandlerType)
        {
            TagHandlerSafeHandle handle;
            // No tag item is involved: only the handler type decides what is created, and
            // getTagHandlerType can supply that type for an inventory item.
            int rc = NativeMethods.nortavio_hm_createNonAddressedTagHandler(readerHandle, tagHandlerType, out handle);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_createNonAddressedTagHandler");
            return TagHandlerHelper.createTagHandler(handle);
        }

        /// <summary>
        /// Sets the usage mode of the host management.
        /// </summary>
        /// <param name="mode">Mode to set.</param>
        public void setUsageMode(UsageMode mode)
        {
            // Unlike the queue setters, a failed status here throws.
            int rc = NativeMethods.nortavio_hm_setUsageMode(readerHandle, mode);
            if (rc != ErrorCode.Ok)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_setUsageMode");
        }

        /// <summary>
        /// Pops the next tag item from the queue.
        /// </summary>
        /// <returns>The tag item or nullptr if the queue is empty.</returns>
        public TagItem popItem()
        {
            TagItem tagItem = new TagItem();
            // The status doubles as a result flag. A negative value is an error and throws, zero
            // means the queue was empty and null is returned, and a positive value means the
            // struct was filled.
            int rc = NativeMethods.nortavio_hm_popItem(readerHandle,ref tagItem.internalTagItem);
            if (rc < 0)
                throw new UnexpectedReturnValueFromNativeMethodException(rc, "nortavio_hm_popItem");
            else if (rc == 0)
                return null;
            else
                return tagItem;
        }
    }
}
