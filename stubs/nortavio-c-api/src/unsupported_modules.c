/*
 * Stand-in for the reader vendor's nortavio-c-api (see README.md): every other entry point that
 * the C# side declares. The stand-in does not simulate these yet: they answer
 * ErrorCode.FunctionNotSupported (-122), 0 or NULL, and those without a result do nothing.
 */
#include "nortavio_sim.h"

#define UNSUPPORTED { return SIM_ERR_NOT_SUPPORTED; }
#define NONE { return 0; }

void nortavio_BrmItem_SectorAntennas_clear(Native_NORTAVIO_BrmItem_SectorAntennas *internalSectorAntennas) {}
void nortavio_BrmItem_SectorDataBlocks_clear(Native_NORTAVIO_BrmItem_SectorDataBlocks *internalSectorDataBlocks) {}
void nortavio_BrmItem_SectorInput_clear(Native_NORTAVIO_BrmItem_SectorInput *internalSectorInput) {}
void nortavio_BrmItem_SectorScannerId_clear(Native_NORTAVIO_BrmItem_SectorScannerId *internalSectorScannerId) {}
int32_t nortavio_EpcC1G2_MaskDesignerId_toString(int32_t mdId, char *str, size_t bufferSize) UNSUPPORTED
int32_t nortavio_Iec7816_MfrCode_toString(int32_t mfrCode, char *title, size_t bufferSize) UNSUPPORTED
int32_t nortavio_Utility_LibInfo_evaluateLibDependencies(void) NONE
int32_t nortavio_Utility_LibInfo_getDependentLibVersions(char *depLibVersionsData, size_t bufferSize) UNSUPPORTED
int32_t nortavio_Utility_LibInfo_libVersion(char *libNameData, size_t bufferSize) UNSUPPORTED
int32_t nortavio_Utility_LibInfo_libVersionDevel(void) UNSUPPORTED
int32_t nortavio_Utility_LibInfo_libVersionMajor(void) UNSUPPORTED
int32_t nortavio_Utility_LibInfo_libVersionMinor(void) UNSUPPORTED
int32_t nortavio_Utility_LibInfo_libVersionRevision(char *revisionData, size_t bufferSize) UNSUPPORTED
int32_t nortavio_async_clearEvent(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_async_eventCount(int32_t readerHandle, size_t *count) UNSUPPORTED
int32_t nortavio_async_maxEventCount(int32_t readerHandle, size_t *max) UNSUPPORTED
int32_t nortavio_async_popEvent(int32_t readerHandle, int32_t *eventType, int32_t *state, uint8_t *command) UNSUPPORTED
int32_t nortavio_async_setMaxEventCount(int32_t readerHandle, size_t max) UNSUPPORTED
int32_t nortavio_async_startNotification(int32_t readerHandle, Native_NORTAVIO_IReaderListener *readerListener) UNSUPPORTED
int32_t nortavio_async_stopNotification(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_brm_clearQueue(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_brm_clearReaderBuffer(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_brm_initializeReaderBuffer(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_brm_popItem(int32_t readerHandle, Native_NORTAVIO_BrmItem *brmItem) UNSUPPORTED
int32_t nortavio_brm_queueItemCount(int32_t readerHandle, size_t *count) UNSUPPORTED
int32_t nortavio_brm_queueMaxItemCount(int32_t readerHandle, size_t *max) UNSUPPORTED
int32_t nortavio_brm_readReaderBuffer(int32_t readerHandle, size_t dataSets) UNSUPPORTED
int32_t nortavio_brm_readReaderBufferInfo(int32_t readerHandle, Native_NORTAVIO_BufferInfo *internalBufferInfo) UNSUPPORTED
int32_t nortavio_brm_setQueueMaxItemCount(int32_t readerHandle, size_t max) UNSUPPORTED
void nortavio_brm_setSendAcknowlegdeToBrmEvent_0x22(int32_t readerHandle, int32_t yes) {}
int32_t nortavio_brm_triggerNotification(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_clock_getSystemClock(int32_t readerHandle, Native_NORTAVIO_DateTime *internalDateTime) UNSUPPORTED
int32_t nortavio_clock_setSystemClock(int32_t readerHandle, Native_NORTAVIO_DateTime *internalDateTime) UNSUPPORTED
int32_t nortavio_config_applyConfiguration(int32_t readerHandle, int32_t persistent) UNSUPPORTED
int32_t nortavio_config_readCompleteConfiguration(int32_t readerHandle, int32_t persistent) UNSUPPORTED
int32_t nortavio_config_readConfigurationPage(int32_t readerHandle, size_t page, int32_t persistent) UNSUPPORTED
int32_t nortavio_config_resetCompleteConfiguration(int32_t readerHandle, int32_t persistent) UNSUPPORTED
int32_t nortavio_config_resetCompleteConfigurationWithMode(int32_t readerHandle, int32_t resetMode) UNSUPPORTED
int32_t nortavio_config_resetConfigurationPage(int32_t readerHandle, size_t page, int32_t persistent) UNSUPPORTED
int32_t nortavio_config_setConfigurationProfile(int32_t readerHandle, int32_t profileId) UNSUPPORTED
int32_t nortavio_config_writeCompleteConfiguration(int32_t readerHandle, int32_t persistent) UNSUPPORTED
int32_t nortavio_config_writeConfigurationPage(int32_t readerHandle, size_t page, int32_t persistent) UNSUPPORTED
int32_t nortavio_io_clearInQueue(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_io_findReader(int32_t readerHandle, int32_t on) UNSUPPORTED
int32_t nortavio_io_getInput(int32_t readerHandle, uint32_t *value) UNSUPPORTED
int32_t nortavio_io_inQueueItemCount(int32_t readerHandle, size_t *count) UNSUPPORTED
int32_t nortavio_io_inQueueMaxItemCount(int32_t readerHandle, size_t *max) UNSUPPORTED
int32_t nortavio_io_popInItem(int32_t readerHandle, Native_NORTAVIO_InputEventItem *internalInputEventItem) UNSUPPORTED
int32_t nortavio_io_setInQueueMaxItemCount(int32_t readerHandle, size_t max) UNSUPPORTED
int32_t nortavio_io_setOutput(int32_t readerHandle, uint8_t mode, void *list) UNSUPPORTED
int32_t nortavio_log_clearQueue(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_log_popItem(int32_t readerHandle, void **item) UNSUPPORTED
void nortavio_log_popItemFree(void *item) {}
int32_t nortavio_log_popItemGetText(void *item, void **message) UNSUPPORTED
int32_t nortavio_log_queueItemCount(int32_t readerHandle, size_t *count) UNSUPPORTED
int32_t nortavio_log_queueMaxItemCount(int32_t readerHandle, size_t *max) UNSUPPORTED
int32_t nortavio_log_setQueueMaxItemCount(int32_t readerHandle, size_t max) UNSUPPORTED
int32_t nortavio_log_startLogging(int32_t readerHandle, Native_NORTAVIO_AppLoggingParam *internalAppLoggingParam) UNSUPPORTED
int32_t nortavio_log_stopLogging(int32_t readerHandle) UNSUPPORTED
int32_t nortavio_clock_setSystemTimezone(int32_t readerHandle, const char *timezone) UNSUPPORTED
int32_t nortavio_config_changeBooleanConfigPara(int32_t readerHandle, const char *param, nortavio_bool data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_changeByteArrayConfigPara(int32_t readerHandle, const char *param, void *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_changeHexStringConfigPara(int32_t readerHandle, const char *param, const char *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_changeUint32ConfigPara(int32_t readerHandle, const char *param, uint32_t data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_changeUint8ConfigPara(int32_t readerHandle, const char *param, uint8_t data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_deserializeFromFile(int32_t readerHandle, const char *fileName, Native_NORTAVIO_CustomXmlData *internalCustomXmlData) UNSUPPORTED
int32_t nortavio_config_getBooleanConfigPara(int32_t readerHandle, const char *param, nortavio_bool *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_getByteArrayConfigPara(int32_t readerHandle, const char *param, void *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_getStringConfigPara(int32_t readerHandle, const char *param, char *val, size_t bufferSize, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_getUint32ConfigPara(int32_t readerHandle, const char *param, uint32_t *val, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_getUint8ConfigPara(int32_t readerHandle, const char *param, uint8_t *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_hasConfigPara(int32_t readerHandle, const char *param, Native_NORTAVIO_ConfigParamInfo *internalConfigParamInfo, nortavio_bool *has) UNSUPPORTED
int32_t nortavio_config_readerLoginA0(int32_t readerHandle, const char *password) UNSUPPORTED
int32_t nortavio_config_serializeToFile(int32_t readerHandle, const char *fileName, Native_NORTAVIO_CustomXmlData *internalCustomXmlData) UNSUPPORTED
int32_t nortavio_config_setBooleanConfigPara(int32_t readerHandle, const char *param, nortavio_bool data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_setByteArrayConfigPara(int32_t readerHandle, const char *param, void *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_setHexStringConfigPara(int32_t readerHandle, const char *param, const char *data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_setUint32ConfigPara(int32_t readerHandle, const char *param, uint32_t data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_setUint8ConfigPara(int32_t readerHandle, const char *param, uint8_t data, nortavio_bool persistent) UNSUPPORTED
int32_t nortavio_config_transferReaderCfgToXmlFile(int32_t readerHandle, const char *fileName, Native_NORTAVIO_CustomXmlData *internalCustomXmlData) UNSUPPORTED
int32_t nortavio_config_transferXmlFileToReaderCfg(int32_t readerHandle, const char *fileName) UNSUPPORTED
int32_t nortavio_log_appendLogMessage(int32_t readerHandle, const char *message) UNSUPPORTED
