/*
 * Adds EPC Class 1 Gen2 operations to the base tag handler, using the same native handle. The
 * getters for protocol control, EPC and TID text and the mask designer name throw
 * UnexpectedReturnValueFromNativeMethodException on any status other than ErrorCode.Ok. The memory,
 * select, lock, kill and authentication commands return the native Int32 status for the caller to
 * check. Most commands that take a password come in pairs: the shorter overload supplies
 * DataBuffer.emptyDataBufferForOptionalParameter() in the password slot and calls the longer one.
 */
using System;
using System.Text;

namespace NORTAVIO.TagHandler
{
    /// <summary>
    /// Like every handler, instances are attached to a native handle by internal code through
    /// ThBase.setNativeHandle.
    /// </summary>
    public class ThEpcClass1Gen2 : ThBase
    {
        /// <summary>
        /// These bank numbers are passed straight to the native calls and follow the four Gen2
        /// memory banks, from reserved 0 through user 3.
        /// </summary>
        public enum Bank : Int32
        {
            Reserved = 0,
            Epc = 1,
            Tid = 2,
            User = 3,
        };
        /// <summary>
        /// The values go to the native lock call as Int32 with no translation, so any new member
        /// must use the native numbering.
        /// </summary>
        public enum LockParam : Int32
        {
            Unchanged = 0,
            Unlock = 32,
            UnlockPermanently = 49,
            Lock = 34,
            LockPermanently = 51,
        };
        public UInt16 protocolControl()
        {
            // Out values like pc are returned only when the status is ErrorCode.Ok; otherwise the
            // exception is thrown first.
            UInt16 pc;
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_protocolControl(this.internalTagHandlerSafeHandle.Ptr, out pc);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_protocolControl");
            }
            return pc;
        }
        public bool isExtendedProtocolControlW1()
        {
            bool isExt;
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_isExtendedProtocolControlW1(this.internalTagHandlerSafeHandle.Ptr, out isExt);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_isExtendedProtocolControlW1");
            }
            return isExt;
        }

        public UInt16 extendedProtocolControlW1()
        {
            UInt16 epc;
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_extendedProtocolControlW1(this.internalTagHandlerSafeHandle.Ptr, out epc);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_extendedProtocolControlW1");
            }
            return epc;
        }
        public bool isEpcAndTid()
        {
            bool isEpcTid;
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_isEpcAndTid(this.internalTagHandlerSafeHandle.Ptr, out isEpcTid);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_isEpcAndTid");
            }
            return isEpcTid;
        }
        public String epcToHexString()
        {
            // Uses a 1024-character buffer with its capacity as the size, as in
            // ThBase.transponderName.
            StringBuilder epcBuffer = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_epcToHexString(this.internalTagHandlerSafeHandle.Ptr, epcBuffer, (UIntPtr)epcBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_epcToHexString");
            }
            return epcBuffer.ToString();
        }
        /// <summary>
        /// Follows the same pattern as epcToHexString.
        /// </summary>
        public String tidToHexString()
        {
            StringBuilder tidBuffer = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_tidToHexString(this.internalTagHandlerSafeHandle.Ptr, tidBuffer, (UIntPtr)tidBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_tidToHexString");
            }
            return tidBuffer.ToString();
        }
        public Int32 tagModelNumber()
        {
            // tagModelNumber and maskDesignerID return the native values directly, without the
            // status check used by the string getters.
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_tagModelNumber(this.internalTagHandlerSafeHandle.Ptr);
        }
        public Int32 maskDesignerID()
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerID(this.internalTagHandlerSafeHandle.Ptr);
        }
        public String maskDesignerName()
        {
            StringBuilder mdnBuffer = new StringBuilder(1024);
            int errorCode = NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerName(this.internalTagHandlerSafeHandle.Ptr, mdnBuffer, (UIntPtr)mdnBuffer.Capacity);
            if (errorCode != ErrorCode.Ok)
            {
                // Unexpected return value from stub method
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerName");
            }
            return mdnBuffer.ToString();
        }
        public Int32 readCompleteBank(Bank bank, DataBuffer data, DataBuffer password)
        {
            // Bank is marshaled as its Int32 value, and both buffers are passed by their native
            // handle.
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_readCompleteBank(this.internalTagHandlerSafeHandle.Ptr, bank, data.handle, password.handle);
        }
        /// <summary>
        /// This is the optional-password overload; the same pattern repeats for every paired
        /// command below.
        /// </summary>
        public Int32 readCompleteBank(Bank bank, DataBuffer data)
        {
            return readCompleteBank(bank, data, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        /// <summary>
        /// This is an overload, not an override, of ThBase.readMultipleBlocks. It adds the bank and
        /// password and has no blockSize out parameter, so the base version stays callable with its
        /// own signature.
        /// </summary>
        public Int32 readMultipleBlocks(Bank bank, UInt64 firstDataBlock, UInt64 noOfDataBlocks, DataBuffer data, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_readMultipleBlocks(this.internalTagHandlerSafeHandle.Ptr, bank, (UIntPtr)firstDataBlock, (UIntPtr)noOfDataBlocks, data.handle, password.handle);
        }
        public Int32 readMultipleBlocks(Bank bank, UInt64 firstDataBlock, UInt64 noOfDataBlocks, DataBuffer data)
        {
            return readMultipleBlocks(bank, firstDataBlock, noOfDataBlocks, data, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        /// <summary>
        /// Like the read, this adds the bank and password and drops the base version's blockSize
        /// argument. The UInt64 block numbers become UIntPtr values at the native boundary.
        /// </summary>
        public Int32 writeMultipleBlocks(Bank bank, UInt64 firstDataBlock, UInt64 noOfDataBlocks, DataBuffer data, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_writeMultipleBlocks(this.internalTagHandlerSafeHandle.Ptr, bank, (UIntPtr)firstDataBlock, (UIntPtr)noOfDataBlocks, data.handle, password.handle);
        }
        public Int32 writeMultipleBlocks(Bank bank, UInt64 firstDataBlock, UInt64 noOfDataBlocks, DataBuffer data)
        {
            return writeMultipleBlocks(bank, firstDataBlock, noOfDataBlocks, data, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        /// <summary>
        /// The new EPC travels in a DataBuffer passed by its handle; success shows only in the
        /// returned status.
        /// </summary>
        public Int32 writeEPC(DataBuffer newEpc, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_writeEPC(this.internalTagHandlerSafeHandle.Ptr, newEpc.handle, password.handle);
        }
        public Int32 writeEPC(DataBuffer newEpc)
        {
            return writeEPC(newEpc, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        /// <summary>
        /// target and action are forwarded as raw bytes, and maskBitPointer and maskBitLen are
        /// widened to UIntPtr. Nothing is checked on the managed side.
        /// </summary>
        public Int32 select(byte target, byte action, Bank bank, UInt64 maskBitPointer, UInt64 maskBitLen, DataBuffer mask)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_select(this.internalTagHandlerSafeHandle.Ptr, target, action, bank, (UIntPtr)maskBitPointer, (UIntPtr)maskBitLen, mask.handle);
        }
        /// <summary>
        /// kill has no overload without a password, so a password buffer is always required here.
        /// </summary>
        public Int32 kill(bool recomAssertedLsb, bool recomAsserted2sb, bool recomAsserted3sb, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_kill(this.internalTagHandlerSafeHandle.Ptr, recomAssertedLsb, recomAsserted2sb, recomAsserted3sb, password.handle);
        }
        /// <summary>
        /// The name is capitalised because lock is a C# keyword. The five LockParam arguments go to
        /// the native lock call in the order kill, access, EPC, TID, user.
        /// </summary>
        public Int32 Lock(LockParam lockKill, LockParam lockAccess, LockParam lockEpc, LockParam lockTid, LockParam lockUser, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_lock(this.internalTagHandlerSafeHandle.Ptr, lockKill, lockAccess, lockEpc, lockTid, lockUser, password.handle);
        }
        /// <summary>
        /// blockPointer and blockRange are widened to UIntPtr, and the overload below substitutes
        /// the optional-parameter buffer for the password.
        /// </summary>
        public Int32 blockPermalock(Bank bank, UInt64 blockPointer, UInt64 blockRange, DataBuffer mask, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_blockPermalock(this.internalTagHandlerSafeHandle.Ptr, bank, (UIntPtr)blockPointer, (UIntPtr)blockRange, mask.handle, password.handle);
        }
        public Int32 blockPermalock(Bank bank, UInt64 blockPointer, UInt64 blockRange, DataBuffer mask)
        {
            return blockPermalock(bank, blockPointer, blockRange, mask, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        public Int32 readPermalockStatus(Bank bank, UInt64 blockPointer, UInt64 blockRange, DataBuffer mask, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_readPermalockStatus(this.internalTagHandlerSafeHandle.Ptr, bank, (UIntPtr)blockPointer, (UIntPtr)blockRange, mask.handle, password.handle);
        }
        public Int32 readPermalockStatus(Bank bank, UInt64 blockPointer, UInt64 blockRange, DataBuffer mask)
        {
            return readPermalockStatus(bank, blockPointer, blockRange, mask, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        /// <summary>
        /// uFlag, hide and range are forwarded unchanged as byte, UInt16 and byte.
        /// </summary>
        public Int32 untraceable(byte uFlag, UInt16 hide, byte range, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_untraceable(this.internalTagHandlerSafeHandle.Ptr, uFlag, hide, range, password.handle);
        }
        public Int32 untraceable(byte uFlag, UInt16 hide, byte range)
        {
            return untraceable(uFlag, hide, range, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        /// <summary>
        /// message and response are separate buffers; challenge below takes only message and has no
        /// password form.
        /// </summary>
        public Int32 authenticate(byte authMode, byte csi, byte cryptoTime, DataBuffer message, DataBuffer response, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_authenticate(this.internalTagHandlerSafeHandle.Ptr, authMode, csi, cryptoTime, message.handle, response.handle, password.handle);
        }
        public Int32 authenticate(byte authMode, byte csi, byte cryptoTime, DataBuffer message, DataBuffer response)
        {
            return authenticate(authMode, csi, cryptoTime, message, response, DataBuffer.emptyDataBufferForOptionalParameter());
        }
        public Int32 challenge(byte authMode, byte csi, byte cryptoTime, DataBuffer message)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_challenge(this.internalTagHandlerSafeHandle.Ptr, authMode, csi, cryptoTime, message.handle);
        }
        /// <summary>
        /// startAddr and numOfBits become UIntPtr values, and the status is returned unchecked.
        /// </summary>
        public Int32 readBuffer(UInt64 startAddr, UInt64 numOfBits, DataBuffer data, DataBuffer password)
        {
            return NativeMethods.nortavio_TagHandler_ThEpcClass1Gen2_readBuffer(this.internalTagHandlerSafeHandle.Ptr, (UIntPtr)startAddr, (UIntPtr)numOfBits, data.handle, password.handle);
        }
        public Int32 readBuffer(UInt64 startAddr, UInt64 numOfBits, DataBuffer data)
        {
            return readBuffer(startAddr, numOfBits, data, DataBuffer.emptyDataBufferForOptionalParameter());
        }
    }

}
