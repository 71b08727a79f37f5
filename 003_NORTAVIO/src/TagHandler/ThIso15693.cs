/*
 * Wraps a native ISO/IEC 15693 tag handler. Every method passes internalTagHandlerSafeHandle.Ptr,
 * inherited from ThBase, and its arguments to a NativeMethods entry point, then returns the native
 * int status unchanged, so callers must check it themselves; manufacturerName is the one method
 * that turns a nonzero status into an exception. UInt64 block numbers, counts and timings are
 * narrowed to nuint for the native side, which in an unchecked context keeps only the low 32 bits
 * in a 32-bit process. Buffers travel as DataBuffer.handle. The nested SystemInfo holds a native
 * struct that getSystemInformation fills by reference and that its getters read afterwards.
 */
using System;
using System.Text;
using NORTAVIO.Utility;

namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// Management of a generic RFID tag compliant to ISO/IEC 15693.
        /// </summary>
        public class ThIso15693 : ThBase
            {
            /// <summary>
            /// Get the IC manufacturer name.
            /// </summary>
            /// <returns></returns>
            public virtual string manufacturerName()
                {
                // The 1024-character capacity is the buffer handed to the native call, and the
                // same capacity is passed beside it as the size limit, so the native side knows
                // how much it may write.
                var manufacturerName = new StringBuilder(1024);
                var result = NativeMethods.nortavio_TagHandler_ThIso15693_manufacturerName(internalTagHandlerSafeHandle.Ptr, manufacturerName, (nuint)manufacturerName.Capacity);
                // Any nonzero status counts as failure and is raised as an exception naming the
                // native function, rather than returned as the other methods here do. On zero the
                // builder holds the name.
                if (result != ErrorCode.Ok)
                    {
                    throw new UnexpectedReturnValueFromNativeMethodException(result, "nortavio_TagHandler_ThIso15693_manufacturerName");
                    }
                return manufacturerName.ToString();
                }

            /// <summary>
            /// Set the transparent response timeout.
            /// </summary>
            /// <param name="usec">usec Timeout in microseconds.</param>
            public void setTransparentResponseTimeout(UInt64 usec)
                {
                // The timeout is narrowed to nuint, so for example 5000 microseconds passes
                // through unchanged. Unlike its siblings, this method returns nothing.
                NativeMethods.nortavio_TagHandler_ThIso15693_setTransparentResponseTimeout(internalTagHandlerSafeHandle.Ptr, (nuint)usec);
                }

            /// <summary>
            /// Stay quiet command.
            /// Command is applicable in state State_Selected or State_Addressed.
            /// After command tag is in State_Quiet.
            /// </summary>
            public int stayQuiet()
                {
                // A quieted tag answers non-addressed requests again only after resetToReady, per
                // the state notes on both methods.
                return NativeMethods.nortavio_TagHandler_ThIso15693_stayQuiet(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Lock multiple blocks.
            /// </summary>
            /// <param name="firstDataBlock">Number of first data block.</param>
            /// <param name="noOfDataBlocks">Number of data blocks.</param>
            public int lockMultipleBlocks(UInt64 firstDataBlock, UInt64 noOfDataBlocks)
                {
                // A range such as firstDataBlock 4 with noOfDataBlocks 3 covers blocks 4, 5 and 6.
                // ISO 15693 block locks are permanent, so write the final data first.
                return NativeMethods.nortavio_TagHandler_ThIso15693_lockMultipleBlocks(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks);
                }

            /// <summary>
            /// Read multiple blocks.
            /// If organized as method with security status parameter, the returned block security status are properties of
            /// the IC and may differ between the different chips.
            /// </summary>
            /// <param name="firstDataBlock">firstDataBlock Number of first data block.</param>
            /// <param name="noOfDataBlocks">noOfDataBlocks Number of data blocks.</param>
            /// <param name="blockSize">blockSize Read block size in byte.</param>
            /// <param name="securityStatus">securityStatus Data buffer for block security status</param>
            /// <param name="data">data Data buffer for data to read.</param>
            public int readMultipleBlocks(UInt64 firstDataBlock, UInt64 noOfDataBlocks, out UInt64 blockSize, DataBuffer securityStatus, DataBuffer data)
                {
                // The native function writes the block size as nuint while the public parameter is
                // UInt64, so the value lands in this local first and is widened when it is
                // assigned below.
                nuint outBlockSize = 0; // create temporary object to avoid warning: out parameter must be assigned to before control leaves the current method
                // securityStatus and data go by handle so the native side fills the caller's
                // buffers. Under ISO 15693 there is one security status entry per block, so
                // reading 3 blocks of 4 bytes gives 3 status entries and 12 data bytes.
                var returnValue    = NativeMethods.nortavio_TagHandler_ThIso15693_readMultipleBlocksWithSecurityStatus(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks, out outBlockSize, securityStatus.handle, data.handle);
                // blockSize is set even when the status signals failure, so check the return value
                // before trusting it.
                blockSize = outBlockSize;
                return returnValue;
                }

            /// <summary>
            ///  Reset to ready.
            ///  Tag transits from state Quiet to state Ready.
            /// </summary>
            public int resetToReady()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_resetToReady(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Write AFI.
            /// </summary>
            /// <param name="afi">Application Family Identifier.</param>
            public int writeAFI(byte afi)
                {
                // The AFI byte reaches the tag unchanged. ISO 15693 makes the AFI lock permanent,
                // so write the final value before calling lockAFI.
                return NativeMethods.nortavio_TagHandler_ThIso15693_writeAFI(internalTagHandlerSafeHandle.Ptr, afi);
                }

            /// <summary>
            /// Lock AFI.
            /// </summary>
            public int lockAFI()
                {
                // Permanent under ISO 15693; writeAFI can no longer change the AFI afterwards.
                return NativeMethods.nortavio_TagHandler_ThIso15693_lockAFI(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Write Data Storage Format Identifier.
            /// </summary>
            /// <param name="dsfId">dsfId Data Storage Format Identifier.</param>
            public int writeDsfId(byte dsfId)
                {
                // The DSFID byte reaches the tag unchanged. Write the final value before
                // lockDsfId, because the ISO 15693 lock is permanent.
                return NativeMethods.nortavio_TagHandler_ThIso15693_writeDsfId(internalTagHandlerSafeHandle.Ptr, dsfId);
                }

            /// <summary>
            /// Lock Data Storage Format Identifier.
            /// </summary>
            public int lockDsfId()
                {
                return NativeMethods.nortavio_TagHandler_ThIso15693_lockDsfId(internalTagHandlerSafeHandle.Ptr);
                }

            /// <summary>
            /// Holds one native system-information struct. The tag handler's getSystemInformation
            /// writes into internalSystemInfo by reference, and every getter below reads that same
            /// copy, so values reflect the last call until clear() runs or another call overwrites
            /// them.
            /// </summary>
            public class SystemInfo
                {
                public SystemInfo()
                    {
                    // Starting from clear() leaves the info flags at zero, so every isValid check
                    // returns false until getSystemInformation fills the struct.
                    clear();
                    }

                /// <summary>
                /// Clear system information value.
                /// </summary>
                public void clear()
                    {
                    // Zeroing the info flags is what marks every optional field as invalid; the
                    // array references are dropped as well.
                    internalSystemInfo.m_infoFlags      = 0;
                    internalSystemInfo.m_dsfId          = 0;
                    internalSystemInfo.m_idd            = null;
                    internalSystemInfo.m_afi            = 0;
                    internalSystemInfo.m_blockSize      = 0;
                    internalSystemInfo.m_blockCount     = 0;
                    internalSystemInfo.m_icReference    = 0;
                    internalSystemInfo.m_commandList    = null;
                    internalSystemInfo.m_cryptoSuiteIds = null;
                    }

                /// <summary>
                /// Get the information flags.
                /// </summary>
                /// <returns></returns>
                public byte infoFlags()
                    {
                    // The raw flag byte; the isValid methods below each test one bit of it.
                    return internalSystemInfo.m_infoFlags;
                    }

                /// <summary>
                /// Get the Data Storage Format Identifier (DSFID) of the tag.
                /// </summary>
                /// <returns></returns>
                public byte dsfId()
                    {
                    return internalSystemInfo.m_dsfId;
                    }

                /// <summary>
                /// Get the IDentifier of the tag. Valid for every IC manufacturer.
                /// </summary>
                public byte[] idd()
                    {
                    // Copies m_iddSize bytes into a new array so the caller cannot change the
                    // stored struct. After clear() m_idd is null and Array.Copy throws
                    // ArgumentNullException, so call this after getSystemInformation.
                    var size = (int)internalSystemInfo.m_iddSize;
                    var buff  = new byte[size];
                    Array.Copy(internalSystemInfo.m_idd, buff, size);
                    return buff;
                    }

                /// <summary>
                /// Get the IDentifier of the tag as a hex string. Valid for every IC manufacturer.
                /// </summary>
                /// <returns></returns>
                public string iddToHexString()
                    {
                    // Formats the copy returned by idd() through HexConvert with a null second
                    // argument, so it needs the same filled struct as idd().
                    return HexConvert.toHexString(idd(), null);
                    }

                /// <summary>
                /// Get the Application Family Identifier (AFI).
                /// </summary>
                /// <returns></returns>
                public byte afi()
                    {
                    return internalSystemInfo.m_afi;
                    }

                /// <summary>
                /// Get the block size.
                /// </summary>
                /// <returns></returns>
                public UInt64 blockSize()
                    {
                    // Widened from the struct field to UInt64; meaningful when isValidMemorySize()
                    // is true.
                    return (UInt64)internalSystemInfo.m_blockSize;
                    }

                /// <summary>
                /// Get the block count.
                /// </summary>
                /// <returns></returns>
                public UInt64 blockCount()
                    {
                    return (UInt64)internalSystemInfo.m_blockCount;
                    }

                /// <summary>
                /// Get the IC reference.
                /// </summary>
                /// <returns></returns>
                public byte icReference()
                    {
                    return internalSystemInfo.m_icReference;
                    }

                /// <summary>
                /// Get the list of ISO 15693 commands supported by the tag. The numbering refers to the ICODE flyer.
                /// </summary>
                /// <returns></returns>
                public byte[] commandList()
                    {
                    // Same copy pattern as idd(): m_commandListSize bytes go into a fresh array,
                    // and a null m_commandList makes Array.Copy throw. Check isValidCommandList()
                    // first.
                    var size = (int)internalSystemInfo.m_commandListSize;
                    var buff  = new byte[size];
                    Array.Copy(internalSystemInfo.m_commandList, buff, size);
                    return buff;
                    }

                /// <summary>
                /// Get the list of cryptographic suite IDs supported by the tag. The numbering refers to the ICODE flyer.
                /// </summary>
                /// <returns></returns>
                public byte[] cryptoSuiteIds()
                    {
                    // Copies m_cryptoSuiteIdsSize bytes into a fresh array; check
                    // isValidCryptoSuiteIDs() first, since a null source array makes Array.Copy
                    // throw.
                    var size = (int)internalSystemInfo.m_cryptoSuiteIdsSize;
                    var buff  = new byte[size];
                    Array.Copy(internalSystemInfo.m_cryptoSuiteIds, buff, size);
                    return buff;
                    }

                /// <summary>
                /// Validation flags of the system information are set if the respective get-information command is
                /// supported by the IC.
                /// The supported commands are in the system information command list.
                /// </summary>
                /// <returns></returns>
                public bool isValidDsfId()
                    {
                    // Flag bits: 0x01 DSFID, 0x02 AFI, 0x04 memory size, 0x08 IC reference, 0x20
                    // command list, 0x40 crypto suites. For example, infoFlags 0x0F makes the
                    // first four checks true and isValidCommandList false, since 0x0F & 0x20 is 0.
                    return ((internalSystemInfo.m_infoFlags & 0x01) != 0);
                    }

                /// <summary>
                /// Check validity of Application Family Identifier flag.
                /// </summary>
                /// <returns></returns>
                public bool isValidAfi()
                    {
                    return ((internalSystemInfo.m_infoFlags & 0x02) != 0);
                    }

                /// <summary>
                /// Check validity of memory size information.
                /// </summary>
                /// <returns></returns>
                public bool isValidMemorySize()
                    {
                    return ((internalSystemInfo.m_infoFlags & 0x04) != 0);
                    }

                /// <summary>
                /// Check validity of IC reference.
                /// </summary>
                /// <returns></returns>
                public bool isValidIcReference()
                    {
                    return ((internalSystemInfo.m_infoFlags & 0x08) != 0);
                    }

                /// <summary>
                /// Check validity of command list information.
                /// </summary>
                /// <returns></returns>
                public bool isValidCommandList()
                    {
                    return ((internalSystemInfo.m_infoFlags & 0x20) != 0);
                    }

                /// <summary>
                /// Check validity of cryptographic suite command information.
                /// </summary>
                /// <returns></returns>
                public bool isValidCryptoSuiteIDs()
                    {
                    return ((internalSystemInfo.m_infoFlags & 0x40) != 0);
                    }

                /// <summary>
                /// Kept as a field rather than a property because getSystemInformation passes it by
                /// ref, and a ref argument needs a storage location. It is internal so the tag
                /// handler can reach it.
                /// </summary>
                internal Native_NORTAVIO_TagHandler_ThIso15693_SystemInfo internalSystemInfo;
                }

            /// <summary>
            /// Get system information of tag.
            /// If isExtended is false some of the returned parameters are properties of the IC and may differ between
            /// the different chips.
            /// </summary>
            /// <param name="systemInfo">systemInfo Buffer of system information.</param>
            /// <param name="isExtended">If false the generic system information is retrieved.</param>
            public int getSystemInformation(SystemInfo systemInfo, bool isExtended)
                {
                // The ref argument lets the native code write straight into systemInfo's field, so
                // the caller's object is updated in place. A null systemInfo throws
                // NullReferenceException before the native call. NXP subclasses add overloads with
                // their own SystemInfo beside this method rather than replacing it.
                return NativeMethods.nortavio_TagHandler_ThIso15693_getSystemInformation(internalTagHandlerSafeHandle.Ptr, ref systemInfo.internalSystemInfo, isExtended);
                }

            /// <summary>
            /// Get block security status of multiple blocks.
            /// </summary>
            /// <param name="firstDataBlock">Number of first data block.</param>
            /// <param name="noOfDataBlocks">Number of data blocks.</param>
            /// <param name="securityStatus">Data buffer for block security states.</param>
            public int getMultipleBlockSecurityStatus(UInt64 firstDataBlock, UInt64 noOfDataBlocks, DataBuffer securityStatus)
                {
                // Under ISO 15693 one status entry per block lands in securityStatus, for example
                // 4 entries for noOfDataBlocks 4 from firstDataBlock 0.
                return NativeMethods.nortavio_TagHandler_ThIso15693_getMultipleBlockSecurityStatus(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks, securityStatus.handle);
                }

            /// <summary>
            /// Authenticate.
            /// Command is applicable in state State_Selected or State_Addressed.
            /// Tag remains in state State_Selected or State_Addressed.
            /// </summary>
            /// <param name="authMode">What type of challenge format is used, AMV1/3/4, etc. Consult ICode Slix2 manual for details.</param>
            /// <param name="csi">Chosen cryptographic algorithm, TDES3/AES128, etc. Consult ICode Slix2 manual for details.</param>
            /// <param name="cryptoTime">Consult ICode Slix2 manual for details.</param>
            /// <param name="rspLen">The expected length of the response.</param>
            /// <param name="msg">The challenge message.</param>
            /// <param name="rsp">The response message.</param>
            public int authenticate(byte authMode, byte csi, byte cryptoTime, ulong rspLen, DataBuffer msg, DataBuffer rsp)
                {
                // rspLen tells the native side how long an answer to expect, and rsp receives it.
                // Unlike challenge, the tag's answer is collected within this call.
                return NativeMethods.nortavio_TagHandler_ThIso15693_authenticate(internalTagHandlerSafeHandle.Ptr, authMode, csi, cryptoTime, (nuint)rspLen, msg.handle, rsp.handle);
                }

            /// <summary>
            /// Authenticate. Same as authenticate with reduced memory footprint.
            /// </summary>
            /// <param name="authMode">What type of challenge format is used, AMV1/3/4, etc. Consult ICode Slix2 manual for details.</param>
            /// <param name="csi">Chosen cryptographic algorithm, TDES3/AES128, etc. Consult ICode Slix2 manual for details.</param>
            /// <param name="cryptoTime">Consult ICode Slix2 manual for details.</param>
            /// <param name="rspLen">The expected length of the response.</param>
            /// <param name="msg">The challenge message.</param>
            public int challenge(byte authMode, byte csi, byte cryptoTime, ulong rspLen, DataBuffer msg)
                {
                // Takes the same parameters as authenticate but passes no response buffer. ISO/IEC
                // 15693 pairs a challenge with a later read buffer, which readBuffer performs.
                return NativeMethods.nortavio_TagHandler_ThIso15693_challenge(internalTagHandlerSafeHandle.Ptr, authMode, csi, cryptoTime, (nuint)rspLen, msg.handle);
                }

            /// <summary>
            /// Read buffer.
            /// </summary>
            /// <param name="data">data Data response buffer.</param>
            public int readBuffer(DataBuffer data)
                {
                // Collects into data the result the tag kept from an earlier challenge.
                return NativeMethods.nortavio_TagHandler_ThIso15693_readBuffer(internalTagHandlerSafeHandle.Ptr, data.handle);
                }

            /// <summary>
            /// Execute a custom command with command/response timings directly configurable. Anticollision is disabled.
            /// Applicable in state State_Selected or State_Addressed.
            /// </summary>
            /// <param name="mode">Command mode.</param>
            /// <param name="rspBitLen">The expected length of the response container (paddedly structured). Shorter response will be padded with trailing bits.
            /// If transparent response mode the bit-count is the exact length of the received transparent tag response.</param>
            /// <param name="cmdRspDelay">Command-response delay in carrier cycles. Delay between end of request EOF and eoPulseDelay. If
            /// zero FDXB/FDXC timings will be used.</param>
            /// <param name="eofPulseDelay">EOF pulse delay in carrier cycles. Delay between EOF and sof. If zero cmdRspDelay will be used (FDXA).</param>
            /// <param name="multiGrids">Number of grid periods (default is 8).</param>
            /// <param name="reqData">Request data buffer.</param>
            /// <param name="rspData">Response data buffer. Unparsed response.</param>
            public int transparentCommand(byte mode, ulong rspBitLen, ulong cmdRspDelay, ulong eofPulseDelay, UInt64 multiGrids, DataBuffer reqData, DataBuffer rspData)
                {
                // Delays are in carrier cycles and are narrowed to nuint along with the other
                // numbers. rspBitLen counts bits, so a 4-byte response is 32.
                return NativeMethods.nortavio_TagHandler_ThIso15693_transparentCommand(internalTagHandlerSafeHandle.Ptr, mode, (nuint)rspBitLen, (nuint)cmdRspDelay, (nuint)eofPulseDelay, (nuint)multiGrids, reqData.handle, rspData.handle);
                }
            }
        }
    }
