/*
 * Carries a full card command set (key management, application and file management, data, value
 * and record access, and transactions) by forwarding each call to the driver with the parent card
 * handler's native handle. It holds no state of its own beyond that parent and reads the handle
 * afresh on every call. Every method returns the driver's status unchanged. Output goes into
 * caller-supplied NORTAVIO.DataBuffer objects or, for getValue, an out argument. The flag bytes that
 * lead most signatures are passed through without checks.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto
    {
        /// <summary>
        /// Parent handler: set once in the constructor and the source of the native handle for
        /// every command.
        /// </summary>
        private ThIso14443_4_NXP_MifareDesfire m_desfireTh;
    
        /// <summary>
        /// Internal, so code outside this assembly gets instances only from
        /// ThIso14443_4_NXP_MifareDesfire.flexSoftCrypto(), which caches one per handler.
        /// </summary>
        internal ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto(ThIso14443_4_NXP_MifareDesfire parent)
        {
            m_desfireTh = parent;
        }
    
    
        /// <summary>
        /// Both key numbers go to the driver unchanged as bytes; no range is checked here, so any
        /// value from 0 to 255 reaches the native call.
        /// </summary>
        public int authenticate(byte readerKeyIndex, byte desFireKeyNo)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_authenticate(m_desfireTh.internalTagHandlerSafeHandle.Ptr, readerKeyIndex, desFireKeyNo);
        }
    
        /// <summary>
        /// newKeySettings is a single byte handed on unchanged; no bits are set or cleared on this
        /// side.
        /// </summary>
        public int changeKeySettings(byte newKeySettings)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_changeKeySettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, newKeySettings);
        }
    
        /// <summary>
        /// The answer is written into responseData, which must be non-null because its handle is
        /// read first.
        /// </summary>
        public int getKeySettings(NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getKeySettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
        }
    
        /// <summary>
        /// oldKey and newKey both travel by handle, so neither may be null; their lengths are not
        /// checked here and reach the driver as the buffers hold them.
        /// </summary>
        public int changeKey(byte keyNoToBeChanged, byte aesNewKeyVersion, NORTAVIO.DataBuffer oldKey, NORTAVIO.DataBuffer newKey)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_changeKey(m_desfireTh.internalTagHandlerSafeHandle.Ptr, keyNoToBeChanged, aesNewKeyVersion, oldKey.handle, newKey.handle);
        }
    
        public int getKeyVersion(byte desFireKeyNo, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getKeyVersion(m_desfireTh.internalTagHandlerSafeHandle.Ptr, desFireKeyNo, responseData.handle);
        }
    
        public int createApplication(byte piccLevelFlags, uint applicationId, byte keySetting1, byte keySetting2, ushort isoFileId, string dfName)
        {
            // applicationId, isoFileId and dfName go to the driver without conversion; no length
            // or range is checked on this side.
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, applicationId, keySetting1, keySetting2, isoFileId, dfName);
        }
    
        /// <summary>
        /// Takes the same piccLevelFlags and applicationId forms as createApplication, so an
        /// identifier used to create an application can be passed here unchanged.
        /// </summary>
        public int deleteApplication(byte piccLevelFlags, uint applicationId)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_deleteApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, applicationId);
        }
    
        /// <summary>
        /// The identifiers are written into the caller's responseData; check the returned status
        /// before reading it.
        /// </summary>
        public int getApplicationIds(byte piccLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getApplicationIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, responseData.handle);
        }
    
        public int freeMemory(byte piccLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_freeMemory(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, responseData.handle);
        }
    
        public int getDfNames(byte piccLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getDfNames(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, responseData.handle);
        }
    
        public int selectApplication(byte piccLevelFlags, uint applicationId)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_selectApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, applicationId);
        }
    
        /// <summary>
        /// Takes only the flag byte and calls the driver directly, with no check or prompt on this
        /// side.
        /// </summary>
        public int formatPicc(byte piccLevelFlags)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_formatPicc(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags);
        }
    
        /// <summary>
        /// getVersion and getCardUid share one shape: a flag byte goes in and the answer is written
        /// into responseData.
        /// </summary>
        public int getVersion(byte piccLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getVersion(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, responseData.handle);
        }
    
        public int getCardUid(byte piccLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getCardUid(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, responseData.handle);
        }
    
        /// <summary>
        /// requestData supplies the configuration bytes as given; no framing is built around them
        /// here.
        /// </summary>
        public int setConfiguration(byte piccLevelFlags, NORTAVIO.DataBuffer requestData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_setConfiguration(m_desfireTh.internalTagHandlerSafeHandle.Ptr, piccLevelFlags, requestData.handle);
        }
    
        /// <summary>
        /// The four access-right bytes are passed in the order read-write, change, read, write,
        /// matching the create file methods below; because they are positional, swapping two of
        /// them changes which right is set.
        /// </summary>
        public int changeFileSettings(byte applicationLevelFlags, byte fileNo, byte newFileCommSettings, byte newFileReadWriteAccessRights, byte newFileChangeAccessRights, byte newFileReadAccessRights, byte newFileWriteAccessRights)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_changeFileSettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, newFileCommSettings, newFileReadWriteAccessRights, newFileChangeAccessRights, newFileReadAccessRights, newFileWriteAccessRights);
        }
    
        /// <summary>
        /// File numbers come back in responseData; getIsoFileIds below uses the same form.
        /// </summary>
        public int getFileIds(byte applicationLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getFileIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, responseData.handle);
        }
    
        public int getFileSettings(byte applicationLevelFlags, byte fileNo, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getFileSettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, responseData.handle);
        }
    
        /// <summary>
        /// fileSize becomes a UIntPtr; in a 32-bit process a size above uint.MaxValue throws
        /// OverflowException before the driver is called, while on 64-bit it passes unchanged.
        /// </summary>
        public int createStdDataFile(byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong fileSize)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createStdDataFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, ((System.UIntPtr)fileSize));
        }
    
        /// <summary>
        /// Takes the same arguments and conversion as createStdDataFile; only the native function
        /// differs.
        /// </summary>
        public int createBackupDataFile(byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong fileSize)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createBackupDataFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, ((System.UIntPtr)fileSize));
        }
    
        /// <summary>
        /// Unlike the data and record file creators, this takes no isoFileId. The limits and
        /// initial value are signed ints, unlike the uint amounts used by credit, debit and
        /// getValue: a lowerLimit of -100 is representable here, but no negative amount can be
        /// passed to credit. limitedCreditEnabled is a byte, not a bool, and goes through
        /// unchanged.
        /// </summary>
        public int createValueFile(byte applicationLevelFlags, byte fileNo, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, int lowerLimit, int upperLimit, int value, byte limitedCreditEnabled)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createValueFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, lowerLimit, upperLimit, value, limitedCreditEnabled);
        }
    
        /// <summary>
        /// recordSize and maxNoOfRecords each become a UIntPtr under the same 32-bit overflow rule
        /// as fileSize; for example, 16-byte records with room for 10 are sent as the two values 16
        /// and 10, not as a product.
        /// </summary>
        public int createLinearRecordFile(byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong recordSize, ulong maxNoOfRecords)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createLinearRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, ((System.UIntPtr)recordSize), ((System.UIntPtr)maxNoOfRecords));
        }
    
        /// <summary>
        /// Has the same shape as createLinearRecordFile; the two differ only in the native function
        /// called.
        /// </summary>
        public int createCyclicRecordFile(byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong recordSize, ulong maxNoOfRecords)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_createCyclicRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, ((System.UIntPtr)recordSize), ((System.UIntPtr)maxNoOfRecords));
        }
    
        public int deleteFile(byte applicationLevelFlags, byte fileNo)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_deleteFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, fileNo);
        }
    
        public int getIsoFileIds(byte applicationLevelFlags, NORTAVIO.DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getIsoFileIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationLevelFlags, responseData.handle);
        }
    
        public int readStandardData(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, ulong fileOffset, ulong fileLen, NORTAVIO.DataBuffer fileData)
        {
            // fileOffset and fileLen become UIntPtr, and the bytes read go into fileData, which
            // must not be null. fileCommSettings is supplied by the caller on every data call
            // rather than stored by this class.
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_readStandardData(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, ((System.UIntPtr)fileOffset), ((System.UIntPtr)fileLen), fileData.handle);
        }
    
        /// <summary>
        /// Unlike readStandardData, it takes no length argument; fileData and fileOffset are all
        /// the driver gets for the data.
        /// </summary>
        public int writeStandardData(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, ulong fileOffset, NORTAVIO.DataBuffer fileData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_writeStandardData(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, ((System.UIntPtr)fileOffset), fileData.handle);
        }
    
        public int getValue(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, out uint value)
        {
            uint valueTmp = 0;

            int retVal = NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_getValue(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, out valueTmp);
            // value is set from the driver's output even when retVal is nonzero, so callers test
            // retVal first; its type is uint, although createValueFile takes signed limits.
            value = valueTmp;
            return retVal;
        }
    
        /// <summary>
        /// creditValue is a uint handed on unchanged; crediting 50 sends 50, and it is never
        /// checked against the file's limits here.
        /// </summary>
        public int credit(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, uint creditValue)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_credit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, creditValue);
        }
    
        /// <summary>
        /// Mirrors credit; the sign is not encoded in the value, so a debit of 50 is also sent as
        /// 50.
        /// </summary>
        public int debit(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, uint debitValue)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_debit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, debitValue);
        }
    
        /// <summary>
        /// Takes the same arguments as credit but calls a separate native function.
        /// </summary>
        public int limitedCredit(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, uint creditValue)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_limitedCredit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, creditValue);
        }
    
        /// <summary>
        /// fileOffset becomes a UIntPtr under the same 32-bit overflow rule; recordData's handle is
        /// read first, so it cannot be null.
        /// </summary>
        public int writeRecord(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, ulong fileOffset, NORTAVIO.DataBuffer recordData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_writeRecord(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, ((System.UIntPtr)fileOffset), recordData.handle);
        }
    
        public int readRecords(byte dataManipulationFlags, byte fileNo, byte fileCommSettings, ulong recordOffset, ulong noOfRecords, ulong recordSize, NORTAVIO.DataBuffer recordData)
        {
            // recordOffset, noOfRecords and recordSize are each sent separately as UIntPtr; for
            // example, 3 records of 20 bytes from offset 0 pass 0, 3 and 20, and the bytes read
            // land in recordData.
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_readRecords(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings, ((System.UIntPtr)recordOffset), ((System.UIntPtr)noOfRecords), ((System.UIntPtr)recordSize), recordData.handle);
        }
    
        /// <summary>
        /// Takes the file's number and comm settings but no data buffer.
        /// </summary>
        public int clearRecordFile(byte dataManipulationFlags, byte fileNo, byte fileCommSettings)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_clearRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags, fileNo, fileCommSettings);
        }
    
        /// <summary>
        /// commitTransaction and abortTransaction take only dataManipulationFlags and no file
        /// number.
        /// </summary>
        public int commitTransaction(byte dataManipulationFlags)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_commitTransaction(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags);
        }
    
        /// <summary>
        /// Has the same single-flag form as commitTransaction but calls a separate native function.
        /// </summary>
        public int abortTransaction(byte dataManipulationFlags)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto_abortTransaction(m_desfireTh.internalTagHandlerSafeHandle.Ptr, dataManipulationFlags);
        }
    
    }
}
