/*
 * Gives Infineon tags their own read, write and writeByte commands beside the generic block calls.
 * Each forwards to an Infineon native entry point with the block range narrowed to nuint. read
 * mirrors readMultipleBlocks: the block size comes back through a nuint local that is widened into
 * the UInt64 out parameter, and the data and security status arrive in the caller's DataBuffers.
 */
namespace NORTAVIO
    {
    namespace TagHandler
        {
        /// <summary>
        /// Infineon specific implementation of ISO 15693 tag.
        /// </summary>
        public class ThIso15693_Infineon : ThIso15693
            {
            /// <summary>
            /// Read multiple blocks. Block security status describes the write protection status of the blocks.
            /// </summary>
            /// <param name="firstDataBlock">Number of first data block.</param>
            /// <param name="noOfDataBlocks">Number of data blocks.</param>
            /// <param name="blockSize">Read block size in byte.</param>
            /// <param name="securityStatus">Data buffer for block security status.</param>
            /// <param name="data">Data buffer for data to read.</param>
            public int read(ulong firstDataBlock, ulong noOfDataBlocks, out ulong blockSize, DataBuffer securityStatus, DataBuffer data)
                {
                // Same widening pattern as readMultipleBlocks, and blockSize is assigned even when
                // the status signals failure.
                nuint outBlockSize = 0; // create temporary object to avoid warning: out parameter must be assigned to before control leaves the current method
                var returnValue    = NativeMethods.nortavio_TagHandler_ThIso15693_Infineon_read(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks, out outBlockSize, securityStatus.handle, data.handle);
                blockSize = outBlockSize;
                return returnValue;
                }

            /// <summary>
            /// Write multiple blocks.
            /// </summary>
            /// <param name="firstDataBlock">Number of first data block.</param>
            /// <param name="noOfDataBlocks">Number of data blocks.</param>
            /// <param name="blockSize">Write block size in byte, always set to 4.</param>
            /// <param name="data">Data buffer for data to write.</param>
            public int write(ulong firstDataBlock, ulong noOfDataBlocks, ulong blockSize, DataBuffer data)
                {
                // blockSize is forwarded as given, so the data buffer should hold noOfDataBlocks
                // times blockSize bytes, for example 3 × 4 = 12.
                return NativeMethods.nortavio_TagHandler_ThIso15693_Infineon_write(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks, (nuint)blockSize, data.handle);
                }

            /// <summary>
            /// Write a single byte.
            /// </summary>
            /// <param name="firstDataBlock">Number of first data block.</param>
            /// <param name="noOfDataBlocks">Number of data blocks.</param>
            public int writeByte(ulong firstDataBlock, ulong noOfDataBlocks)
                {
                // Only the handle and the two numbers reach the native call; no data buffer is
                // passed.
                return NativeMethods.nortavio_TagHandler_ThIso15693_Infineon_writeByte(internalTagHandlerSafeHandle.Ptr, (nuint)firstDataBlock, (nuint)noOfDataBlocks);
                }
            }
        }
    }
