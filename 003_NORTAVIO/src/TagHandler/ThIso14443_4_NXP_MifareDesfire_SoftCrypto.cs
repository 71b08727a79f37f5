/*
 * Exposes the software-encryption command set of the Desfire tag handler as instance methods. Each
 * method forwards its arguments to one native entry point and returns that call's integer status;
 * the only change on the way is that size and offset values are widened to UIntPtr. Every call
 * reads the native handle from the parent handler given to the internal constructor at the moment
 * of the call, so this object holds no native state of its own and its commands act on the same
 * card session as the parent. Results come back only through the status code, the single out
 * parameter of getValue, or the caller's DataBuffer objects, whose handles are passed through for
 * the native side to read or fill. No method enforces an order, so selecting an application,
 * authenticating, and committing or aborting staged changes are sequenced by the caller.
 */
using System;
#pragma warning disable 1591

namespace NORTAVIO.TagHandler
{
/// <summary>
/// Provider class of ISO 14443-4 NXP Mifare Desfire with software encryption
/// </summary>
public class ThIso14443_4_NXP_MifareDesfire_SoftCrypto
{
    /// <summary>
    /// The parent handler whose native handle every method reads. The constructor sets it once and
    /// nothing here reassigns it, so the native session's lifetime belongs to the parent, not to
    /// this object.
    /// </summary>
    private ThIso14443_4_NXP_MifareDesfire m_desfireTh = null;
    /// <summary>
    /// Internal, so only code in the same assembly can create the provider and bind it to a parent.
    /// The argument is stored unchecked, so a null parent is accepted here and only fails with a
    /// NullReferenceException when the first method dereferences m_desfireTh.
    /// </summary>
    internal ThIso14443_4_NXP_MifareDesfire_SoftCrypto(ThIso14443_4_NXP_MifareDesfire parent)
    {
        m_desfireTh = parent;
    }
    
    /// <summary>
    /// Authenticate with a Desfire card
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int authenticate(uint applicationId, byte readerKeyIndex, byte desFireKeyNo)
    {
        // The key is chosen by its slot number in the reader's keystore (readerKeyIndex) and its
        // number on the card (desFireKeyNo); no key bytes pass through this method.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_authenticate(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo);
    }

    /// <summary>
    /// Configures the settings of the currently selected application
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="newKeySettings">New settings to configure</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int changeKeySettings(uint applicationId, byte readerKeyIndex, byte newKeySettings)
    {
        // Unlike authenticate, no card key number is passed, only the application and the reader
        // keystore slot. newKeySettings is forwarded as one raw byte with no validation on this
        // side.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_changeKeySettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, newKeySettings);
    }

