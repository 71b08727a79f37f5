/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): every other entry point that
 * the C# side declares. The stand-in does not simulate these yet: they answer
 * ErrorCode.FunctionNotSupported (-122), 0 or NULL, and those without a result do nothing.
 */
#include "nortavio_sim.h"

#define UNSUPPORTED { return SIM_ERR_NOT_SUPPORTED; }
#define NONE { return 0; }

int32_t nortavio_TagHandler_ThEpcClass1Gen2_authenticate(void *tagHandler, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, void *message, void *response, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_blockPermalock(void *tagHandler, int32_t bank, size_t blockPointer, size_t blockRange, void *mask, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_challenge(void *tagHandler, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, void *message) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_epcToHexString(void *tagHandler, char *epcBuffer, size_t bufferSize) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_extendedProtocolControlW1(void *tagHandler, uint16_t *epc) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_isEpcAndTid(void *tagHandler, int32_t *isEpcTid) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_isExtendedProtocolControlW1(void *tagHandler, int32_t *isExt) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_kill(void *tagHandler, int32_t recomAssertedLsb, int32_t recomAsserted2sb, int32_t recomAsserted3sb, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_lock(void *tagHandler, int32_t lockKill, int32_t lockAccess, int32_t lockEpc, int32_t lockTid, int32_t lockUser, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerID(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_maskDesignerName(void *tagHandler, char *mdnBuffer, size_t bufferSize) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_protocolControl(void *tagHandler, uint16_t *pc) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_readBuffer(void *tagHandler, size_t startAddr, size_t numOfBits, void *data, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_readCompleteBank(void *tagHandler, int32_t bank, void *data, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_readMultipleBlocks(void *tagHandler, int32_t bank, size_t firstDataBlock, size_t noOfDataBlocks, void *data, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_readPermalockStatus(void *tagHandler, int32_t bank, size_t blockPointer, size_t blockRange, void *mask, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_select(void *tagHandler, uint8_t target, uint8_t action, int32_t bank, size_t maskBitPointer, size_t maskBitLen, void *mask) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_tagModelNumber(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_tidToHexString(void *tagHandler, char *tidBuffer, size_t bufferSize) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_untraceable(void *tagHandler, uint8_t uFlag, uint16_t hide, uint8_t range, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_writeEPC(void *tagHandler, void *newEpc, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThEpcClass1Gen2_writeMultipleBlocks(void *tagHandler, int32_t bank, size_t firstDataBlock, size_t noOfDataBlocks, void *data, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_EM_EM4034_login(void *tagHandler, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_EM_EM4034_toggleEas(void *tagHandler, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_eas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_kill(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_refresh(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Fujitsu_MB89R1xx_writeEas(void *tagHandler, int32_t setEasBit) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Infineon_Myd_setAdvancedQuietBit(void *tagHandler, int32_t enabled) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Infineon_read(void *tagHandler, size_t firstDataBlock, size_t noOfDataBlocks, size_t *outBlockSize, void *securityStatus, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Infineon_write(void *tagHandler, size_t firstDataBlock, size_t noOfDataBlocks, size_t blockSize, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_Infineon_writeByte(void *tagHandler, size_t firstDataBlock, size_t noOfDataBlocks) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_getRandomNumber(void *tagHandler, size_t *outRandomNo) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_getSystemInformation(void *tagHandler, Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo *internalSystemInfo) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_lockPageProtectionCondition(void *tagHandler, size_t pageNumber) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_passwordProtectAfi(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_passwordProtectEas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_pickRandomId(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_protectPage(void *tagHandler, uint8_t ppa, uint8_t extProtectionStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_readConfig(void *tagHandler, size_t blockAddr, size_t numOfBlocks, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_readSignature(void *tagHandler, void *signature) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_writeConfig(void *tagHandler, size_t blockAddr, void *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeDNA_writeEasId(void *tagHandler, void *easId) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_getSystemInformation(void *tagHandler, Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo *internalSystemInfo) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_lockPageProtectionCondition(void *tagHandler, size_t pageNumber) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_passwordProtection(void *tagHandler, int32_t enable) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_protectPage(void *tagHandler, uint8_t ppa, uint8_t extProtectionStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_readEpc(void *tagHandler, void *epc) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX2_readSignature(void *tagHandler, void *signature) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_L_passwordProtectAfi(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_S_passwordProtectAfi(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_getRandomNumber(void *tagHandler, size_t *outRandomNo) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_lockPassword(void *tagHandler, int32_t passwordIdentifier) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_passwordProtectAfi(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_passwordProtectEas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_setPassword(void *tagHandler, int32_t passwordIdentifier, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLIX_writePassword(void *tagHandler, int32_t passwordIdentifier, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_destroy(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_enablePrivacy(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_getRandomNumber(void *tagHandler, size_t *outRandomNo) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_lockPassword(void *tagHandler, int32_t passwordIdentifier) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_passwordProtectEas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_setPassword(void *tagHandler, int32_t passwordIdentifier, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_writeEasId(void *tagHandler, void *easId) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_L_writePassword(void *tagHandler, int32_t passwordIdentifier, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_destroySLI_S(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_getMultipleBlockProtectionStatus(void *tagHandler, size_t firstDataBlock, size_t noOfDataBlocks, void *securityStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_lockPageProtectionCondition(void *tagHandler, size_t pageNumber) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_passwordProtection(void *tagHandler, int32_t enable) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_protectPage(void *tagHandler, size_t pageNumber, int32_t protectionStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_S_readEpc(void *tagHandler, void *epc) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_easAlarm(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_lockEas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_resetEas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_NXP_IcodeSLI_setEas(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRI2K_kill(void *tagHandler, void *killCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRI2K_lockKill(void *tagHandler) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRI2K_writeKill(void *tagHandler, void *killCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_kill(void *tagHandler, void *killCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockKill(void *tagHandler, uint8_t protectStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockMemoryArea(void *tagHandler, size_t blockNumber, uint8_t protectStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_lockPassword(void *tagHandler, int32_t passwordNumber, uint8_t protectStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_presentPassword(void *tagHandler, int32_t passwordNumber, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_writeKill(void *tagHandler, void *killCode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_LRIS2K_writePassword(void *tagHandler, int32_t passwordNumber, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LR64R_lockSectorPassword(void *tagHandler, size_t sectorNumber, uint8_t sectorSecurityStatus) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LR64R_presentSectorPassword(void *tagHandler, int32_t passwordNumber, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LR64R_writeSectorPassword(void *tagHandler, int32_t passwordNumber, void *password) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LRxxER_checkEHEn(void *tagHandler, uint8_t *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LRxxER_readCfg(void *tagHandler, uint8_t *data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LRxxER_setRstEHEn(void *tagHandler, int32_t enabled) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LRxxER_writeDOCfg(void *tagHandler, int32_t enableRfWipMode) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_STM_M24LRxxER_writeEHCfg(void *tagHandler, uint8_t data) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_authenticate(void *tagHandler, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, size_t rspLen, void *msg, void *rsp) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_challenge(void *tagHandler, uint8_t authMode, uint8_t csi, uint8_t cryptoTime, size_t rspLen, void *msg) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_manufacturerName(void *tagHandler, char *manufacturerName, size_t bufferSize) UNSUPPORTED
int32_t nortavio_TagHandler_ThIso15693_readBuffer(void *tagHandler, void *data) UNSUPPORTED
void nortavio_TagHandler_ThIso15693_setTransparentResponseTimeout(void *tagHandler, size_t usec) {}
int32_t nortavio_TagHandler_ThIso15693_transparentCommand(void *tagHandler, uint8_t mode, size_t rspBitLen, size_t cmdRspDelay, size_t eofPulseDelay, size_t multiGrids, void *reqData, void *rspData) UNSUPPORTED
