/*
 * Wraps the secure-access-module crypto commands of a card tag handler as thin instance methods,
 * each forwarding its arguments to one exported native function. The arguments pass unchanged
 * apart from size conversions. Every method reads the native pointer from the parent handler's
 * internalTagHandlerSafeHandle at call time, so instances built on the same parent all act on one
 * native handler and keep no state of their own beyond that reference. Results come back through
 * caller-owned DataBuffer objects, whose handles the native side is given to fill, or through an
 * out parameter in getValue. Apart from setTimeout, every method returns the native int status
 * untouched, and nothing here checks it or throws on it.
 */
using NORTAVIO.Core;
using System;

namespace NORTAVIO.TagHandler
{
    /// <summary>
    /// The wrapper imposes no order of calls; any rule such as logging in before a file operation
    /// is left to the native side and shows up only in the returned status.
    /// </summary>
    public class ThIso14443_4_NXP_MifareDesfire_SamCrypto
    {
        /// <summary>
        /// Sole link to the native handler; every call dereferences it, so a null parent surfaces
        /// as a NullReferenceException on the first method call rather than here.
        /// </summary>
        private ThIso14443_4_NXP_MifareDesfire m_desfireTh;

        /// <summary>
        /// Internal, so only code in the same assembly can create instances; the parent is stored
        /// without validation and is never replaced afterwards.
        /// </summary>
        internal ThIso14443_4_NXP_MifareDesfire_SamCrypto(ThIso14443_4_NXP_MifareDesfire parent)
        {
            m_desfireTh = parent;
        }

        /// <summary>
        /// Returns nothing, so a rejected timeout value cannot be detected here; read it back with
        /// timeout to confirm what the native side holds.
        /// </summary>
        public void setTimeout(int timeoutMilliseconds)
        {
            NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_setTimeout(m_desfireTh.internalTagHandlerSafeHandle.Ptr, timeoutMilliseconds);
        }

        /// <summary>
        /// Returns the timeout as the native side reports it, in the same int form that setTimeout
        /// accepts.
        /// </summary>
        public int timeout()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_timeout(m_desfireTh.internalTagHandlerSafeHandle.Ptr);
        }