    /// <summary>
    /// Gets the current key settings and the maximum number of keys
    /// </summary>
    /// <param name="responseData">[out] Response key settings and maximum number</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getKeySettings(DataBuffer responseData)
    {
        // No application ID is passed, so the settings reported depend on the application the card
        // currently has selected, for example after selectApplication. Both values land together
        // in the caller's buffer.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getKeySettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

     /// <summary>
    /// Changes a key on a Desfire card
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="keyNoToBeChanged">Key index of the key to be changed</param>
    /// <param name="aesNewKeyVersion">Version of the new AES-Key</param>
    /// <param name="oldKey">Old AES-Key</param>
    /// <param name="newKey">New AES-Key</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int changeKey(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte keyNoToBeChanged, byte aesNewKeyVersion, DataBuffer oldKey, DataBuffer newKey)
    {
        // readerKeyIndex and desFireKeyNo pick the key that authorises the change, and
        // keyNoToBeChanged picks the target, so the two keys can differ. The old and new key bytes
        // travel through caller-owned DataBuffer handles, the only method here that passes key
        // material directly.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_changeKey(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, keyNoToBeChanged, aesNewKeyVersion, oldKey.handle, newKey.handle);
    }

    /// <summary>
    /// Gets the version of a key on a Desfire card
    /// </summary>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="responseData">[out] key version</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getKeyVersion(byte desFireKeyNo, DataBuffer responseData)
    {
        // Neither an application ID nor a reader key is passed, so the answer reflects the card's
        // present selection and authentication state.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getKeyVersion(m_desfireTh.internalTagHandlerSafeHandle.Ptr, desFireKeyNo, responseData.handle);
    }

    /// <summary>
    /// Creates an application on the Mifare(R) DESFire card
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="keySetting1">application specific key settings #1</param>
    /// <param name="keySetting2">application specific key settings #2</param>
    /// <param name="isoFileId">file identifier for ISO7816-4 compatible Card Command Interface Level.</param>
    /// <param name="dfName">ISO/IEC 7816-4 compliant DF name. The allowed size of dfName is between 0 - 16.</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int createApplication(uint applicationId, byte keySetting1, byte keySetting2, ushort isoFileId, string dfName, DataBuffer responseData)
    {
        // dfName is passed as a .NET string, and its conversion to native characters is set by the
        // P/Invoke declaration, not here. The 0 to 16 size limit noted above is not checked on
        // this side, so an oversized name is forwarded unchanged. The card's reply is written to
        // responseData.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, keySetting1, keySetting2, isoFileId, dfName, responseData.handle);
    }

    /// <summary>
    /// Deletes an existing application on the Mifare(R) DESFire card
    /// </summary>
    /// <param name="applicationId">ID number of the application.</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int deleteApplication(uint applicationId, DataBuffer responseData)
    {
        // Takes the ID directly rather than relying on the current selection. No confirmation or
        // guard exists here, so one call with a valid ID reaches the card with whatever
        // authentication the session has at that moment.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_deleteApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, responseData.handle);
    }

    /// <summary>
    /// Gets a list of all application IDs
    /// </summary>
    /// <param name="responseData">[out] application ID's</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getApplicationIds(DataBuffer responseData)
    {
        // All IDs arrive together in the one buffer, and nothing here splits them, so the caller
        // parses it into individual IDs.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getApplicationIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// Gets the free memory on the card
    /// </summary>
    /// <param name="responseData">[out] free memory</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int freeMemory(DataBuffer responseData)
    {
        // The free-memory figure is written into the buffer rather than returned, because the int
        // return value carries the status code.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_freeMemory(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// Gets a list of the UTF-8 encoded optional plain DF names
    /// </summary>
    /// <param name="responseData">[out] UTF-8 encoded optional plain DF names</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getDfNames(DataBuffer responseData)
    {
        // The names come back as raw UTF-8 bytes, and nothing on this side decodes them, so the
        // caller converts them, for example with Encoding.UTF8.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getDfNames(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }
    /// <summary>
    /// Changes the current selected application
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <returns> 0 - success otherwise errorcode</returns>
    public int selectApplication(uint applicationId, DataBuffer responseData)
    {
        // Changes the card-side context that all methods without an applicationId parameter work
        // in, such as getFileIds, getFileSettings, and the create and delete file calls. Run it
        // before those so they address the intended application.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_selectApplication(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, responseData.handle);
    }

    /// <summary>
    /// Reformats the Picc - resets the memory to default
    /// </summary>
    /// <returns>0 - success otherwise errorcode</returns>
    public int formatPicc(DataBuffer responseData)
    {
        // Forwarded with no guard or confirmation on this side, so a single call reaches the card
        // with the session's current authentication state.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_formatPicc(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// Gets a the version of the Picc.
    /// </summary>
    /// <param name="responseData">[out] Version of the PICC</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getVersion(DataBuffer responseData)
    {
        // The version record is left in the buffer in the layout the card returns. No parsing
        // happens here.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getVersion(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// Gets the UID of the card
    /// This function calls additional commands to gather information about the PICC.
    /// In order to achieve this the PICC must be in the native state (first ProviderType of the Composed PICC).
    /// It is recommended to use the function first, when no security is enabled. If the PICC is composed and 
    /// in the state of the second ProviderType (ISO) the function will fail with the status code
    /// ERROR_ILLEGAL_COMMAND.
    /// </summary>
    /// <param name="responseData">[out] UID of the card</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getCardUid(DataBuffer responseData)
    {
        // Nothing here clears the buffer first, so on a non-zero status check the return code
        // before reading it, because it may still hold earlier content.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getCardUid(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
	/// Configures ISO 14443-4 transmission and reception frame sizes.
	/// </summary>
    /// <param name="requestData">Parameter specifies the frame size configuration</param>
    /// <param name="responseData">[out] Returns the device default configuration</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int setConfiguration(DataBuffer requestData, DataBuffer responseData)
    {
        // Both buffers go to one native call: the frame-size request is read from requestData and
        // the device default is written into responseData.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_setConfiguration(m_desfireTh.internalTagHandlerSafeHandle.Ptr, requestData.handle, responseData.handle);
    }

    /// <summary>
    /// Changes the access settings of the specified standard, backup, value or record data file
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">File number.</param>
    /// <param name="newFileCommSettings">the new file communication settings</param>
    /// <param name="newFileReadWriteAccessRights">the new file read/write access rights</param>
    /// <param name="newFileChangeAccessRights">the new file change access rights</param>
    /// <param name="newFileReadAccessRights">the new file read access rights</param>
    /// <param name="newFileWriteAccessRights">the new file write access rights</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int changeFileSettings(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte newFileCommSettings, byte newFileReadWriteAccessRights, byte newFileChangeAccessRights, byte newFileReadAccessRights, byte newFileWriteAccessRights)
    {
        // The five access values are raw bytes passed positionally, so swapping two of them still
        // compiles and silently changes the wrong right. Unlike the create methods, this one takes
        // the application and key arguments itself rather than depending only on the current
        // selection.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_changeFileSettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, newFileCommSettings, newFileReadWriteAccessRights, newFileChangeAccessRights, newFileReadAccessRights, newFileWriteAccessRights);
    }

    /// <summary>
    /// Gets the file ids of all active files for the selected application
    /// </summary>
    /// <param name="responseData">[out] file ID's</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getFileIds(DataBuffer responseData)
    {
        // Only the current selection decides which application's file IDs are returned; pair it
        // with selectApplication.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getFileIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// Gets the file settings of the specified standard data file
    /// </summary>
    /// <param name="fileNo">number of the standard data file whose settings shall be got</param>
    /// <param name="responseData">[out] standard data file settings</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getFileSettings(byte fileNo, DataBuffer responseData)
    {
        // Only fileNo is passed, so the file is looked up in the currently selected application.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getFileSettings(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, responseData.handle);
    }

    /// <summary>
    /// Creates a standard data file within the selected application
    /// </summary>
    /// <param name="fileNo">number of the standard data file to be created [0..0x1f]</param>
    /// <param name="withIsoFileId">if different than NORTAVIO_TH_ISO14443_4_DESFIRE_WITHOUT_SPECIFIED_ISOFILEID, a specified iso-file-id shall be used</param>
    /// <param name="isoFileId">optional specified iso-file-id</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileReadWriteAccessRights">read or/and write access rights for the file</param>
    /// <param name="fileChangeAccessRights">configuration change access rights</param>
    /// <param name="fileReadAccessRights">read access rights</param>
    /// <param name="fileWriteAccessRights">write access rights</param>
    /// <param name="fileSize">file size in bytes</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int createStdDataFile(byte fileNo, bool withIsoFileId, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong fileSize, DataBuffer responseData)
    {
        // fileSize is converted with an explicit UIntPtr cast. In a 32-bit process a value above
        // uint.MaxValue, such as 4294967296, throws OverflowException before the native call; in a
        // 64-bit process every ulong fits. isoFileId is forwarded on every call whatever
        // withIsoFileId holds, and the 0..0x1f range of fileNo is not checked here.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createStdDataFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, withIsoFileId, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)fileSize, responseData.handle);
    }

    /// <summary>
    /// Creates a backup data file within the selected application
    /// </summary>
    /// <param name="fileNo">number of the backup data file to be created [0..0x1f]</param>
    /// <param name="withISOFileID">if different than NORTAVIO_TH_ISO14443_4_DESFIRE_WITHOUT_SPECIFIED_ISOFILEID, a specified iso-file-id shall be used</param>
    /// <param name="isoFileID">optional specified iso-file-id</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileReadWriteAccessRights">read or/and write access rights for the file</param>
    /// <param name="fileChangeAccessRights">configuration change access rights</param>
    /// <param name="fileReadAccessRights">read access rights</param>
    /// <param name="fileWriteAccessRights">write access rights</param>
    /// <param name="fileSize">file size in bytes</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int createBackupDataFile(byte fileNo, bool withISOFileID, ushort isoFileID, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong fileSize, DataBuffer responseData)
    {
        // Same argument layout and size conversion as createStdDataFile, routed to the backup-file
        // entry point. The parameter names differ only in casing (withISOFileID, isoFileID), which
        // matters to callers using named arguments.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createBackupDataFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, withISOFileID, isoFileID, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)fileSize, responseData.handle);
    }

    /// <summary>
    /// Creates a value file within the selected application
    /// </summary>
    /// <param name="fileNo">number of the value file to be created [0..0x1f]</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileReadWriteAccessRights">read or/and write access rights for the file</param>
    /// <param name="fileChangeAccessRights">configuration change access rights</param>
    /// <param name="fileReadAccessRights">read access rights</param>
    /// <param name="fileWriteAccessRights">write access rights</param>
    /// <param name="lowerLimit">lower limit of the value file</param>
    /// <param name="upperLimit">upper limit of the value file</param>
    /// <param name="value">actual value of the value file</param>
    /// <param name="limitedCreditEnabled">free "limited credit" or disabled " limited credit" operation for this value file</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int createValueFile(byte fileNo, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, int lowerLimit, int upperLimit, int value, byte limitedCreditEnabled, DataBuffer responseData)
    {
        // The three signed ints are passed as given, with no check that lowerLimit <= value <=
        // upperLimit. For example, lowerLimit 0, upperLimit 100, value 150 is sent unchanged, so
        // any rejection comes from the native side or the card. limitedCreditEnabled is a raw
        // byte, not a bool, and value files take no ISO file ID.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createValueFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, lowerLimit, upperLimit, value, limitedCreditEnabled, responseData.handle);
    }

    /// <summary>
	/// Creates a linear record file within the selected application
	/// </summary>
    /// <param name="fileNo">number of the linear record file to be created [0..0x1f]</param>
    /// <param name="withIsoFileId">if different than NORTAVIO_TH_ISO14443_4_DESFIRE_WITHOUT_SPECIFIED_ISOFILEID, a specified iso-file-id shall be used</param>
    /// <param name="isoFileId">optional specified iso-file-id</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileReadWriteAccessRights">read or/and write access rights for the file</param>
    /// <param name="fileChangeAccessRights">configuration change access rights</param>
    /// <param name="fileReadAccessRights">read access rights</param>
    /// <param name="fileWriteAccessRights">write access rights</param>
    /// <param name="recordSize">size of one record in bytes</param>
    /// <param name="maxNoOfRecords">maximum number of records withinn the file</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int createLinearRecordFile(byte fileNo, bool withIsoFileId, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong recordSize, ulong maxNoOfRecords, DataBuffer responseData)
    {
        // recordSize and maxNoOfRecords each go through their own UIntPtr cast, so in a 32-bit
        // process either one above uint.MaxValue throws OverflowException before anything is sent.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createLinearRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, withIsoFileId, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)recordSize, (UIntPtr)maxNoOfRecords, responseData.handle);
    }

    /// <summary>
    /// Creates a cyclic record file within the selected application
    /// </summary>
    /// <param name="fileNo">number of the cyclic record file to be created [0..0x1f]</param>
    /// <param name="withIsoFileId">if different than NORTAVIO_TH_ISO14443_4_DESFIRE_WITHOUT_SPECIFIED_ISOFILEID, a specified iso-file-id shall be used</param>
    /// <param name="isoFileId">optional specified iso-file-id</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileReadWriteAccessRights">read or/and write access rights for the file</param>
    /// <param name="fileChangeAccessRights">configuration change access rights</param>
    /// <param name="fileReadAccessRights">read access rights</param>
    /// <param name="fileWriteAccessRights">write access rights</param>
    /// <param name="recordSize">size of a record in bytes</param>
    /// <param name="maxNoOfRecords">maximum number of records withinn the file</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int createCyclicRecordFile(byte fileNo, bool withIsoFileId, ushort isoFileId, byte fileCommSettings, byte fileReadWriteAccessRights, byte fileChangeAccessRights, byte fileReadAccessRights, byte fileWriteAccessRights, ulong recordSize, ulong maxNoOfRecords, DataBuffer responseData)
    {
        // Identical signature and conversions to createLinearRecordFile; only the native entry
        // point differs, so the difference between the two file kinds is decided there, not in
        // this wrapper.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_createCyclicRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, withIsoFileId, isoFileId, fileCommSettings, fileReadWriteAccessRights, fileChangeAccessRights, fileReadAccessRights, fileWriteAccessRights, (UIntPtr)recordSize, (UIntPtr)maxNoOfRecords, responseData.handle);
    }

    /// <summary>
    /// Deletes an active file within the selected application
    /// </summary>
    /// <param name="fileNo">file number of the file to be deleted</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int deleteFile(byte fileNo, DataBuffer responseData)
    {
        // Acts on fileNo within the selected application. Like deleteApplication, it has no guard
        // on this side.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_deleteFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, fileNo, responseData.handle);
    }

    /// <summary>
    /// Gets the file ids of all active files for the selected application
    /// </summary>
    /// <param name="responseData">[out] file ID's</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getIsoFileIds(DataBuffer responseData)
    {
        // Calls a different native entry point from getFileIds even though the summaries match, so
        // the two results are not interchangeable.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getIsoFileIds(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// Reads data out of a standard or backup data file
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">number of the file to be accessed</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileOffset">offset in the file</param>
    /// <param name="fileLen">data length to be read [0(!) .. cardCapacity]</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int readStandardData(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, ulong fileOffset, ulong fileLen, DataBuffer fileData)
    {
        // fileOffset and fileLen are each cast to UIntPtr, with the same 32-bit overflow rule as
        // the create methods. fileData serves as the output here and receives the bytes read.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_readStandardData(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, (UIntPtr)fileOffset, (UIntPtr)fileLen, fileData.handle);
    }

    /// <summary>
    /// Writes data into a standard or backup data file
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">number of the file</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileOffset">offset within the file where writing shall start</param>
    /// <param name="fileData">data to be written into the file</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int writeStandardData(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, ulong fileOffset, DataBuffer fileData)
    {
        // No length parameter exists, so the amount written is whatever fileData holds, starting
        // at fileOffset. For example, 16 bytes at offset 8 cover file bytes 8 through 23. The same
        // DataBuffer type that is an output in readStandardData is an input here.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_writeStandardData(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, (UIntPtr)fileOffset, fileData.handle);
    }

    /// <summary>
    /// Gets the value of a value data file
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">value data file number</param>
    /// <param name="fileCommSettings">communication settings for the file. An Authentication based format is not allowed.</param>
    /// <param name="value">[out] the file's value</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int getValue(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, out uint value)
    {
        // Staging local for the native out argument.
        uint valueTmp = 0;
        // The status is held in res so the out parameter can be assigned before returning.
        int res = NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_getValue(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, out valueTmp);
        // value is assigned on every path, even when res is non-zero, so callers check the
        // returned status before trusting it.
        value = valueTmp;
        return res;
    }

    /// <summary>
	/// Increases the value of a value data file, the increased value is activated with the next commit transaction or reset
    /// functionality.
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">value data file number</param>
    /// <param name="fileCommSettings">communication settings for the file. An Authentication based format is not allowed.</param>
    /// <param name="creditValue">credit value</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int credit(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, uint creditValue)
    {
        // The credit is staged until commitTransaction, so a credit followed by abortTransaction
        // leaves the stored value as it was.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_credit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, creditValue);
    }

    /// <summary>
    /// Decreases the value of a value data file, the decreased value is activated with the next commit transaction or reset
    /// functionality.
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">value data file number</param>
    /// <param name="fileCommSettings">communication settings for the file. An Authentication based format is not allowed.</param>
    /// <param name="debitValue">debit value</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int debit(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, uint debitValue)
    {
        // Mirror of credit routed to the debit entry point. For example, value 100, debit 30, then
        // commitTransaction leaves 70, while abortTransaction instead keeps 100.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_debit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, debitValue);
    }

    /// <summary>
	/// Increases the value of a value data file to the limit - the original value must be rolled back within
    /// the <see cref="abortTransaction"/> command.
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">value data file number</param>
    /// <param name="fileCommSettings">communication settings for the file. An Authentication based format is not allowed.</param>
    /// <param name="creditValue">credit value</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int limitedCredit(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, uint creditValue)
    {
        // Whether the card accepts this follows the limitedCreditEnabled byte given to
        // createValueFile; this wrapper passes creditValue straight through.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_limitedCredit(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, creditValue);
    }

    /// <summary>
    /// Writes a record to a record data file.
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">record data file number</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="fileOffset">offset within the record where the data up to record size shall be written</param>
    /// <param name="recordData">the record content</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int writeRecord(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, ulong fileOffset, DataBuffer recordData)
    {
        // fileOffset is a byte offset inside one record, not a record index. Because no length is
        // passed, the amount written is the content of recordData.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_writeRecord(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, (UIntPtr)fileOffset, recordData.handle);
    }

    /// <summary>
    /// Reads out records from a record data file.
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">record data file number</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <param name="recordOffset">record offset of records to be read</param>
    /// <param name="noOfRecords">number of records to be read</param>
    /// <param name="recordSize">size of a record in bytes</param>
    /// <param name="recordData">[out] the record content</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int readRecords(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings, ulong recordOffset, ulong noOfRecords, ulong recordSize, DataBuffer recordData)
    {
        // Three sizes are cast to UIntPtr. recordSize comes from the caller rather than being
        // looked up, so for example 3 records of 16 bytes correspond to 48 bytes in recordData,
        // and a size different from the one used at creation is not caught here.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_readRecords(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings, (UIntPtr)recordOffset, (UIntPtr)noOfRecords, (UIntPtr)recordSize, recordData.handle);
    }

    /// <summary>
    /// Clears all records from a record data file.
    /// </summary>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="readerKeyIndex">Key index for the keystore of the reader</param>
    /// <param name="desFireKeyNo">Key index on the Desfire card</param>
    /// <param name="fileNo">record data file number</param>
    /// <param name="fileCommSettings">communication settings for the file</param>
    /// <returns>0 - success otherwise errorcode</returns>
    public int clearRecordFile(uint applicationId, byte readerKeyIndex, byte desFireKeyNo, byte fileNo, byte fileCommSettings)
    {
        // Takes no buffer, so the status code is the only result.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_clearRecordFile(m_desfireTh.internalTagHandlerSafeHandle.Ptr, applicationId, readerKeyIndex, desFireKeyNo, fileNo, fileCommSettings);
    }

    /// <summary>
    ///  This command validates all previous write accesses - file contents and actual values are activated respectively.
    /// </summary>
    /// <returns>0 - success otherwise errorcode</returns>
	public int commitTransaction(DataBuffer responseData)
    {
        // Takes no file or application argument, so it covers every pending write of the session,
        // such as credit, debit and limitedCredit calls made since the last commit or abort.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_commitTransaction(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }

    /// <summary>
    /// This command invalidates all previous write accesses - file contents and actual values are rolled back respectively.
    /// </summary>
    /// <returns>0 - success otherwise errorcode</returns>
    public int abortTransaction(DataBuffer responseData)
    {
        // Like commitTransaction, it takes no file or application argument and affects every
        // pending write of the session. responseData receives the card's reply.
        return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_SoftCrypto_abortTransaction(m_desfireTh.internalTagHandlerSafeHandle.Ptr, responseData.handle);
    }
};
}

#pragma warning restore 1591
