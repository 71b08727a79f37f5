/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): every other entry point that
 * the C# side declares. The stand-in does not simulate these yet: they answer
 * ErrorCode.FunctionNotSupported (-122), 0 or NULL, and those without a result do nothing.
 */
#include "nortavio_sim.h"

#define UNSUPPORTED { return SIM_ERR_NOT_SUPPORTED; }
#define NONE { return 0; }

int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_appCode(void *tagHandler, uint8_t *appCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_embedderCode(void *tagHandler, uint8_t *embedderCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_fabCode(void *tagHandler, uint8_t *fabCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_ASK_CTx_productCode(void *tagHandler, uint8_t *productCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_access(void *tagHandler, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_compatibilityWriteCmd(void *tagHandler, size_t address, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_decrement(void *tagHandler, size_t *counterValuePtr) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read2Blocks(void *tagHandler, size_t address, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_read4Blocks(void *tagHandler, size_t address, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_setPassword(void *tagHandler, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write1Block(void *tagHandler, size_t address, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_MydMove_write2Blocks(void *tagHandler, size_t address, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_Infineon_Myd_authentication(void *tagHandler, size_t keyTagAddress, size_t authentCounterAddress, int32_t isEntireCardAuthentication, size_t keyAddressSam) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticate(void *tagHandler, size_t firstDataBlock, uint8_t keyType, size_t keyAddress) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_authenticateWithKey(void *tagHandler, size_t firstDataBlock, uint8_t keyType, const uint8_t *key, size_t keyLen) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareClassic_valueCommand(void *tagHandler, uint8_t command, size_t sourceAddress, uint32_t value, size_t destinationAddress) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL1_aesAuthenticate(void *tagHandler, uint8_t readerKeyIndex) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_aesAndCrypto1Authenticate(void *tagHandler, size_t dbAddr, uint8_t keyType, uint8_t keyNo, uint8_t readerKeyIndex) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockRead(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlusSL2_multiBlockWrite(void *tagHandler, size_t firstBlock, size_t blockCount, void *requestData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifarePlus_lastErrorSource(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_authenticate(void *tagHandler, uint8_t readerKeyIndex) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_NXP_MifareUltralight_getVersion(void *tagHandler, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_getProtocolInfo(void *tagHandler, uint8_t *maxFrameSize, uint8_t *protocolType) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_3_halt(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementEncrypted(void *tagHandler, size_t sourceBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementEncryptedMaced(void *tagHandler, size_t sourceBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementTransferEncrypted(void *tagHandler, size_t sourceBlock, size_t destinationBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_decrementTransferEncryptedMaced(void *tagHandler, size_t sourceBlock, size_t destinationBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementEncrypted(void *tagHandler, size_t sourceBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementEncryptedMaced(void *tagHandler, size_t sourceBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementTransferEncrypted(void *tagHandler, size_t sourceBlock, size_t destinationBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_incrementTransferEncryptedMaced(void *tagHandler, size_t sourceBlock, size_t destinationBlock, uint32_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncrypted(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedMaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedUnmaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readEncryptedUnmacedRespondMaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlain(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainMaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainUnmaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_readPlainUnmacedRespondMaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_resetAuthentication(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_restore(void *tagHandler, size_t sourceBlock) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_restoreMaced(void *tagHandler, size_t sourceBlock) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_transfer(void *tagHandler, size_t destinationBlock) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_transferMaced(void *tagHandler, size_t destinationBlock) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writeEncrypted(void *tagHandler, size_t firstBlock, size_t blockCount, void *requestData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writeEncryptedMaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *requestData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writePlain(void *tagHandler, size_t firstBlock, size_t blockCount, void *requestData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlusSL3_writePlainMaced(void *tagHandler, size_t firstBlock, size_t blockCount, void *requestData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_firstAuthent(void *tagHandler, size_t aesKeyBlockNumber, void *pcdCap2, uint8_t readerKeyIndex) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_followingAuthent(void *tagHandler, size_t aesKeyBlockNumber, uint8_t readerKeyIndex) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_NXP_MifarePlus_lastErrorSource(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_apdu(void *tagHandler, void *requestData, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_cid(void *tagHandler, uint8_t *cid) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_deselect(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_enableCid(void *tagHandler, int32_t enable) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_enableNad(void *tagHandler, int32_t enable) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_getTransponderInfo(void *tagHandler, Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo *internalIso14443_4_TransponderInfo) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_isCidEnabled(void *tagHandler, int32_t *isCidEnabled) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_isNadEnabled(void *tagHandler, int32_t *isNadEnabled) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_nad(void *tagHandler, uint8_t *nad) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_4_ping(void *tagHandler) UNSUPPORTED
void nortavio_TagHandler_ThIso14443_4_setCid(void *tagHandler, uint8_t cid) {}
void nortavio_TagHandler_ThIso14443_4_setNad(void *tagHandler, uint8_t nad) {}
int32_t nortavio_TagHandler_ThIso14443_Innovatron_apdu(void *tagHandler, void *requestData, void *responseData) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_Innovatron_discard(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getAtr(void *tagHandler, void *atr) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getCardInfo(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getConfig(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_Innovatron_getVerlog(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso14443_manufacturerName(void *tagHandler, char *manufacturerBuffer, size_t bufferSize) UNSUPPORTED
