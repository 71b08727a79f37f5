/*
 * Tests of the tag handlers (ThBase, ThIso15693) through the library's classes against the
 * nortavio-c-api stand-in: blocks, system information, AFI and DSFID, locks and tag states.
 */
using System;
using NORTAVIO.TagHandler;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Kept with the other "Native" tests so that no two of them rewrite the field file at the same
    /// time.
    /// </summary>
    [Collection("Native")]
    public class TagHandlerTests
    {
        /// <summary>
        /// Runs an inventory and wraps the first tag found (index 0); Assert.IsType fails the test
        /// if that handler is not ThIso15693 and returns it already cast.
        /// </summary>
        private static ThIso15693 firstTag(ReaderModule reader)
        {
            Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
            return Assert.IsType<ThIso15693>(reader.hm().createTagHandler(0));
        }

        [Fact]
        public void TagHandlerReadsAndWritesBlocks()
        {
            // Eight blocks of four bytes; the eight data bytes fill blocks 0 and 1, and the rssi
            // value comes back from rssiValues below.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004010000000301 blocksize=4 blocks=8 data=0102030405060708 rssi=-50");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThIso15693 th = firstTag(reader))
            using (DataBuffer data = new DataBuffer())
            {
                Assert.Equal(ThBase.TypeIso15693, th.tagHandlerType());
                Assert.Equal("E004010000000301", th.iddToHexString());
                Assert.Equal(Convert.FromHexString("E004010000000301"), th.idd());
                Assert.Equal(TransponderType.Iso15693, th.transponderType());
                Assert.Equal("ISO 15693", th.transponderName());
                Assert.Equal("ISO 15693", TransponderType.toString(th.transponderType()));
                // A handler created from an inventory result addresses the tag by its UID.
                Assert.True(th.isAddressed());
                Assert.Equal(-50, th.rssiValues()[0].rssi());

                // Two blocks from block 0 at four bytes each give the eight bytes 1 to 8, with the
                // block size reported through the out parameter.
                Assert.Equal(ErrorCode.Ok, th.readMultipleBlocks(0, 2, out ulong blockSize, data));
                Assert.Equal(4UL, blockSize);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, data.data());
                using (DataBuffer update = new DataBuffer(new byte[] { 9, 9, 9, 9 }))
                    Assert.Equal(ErrorCode.Ok, th.writeMultipleBlocks(1, 1, 4, update));
                // The same buffer is reused, and the check below finds only the four bytes of this
                // read, so a read replaces the buffer's contents instead of appending to them.
                th.readMultipleBlocks(1, 1, out blockSize, data);
                Assert.Equal(new byte[] { 9, 9, 9, 9 }, data.data());
            }
        }

        [Fact]
        public void Iso15693CommandsChangeTheTag()
        {
            // The tag starts with DSFID 0x06, AFI 0x07 and 28 blocks, values the system
            // information read below reports back.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004010000000401 dsfid=06 afi=07 blocksize=4 blocks=28");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThIso15693 th = firstTag(reader))
            {
                ThIso15693.SystemInfo info = new ThIso15693.SystemInfo();
                Assert.Equal(ErrorCode.Ok, th.getSystemInformation(info, false));
                Assert.Equal("E004010000000401", info.iddToHexString());
                Assert.Equal(0x06, info.dsfId());
                Assert.Equal(0x07, info.afi());
                Assert.Equal(28UL, info.blockCount());

                Assert.Equal(ErrorCode.Ok, th.writeAFI(0xC2));
                Assert.Equal(ErrorCode.Ok, th.lockAFI());
                // Once the AFI is locked, a further write fails with IsoError, and the tag's ISO
                // error code is then available from lastIsoError.
                Assert.Equal(ReaderStatus.IsoError, th.writeAFI(0x07));
                Assert.Equal(0x12, th.lastIsoError());
                Assert.Equal(ErrorCode.Ok, th.writeDsfId(0x00));
                Assert.Equal(ErrorCode.Ok, th.lockDsfId());
                Assert.Equal(ReaderStatus.IsoError, th.writeDsfId(0x01));
                // The refreshed information holds the values written before each lock, not the
                // ones refused after it.
                th.getSystemInformation(info, false);
                Assert.Equal(0xC2, info.afi());
                Assert.Equal(0x00, info.dsfId());

                // A quiet tag does not answer the inventory, so the inventory reports NoTag until
                // resetToReady makes the tag answer again.
                Assert.Equal(ErrorCode.Ok, th.stayQuiet());
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
                Assert.Equal(ErrorCode.Ok, th.resetToReady());
                Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
                // select(0) returns a handler for the first inventoried tag in the selected state.
                using (ThBase selected = reader.hm().select(0))
                    Assert.True(selected.isSelected());
                // A non-addressed handler is created from the handler type alone, with no UID, and
                // still gets the system information of the tag in the field.
                using (ThBase any = reader.hm().createNonAddressedTagHandler(ThBase.TypeIso15693))
                {
                    Assert.True(any.isNonAddressed());
                    Assert.Equal(ErrorCode.Ok, ((ThIso15693)any).getSystemInformation(info, false));
                }
            }
        }

        [Fact]
        public void LockedBlockRefusesWrites()
        {
            // Only block 0 holds data (0x11 in each byte); the other seven blocks are zero.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004010000000501 blocksize=4 blocks=8 data=11111111");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThIso15693 th = firstTag(reader))
            using (DataBuffer security = new DataBuffer())
            using (DataBuffer data = new DataBuffer(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 }))
            {
                // Locks block 1 only, leaving block 0 writable.
                Assert.Equal(ErrorCode.Ok, th.lockMultipleBlocks(1, 1));
                // The two-block write covers the locked block 1, so it fails, and errorDBAddress
                // names block 1 as the one that stopped it.
                Assert.Equal(ReaderStatus.IsoError, th.writeMultipleBlocks(0, 2, 4, data));
                Assert.Equal(0x12, th.lastIsoError());
                Assert.Equal(1UL, th.errorDBAddress());

                // This overload also fills the security buffer with one byte per block: 0 for
                // block 0, which is unlocked, and 1 for block 1, which is locked.
                Assert.Equal(ErrorCode.Ok, th.readMultipleBlocks(0, 2, out ulong blockSize, security, data));
                // A successful command sets errorDBAddress back to 0.
                Assert.Equal(0UL, th.errorDBAddress());
                Assert.Equal(new byte[] { 0, 1 }, security.data());
                // Block 0 still holds 0x11 bytes, so the refused write left block 0 unchanged as
                // well, not just the locked block.
                Assert.Equal(new byte[] { 0x11, 0x11, 0x11, 0x11, 0, 0, 0, 0 }, data.data());
                Assert.Equal(ErrorCode.Ok, th.getMultipleBlockSecurityStatus(1, 1, security));
                Assert.Equal(new byte[] { 1 }, security.data());
            }
        }
    }
}