        /// <summary>
        /// Every argument is forwarded as is; divInput is dereferenced for its handle, so passing
        /// null throws NullReferenceException before any native call instead of meaning no
        /// diversification input.
        /// </summary>
        public int authenticate(byte samSlotNo, byte desFireAuthMode, byte desFireKeyNo, byte samAuthMode, byte samKeyNo, byte samKeyVersion, DataBuffer divInput)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_authenticate(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, desFireAuthMode, desFireKeyNo, samAuthMode, samKeyNo, samKeyVersion, divInput.handle);
        }

        /// <summary>
        /// Unlike the creation and query commands, this takes no level flags, only the slot and the
        /// new settings byte.
        /// </summary>
        public int changeKeySettings(byte samSlotNo, byte newKeySettings)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_changeKeySettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, newKeySettings);
        }

        /// <summary>
        /// responseData must be an existing DataBuffer; only its handle crosses to native code, and
        /// its contents are meaningful only when the returned status reports success.
        /// </summary>
        public int getKeySettings(byte samSlotNo, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getKeySettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, responseData.handle);
        }

        /// <summary>
        /// Both the current and the new key are identified by module key number and version rather
        /// than raw key bytes, so no key material passes through this method.
        /// samDiversificationInput must be non-null even when unused, since its handle is read
        /// unconditionally.
        /// </summary>
        public int changeKey(byte samSlotNo, byte samKeyCompilationMethod, byte samCfg, byte samKeyNoCurrentKey, byte samKeyVersionCurrentKey,
                            byte samKeyNoNewKey, byte samKeyVersionNewKey, DataBuffer samDiversificationInput)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_changeKey(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, samKeyCompilationMethod, samCfg,
                                                                                                    samKeyNoCurrentKey, samKeyVersionCurrentKey, samKeyNoNewKey, samKeyVersionNewKey, samDiversificationInput.handle);
        }

        /// <summary>
        /// The result lands in responseData's buffer, as with the other query methods, rather
        /// than in the return value, which stays a status code.
        /// </summary>
        public int getKeyVersion(byte samSlotNo, byte desFireKeyNo, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getKeyVersion(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, desFireKeyNo, responseData.handle);
        }

        /// <summary>
        /// dfName is passed as a managed string and its marshalling is left to the native method
        /// declaration; applicationId travels as a full uint even though only the caller knows how
        /// many of its bytes are significant.
        /// </summary>
        public int createApplication(byte samSlotNo, byte piccLevelFlags, uint applicationId, byte keySetting1, byte keySetting2, ushort isoFileId, string dfName)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags,
                                                                                                            applicationId, keySetting1, keySetting2, isoFileId, dfName);
        }

        /// <summary>
        /// Takes the same slot, flags and applicationId shape as selectApplication, so the two can
        /// share argument-building code.
        /// </summary>
        public int deleteApplication(byte samSlotNo, byte piccLevelFlags, uint applicationId)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_deleteApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, applicationId);
        }

        /// <summary>
        /// The card-level queries from here through getCardUid all share one shape: slot,
        /// piccLevelFlags and an output buffer.
        /// </summary>
        public int getApplicationIds(byte samSlotNo, byte piccLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getApplicationIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, responseData.handle);
        }

        public int freeMemory(byte samSlotNo, byte piccLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_freeMemory(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, responseData.handle);
        }

        public int getDfNames(byte samSlotNo, byte piccLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getDfNames(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, responseData.handle);
        }

        public int selectApplication(byte samSlotNo, byte piccLevelFlags, uint applicationId)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_selectApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, applicationId);
        }

        /// <summary>
        /// Carries no application or file identifier, only the slot and flags, so its scope is
        /// whatever the native call applies to the card as a whole.
        /// </summary>
        public int formatPicc(byte samSlotNo, byte piccLevelFlags)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_formatPicc(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags);
        }

        public int getVersion(byte samSlotNo, byte piccLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getVersion(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, responseData.handle);
        }

        public int getCardUid(byte samSlotNo, byte piccLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getCardUid(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, responseData.handle);
        }

        /// <summary>
        /// The one card-level command whose DataBuffer is input rather than output: requestData
        /// must already hold the bytes to send.
        /// </summary>
        public int setConfiguration(byte samSlotNo, byte piccLevelFlags, DataBuffer requestData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_setConfiguration(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, piccLevelFlags, requestData.handle);
        }

        /// <summary>
        /// File-level commands switch from piccLevelFlags to applicationLevelFlags, and the four
        /// access-right bytes are passed separately rather than packed, in the same order the
        /// create methods use.
        /// </summary>
        public int changeFileSettings(byte samSlotNo, byte applicationLevelFlags, byte fileNo, byte newFileCommSettings,
                                      byte newFileReadWriteAccessRights, byte newFileChangeAccessRights, byte newFileReadAccessRights, byte newFileWriteAccessRights)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_changeFileSettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo,
                                                                    applicationLevelFlags, fileNo, newFileCommSettings, newFileReadWriteAccessRights, newFileChangeAccessRights, newFileReadAccessRights, newFileWriteAccessRights);
        }

        public int getFileIds(byte samSlotNo, byte applicationLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getFileIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, responseData.handle);
        }

        public int getFileSettings(byte samSlotNo, byte applicationLevelFlags, byte fileNo, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getFileSettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo, responseData.handle);
        }

        /// <summary>
        /// fileSize is widened to UInt64 in the public signature but narrowed to UIntPtr for the
        /// native call. In a 64-bit process any value passes; in a 32-bit process a size above
        /// uint.MaxValue, such as 5000000000, makes the conversion throw OverflowException before
        /// the native call.
        /// </summary>
        public int createStdDataFile(byte samSlotNo, byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, UInt64 fileSize)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createStdDataFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo, isoFileId,
                                                                fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)fileSize);
        }

        public int createBackupDataFile(byte samSlotNo, byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights,
                                        byte fileReadAccessRights, byte fileWriteAccessRights, UInt64 fileSize)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createBackupDataFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo, isoFileId,
                                                                fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)fileSize);
        }

        /// <summary>
        /// Differs from the other create methods: it takes no isoFileId, and its limits and initial
        /// value are signed ints passed straight through, so negative bounds reach the native side
        /// unchanged.
        /// </summary>
        public int createValueFile(byte samSlotNo, byte applicationLevelFlags, byte fileNo, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights,
                                   byte fileWriteAccessRights, int lowerLimit, int upperLimit, int value, byte limitedCreditEnabled)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createValueFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo, fileCommSettings,
                                                                fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, lowerLimit, upperLimit, value, limitedCreditEnabled);
        }

        /// <summary>
        /// Both recordSize and maxNoOfRecords undergo the same UInt64-to-UIntPtr narrowing as
        /// fileSize, with the same 32-bit overflow behaviour; createCyclicRecordFile below has an
        /// identical signature.
        /// </summary>
        public int createLinearRecordFile(byte samSlotNo, byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights,
                                          byte fileReadAccessRights, byte fileWriteAccessRights, UInt64 recordSize, UInt64 maxNoOfRecords)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createLinearRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo, isoFileId,
                                                                fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)recordSize, (UIntPtr)maxNoOfRecords);
        }

        public int createCyclicRecordFile(byte samSlotNo, byte applicationLevelFlags, byte fileNo, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights,
                                          byte fileReadAccessRights, byte fileWriteAccessRights, UInt64 recordSize, UInt64 maxNoOfRecords)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_createCyclicRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo, isoFileId,
                                                                fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)recordSize, (UIntPtr)maxNoOfRecords);
        }

        public int deleteFile(byte samSlotNo, byte applicationLevelFlags, byte fileNo)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_deleteFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, fileNo);
        }

        public int getIsoFileIds(byte samSlotNo, byte applicationLevelFlags, DataBuffer responseData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getIsoFileIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, applicationLevelFlags, responseData.handle);
        }

        /// <summary>
        /// Data operations switch to dataManipulationFlags and repeat fileCommSettings on each
        /// call, so the caller must supply settings matching the file. fileOffset and fileLen are
        /// both narrowed to UIntPtr, and fileData receives the bytes read.
        /// </summary>
        public int readStandardData(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt64 fileOffset, UInt64 fileLen, DataBuffer fileData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_readStandardData(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, (UIntPtr)fileOffset, (UIntPtr)fileLen, fileData.handle);
        }

        /// <summary>
        /// No length parameter, unlike readStandardData; the amount written is whatever fileData
        /// holds, handed over through its handle.
        /// </summary>
        public int writeStandardData(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt64 fileOffset, DataBuffer fileData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_writeStandardData(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, (UIntPtr)fileOffset, fileData.handle);
        }

        /// <summary>
        /// The only method with a managed out parameter; the native value is staged in a local
        /// before being copied to the caller.
        /// </summary>
        public int getValue(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, out uint value)
        {
            // Starts at zero so value is defined even if the native call leaves the out slot
            // unchanged.
            uint valueTmp = 0;
            int result = NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_getValue(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, out valueTmp);
            // The copy happens whatever the status, so callers must check the returned result
            // before trusting value.
            value = valueTmp;
            return result;
        }

        /// <summary>
        /// credit, debit and limitedCredit share one shape and pass the amount as an unsigned uint,
        /// while createValueFile's limits are signed ints.
        /// </summary>
        public int credit(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, uint creditValue)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_credit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, creditValue);
        }

        public int debit(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, uint debitValue)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_debit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, debitValue);
        }

        public int limitedCredit(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, uint creditValue)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_limitedCredit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, creditValue);
        }

        /// <summary>
        /// Uses fileOffset and a data buffer like writeStandardData, so the record's length comes
        /// from recordData rather than from a parameter.
        /// </summary>
        public int writeRecord(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt64 fileOffset, DataBuffer recordData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_writeRecord(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo,
                                                                fileCommSettings, (UIntPtr)fileOffset, recordData.handle);
        }

        /// <summary>
        /// Takes recordSize alongside the offset and count, all three narrowed to UIntPtr, so the
        /// caller supplies the record size here rather than this wrapper looking it up.
        /// </summary>
        public int readRecords(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings, UInt64 recordOffset,
                               UInt64 noOfRecords, UInt64 recordSize, DataBuffer recordData)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_readRecords(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo, fileCommSettings,
                                                                (UIntPtr)recordOffset, (UIntPtr)noOfRecords, (UIntPtr)recordSize, recordData.handle);
        }

        /// <summary>
        /// Carries the same flags and settings as the other data operations but no payload.
        /// </summary>
        public int clearRecordFile(byte samSlotNo, byte dataManipulationFlags, byte fileNo, byte fileCommSettings)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_clearRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags, fileNo, fileCommSettings);
        }

        /// <summary>
        /// Takes only the slot and flags; which preceding writes or value changes it covers is
        /// decided by the native side, not tracked here.
        /// </summary>
        public int commitTransaction(byte samSlotNo, byte dataManipulationFlags)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_commitTransaction(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags);
        }

        /// <summary>
        /// Mirrors commitTransaction exactly in arguments; the two differ only in the native
        /// function they reach.
        /// </summary>
        public int abortTransaction(byte samSlotNo, byte dataManipulationFlags)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SamCrypto_abortTransaction(m_desfireTh.internalTagHandlerSafeHandle.Ptr, samSlotNo, dataManipulationFlags);
        }
    }
}
