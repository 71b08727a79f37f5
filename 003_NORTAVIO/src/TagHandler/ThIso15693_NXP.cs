/*
 * Defines the NXP password and page protection codes that the I-CODE subclasses pass to native
 * calls, plus an NXP SystemInfo container. The nested SystemInfo has the same name as
 * ThIso15693.SystemInfo, so it hides that type inside this class and its subclasses, and
 * SystemInfo in their signatures means this NXP version.
 */
using System;
using System.Collections.Generic;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// NXP specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_NXP : ThIso15693
            {
            /// <summary>
            /// Each identifier is a single bit from 0x01 to 0x10, and the value is sent to the
            /// native layer unchanged.
            /// </summary>
            public enum PasswordIdentifier
                {
                Read    = 0x01, //!< PSWDr (Read password)
                Write   = 0x02, //!< PSWDw (Write password)
                Privacy = 0x04, //!< PSWDP (Privacy password only for I-CODE SLI-S)
                Destroy = 0x08, //!< PSWDd (Destroy password only I-CODE SLI-L)
                EAS_AFI = 0x10  //!< PSWDA (EAS and AFI password only for I-CODE SLI-X-S and I-CODE SLI-X-L)
                }

            /// <summary>
            /// Read protection is bit 0x01 and write protection is bit 0x10, so ReadWriteProtected
            /// combines to 0x11.
            /// </summary>
            public enum ProtectionStatus
                {
                Public                  = 0x00, //!< No protection.
                ReadWriteProtectedByReadPwd  = 0x01, //!< RD/WR protected by read password.
                WriteProtected          = 0x10, //!< WR protected by write password.
                ReadWriteProtected      = ReadWriteProtectedByReadPwd | WriteProtected //!< RD/WR protected by read password and write protected by write password.
                }

            /// <summary>
            /// Iso 15693 Slix specific system information.
            /// </summary>
            public class SystemInfo
                {
                /// <summary>
                /// Get the memory address of the protection pointer.
                /// </summary>
                /// <returns></returns>
                public UInt64 protectionPointerAddress()
                    {
                    return (UInt64)internalSystemInfo.m_protectionPointerAddress;
                    }

                /// <summary>
                /// Get the protection pointer conditions (only valid for I-CODE Slix). Number of pages (absolute) to subtract for access protection.
                /// </summary>
                public byte protectionPointerConditions()
                    {
                    return internalSystemInfo.m_protectionPointerConditions;
                    }

                /// <summary>
                /// Get the lock bits (only valid for I-CODE Slix).
                /// </summary>
                public byte lockBits()
                    {
                    return internalSystemInfo.m_lockBits;
                    }

                /// <summary>
                /// Get the feature flags (only valid for I-CODE Slix2).
                /// </summary>
                public List<UInt64> featureFlags()
                    {
                    // Copies m_featureFlagsSize entries, widening each to UInt64. A size of 0
                    // yields an empty list, and the returned list does not share storage with the
                    // struct.
                    var size = (int)internalSystemInfo.m_featureFlagsSize;
                    var buff  = new List<UInt64>();
                    for (var i = 0; i < size; ++i)
                        {
                        buff.Add((UInt64)internalSystemInfo.m_featureFlags[i]);
                        }
                    return buff;
                    }

                /// <summary>
                /// This class does not derive from the base SystemInfo, so it has no infoFlags or
                /// validity getters. The constructor only starts with a freshly created native
                /// container.
                /// </summary>
                public SystemInfo()
                    {
                    internalSystemInfo = new Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo();
                    }

                /// <summary>
                /// Kept as a field so the I-CODE getSystemInformation overloads can pass it by ref
                /// for the native side to fill.
                /// </summary>
                internal Native_NORTAVIO_TagHandler_ThIso15693_NXP_SystemInfo internalSystemInfo;
                }
            }
        }
    }
