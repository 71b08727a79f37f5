/*
 * Turns a native tag handler into the managed class that matches its tag handler type. Types
 * without a class of their own get the nearest base: the ISO 15693 TI types ThIso15693, the ST25DV
 * type ThIso15693_STM, ISO 18000-3M3 and unknown types ThBase.
 */
using NORTAVIO.TagHandler;
using System;

namespace NORTAVIO.Internal
{
    /// <summary>
    /// Tag handler factory.
    /// </summary>
    internal static class TagHandlerHelper
    {
        /// <summary>
        /// Creates the tag handler class for the native handler; it takes over the handle.
        /// </summary>
        internal static ThBase createTagHandler(TagHandlerSafeHandle handle)
        {
            // The type is read from the native handler through handle.Ptr rather than passed in,
            // so the class chosen follows what the native side reports.
            UInt32 type;
            int errorCode = NativeMethods.nortavio_TagHandler_ThBase_tagHandlerType(handle.Ptr, out type);
            // On failure the handle is disposed before throwing, because the caller handed it over
            // and nothing else would release the native handler. The exception keeps the error
            // code and the entry point name.
            if (errorCode != ErrorCode.Ok)
            {
                handle.Dispose();
                throw new UnexpectedReturnValueFromNativeMethodException(errorCode, "nortavio_TagHandler_ThBase_tagHandlerType");
            }
            // case labels need compile-time constants, so every ThBase.Type value used below must
            // be const. Two labels with the same value would not compile.
            ThBase th;
            switch (type)
            {
                // Each branch only builds the object with its parameterless constructor. The
                // native handle is attached once after the switch, so a new type needs just one
                // case line.
                case ThBase.TypeEpcClass1Gen2: th = new ThEpcClass1Gen2(); break;
                case ThBase.TypeIso14443: th = new ThIso14443(); break;
                case ThBase.TypeIso14443_Innovatron: th = new ThIso14443_Innovatron(); break;
                case ThBase.TypeIso14443_2: th = new ThIso14443_2(); break;
                case ThBase.TypeIso14443_2_Innovision_Jewel: th = new ThIso14443_2_Innovision_Jewel(); break;
                case ThBase.TypeIso14443_2_STM_SR176: th = new ThIso14443_2_STM_SR176(); break;
                case ThBase.TypeIso14443_2_STM_SRIxx: th = new ThIso14443_2_STM_SRIxx(); break;
                case ThBase.TypeIso14443_3: th = new ThIso14443_3(); break;
                case ThBase.TypeIso14443_3_Infineon_Myd: th = new ThIso14443_3_Infineon_Myd(); break;
                case ThBase.TypeIso14443_3_Infineon_MydMove: th = new ThIso14443_3_Infineon_MydMove(); break;
                case ThBase.TypeIso14443_3_NXP_MifareClassic: th = new ThIso14443_3_NXP_MifareClassic(); break;
                case ThBase.TypeIso14443_3_NXP_MifareUltralight: th = new ThIso14443_3_NXP_MifareUltralight(); break;
                case ThBase.TypeIso14443_3_NXP_MifarePlusSL1: th = new ThIso14443_3_NXP_MifarePlusSL1(); break;
                case ThBase.TypeIso14443_3_NXP_MifarePlusSL2: th = new ThIso14443_3_NXP_MifarePlusSL2(); break;
                case ThBase.TypeIso14443_3_ASK_CTx: th = new ThIso14443_3_ASK_CTx(); break;
                case ThBase.TypeIso14443_4: th = new ThIso14443_4(); break;
                case ThBase.TypeIso14443_4_NXP_MifareDesfire: th = new ThIso14443_4_NXP_MifareDesfire(); break;
                case ThBase.TypeIso14443_4_NXP_MifarePlusSL1: th = new ThIso14443_4_NXP_MifarePlusSL1(); break;
                case ThBase.TypeIso14443_4_NXP_MifarePlusSL2: th = new ThIso14443_4_NXP_MifarePlusSL2(); break;
                case ThBase.TypeIso14443_4_NXP_MifarePlusSL3: th = new ThIso14443_4_NXP_MifarePlusSL3(); break;
                case ThBase.TypeIso15693: th = new ThIso15693(); break;
                case ThBase.TypeIso15693_STM: th = new ThIso15693_STM(); break;
                case ThBase.TypeIso15693_STM_LRI2K: th = new ThIso15693_STM_LRI2K(); break;
                case ThBase.TypeIso15693_STM_LRIS2K: th = new ThIso15693_STM_LRIS2K(); break;
                case ThBase.TypeIso15693_STM_LRIS64K: th = new ThIso15693_STM_LRIS64K(); break;
                case ThBase.TypeIso15693_STM_M24LR64R: th = new ThIso15693_STM_M24LR64R(); break;
                case ThBase.TypeIso15693_STM_M24LRxxER: th = new ThIso15693_STM_M24LRxxER(); break;
                case ThBase.TypeIso15693_NXP: th = new ThIso15693_NXP(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLI: th = new ThIso15693_NXP_IcodeSLI(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLIX: th = new ThIso15693_NXP_IcodeSLIX(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLIX2: th = new ThIso15693_NXP_IcodeSLIX2(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLI_L: th = new ThIso15693_NXP_IcodeSLI_L(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLIX_L: th = new ThIso15693_NXP_IcodeSLIX_L(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLI_S: th = new ThIso15693_NXP_IcodeSLI_S(); break;
                case ThBase.TypeIso15693_NXP_IcodeSLIX_S: th = new ThIso15693_NXP_IcodeSLIX_S(); break;
                case ThBase.TypeIso15693_NXP_IcodeDNA: th = new ThIso15693_NXP_IcodeDNA(); break;
                case ThBase.TypeIso15693_Infineon: th = new ThIso15693_Infineon(); break;
                case ThBase.TypeIso15693_Infineon_Myd: th = new ThIso15693_Infineon_Myd(); break;
                case ThBase.TypeIso15693_Fujitsu: th = new ThIso15693_Fujitsu(); break;
                case ThBase.TypeIso15693_Fujitsu_MB89R1xx: th = new ThIso15693_Fujitsu_MB89R1xx(); break;
                case ThBase.TypeIso15693_EM: th = new ThIso15693_EM(); break;
                case ThBase.TypeIso15693_EM_EM4034: th = new ThIso15693_EM_EM4034(); break;
                // An id can map to a class of another name. Here the ST25DV type gets a
                // ThIso15693_STM object.
                case ThBase.TypeIso15693_STM_ST25DVxxK: th = new ThIso15693_STM(); break;
                // Stacked labels share one body, so all three TI ids build ThIso15693. For
                // example, ThBase.TypeIso15693_TI_TagItHfiPlus yields a ThIso15693.
                case ThBase.TypeIso15693_TI:
                case ThBase.TypeIso15693_TI_TagItHfiPro:
                case ThBase.TypeIso15693_TI_TagItHfiPlus: th = new ThIso15693(); break;
                // Any id without a case gets a ThBase instead of an exception.
                default: th = new ThBase(); break;
            }
            // After setNativeHandle the returned object holds the handle, so the caller must not
            // dispose the handle it passed in.
            th.setNativeHandle(handle);
            return th;
        }
    }
}
