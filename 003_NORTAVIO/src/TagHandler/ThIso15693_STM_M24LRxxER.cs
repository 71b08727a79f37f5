/*
 * Adds M24LRxxER configuration and EH commands to the inherited M24LR64R set. The two reads pass
 * the caller's byte straight in as the native out parameter, needing no widening local like the
 * nuint outputs elsewhere. The writes and toggles pass their byte or bool unchanged, and each
 * method returns the native status.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// STM32LR64ER specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_STM_M24LRxxER : ThIso15693_STM_M24LR64R // code and interface is nearly identical
            {
            /// <summary>
            /// Read the configuration register.
            /// </summary>
            /// <param name="data">Configuration register.</param>
            public int readCfg(out byte data)
                {
                // The register value lands directly in data, so check the status before using it.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LRxxER_readCfg(internalTagHandlerSafeHandle.Ptr, out data);
                }

            /// <summary>
            /// Write the configuration register by EH command.
            /// </summary>
            /// <param name="data">Configuration register.</param>
            public int writeEHCfg(byte data)
                {
                // The byte is sent unchanged; no bits are masked here.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LRxxER_writeEHCfg(internalTagHandlerSafeHandle.Ptr, data);
                }

            /// <summary>
            /// Set/reset EH enable (RST_EH_EN) bit.
            /// </summary>
            /// <param name="enabled">True: Enable EH. False: Disable EH.</param>
            public int setRstEHEn(bool enabled)
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LRxxER_setRstEHEn(internalTagHandlerSafeHandle.Ptr, enabled);
                }

            /// <summary>
            /// Check if EH mode is enabled.
            /// </summary>
            /// <param name="data">
            /// Retrieved EH status.
            /// 00h: EH disabled.
            /// 04h: EH enabled, no command received.
            /// 05h: EH enabled, RD_EH command received.
            /// 06h: EH enabled, WR_EH command received.
            /// 07h: EH enabled, configuration modified by WR_EH command (EHCfg2 bit = 1).
            /// </param>
            public int checkEHEn(out byte data)
                {
                // Bit 0x04 is set in every enabled value listed above and clear in 00h, so data &
                // 0x04 tells enabled from disabled.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LRxxER_checkEHEn(internalTagHandlerSafeHandle.Ptr, out data);
                }

            /// <summary>
            /// Write DO_CFG parameter.
            /// </summary>
            /// <param name="enableRfWipMode">True: RF Wip mode enabled. False: RF Wip mode disabled.</param>
            public int writeDOCfg(bool enableRfWipMode)
                {
                // The bool is passed straight through, true enabling RF Wip mode.
                return NativeMethods.nortavio_TagHandler_ThIso15693_STM_M24LRxxER_writeDOCfg(internalTagHandlerSafeHandle.Ptr, enableRfWipMode);
                }
            }
        }
    }
