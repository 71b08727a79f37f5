/*
 * Wraps the MifarePlus command set as instance methods. Each passes the handle inherited from
 * ThIso14443_4, plus its arguments, to one native entry point and returns that call's integer
 * status. The base class holds the authentication and error-source calls shared by all levels. The
 * SL1 and SL2 classes add nothing and exist as distinct types with the base behavior, while SL3
 * adds block reads and writes in several encryption and MAC combinations plus value-block
 * operations. Block numbers and counts arrive as ulong and are widened to UIntPtr, and all data
 * moves through caller-owned DataBuffer handles. No managed field tracks authentication, so the
 * order of authentication and data commands lives entirely in the native session.
 */
using System;
#pragma warning disable 1591

namespace NORTAVIO.TagHandler
{
/// <summary>
/// Provider class of ISO 14443-4 NXP Mifare Plus
/// </summary>
public class ThIso14443_4_NXP_MifarePlus : ThIso14443_4
{
    /// <summary>
    /// This function is used to read out the occurred error source of the previous command, 
    /// independent of the status code to PROVIDER_ERROR the command was aborted.
    /// </summary>
    public int lastErrorSource()
    {
        // Reports on the command issued just before it, so any other command on this handle in
        // between changes what it returns.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_lastErrorSource(internalTagHandlerSafeHandle.Ptr);
    }

    /// <summary>
    /// Execute first authentication with the card.
    /// </summary>
    /// <param name="aesKeyBlockNumber">block number with the aes key</param>
    /// <param name="pcdCap2">PCD capability sent to the card in exchange for card capabilities (usually 0xFF00 00 can be sent)</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    public int firstAuthent(ulong aesKeyBlockNumber, DataBuffer pcdCap2, byte readerKeyIndex)
    {
        // pcdCap2 goes in as a buffer handle, so the number of capability bytes sent is whatever
        // the buffer holds. aesKeyBlockNumber names the card block of the key, and readerKeyIndex
        // selects the reader keystore slot. aesKeyBlockNumber is cast to UIntPtr, which throws
        // OverflowException in a 32-bit process for values above uint.MaxValue.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_firstAuthent(internalTagHandlerSafeHandle.Ptr, (UIntPtr)aesKeyBlockNumber, pcdCap2.handle, readerKeyIndex);
    }

    /// <summary>
    /// Execute following authentication with the card.
    /// </summary>
    /// <param name="aesKeyBlockNumber">block number with the aes key</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    public int followingAuthent(ulong aesKeyBlockNumber, byte readerKeyIndex)
    {
        // Unlike firstAuthent it sends no PCD capabilities, which fits its place after a first
        // authentication in the same session.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_followingAuthent(internalTagHandlerSafeHandle.Ptr, (UIntPtr)aesKeyBlockNumber, readerKeyIndex);
    }
};


/// <summary>
/// Provider class of ISO 14443-4 NXP Mifare PlusSL1
/// </summary>
public class ThIso14443_4_NXP_MifarePlusSL1 : ThIso14443_4_NXP_MifarePlus
{
};

/// <summary>
/// Provider class of ISO 14443-4 NXP Mifare PlusSL2
/// </summary>
public class ThIso14443_4_NXP_MifarePlusSL2 : ThIso14443_4_NXP_MifarePlus
{
};

/// <summary>
/// Provider class of ISO 14443-4 NXP Mifare PlusSL3
/// </summary>
public class ThIso14443_4_NXP_MifarePlusSL3 : ThIso14443_4_NXP_MifarePlus
{

    /// <summary>
    /// Reset Authentication. If the reader uses Authentication1 and wants to execute a direct 
    /// command, the authentication status of the card has to been reset.
    /// </summary>
    public int resetAuthentication()
    {
        // Acts only on native state; no field of this object changes, so the managed object gives
        // no sign of whether a reset happened.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_resetAuthentication(internalTagHandlerSafeHandle.Ptr);
    }

