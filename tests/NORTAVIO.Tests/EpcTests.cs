/*
 * Tests of the EPC Class 1 Gen 2 tag handler (ThEpcClass1Gen2) against the nortavio-c-api stand-in:
 * banks and identifiers, access password and Lock, permalock, kill and recommissioning, block
 * permalock, Select, Untraceable with its XPC_W1 U bit, and authentication.
 */
using System;
using NORTAVIO.TagHandler;
using Xunit;
using Bank = NORTAVIO.TagHandler.ThEpcClass1Gen2.Bank;
using LockParam = NORTAVIO.TagHandler.ThEpcClass1Gen2.LockParam;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class EpcTests
    {
        /// <summary>
        /// usb=0001E240 is the id FieldFile.Connect uses by default, so each test's Connect reaches
        /// this simulated reader; every test writes this line together with its own tag lines.
        /// </summary>
        private const string Reader = "reader usb=0001E240 type=0x0341 serial=SIM-EPC";

        /// <summary>
        /// Runs an inventory and builds the handler for item 0; Assert.IsType fails the test unless
        /// that item's handler is exactly ThEpcClass1Gen2. It must run after FieldFile.Write has
        /// put the tags in the field.
        /// </summary>
        private static ThEpcClass1Gen2 firstTag(ReaderModule reader)
        {
            Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
            return Assert.IsType<ThEpcClass1Gen2>(reader.hm().createTagHandler(0));
        }

        /// <summary>
        /// Wraps hex bytes in a DataBuffer; Convert.FromHexString throws FormatException on an odd
        /// length or a non-hex digit.
        /// </summary>
        private static DataBuffer B(string hex) => new DataBuffer(Convert.FromHexString(hex));

        [Fact]
        public void BanksAndIdentifiers()
        {
            FieldFile.Write(Reader, "tag epc epc=300833B2DDD9014000000001 tid=E2801100200012345678 user=000000000000");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            using (DataBuffer data = new DataBuffer())
            {
                Assert.Equal(TransponderType.EpcClass1Gen2, th.transponderType());
                Assert.Equal("300833B2DDD9014000000001", th.iddToHexString());
                Assert.Equal("E2801100200012345678", th.tidToHexString());
                // A 96-bit EPC is 6 words, and the PC word keeps that length in its top 5 bits: 6
                // << 11 = 0x3000.
                Assert.Equal(0x3000, th.protocolControl());
                Assert.Equal(EpcC1G2_MaskDesignerId.Impinj, th.maskDesignerID());
                // The model number 0x100 is the last three hex digits of the TID's first four
                // bytes, E2801100.
                Assert.Equal(0x100, th.tagModelNumber());
                Assert.Equal("Impinj", th.maskDesignerName());
                Assert.False(th.isEpcAndTid());

                // Writes user words 1 and 2, so word 0 keeps its zero and the 3-word read below
                // gives 0000CAFEBABE.
                Assert.Equal(ErrorCode.Ok, th.writeMultipleBlocks(Bank.User, 1, 2, B("CAFEBABE")));
                Assert.Equal(ErrorCode.Ok, th.readMultipleBlocks(Bank.User, 0, 3, data));
                Assert.Equal("0000CAFEBABE", data.toHexString());
                // The user bank has 3 words (6 bytes), so reading 2 words from word 2 runs past
                // its end; Gen2 error code 0x03 is a memory overrun.
                Assert.Equal(ReaderStatus.IsoError, th.readMultipleBlocks(Bank.User, 2, 2, data));
                Assert.Equal(0x03, th.lastIsoError());

                Assert.Equal(ErrorCode.Ok, th.writeEPC(B("E200000000000000000000AA")));
                Assert.Equal("E200000000000000000000AA", th.epcToHexString());
                // The EPC bank holds the CRC and PC words ahead of the 12-byte EPC: 2 + 2 + 12 =
                // 16 bytes.
                Assert.Equal(ErrorCode.Ok, th.readCompleteBank(Bank.Epc, data));
                Assert.Equal(16UL, data.size());
            }
        }

        [Fact]
        public void LockedBankNeedsTheAccessPassword()
        {
            FieldFile.Write(Reader, "tag epc epc=300800000000000000000002 user=00000000 access=11223344");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            using (DataBuffer data = new DataBuffer())
            {
                // u leaves a field of the Lock as it is; only the positions given Lock or
                // LockPermanently change.
                LockParam u = LockParam.Unchanged;
                DataBuffer pwd = B("11223344");
                // The tag's access password is 11223344, so a Lock with a zero password is refused
                // and nothing changes.
                Assert.Equal(ReaderStatus.TagAuthentError, th.Lock(u, u, u, u, LockParam.Lock, B("00000000")));
                // After this Lock a user write without the password fails with Gen2 error 0x04
                // (memory locked), and the Reserved read needs the password as well; passing pwd
                // lets both through.
                Assert.Equal(ErrorCode.Ok, th.Lock(u, LockParam.Lock, u, u, LockParam.Lock, pwd));
                Assert.Equal(ReaderStatus.IsoError, th.writeMultipleBlocks(Bank.User, 0, 1, B("ABCD")));
                Assert.Equal(0x04, th.lastIsoError());
                Assert.Equal(ErrorCode.Ok, th.writeMultipleBlocks(Bank.User, 0, 1, B("ABCD"), pwd));
                Assert.Equal(ReaderStatus.IsoError, th.readMultipleBlocks(Bank.Reserved, 2, 2, data));
                // Reserved words 2 and 3 hold the access password, which is why this read returns
                // 11223344.
                Assert.Equal(ErrorCode.Ok, th.readMultipleBlocks(Bank.Reserved, 2, 2, data, pwd));
                Assert.Equal("11223344", data.toHexString());

                // A permanent lock cannot be reversed, so the Unlock that follows is refused with
                // an ISO error even with the right password.
                Assert.Equal(ErrorCode.Ok, th.Lock(u, u, u, u, LockParam.LockPermanently, pwd));
                Assert.Equal(ReaderStatus.IsoError, th.Lock(u, u, u, u, LockParam.Unlock, pwd));
            }
        }

        [Fact]
        public void KillRecommissionsOrRemovesTheTag()
        {
            FieldFile.Write(Reader, "tag epc epc=300800000000000000000003 user=0000 kill=0BADC0DE");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            using (DataBuffer data = new DataBuffer())
            {
                // A zero kill password does not match the tag's 0BADC0DE and is refused.
                Assert.Equal(ReaderStatus.TagAuthentError, th.kill(false, false, false, B("00000000")));
                // With the second flag set, the kill recommissions the tag instead of removing it:
                // the tag still answers, and its user bank, which held 0000, now reads as zero
                // bytes.
                Assert.Equal(ErrorCode.Ok, th.kill(false, true, false, B("0BADC0DE")));
                Assert.Equal(ErrorCode.Ok, th.readCompleteBank(Bank.User, data));
                Assert.Equal(0UL, data.size());
                // With all flags false the kill removes the tag, so the next inventory finds no
                // tag.
                Assert.Equal(ErrorCode.Ok, th.kill(false, false, false, B("0BADC0DE")));
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void PermalockedBlocksRefuseWrites()
        {
            FieldFile.Write(Reader, "tag epc epc=300800000000000000000004 user=00000000");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            using (DataBuffer mask = new DataBuffer())
            {
                // Mask 8000 has only its highest bit set, which marks block 0; reading the status
                // back gives the same mask.
                Assert.Equal(ErrorCode.Ok, th.blockPermalock(Bank.User, 0, 1, B("8000")));
                Assert.Equal(ErrorCode.Ok, th.readPermalockStatus(Bank.User, 0, 1, mask));
                Assert.Equal("8000", mask.toHexString());
                // Word 0 lies in the permalocked block and is refused, while word 1 can still be
                // written, so on this tag the block covers word 0 but not word 1.
                Assert.Equal(ReaderStatus.IsoError, th.writeMultipleBlocks(Bank.User, 0, 1, B("FFFF")));
                Assert.Equal(ErrorCode.Ok, th.writeMultipleBlocks(Bank.User, 1, 1, B("FFFF")));
            }
        }

        [Fact]
        public void SelectChoosesTheTagsThatAnswer()
        {
            // The two EPCs differ in their first byte, AA or BB, so a one-byte mask can tell them
            // apart.
            FieldFile.Write(Reader, "tag epc epc=AAAA00000000000000000005", "tag epc epc=BBBB00000000000000000005");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            {
                // Bit pointer 0x20 (32 bits) skips the CRC and PC words of the EPC bank, so the
                // 8-bit mask BB is compared with the EPC's first byte; only the BBBB tag matches,
                // and the next inventory lists it alone.
                Assert.Equal(ErrorCode.Ok, th.select(4, 0, Bank.Epc, 0x20, 8, B("BB")));
                Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
                Assert.Equal(1UL, reader.hm().itemCount());
                using (ThBase selected = reader.hm().createTagHandler(0))
                    Assert.Equal("BBBB00000000000000000005", selected.iddToHexString());
                // A zero-length mask matches every tag, so after this Select both tags answer
                // again and the inventory lists 2 items.
                Assert.Equal(ErrorCode.Ok, th.select(4, 1, Bank.Epc, 0, 0, new DataBuffer()));
                reader.hm().inventory();
                Assert.Equal(2UL, reader.hm().itemCount());
            }
        }

        [Fact]
        public void UntraceableHidesMemoryFromTheOpenState()
        {
            // The epc value ends with the tid bytes E2801100; for this tag isEpcAndTid reports
            // true, while the tag of BanksAndIdentifiers gives false.
            FieldFile.Write(Reader, "tag epc epc=300800000000000000000006E2801100 tid=E2801100 user=12345678 access=01020304");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            using (DataBuffer data = new DataBuffer())
            {
                Assert.True(th.isEpcAndTid());
                Assert.False(th.isExtendedProtocolControlW1());
                // Without the access password 01020304 the Untraceable command is refused, and no
                // XPC_W1 appears.
                Assert.Equal(ReaderStatus.TagAuthentError, th.untraceable(1, 1, 0));
                Assert.Equal(ErrorCode.Ok, th.untraceable(1, 1, 0, B("01020304")));
                Assert.True(th.isExtendedProtocolControlW1());
                // 0x0008 is the U bit in XPC_W1, set by the accepted Untraceable command.
                Assert.Equal(0x0008, th.extendedProtocolControlW1());
                // Once the tag is untraceable, its user bank cannot be read without the access
                // password; with the password the read returns the stored 12345678.
                Assert.Equal(ReaderStatus.IsoError, th.readCompleteBank(Bank.User, data));
                Assert.Equal(ErrorCode.Ok, th.readCompleteBank(Bank.User, data, B("01020304")));
                Assert.Equal("12345678", data.toHexString());
            }
        }

        [Fact]
        public void AuthenticationComparesTheReadersKey()
        {
            // The tag holds key1, but the reader has no matching key yet, so the first
            // authenticate is refused.
            FieldFile.Write(Reader, "tag epc epc=300800000000000000000007 key1=00112233445566778899AABBCCDDEEFF");
            using (ReaderModule reader = FieldFile.Connect())
            using (ThEpcClass1Gen2 th = firstTag(reader))
            using (DataBuffer data = new DataBuffer())
            {
                string challenge = "0102030405060708090A";
                // The message is the two bytes 0001 followed by the 10-byte challenge.
                Assert.Equal(ReaderStatus.TagAuthentError, th.authenticate(0, 0, 0, B("0001" + challenge), data));
                KeyAes key = new KeyAes();
                key.setKey(Convert.FromHexString("00112233445566778899AABBCCDDEEFF"));
                // Stores the tag's key in the reader's UCODE DNA key slot 1; after that the same
                // authenticate succeeds.
                Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyUcodeDna(key, 1, false));
                Assert.Equal(ErrorCode.Ok, th.authenticate(0, 0, 0, B("0001" + challenge), data));
                Assert.StartsWith("96C5", data.toHexString());
                // After challenge, readBuffer reads 80 bits (10 bytes) from bit offset 48, and
                // these are the challenge bytes that were sent.
                Assert.Equal(ErrorCode.Ok, th.challenge(0, 0, 0, B("0001" + challenge)));
                Assert.Equal(ErrorCode.Ok, th.readBuffer(48, 80, data));
                Assert.Equal(challenge, data.toHexString());
            }
        }
    }
}
