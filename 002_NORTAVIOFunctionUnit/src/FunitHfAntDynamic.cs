/*
 * Wraps an HF antenna that has a dynamic tuner. It reads the tuner's firmware and address, selects
 * the antenna, and drives tuning, capacitor settings, outputs, mode and stored settings.
 * firmwareVersion and tunerAddress throw on a nonzero native status, and useTunerAddress returns
 * nothing. Every other call hands the native int status back unchecked, so callers compare it
 * themselves and can use the last-error calls of ExtensionModule.
 */
using NORTAVIO.Internal;
using System;

namespace NORTAVIO.FunctionUnit
{
    public class FunitHfAntDynamic : FunitElement
    {
        internal FunitHfAntDynamic(int extModuleHandle, FunitElementSafeHandle safeHandle) : base (extModuleHandle, safeHandle) {
        }
		public FunitFirmwareVersion firmwareVersion()
		{
            FunitFirmwareVersion ret = new FunitFirmwareVersion();
            // The native call fills the new object's struct by reference. On any nonzero status
            // the exception is thrown and no object is returned.
            int status = NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_firmwareVersion(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                ref ret.internalFunitFirmwareVersion
            );
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitHfAntDynamic_firmwareVersion"
                );
            }
            return ret;
        }
        /// <summary>
        /// Returns nothing and checks nothing, so this call never reports failure itself.
        /// tunerAddress reads the address back.
        /// </summary>
        public void useTunerAddress(UInt64 tunerAddr)
		{
            NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_useTunerAddress(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                (UIntPtr)tunerAddr
            );
        }
		public UInt64 tunerAddress()
		{
            // Starts at zero and is overwritten through the out parameter. A nonzero status throws
            // instead of returning that zero.
            UIntPtr tunerAddr = UIntPtr.Zero;
            int status = NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_tunerAddress(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                out tunerAddr
            );
            if (status != FunitErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    status,
                    "nortavio_FunctionUnit_FunitHfAntDynamic_tunerAddress"
                );
            }
            return tunerAddr.ToUInt64();
        }
        public int selectAntenna()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_selectAntenna(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
        public int resetCpu()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_resetCpu(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
        /// <summary>
        /// c1 and c2 go to the native side unchanged as unsigned values, with no range check here.
        /// </summary>
        public int setCapacities(
            UInt32 c1, 
            UInt32 c2)
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_setCapacities(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                c1,
                c2
            );
        }
        /// <summary>
        /// The native call writes into the passed object's struct, and a null argument throws
        /// NullReferenceException before any native call. Calling clear() first leaves tuningState
        /// at -1, so isValid() reports false when the native side does not overwrite it.
        /// </summary>
        public int getAntennaValues(FunitHfAntValues values)
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_getAntennaValues(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                ref values.internalFunitHfAntValues
            );
        }
        public int setOutputs(UInt32 outputs)
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_setOutputs(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                outputs
            );
        }
        public int retune()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_retune(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
		public int startTuning()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_startTuning(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
        public int detect()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_detect(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
        public int storeSettings()
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_storeSettings(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
		/// <summary>
		/// Unlike useTunerAddress, this returns the native status. The UInt64 is cast to UIntPtr in
		/// the same way.
		/// </summary>
		public int changeTunerAddress(UInt64 newTunerAddr)
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_changeTunerAddress(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                (UIntPtr)newTunerAddr
            );
        }
        /// <summary>
        /// The mode is passed through unchecked.
        /// </summary>
        public int setMode(int mode)
		{
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntDynamic_setMode(
                m_extModuleHandle,
                internalFunitElementSafeHandle.Ptr,
                mode
            );
        }
    }
}