    /// <summary>
    /// Read blocks in encrypted plain mode.
    /// </summary>
    /// <param name="firstBlock">Block number to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readEncrypted(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // All eight read variants share this shape: firstBlock and blockCount are cast to UIntPtr
        // and the blocks land in responseData, so the choice of method is the only way to choose
        // the protection mode. In a 32-bit process a block number or count above uint.MaxValue
        // throws OverflowException during the cast.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncrypted(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in encrypted maced mode ensures that no security loss occurs during
    /// transmission via an unsecured channel.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readEncryptedMaced(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // Both directions carry a MAC in this variant, in contrast to
        // readEncryptedUnmacedRespondMaced, where only the response does.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in plain mode
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readPlain(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // Calls a separate native entry point from readPlainUnmaced, so the two are not aliases
        // even though both read in plain mode.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlain(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in plain maced mode
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readPlainMaced(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // Plain-data counterpart of readEncryptedMaced, with the same block and count conversion.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in encrypted unmaced mode. No mac is calculated.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readEncryptedUnmaced(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // No MAC is computed in either direction, which sets it apart from readEncryptedMaced.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedUnmaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in encrypted unmaced mode and respond maced. Only the response is macd.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readEncryptedUnmacedRespondMaced(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // Sits between readEncryptedUnmaced and readEncryptedMaced: the request carries no MAC but
        // the response does.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedUnmacedRespondMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in plain unmaced mode. No mac is calculated.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readPlainUnmaced(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // Plain counterpart of readEncryptedUnmaced, routed to its own entry point.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainUnmaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Read blocks in plain unmaced mode. Only the respond ist macd.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to read</param>
    /// <param name="blockCount">Number of blocks to read [0 .. cardCapacity]</param>
    /// <param name="responseData">[out] Response data block(s)</param>
    public int readPlainUnmacedRespondMaced(ulong firstBlock, ulong blockCount, DataBuffer responseData)
    {
        // Plain counterpart of readEncryptedUnmacedRespondMaced: only the card's response is
        // MACed.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainUnmacedRespondMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, responseData.handle);
    }

    /// <summary>
    /// Write blocks in encrypted plain mode.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to write</param>
    /// <param name="blockCount">Number of blocks to write [1 .. 65]</param>
    /// <param name="requestData">Data to be written</param>
    public int writeEncrypted(ulong firstBlock, ulong blockCount, DataBuffer requestData)
    {
        // The count travels separately from the data, so nothing here checks that requestData
        // holds blockCount blocks. For example, blockCount 2 with 16-byte blocks corresponds to 32
        // bytes of request data.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writeEncrypted(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, requestData.handle);
    }

    /// <summary>
    /// Write blocks in encrypted maced mode ensures that no security loss occurs during
    /// transmission via an unsecured channel.
    /// </summary>
    /// <param name="firstBlock">Block number of first block to write</param>
    /// <param name="blockCount">Number of blocks to write [1 .. 65]</param>
    /// <param name="requestData">Data to be written</param>
    public int writeEncryptedMaced(ulong firstBlock, ulong blockCount, DataBuffer requestData)
    {
        // Same block and count handling as writeEncrypted, with a MAC added to the exchange.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writeEncryptedMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, requestData.handle);
    }

    /// <summary>
    /// Write blocks in plain mode
    /// </summary>
    /// <param name="firstBlock">Block number of first block to write</param>
    /// <param name="blockCount">Number of blocks to write [1 .. 65]</param>
    /// <param name="requestData">Data to be written</param>
    public int writePlain(ulong firstBlock, ulong blockCount, DataBuffer requestData)
    {
        // Plain write routed to its own entry point. The count and data are still passed
        // independently, as in writeEncrypted.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writePlain(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, requestData.handle);
    }

    /// <summary>
    /// Write blocks in plain maced mode
    /// </summary>
    /// <param name="firstBlock">Block number of first block to write</param>
    /// <param name="blockCount">Number of blocks to write [1 .. 65]</param>
    /// <param name="requestData">Data to be written</param>
    public int writePlainMaced(ulong firstBlock, ulong blockCount, DataBuffer requestData)
    {
        // Plain write with a MAC; the same count-to-data correspondence as writeEncrypted applies.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writePlainMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)firstBlock, (UIntPtr)blockCount, requestData.handle);
    }

    /// <summary>
    /// Increment the value block with <paramref name="data"/> in encrypted transmission mode
    /// </summary>
    /// <param name="sourceBlock">Block number of value block to be incremented</param>
    /// <param name="data">Incremental number</param>
    public int incrementEncrypted(ulong sourceBlock, uint data)
    {
        // Only a source block is given, with no destination. Per the restore and transfer
        // comments, the changed value reaches a block through transfer or transferMaced, or the
        // combined incrementTransfer methods do both in one call.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementEncrypted(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, data);
    }

    /// <summary>
    /// Increment the value block by using encrypted mac transmission mode
    /// </summary>
    /// <param name="sourceBlock">Block number of value block to be incremented</param>
    /// <param name="data">Incremental number</param>
    public int incrementEncryptedMaced(ulong sourceBlock, uint data)
    {
        // MAC-protected form of incrementEncrypted, likewise taking only a source block.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementEncryptedMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, data);
    }

    /// <summary>
    /// Decrement the value block with <paramref name="data"/>. The functionality is equal to <see cref="incrementEncrypted"/> 
    /// Value blocks can store singed 4-byte integer values in valid range: [-2147483647; 2147483647]
    /// </summary>
    /// <param name="sourceBlock">Block number of value block to be decremented</param>
    /// <param name="data">Decremental number</param>
    public int decrementEncrypted(ulong sourceBlock, uint data)
    {
        // data is unsigned and is subtracted. For example, a block holding 10 decremented by 3
        // gives 7, which then needs a transfer to reach a destination block.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementEncrypted(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, data);
    }

    /// <summary>
    /// Decrement the value block by using encrypted mac transmission mode. The functionality is equal to <see cref="incrementEncryptedMaced"/>
    /// </summary>
    /// <param name="sourceBlock">Block number of value block to be decremented</param>
    /// <param name="data">Decremental number</param>
    public int decrementEncryptedMaced(ulong sourceBlock, uint data)
    {
        // MAC-protected form of decrementEncrypted; like the other register operations, it has no
        // destination argument.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementEncryptedMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, data);
    }

    /// <summary>
    /// Transfer one block
    /// </summary>
    /// <param name="destinationBlock">Block number to be written</param>
    public int transfer(ulong destinationBlock)
    {
        // Takes only a destination, pairing with restore, increment and decrement, which take only
        // a source. For example, restore(4) followed by transfer(5) is the two-call way to copy
        // value block 4 into block 5.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_transfer(internalTagHandlerSafeHandle.Ptr, (UIntPtr)destinationBlock);
    }

    /// <summary>
    /// Transfer one block by calculating and sending a mac.
    /// </summary>
    /// <param name="destinationBlock">Block number to be written</param>
    public int transferMaced(ulong destinationBlock)
    {
        // Same pairing as transfer, with a MAC computed and sent.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_transferMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)destinationBlock);
    }

    /// <summary>
    /// Use this command to increment and transfer value blocks without calculating and sending a mac.
    /// For details see <see cref="incrementEncryptedMaced"/>
    /// </summary>
    /// <param name="sourceBlock">Block number to write the increment</param>
    /// <param name="destinationBlock">Block number to write the sum to</param>
    /// <param name="data">the incremental number</param>
    public int incrementTransferEncrypted(ulong sourceBlock, ulong destinationBlock, uint data)
    {
        // Combines increment and transfer in one native call, with source and destination as
        // separate block numbers. For example, source 4 holding 10, destination 5, data 3 gives 13
        // in block 5.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementTransferEncrypted(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, (UIntPtr)destinationBlock, data);
    }

    /// <summary>
    /// Use this command to increment and transfer value blocks by calculating and sending a mac.
    /// For details see <see cref="incrementEncryptedMaced"/>
    /// </summary>
    /// <param name="sourceBlock">Block number to write the increment</param>
    /// <param name="destinationBlock">Block number to write the sum to</param>
    /// <param name="data">the incremental number</param>
    public int incrementTransferEncryptedMaced(ulong sourceBlock, ulong destinationBlock, uint data)
    {
        // MAC-protected form of incrementTransferEncrypted, with the same source, destination and
        // amount handling.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementTransferEncryptedMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, (UIntPtr)destinationBlock, data);
    }

    /// <summary>
    /// Use this command to decrease and transfer value blocks. The functionality is equal to <see cref="incrementTransferEncrypted"/>
    /// </summary>
    /// <param name="sourceBlock">Block number to write the decrease</param>
    /// <param name="destinationBlock">Block number to write the difference</param>
    /// <param name="data">the decremental number</param>
    public int decrementTransferEncrypted(ulong sourceBlock, ulong destinationBlock, uint data)
    {
        // Decrement form of the combined call. For example, source 4 holding 10, destination 5,
        // data 3 gives 7 in block 5.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementTransferEncrypted(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, (UIntPtr)destinationBlock, data);
    }

    /// <summary>
    /// Use this command to decrease and transfer value blocks. The functionality is equal to <see cref="incrementTransferEncryptedMaced"/>
    /// </summary>
    /// <param name="sourceBlock">Block number to write the decrease</param>
    /// <param name="destinationBlock">Block number to write the difference</param>
    /// <param name="data">the decremental number</param>
    public int decrementTransferEncryptedMaced(ulong sourceBlock, ulong destinationBlock, uint data)
    {
        // MAC-protected form of decrementTransferEncrypted.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementTransferEncryptedMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock, (UIntPtr)destinationBlock, data);
    }

    /// <summary>
    /// Write the value of the block in the internal data register
    /// </summary>
    /// <param name="sourceBlock">Block number to be written to internal data register</param>
    public int restore(ulong sourceBlock)
    {
        // Loads a block into the internal data register without changing any block itself; a
        // following transfer writes it out.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_restore(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock);
    }

    /// <summary>
    /// Write the value of the block in the internal data register by calculating and sending a mac
    /// </summary>
    /// <param name="sourceBlock">Block number to be written to internal data register</param>
    public int restoreMaced(ulong sourceBlock)
    {
        // MAC-protected form of restore, taking the same single source block.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_restoreMaced(internalTagHandlerSafeHandle.Ptr, (UIntPtr)sourceBlock);
    }
};
}

#pragma warning restore 1591
