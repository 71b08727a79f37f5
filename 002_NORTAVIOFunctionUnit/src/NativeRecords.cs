/*
 * The native-layout records that the function unit and pdevice classes exchange with
 * nortavio-funit-c-api. Sequential with natural alignment, like 003's NativeRecords.cs: UIntPtr is
 * size_t, strings are inline char arrays. stubs/nortavio-funit-c-api/include/nortavio_funit_records.h
 * mirrors this file field by field.
 */
using System;
using System.Runtime.InteropServices;
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// Sequential layout puts fields in declaration order with natural alignment, so the field
    /// order is the binary contract. Moving or inserting a field shifts every later offset the
    /// native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_FunitAddress
    {
        internal UIntPtr m_idx;
        internal UIntPtr m_channelsSize;
        /// <summary>
        /// ByValArray embeds SizeConst size_t slots inline. Allocate the managed array with exactly
        /// that many elements, since a shorter array makes marshaling throw ArgumentException.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeNortavioFunitConstants.NORTAVIO_FUNIT_FUNIT_ADDRESS_CHANNELS_MAX_LENGTH)]
        internal UIntPtr[] m_channels;
        /// <summary>
        /// ByValTStr reserves SizeConst one-byte chars inline, and the +1 leaves room for the
        /// terminating NUL. A description of the maximum length therefore fits, and longer text is
        /// cut to fit when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NativeNortavioFunitConstants.NORTAVIO_FUNIT_FUNIT_ADDRESS_DESCRIPTION_MAX_LENGTH + 1)]
        internal string m_description;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion
    {
        /// <summary>
        /// Five 4-byte ints make a 20-byte record with no padding.
        /// </summary>
        internal int m_swType;
        internal int m_fwMajorRevision;
        internal int m_fwMinorRevision;
        internal int m_hwRevision;
        internal int m_dipSwitches;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_FunitHfAntValues
    {
        /// <summary>
        /// Four uints and one int make 20 bytes, all 4-byte aligned, so there is no padding.
        /// </summary>
        internal uint m_c1;
        internal uint m_c2;
        internal uint m_r;
        internal uint m_phi;
        internal int m_tuningState;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_FunitUhfPower
    {
        /// <summary>
        /// Two uints and an int make 12 bytes.
        /// </summary>
        internal uint m_powerForward;
        internal uint m_powerReflected;
        internal int m_errorFlags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PdeviceAddress
    {
        /// <summary>
        /// Two ints make 8 bytes. This struct is embedded by value at the start of several records
        /// below.
        /// </summary>
        internal int m_portType;
        internal int m_busAddress;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag
    {
        /// <summary>
        /// The address is embedded by value, not by pointer, so it takes the first 8 bytes and the
        /// record totals 16.
        /// </summary>
        internal Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
        internal int m_intError;
        internal int m_rfDetect;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PdeviceInfo
    {
        /// <summary>
        /// 8 bytes of address plus eleven 4-byte ints make 52 bytes.
        /// </summary>
        internal Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
        internal int m_swType;
        internal int m_hwType;
        internal int m_swMajorRevision;
        internal int m_swMinorRevision;
        internal int m_swDevelRevision;
        internal int m_rxBuffer;
        internal int m_txBuffer;
        internal int m_hwInfo;
        internal int m_dHw;
        internal int m_aHw;
        internal int m_portType;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PdeviceLedDiag
    {
        /// <summary>
        /// 8 bytes of address plus four ints make 24 bytes.
        /// </summary>
        internal Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
        internal int m_intError;
        internal int m_ledState;
        internal int m_temperature;
        internal int m_rfDetect;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PdeviceLedOutput
    {
        /// <summary>
        /// Two ints and a uint make 12 bytes.
        /// </summary>
        internal int m_mode;
        internal int m_color;
        internal uint m_holdTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues
    {
        /// <summary>
        /// 8 bytes of address plus four uints make 24 bytes.
        /// </summary>
        internal Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
        internal uint m_detector1Counter1;
        internal uint m_detector1Counter2;
        internal uint m_detector2Counter1;
        internal uint m_detector2Counter2;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem
    {
        internal Native_NORTAVIO_FunctionUnit_PdeviceAddress m_address;
        /// <summary>
        /// The date-time struct is embedded by value, and its own layout decides the offsets of the
        /// four counters after it.
        /// </summary>
        internal Native_NORTAVIO_DateTime m_dateTime;
        internal uint m_detector1Counter1;
        internal uint m_detector1Counter2;
        internal uint m_detector2Counter1;
        internal uint m_detector2Counter2;
    }
}
