/*
 * P/Invoke declarations of the nortavio-funit-c-api entry points that the function unit and
 * pdevice classes call through NativeMethods (the element list and error text ones sit in
 * NativeMethodsElementList.cs and NativeMethodsErrorCode.cs). Status results are Int32
 * (0 == FunitErrorCode.Ok); text comes back through a native string buffer (IntPtr) or a
 * StringBuilder and its size.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NORTAVIO.FunctionUnit
{
    internal static partial class NativeMethods
    {
        // ExtensionModule
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_createExtensionModule(Int32 readerHandle);
        /// <summary>
        /// Returns void, so releasing a module reports nothing; every other call here takes this
        /// Int32 handle first, except the toString helpers and libVersion.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern void nortavio_FunctionUnit_destroyExtensionModule(Int32 extModuleHandle);
        /// <summary>
        /// Needs no module handle, so the library version can be read before any module exists.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_libVersion(IntPtr s);
        /// <summary>
        /// Gives the module's last error code as the return value itself, with no out parameter.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_lastError(Int32 extModuleHandle);
        /// <summary>
        /// The error text goes into the buffer s, while the Int32 returned is this call's own
        /// result.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_lastErrorStatusText(Int32 extModuleHandle, IntPtr s);
        /// <summary>
        /// Takes only the module handle and hands the value back directly, in the same shape as
        /// lastError.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_lastReaderStatus(Int32 extModuleHandle);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_lastFunctionUnitStatus(Int32 extModuleHandle);

        // Funit: the unit tree
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_funit_summary(Int32 extModuleHandle, IntPtr s);
        /// <summary>
        /// The create calls return a FunitElementSafeHandle, so each new element's lifetime is tied
        /// to a SafeHandle object; the parent comes in as a bare IntPtr plus a pointer-sized
        /// channel number.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createHfMuxSingle_1to8(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        /// <summary>
        /// Same parameters as the 1to8 variant; only the unit type created differs.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createHfMuxSingle_1to5(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        /// <summary>
        /// A Dual unit is created the same way, but later reports channel pairs and two current
        /// channels rather than one.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createHfMuxDual_1to4(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createHfPwrSplitter(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        /// <summary>
        /// HF antennas come in a dynamic and a static kind; only the dynamic one has firmware,
        /// tuning and mode calls below.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createHfAntDynamic(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createHfAntStatic(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createUhfMuxSingle_1to8(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        /// <summary>
        /// UHF antennas have only the static kind here, whose single call is selectAntenna.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_createUhfAntStatic(Int32 extModuleHandle, UIntPtr parentChannel, IntPtr parentElement);
        /// <summary>
        /// Takes a pointer-sized channel and, like the create calls, returns a SafeHandle-wrapped
        /// element.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern FunitElementSafeHandle nortavio_FunctionUnit_Funit_firstParent(Int32 extModuleHandle, UIntPtr channel);
        /// <summary>
        /// Results are written into a list passed as a raw IntPtr, separate from the Int32 result
        /// of the call.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_Funit_allAntennas(Int32 extModuleHandle, IntPtr list);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_Funit_allFirstParents(Int32 extModuleHandle, IntPtr list);
        /// <summary>
        /// Takes nothing but the module handle, acting on that module's whole unit tree.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_Funit_removeAllUnits(Int32 extModuleHandle);
        /// <summary>
        /// The reader's channel count is the return value itself, whereas the per-unit channel
        /// counts below come through out UIntPtr.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_Funit_readerRfChannelCount(Int32 extModuleHandle);
        /// <summary>
        /// The reader channel is an Int32 here, not a UIntPtr as for unit channels; bool uses
        /// default P/Invoke marshalling, a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_Funit_setReaderRfChannelDcPowerSupply(Int32 extModuleHandle, Int32 channel, bool on);
        /// <summary>
        /// Formatting helpers take the struct by ref and no module handle, so they run without an
        /// open extension module.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitAddress_toString(ref Native_NORTAVIO_FunctionUnit_FunitAddress address, IntPtr s);
        /// <summary>
        /// This and toString below both read one FunitFirmwareVersion by ref and write text into s.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitFirmwareVersion_swTypeToString(ref Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion version, IntPtr s);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitFirmwareVersion_toString(ref Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion version, IntPtr s);

        // FunitElement: any unit of the tree
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitElement_address(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitAddress address);
        /// <summary>
        /// In all per-element calls element is a bare IntPtr, so the SafeHandle it came from must
        /// stay undisposed until the call returns.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitElement_elementPath(Int32 extModuleHandle, IntPtr element, IntPtr list);
        /// <summary>
        /// Channels come back as Int32 here but go in as UIntPtr to the create and child calls, so
        /// callers convert between the two.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitElement_parentChannel(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// Returns a raw IntPtr, not a safe handle, so no SafeHandle wraps or releases the parent
        /// it points to.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern IntPtr nortavio_FunctionUnit_FunitElement_parentElement(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// The type is a plain Int32 code; typeToString below gives its text.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitElement_type(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// No CharSet is set, so the StringBuilder is marshalled as an ANSI buffer; bufferSize
        /// should match its capacity, since native code is told that many characters fit.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitElement_typeToString(Int32 extModuleHandle, IntPtr element, StringBuilder buffer, UIntPtr bufferSize);

        // FunitHfMuxSingle
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_firmwareVersion(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion version);
        /// <summary>
        /// child returns a raw IntPtr for the unit on outChannel, so unlike the create calls its
        /// result is not held by a SafeHandle.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern IntPtr nortavio_FunctionUnit_FunitHfMuxSingle_child(Int32 extModuleHandle, IntPtr element, UIntPtr outChannel);
        /// <summary>
        /// The count arrives through out UIntPtr, pointer-sized like a native size_t in both 32-
        /// and 64-bit processes.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_outChannelCount(Int32 extModuleHandle, IntPtr element, out UIntPtr count);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_currentOutChannel(Int32 extModuleHandle, IntPtr element, out UIntPtr channel);
        /// <summary>
        /// resetCpu and detect pass only module and element; their Int32 is the only result.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_resetCpu(Int32 extModuleHandle, IntPtr element);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_detect(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// page selects the configuration page and data receives its bytes; as a SafeHandle
        /// argument, data is kept from release by the marshaller for the duration of the call.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_readConfig(Int32 extModuleHandle, IntPtr element, UIntPtr page, DataBufferSafeHandle data);
        /// <summary>
        /// Mirror of readConfig, with data supplying the bytes for the given page.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxSingle_writeConfig(Int32 extModuleHandle, IntPtr element, UIntPtr page, DataBufferSafeHandle data);

        // FunitHfMuxDual
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxDual_firmwareVersion(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion version);
        /// <summary>
        /// The dual unit's child lookup takes a single outChannel, though its count is given in
        /// pairs.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern IntPtr nortavio_FunctionUnit_FunitHfMuxDual_child(Int32 extModuleHandle, IntPtr element, UIntPtr outChannel);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxDual_outChannelPairCount(Int32 extModuleHandle, IntPtr element, out UIntPtr count);
        /// <summary>
        /// Current channels are read in two calls, 1 here and 2 below, each through its own out
        /// UIntPtr.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel1(Int32 extModuleHandle, IntPtr element, out UIntPtr channel);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxDual_currentOutChannel2(Int32 extModuleHandle, IntPtr element, out UIntPtr channel);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxDual_resetCpu(Int32 extModuleHandle, IntPtr element);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfMuxDual_detect(Int32 extModuleHandle, IntPtr element);

        // FunitHfPwrSplitter, FunitHfAntStatic
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern IntPtr nortavio_FunctionUnit_FunitHfPwrSplitter_child(Int32 extModuleHandle, IntPtr element, UIntPtr outChannel);
        /// <summary>
        /// Selecting a static HF antenna passes nothing but the element.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntStatic_selectAntenna(Int32 extModuleHandle, IntPtr element);

        // FunitHfAntDynamic
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_firmwareVersion(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion version);
        /// <summary>
        /// Returns void, so setting the tuner address reports nothing; tunerAddress below reads a
        /// value back through out UIntPtr.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern void nortavio_FunctionUnit_FunitHfAntDynamic_useTunerAddress(Int32 extModuleHandle, IntPtr element, UIntPtr tunerAddress);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_tunerAddress(Int32 extModuleHandle, IntPtr element, out UIntPtr tunerAddress);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_selectAntenna(Int32 extModuleHandle, IntPtr element);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_resetCpu(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// c1 and c2 go by value as two unsigned 32-bit integers in one call.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_setCapacities(Int32 extModuleHandle, IntPtr element, UInt32 c1, UInt32 c2);
        /// <summary>
        /// Antenna values are filled into a struct passed by ref.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_getAntennaValues(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitHfAntValues values);
        /// <summary>
        /// outputs is passed as a single UInt32 value.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_setOutputs(Int32 extModuleHandle, IntPtr element, UInt32 outputs);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_retune(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// startTuning and retune share one shape: module handle and element in, Int32 out.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_startTuning(Int32 extModuleHandle, IntPtr element);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_detect(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// storeSettings, like detect and resetCpu, passes no data beyond the element.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_storeSettings(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// Unlike useTunerAddress, this returns an Int32 and takes the new address as UIntPtr.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_changeTunerAddress(Int32 extModuleHandle, IntPtr element, UIntPtr newTunerAddress);
        /// <summary>
        /// mode is a plain Int32.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitHfAntDynamic_setMode(Int32 extModuleHandle, IntPtr element, Int32 mode);

        // FunitUhfMuxSingle, FunitUhfAntStatic
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfMuxSingle_firmwareVersion(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitFirmwareVersion version);
        /// <summary>
        /// The UHF mux also returns its child as a raw IntPtr, like the HF muxes.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern IntPtr nortavio_FunctionUnit_FunitUhfMuxSingle_child(Int32 extModuleHandle, IntPtr element, UIntPtr outChannel);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfMuxSingle_outChannelCount(Int32 extModuleHandle, IntPtr element, out UIntPtr count);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfMuxSingle_currentOutChannel(Int32 extModuleHandle, IntPtr element, out UIntPtr channel);
        /// <summary>
        /// outChannel selects the output whose DC supply is switched; bool is again marshalled as a
        /// four-byte BOOL.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfMuxSingle_setDcPowerSupply(Int32 extModuleHandle, IntPtr element, UIntPtr outChannel, bool on);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfMuxSingle_resetCpu(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// The power values are filled into a FunitUhfPower struct passed by ref.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfMuxSingle_getPower(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_FunitUhfPower power);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_FunitUhfAntStatic_selectAntenna(Int32 extModuleHandle, IntPtr element);

        // Pdevice: the peripheral device bus
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_pdevice_summary(Int32 extModuleHandle, IntPtr s);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_pdevice_removeAllDevices(Int32 extModuleHandle);
        /// <summary>
        /// The address goes in by ref and a PdeviceElementSafeHandle comes back, so devices found
        /// by address are SafeHandle-wrapped like Funit elements.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern PdeviceElementSafeHandle nortavio_FunctionUnit_pdevice_deviceByAddress(Int32 extModuleHandle, ref Native_NORTAVIO_FunctionUnit_PdeviceAddress address);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern PdeviceElementSafeHandle nortavio_FunctionUnit_pdevice_firstDevice(Int32 extModuleHandle);
        /// <summary>
        /// nextDevice takes no cursor argument, so the position it advances from is kept natively
        /// for this module handle.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern PdeviceElementSafeHandle nortavio_FunctionUnit_pdevice_nextDevice(Int32 extModuleHandle);
        /// <summary>
        /// Each call takes one item from the native queue into the struct passed by ref.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_pdevice_popPeopleCounterItem(Int32 extModuleHandle, ref Native_NORTAVIO_FunctionUnit_PeopleCounterEventItem item);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_pdevice_createAllDevices(Int32 extModuleHandle);
        /// <summary>
        /// Clearing the queue and setting its maximum both return void, so neither reports failure;
        /// the maximum is read back through maxPeopleCounterQueueCount.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern void nortavio_FunctionUnit_pdevice_clearPeopleCounterQueue(Int32 extModuleHandle);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern void nortavio_FunctionUnit_pdevice_setPeopleCounterQueueMaxCount(Int32 extModuleHandle, UIntPtr max);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_pdevice_maxPeopleCounterQueueCount(Int32 extModuleHandle, out UIntPtr max);
        /// <summary>
        /// The current count and the maximum both arrive as out UIntPtr, so they compare without
        /// conversion.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_pdevice_peopleCounterQueueCount(Int32 extModuleHandle, out UIntPtr count);
        /// <summary>
        /// Formats a PdeviceAddress without a module handle, like FunitAddress_toString.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceAddress_toString(ref Native_NORTAVIO_FunctionUnit_PdeviceAddress address, IntPtr s);

        // PdeviceElement, PdeviceHfPeopleCounter, PdeviceLed and their records
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceElement_address(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdeviceAddress address);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceElement_type(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// Same StringBuilder and bufferSize pattern as FunitElement_typeToString.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceElement_typeToString(Int32 extModuleHandle, IntPtr element, StringBuilder buffer, UIntPtr bufferSize);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceHfPeopleCounter_resetCpu(Int32 extModuleHandle, IntPtr element);
        /// <summary>
        /// Both device kinds fill the same PdeviceInfo struct, so the PdeviceInfo formatting calls
        /// below serve either readInfo.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceHfPeopleCounter_readInfo(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdeviceInfo info);
        /// <summary>
        /// Diagnostics differ by kind: PdeviceHfPcDiag here, PdeviceLedDiag for the LED, each with
        /// its own toString.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceHfPeopleCounter_readDiagnostic(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag diag);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceHfPeopleCounter_getCounterValues(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues values);
        /// <summary>
        /// get and set both pass PdevicePeopleCounterValues by ref; here the struct carries the new
        /// values in.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceHfPeopleCounter_setCounterValues(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdevicePeopleCounterValues values);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceLed_resetCpu(Int32 extModuleHandle, IntPtr element);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceLed_readInfo(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdeviceInfo info);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceLed_readDiagnostic(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdeviceLedDiag diag);
        /// <summary>
        /// The LED output is also passed as a struct by ref.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceLed_setOutput(Int32 extModuleHandle, IntPtr element, ref Native_NORTAVIO_FunctionUnit_PdeviceLedOutput output);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceInfo_swTypeToString(ref Native_NORTAVIO_FunctionUnit_PdeviceInfo info, IntPtr s);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceInfo_toString(ref Native_NORTAVIO_FunctionUnit_PdeviceInfo info, IntPtr s);
        /// <summary>
        /// The diagnostic toString helpers take no module handle and only read the struct given.
        /// </summary>
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceHfPcDiag_toString(ref Native_NORTAVIO_FunctionUnit_PdeviceHfPcDiag diag, IntPtr s);
        [DllImport(NortavioFunit.LibNortavioFunitCApiName)]
        internal static extern Int32 nortavio_FunctionUnit_PdeviceLedDiag_toString(ref Native_NORTAVIO_FunctionUnit_PdeviceLedDiag diag, IntPtr s);
    }
}
