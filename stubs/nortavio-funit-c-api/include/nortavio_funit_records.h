/*
 * Records of nortavio-funit-c-api for the C stand-in: mirrors
 * 002_NORTAVIOFunctionUnit/src/NativeRecords.cs field by field (same order, natural alignment,
 * x86_64). UIntPtr is size_t, strings are NUL-terminated char arrays.
 */
#ifndef NORTAVIO_FUNIT_RECORDS_H
#define NORTAVIO_FUNIT_RECORDS_H

#include "nortavio_records.h"

#define NORTAVIO_FUNIT_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH 255
#define NORTAVIO_FUNIT_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH 255

typedef struct Native_NORTAVIO_FunctionUnit_FunitAddress {
    size_t m_idx;
    size_t m_channelsSize;
    size_t m_channels[NORTAVIO_FUNIT_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH];
    char m_description[NORTAVIO_FUNIT_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH + 1];
} Native_NORTAVIO_FunctionUnit_FunitAddress;

typedef struct Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion {
    int32_t m_swType, m_fwMajorRevision, m_fwMinorRevision, m_hwRevision, m_dipSwitches;
} Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion;

typedef struct Native_NORTAVIO_FunctionUnit_FunitHfAntValues {
    uint32_t m_c1, m_c2, m_r, m_phi;
    int32_t m_tuningState;
} Native_NORTAVIO_FunctionUnit_FunitHfAntValues;

typedef struct Native_NORTAVIO_FunctionUnit_FunitUhfPower {
    uint32_t m_powerForward, m_powerReflected;
    int32_t m_errorFlags;
} Native_NORTAVIO_FunctionUnit_FunitUhfPower;

typedef struct Native_NORTAVIO_FunctionUnit_PdeviceAddress {
    int32_t m_portType, m_busAddress;
} Native_NORTAVIO_FunctionUnit_PdeviceAddress;

typedef struct Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag {
    Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
    int32_t m_intError, m_rfDetect;
} Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag;

typedef struct Native_NORTAVIO_FunctionUnit_PdeviceInfo {
    Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
    int32_t m_swType, m_hwType, m_swMajorRevision, m_swMinorRevision, m_swDevelRevision, m_rxBuffer,
        m_txBuffer, m_hwInfo, m_dHw, m_aHw, m_portType;
} Native_NORTAVIO_FunctionUnit_PdeviceInfo;

typedef struct Native_NORTAVIO_FunctionUnit_PdeviceLedDiag {
    Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
    int32_t m_intError, m_ledState, m_temperature, m_rfDetect;
} Native_NORTAVIO_FunctionUnit_PdeviceLedDiag;

typedef struct Native_NORTAVIO_FunctionUnit_PdeviceLedOutput {
    int32_t m_mode, m_color;
    uint32_t m_holdTime;
} Native_NORTAVIO_FunctionUnit_PdeviceLedOutput;

typedef struct Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues {
    Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
    uint32_t m_detector1Counter1, m_detector1Counter2, m_detector2Counter1, m_detector2Counter2;
} Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues;

typedef struct Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem {
    Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
    Native_NORTAVIO_DateTime m_dateTime;
    uint32_t m_detector1Counter1, m_detector1Counter2, m_detector2Counter1, m_detector2Counter2;
} Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem;

#endif
