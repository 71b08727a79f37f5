/*
 * Base wrapper for a tag handler that the native library holds through a TagHandlerSafeHandle; the
 * transponder-specific classes derive from it. Internal code attaches the handle with
 * setNativeHandle, and after that every method passes its Ptr to a native function, so calls made
 * before that step dereference null. Query methods such as idd, tagHandlerType and transponderName
 * turn any status other than ErrorCode.Ok into UnexpectedReturnValueFromNativeMethodException.
 * transponderType, lastIsoError and the block read and write calls instead return the native Int32
 * as is for the caller to check.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace NORTAVIO.TagHandler
{
    /// <summary>
    /// IDisposable is implemented only by forwarding to the SafeHandle, so wrap instances in using
    /// or call Dispose to release the native handler.
    /// </summary>
    public class ThBase : IDisposable
    {
        /// <summary>
        /// This stays null until setNativeHandle runs; this class never creates the handle itself.
        /// </summary>
        internal TagHandlerSafeHandle internalTagHandlerSafeHandle = null;

        /// <summary>
        /// These are the values to compare with tagHandlerType(). They are matched exactly, and no
        /// code here derives one from another.
        /// </summary>
        public const UInt32 TypeBase = 1; /**< Tag handler type BASE. */
        public const UInt32 TypeEpcClass1Gen2 = 10; /**< Tag handler type EPC CLASS 1 GEN 2. */
        public const UInt32 TypeIso14443 = 20; /**< Tag handler type ISO 14443. */
        public const UInt32 TypeIso14443_Innovatron = 21; /**< Tag handler type ISO 14443 INNOVATRON. */
        public const UInt32 TypeIso14443_2 = 30; /**< Tag handler type ISO 14443 part 2. */
        public const UInt32 TypeIso14443_2_Innovision_Jewel = 31; /**< Tag handler type ISO 14443 part 2 INNOVISION JEWEL. */
        public const UInt32 TypeIso14443_2_STM_SR176 = 32; /**< Tag handler type ISO 14443 part 2 STM SR176. */
        public const UInt32 TypeIso14443_2_STM_SRIxx = 33; /**< Tag handler type ISO 14443 part 2 STM SRIxx. */
        public const UInt32 TypeIso14443_3 = 40; /**< Tag handler type ISO 14443 part 3. */
        public const UInt32 TypeIso14443_3_Infineon_Myd = 41; /**< Tag handler type ISO 14443 part 3 INFINEON MYD. */
        public const UInt32 TypeIso14443_3_Infineon_MydMove = 42; /**< Tag handler type ISO 14443 part 3 INFINEON MYD MOVE. */
        public const UInt32 TypeIso14443_3_NXP_MifareClassic = 43; /**< Tag handler type ISO 14443 part 3 NXP MIFARE CLASSIC. */
        public const UInt32 TypeIso14443_3_NXP_MifareUltralight = 44; /**< Tag handler type ISO 14443 part 3 NXP MIFARE UL. */
        public const UInt32 TypeIso14443_3_NXP_MifarePlusSL1 = 45; /**< Tag handler type ISO 14443 part 3 NXP MIFARE PLUS SL1. */
        public const UInt32 TypeIso14443_3_NXP_MifarePlusSL2 = 46; /**< Tag handler type ISO 14443 part 3 NXP MIFARE PLUS SL2. */
        public const UInt32 TypeIso14443_3_ASK_CTx = 47; /**< Tag handler type ISO 14443 part 3 ASK CT512, CTCU512, CTCM080. */
        public const UInt32 TypeIso14443_4 = 50; /**< Tag handler type ISO 14443 part 4. */
        public const UInt32 TypeIso14443_4_NXP_MifareDesfire = 51; /**< Tag handler type ISO 14443 part 4 NXP MIFARE DESFIRE. */
        public const UInt32 TypeIso14443_4_NXP_MifarePlusSL1 = 52; /**< Tag handler type ISO 14443 part 4 NXP MIFARE PLUS SL1. */
        public const UInt32 TypeIso14443_4_NXP_MifarePlusSL2 = 53; /**< Tag handler type ISO 14443 part 4 NXP MIFARE PLUS SL2. */
        public const UInt32 TypeIso14443_4_NXP_MifarePlusSL3 = 54; /**< Tag handler type ISO 14443 part 4 NXP MIFARE PLUS SL3. */
        public const UInt32 TypeIso18000_3M3 = 100; /**< Tag handler type ISO 18000 part 3 mode 3. */
        public const UInt32 TypeIso15693 = 0xE0000000; /**< Tag handler type ISO 15693. */
        public const UInt32 TypeIso15693_STM = 0xE0020000; /**< Tag handler type ISO 15693 STM. */
        public const UInt32 TypeIso15693_STM_LRI2K = 0xE0022000; /**< Tag handler type ISO 15693 STM LRI 2K. */
        public const UInt32 TypeIso15693_STM_LRIS2K = 0xE0020280; /**< Tag handler type ISO 15693 STM LRIS 2K. */
        public const UInt32 TypeIso15693_STM_LRIS64K = 0xE0020440; /**< Tag handler type ISO 15693 STM LRIS 64K. */
        public const UInt32 TypeIso15693_STM_M24LR64R = 0xE00202C0; /**< Tag handler type ISO 15693 STM M24LR64-R. */
        public const UInt32 TypeIso15693_STM_M24LRxxER = 0xE00205C0; /**< Tag handler type ISO 15693 STM M24LR04E-R, M24LR16E-R, M24LR64E-R. */
        public const UInt32 TypeIso15693_STM_ST25DVxxK = 0xE0022400; /**< Tag handler type ISO 15693 STM ST25DV02K, ST25DV04K, ST25DV16K, ST25DV64K. */
        public const UInt32 TypeIso15693_NXP = 0xE0040000; /**< Tag handler type ISO 15693 NXP. */
        public const UInt32 TypeIso15693_NXP_IcodeSLI = 0xE0040100; /**< Tag handler type ISO 15693 NXP I-CODE SLI. */
        public const UInt32 TypeIso15693_NXP_IcodeSLIX = 0xE0040110; /**< Tag handler type ISO 15693 NXP I-CODE SLIX. */
        public const UInt32 TypeIso15693_NXP_IcodeSLIX2 = 0xE0040108; /**< Tag handler type ISO 15693 NXP I-CODE SLIX2. */
        public const UInt32 TypeIso15693_NXP_IcodeSLI_L = 0xE0040300; /**< Tag handler type ISO 15693 NXP I-CODE SLI-L. */
        public const UInt32 TypeIso15693_NXP_IcodeSLIX_L = 0xE0040310; /**< Tag handler type ISO 15693 NXP I-CODE SLIX-L. */
        public const UInt32 TypeIso15693_NXP_IcodeSLI_S = 0xE0040200; /**< Tag handler type ISO 15693 NXP I-CODE SLI-S. */
        public const UInt32 TypeIso15693_NXP_IcodeSLIX_S = 0xE0040210; /**< Tag handler type ISO 15693 NXP I-CODE SLIX-S. */
        public const UInt32 TypeIso15693_NXP_IcodeDNA = 0xE0040118; /**< Tag handler type ISO 15693 NXP I-CODE DNA. */
        public const UInt32 TypeIso15693_Infineon = 0xE0050000; /**< Tag handler type ISO 15693 INFINEON. */
        public const UInt32 TypeIso15693_Infineon_Myd = 0xE005FFFF; /**< Tag handler type ISO 15693 INFINEON MY-D vicinity. */
        public const UInt32 TypeIso15693_TI = 0xE0070000; /**< Tag handler type ISO 15693 TI. */
        public const UInt32 TypeIso15693_TI_TagItHfiPro = 0xE007E000; /**< Tag handler type ISO 15693 TI TAGITHFI-PRO. */
        public const UInt32 TypeIso15693_TI_TagItHfiPlus = 0xE0078000; /**< Tag handler type ISO 15693 TAGITHFI-PLUS. */
        public const UInt32 TypeIso15693_Fujitsu = 0xE0080000; /**< Tag handler type ISO 15693 FUJITSU. */
        public const UInt32 TypeIso15693_Fujitsu_MB89R1xx = 0xE0080001; /**< Tag handler type ISO 15693 FUJITSU MB89R112, MB89R116, MB89R118, ... */
        public const UInt32 TypeIso15693_EM = 0xE0160000; /**< Tag handler type ISO 15693 EM. */
        public const UInt32 TypeIso15693_EM_EM4034 = 0xE0160004; /**< Tag handler type ISO 15693 EM Microelectronic EM4034. */

        internal void setNativeHandle(TagHandlerSafeHandle nativeHandle)
        {
            // Takes the handle that Dispose will release; an earlier handle is overwritten, not
            // disposed.
            this.internalTagHandlerSafeHandle = nativeHandle;
        }

        public void Dispose()
        {
            // Disposes the held SafeHandle, after which the object is no longer usable. Calling it
            // requires setNativeHandle to have run.
            this.internalTagHandlerSafeHandle.Dispose();
        }

        public byte[] idd()
        {
            // The native call fills the DataBuffer, which is disposed on leaving the block, so its
            // bytes are read with data() inside the block and only on the success path.
            using (DataBuffer iddData = new DataBuffer())
            {
                int errorCode = NativeMethods.nortavio_TagHander_ThBase_idd(this.internalTagHandlerSafeHandle.Ptr, iddData.handle);
                if (errorCode != ErrorCode.Ok)
                {
                    // Unexpected return value from stub method
                    throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHander_ThBase_idd");
                }
                return iddData.data();
            }
        }

        public List<RssiItem> rssiValues()
        {
            // There is room for at most eight RSSI entries. count goes in as that capacity and
            // comes back as the number of entries the native side wrote.
            Native_NORTAVIO_RssiItem[] items = new Native_NORTAVIO_RssiItem[NativeRecordSizes.NORTAVIO_RSSI_LEN];
            UIntPtr count = new UIntPtr((UInt32)items.Length);
            int errorCode = NativeMethods.nortavio_TagHander_ThBase_rssiValues(this.internalTagHandlerSafeHandle.Ptr, items, ref count);
            // Any status other than ErrorCode.Ok throws, so a partly filled RSSI list is never
            // returned.
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHander_ThBase_rssiValues");
            }
            // For example, if count comes back as 3, items[0] to items[2] are wrapped in new
            // RssiItem objects and the rest of the array is dropped.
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

        public UInt32 tagHandlerType()
        {
            UInt32 tagHandlerType = 0;
            // A failed call throws, so callers never receive the initial 0 as the result of a
            // failure.
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_tagHandlerType(this.internalTagHandlerSafeHandle.Ptr, out tagHandlerType);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_tagHandlerType");
            }
            return tagHandlerType;
        }
        public Int32 transponderType()
        {
            // Returns the native value directly, with no status check.
            return NativeMethods.nortavio_TagHandler_ThBase_transponderType(this.internalTagHandlerSafeHandle.Ptr);
        }
        public virtual String transponderName()
        {
            StringBuilder nameBuffer = new StringBuilder(1024);
            // Uses the same buffer pattern as the other text queries: the 1024-character capacity
            // is passed as the size, and a status other than OK throws. The method is virtual so
            // derived handlers can replace it.
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_transponderName(this.internalTagHandlerSafeHandle.Ptr, nameBuffer, (UIntPtr)nameBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_transponderName");
            }
            return nameBuffer.ToString();
        }
        /// <summary>
        /// Returns a text form produced on the native side, unlike idd(), which returns the raw
        /// bytes.
        /// </summary>
        public virtual String iddToHexString()
        {
            StringBuilder iddBuffer = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_iddToHexString(this.internalTagHandlerSafeHandle.Ptr, iddBuffer, (UIntPtr)iddBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_iddToHexString");
            }
            return iddBuffer.ToString();
        }
        public Boolean isNonAddressed()
        {
            // isNonAddressed, isAddressed and isSelected each read one native flag, and a failure
            // throws rather than returning false.
            bool isNonAddr = false;
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_isNonAddressed(this.internalTagHandlerSafeHandle.Ptr, out isNonAddr);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_isNonAddressed");
            }
            return isNonAddr;
        }
        /// <summary>
        /// This is a separate native query; the code does not assume it is the negation of
        /// isNonAddressed.
        /// </summary>
        public Boolean isAddressed()
        {
            bool isAddr = false;
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_isAddressed(this.internalTagHandlerSafeHandle.Ptr, out isAddr);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_isAddressed");
            }
            return isAddr;
        }
        public Boolean isSelected()
        {
            bool isSelected = false;
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_isSelected(this.internalTagHandlerSafeHandle.Ptr, out isSelected);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_isSelected");
            }
            return isSelected;
        }
        public Int32 lastIsoError()
        {
            // Returned straight from the native call, with no status check.
            return NativeMethods.nortavio_TagHandler_ThBase_lastIsoError(this.internalTagHandlerSafeHandle.Ptr);
        }
        public UInt64 errorDBAddress()
        {
            UIntPtr dbAddress = UIntPtr.Zero;
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_errorDBAddress(this.internalTagHandlerSafeHandle.Ptr, out dbAddress);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_errorDBAddress");
            }
            // The native pointer-sized UIntPtr address is widened to UInt64, so the return type is
            // the same in 32- and 64-bit processes.
            return dbAddress.ToUInt64();
        }
        /// <summary>
        /// This method is virtual. ThEpcClass1Gen2 adds overloads that take a Bank argument, but
        /// this signature stays callable too.
        /// </summary>
        public virtual Int32 readMultipleBlocks(UInt64 firstDataBlock, UInt64 noOfDataBlocks, out UInt64 blockSize, DataBuffer data)
        {
            UIntPtr blockSizeNative;
            // The block numbers become pointer-sized UIntPtr values for the native call.
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_readMultipleBlocks(this.internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstDataBlock, (UIntPtr)noOfDataBlocks, out blockSizeNative, data.handle);
            // blockSize is copied out whatever errorCode is, so read it only when the returned
            // status shows success.
            blockSize = (UInt64)blockSizeNative;
            return errorCode;
        }
        /// <summary>
        /// blockSize is forwarded with the other counts, and the status comes back unchecked. This
        /// method is virtual like the read, so derived handlers can substitute their own.
        /// </summary>
        public virtual Int32 writeMultipleBlocks(UInt64 firstDataBlock, UInt64 noOfDataBlocks, UInt64 blockSize, DataBuffer data)
        {
            return NativeMethods.nortavio_TagHandler_ThBase_writeMultipleBlocks(this.internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstDataBlock, (UIntPtr)noOfDataBlocks, (UIntPtr)blockSize, data.handle);
        }
    }

}
