/*
 * One tag found by an inventory, held in a native record that Hm.tagItem and Hm.popItem fill in
 * place and that Hm.createTagHandler and Hm.select pass back. The IDD text and the RSSI values
 * come from the native library.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORTAVIO
{
    /// <summary>
    /// Represents a tag item of an inventory.
    /// </summary>
    public class TagItem
    {
        internal Native_NORTAVIO_TagItem internalTagItem;

        /// <summary>
        /// Constructs an empty tag item.
        /// </summary>
        public TagItem()
        {
            clear();
        }

        internal TagItem(ref Native_NORTAVIO_TagItem nativeTagItem)
        {
            internalTagItem = nativeTagItem;
        }

        /// <summary>
        /// Returns the IDD as hex string.
        /// </summary>
        /// <returns>The IDD as text.</returns>
        public String iddToHexString()
        {
            StringBuilder iddBuffer = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_TagItem_iddToHexString(ref internalTagItem, iddBuffer, (UIntPtr)iddBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagItem_iddToHexString");
            }
            return iddBuffer.ToString();
        }

        /// <summary>
        /// Returns all RSSI values if any.
        /// </summary>
        /// <returns>The RSSI values.</returns>
        public List<RssiItem> rssiValues()
        {
            Native_NORTAVIO_RssiItem[] items = new Native_NORTAVIO_RssiItem[NativeRecordSizes.NORTAVIO_RSSI_LEN];
            UIntPtr count = new UIntPtr((UInt32)items.Length);
            int errorCode = NativeMethods.nortavio_TagItem_rssiValues(ref internalTagItem, items, ref count);
            if (errorCode != ErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagItem_rssiValues");
            }
            Int32 countInt = (Int32)count.ToUInt64();
            List<RssiItem> rssiValues = new List<RssiItem>(countInt);
            for (Int32 i = 0; i < countInt; i++)
            {
                RssiItem rssiItem = new RssiItem();
                rssiItem.internalRssiItem = items[i];
                rssiValues.Add(rssiItem);
            }
            return rssiValues;
        }

        /// <summary>
        /// Clears the tag item.
        /// </summary>
        public void clear()
        {
            internalTagItem = new Native_NORTAVIO_TagItem();
        }
    }
}
