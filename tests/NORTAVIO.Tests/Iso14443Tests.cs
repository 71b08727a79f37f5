/*
 * Tests of the ISO 14443 tag handlers through the library's classes against the nortavio-c-api
 * stand-in: the families' classes and transponder types, MIFARE Classic keys, access bits and
 * values, Ultralight (C) locks and protection, my-d and my-d move keys, passwords and counters,
 * ASK CTx codes, ISO 14443-4 APDUs and settings, Innovatron, halt and deselect.
 */
using System;
using NORTAVIO.TagHandler;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class Iso14443Tests
    {
        /// <summary>
        /// Uses the same usb id as FieldFile.Connect's default, so Connect reaches this simulated
        /// reader; each test adds its own tag lines.
        /// </summary>
        internal const string Reader = "reader usb=0001E240 type=0x0206 serial=SIM-14443";

        /// <summary>
        /// Inventories and returns item 0 as T; Assert.IsType demands exactly the class T, so a
        /// handler of a class derived from T would fail the test.
        /// </summary>
        internal static T firstTag<T>(ReaderModule reader) where T : ThBase
        {
            Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
            return Assert.IsType<T>(reader.hm().createTagHandler(0));
        }

        /// <summary>
        /// Stores a key with the given authentication mode at index in the reader's ISO 14443 key
        /// table; the Ultralight C and my-d tests then authenticate by this index.
        /// </summary>
        internal static void writeKey(ReaderModule reader, byte index, KeyMifareDesfire.AuthenticationMode mode, string hex)
        {
            KeyMifareDesfire key = new KeyMifareDesfire();
            key.setAuthMode(mode);
            key.setKey(Convert.FromHexString(hex));
            Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyIso14443(key, index, false));
        }

        /// <summary>
        /// Reads count blocks starting at block; the block size comes back through blockSize and is
        /// dropped, and only the bytes are returned.
        /// </summary>
        internal static byte[] read(ThBase th, ulong block, ulong count)
        {
            using (DataBuffer data = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.readMultipleBlocks(block, count, out ulong blockSize, data));
                return data.data();
            }
        }

        /// <summary>
        /// The block count is the byte count divided by blockSize, so a 16-byte key written with
        /// blockSize 4 goes as 4 blocks; the reader status is returned for the caller to check.
        /// </summary>
        internal static int write(ThBase th, ulong block, ulong blockSize, string hex)
        {
            using (DataBuffer data = new DataBuffer(Convert.FromHexString(hex)))
                return th.writeMultipleBlocks(block, data.size() / blockSize, blockSize, data);
        }

        [Fact]
        public void InventoryGivesEachFamilyItsClass()
        {
            // The order of the field lines decides the item order, so expected[i] describes the
            // tag of line i.
            FieldFile.Write(Reader,
                "tag iso14443a uid=04B50000000001",
                "tag iso14443b uid=B5000002",
                "tag jewel uid=B5000000000003",
                "tag sr176 uid=D002B50000000004",
                "tag srixx uid=D002B50000000005",
                "tag innovatron uid=B5000006",
                "tag iso14443a uid=04B50000000007 type=2B blocksize=16 blocks=64");
            // The plain 14443A tag gets ThIso14443_3 and the one with type=2B gets the MIFARE
            // Classic handler, though both report TransponderType.Iso14443A.
            var expected = new (Type type, int tr)[] {
                (typeof(ThIso14443_3), TransponderType.Iso14443A), (typeof(ThIso14443_4), TransponderType.Iso14443B),
                (typeof(ThIso14443_2_Innovision_Jewel), TransponderType.Jewel), (typeof(ThIso14443_2_STM_SR176), TransponderType.StmSR176),
                (typeof(ThIso14443_2_STM_SRIxx), TransponderType.StmSRIxx), (typeof(ThIso14443_Innovatron), TransponderType.Innovatron),
                (typeof(ThIso14443_3_NXP_MifareClassic), TransponderType.Iso14443A) };
            using (ReaderModule reader = FieldFile.Connect())
            {
                Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
                Assert.Equal((ulong)expected.Length, reader.hm().itemCount());
                for (uint i = 0; i < expected.Length; i++)
                    using (ThBase th = reader.hm().createTagHandler(i))
                    {
                        Assert.IsType(expected[i].type, th);
                        Assert.Equal(expected[i].tr, th.transponderType());
                    }
                // The names follow the manufacturer codes in the UIDs: 04 leads the UID of item 0,
                // and 02 follows the D0 prefix in the UID of item 3.
                using (ThIso14443 nxp = (ThIso14443)reader.hm().createTagHandler(0))
                using (ThIso14443 st = (ThIso14443)reader.hm().createTagHandler(3))
                {
                    Assert.Equal("NXP", nxp.manufacturerName());
                    Assert.Equal("STM Microelectronics", st.manufacturerName());
                }
            }
        }

        [Fact]
        public void MifareClassicKeysAccessBitsAndValues()
        {
            FieldFile.Write(Reader, "tag iso14443a uid=04B50000000010 type=2B blocksize=16 blocks=64 keya=A0A1A2A3A4A5 keyb=B0B1B2B3B4B5");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_3_NXP_MifareClassic>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                // With 0 as the second argument the tag accepts only its keya, so the keyb bytes
                // are refused for block 4.
                Assert.Equal(ReaderStatus.TagAuthentError, th.authenticate(4, 0, Convert.FromHexString("B0B1B2B3B4B5")));
                Assert.Equal(ErrorCode.Ok, th.authenticate(4, 0, Convert.FromHexString("A0A1A2A3A4A5")));

                // A value block: value 0x64 (100), its inverse 9BFFFFFF, the value again, then
                // address 04 and its inverse FB, twice.
                Assert.Equal(ErrorCode.Ok, write(th, 4, 16, "640000009BFFFFFF6400000004FB04FB"));
                // 0xC1 is the MIFARE increment command: 100 + 5 = 105 = 0x69 is written back to
                // block 4, so the inverse becomes 96FFFFFF and the address bytes stay.
                Assert.Equal(ErrorCode.Ok, th.valueCommand(0xC1, 4, 5, 4));
                Assert.Equal(Convert.FromHexString("6900000096FFFFFF6900000004FB04FB"), read(th, 4, 1));
                // Key A reads back as zeros, while the access bits FF0780 let key B be read in
                // clear.
                Assert.Equal(Convert.FromHexString("000000000000FF078069B0B1B2B3B4B5"), read(th, 7, 1));

                // access bits 010 make block 5 read-only
                Assert.Equal(ErrorCode.Ok, write(th, 7, 16, "A0A1A2A3A4A5DF078269B0B1B2B3B4B5"));
                Assert.Equal(ReaderStatus.TagWriteError, write(th, 5, 16, "00000000000000000000000000000000"));
                // Block 8 lies in sector 2, which has not been authenticated, so the read fails
                // with TagAuthentError.
                Assert.Equal(ReaderStatus.TagAuthentError, th.readMultipleBlocks(8, 1, out ulong blockSize, data));

                KeyMifareClassic key = new KeyMifareClassic();
                key.setKey(Convert.FromHexString("A0A1A2A3A4A5"));
                // Stores keya in the reader's MIFARE key slot 3, so authenticate can name the slot
                // instead of passing key bytes; the tag's keya opens sector 2 as well.
                Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyMifare(key, 3));
                Assert.Equal(ErrorCode.Ok, th.authenticate(8, 0, 3UL));
                Assert.Equal(ErrorCode.Ok, th.readMultipleBlocks(8, 1, out blockSize, data));

                // A halted tag stops answering both the handler and a new inventory.
                Assert.Equal(ErrorCode.Ok, th.halt());
                Assert.Equal(ReaderStatus.NoTag, th.readMultipleBlocks(8, 1, out blockSize, data));
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void UltralightLockAndOtpBitsOnlyAddUp()
        {
            // Page 2 holds AA55 followed by the two lock bytes 0000, and page 3 is the OTP page.
            FieldFile.Write(Reader, "tag iso14443a uid=04B50000000020 type=2C blocks=16 data=04B5000000000020AA550000 version=0004030101000B03");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_3_NXP_MifareUltralight>(reader))
            using (DataBuffer version = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.getVersion(version));
                Assert.Equal(Convert.FromHexString("0004030101000B03"), version.data());
                // OTP bits can only be set: writing 01 and then 02 leaves 03 in page 3.
                Assert.Equal(ErrorCode.Ok, write(th, 3, 4, "01000000"));
                Assert.Equal(ErrorCode.Ok, write(th, 3, 4, "02000000"));
                Assert.Equal(ErrorCode.Ok, write(th, 4, 4, "CAFEBABE"));
                // Bytes 0 and 1 of page 2 keep AA55 despite the zeros written, and lock byte 0
                // gets 0x10, which locks page 4 after CAFEBABE was written there.
                Assert.Equal(ErrorCode.Ok, write(th, 2, 4, "00001000"));
                Assert.Equal(Convert.FromHexString("AA55100003000000CAFEBABE"), read(th, 2, 3));
                // Page 4 is now locked, so this write fails with TagWriteError.
                Assert.Equal(ReaderStatus.TagWriteError, write(th, 4, 4, "00000000"));
            }
        }

        [Fact]
        public void UltralightCProtectsPagesUntilAuthenticated()
        {
            FieldFile.Write(Reader, "tag iso14443a uid=04B50000000021 type=2C blocks=48");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_3_NXP_MifareUltralight>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                writeKey(reader, 4, KeyMifareDesfire.AuthenticationMode.StandardTDES, "00112233445566778899AABBCCDDEEFF");
                writeKey(reader, 5, KeyMifareDesfire.AuthenticationMode.StandardTDES, "FFEEDDCCBBAA99887766554433221100");
                // Pages 0x2C to 0x2F hold the 16-byte 3DES key, so this 16-byte write goes as 4
                // pages.
                Assert.Equal(ErrorCode.Ok, write(th, 0x2C, 4, "00112233445566778899AABBCCDDEEFF"));
                // AUTH0 in page 0x2A set to 0x10 protects the pages from 0x10 on, so reading page
                // 0x10 fails until authenticate succeeds.
                Assert.Equal(ErrorCode.Ok, write(th, 0x2A, 4, "10000000"));
                Assert.Equal(ReaderStatus.TagAuthentError, th.readMultipleBlocks(0x10, 1, out ulong blockSize, data));
                // Reader key 5 differs from the key stored on the tag and is refused, while key 4
                // matches it.
                Assert.Equal(ReaderStatus.TagAuthentError, th.authenticate(5));
                Assert.Equal(ErrorCode.Ok, th.authenticate(4));
                // The key pages read back as zeros even after authenticating.
                Assert.Equal(new byte[4], read(th, 0x2C, 1));
                Assert.Equal(ErrorCode.Ok, write(th, 0x10, 4, "01020304"));
            }
        }

        [Fact]
        public void MydMovePasswordGuardsWritesAndTheCounter()
        {
            // counter=3 is the start value of the counter that decrement lowers.
            FieldFile.Write(Reader, "tag iso14443a uid=05B50000000030 type=2A blocks=38 counter=3");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_3_Infineon_MydMove>(reader))
            using (DataBuffer page = new DataBuffer(Convert.FromHexString("11223344")),
                   pair = new DataBuffer(Convert.FromHexString("5566778899AABBCC")),
                   wide = new DataBuffer(Convert.FromHexString("DDEEFF00DDEEFF00DDEEFF00DDEEFF00")),
                   pwd = new DataBuffer(Convert.FromHexString("12345678")), wrong = new DataBuffer(Convert.FromHexString("87654321")),
                   data = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.write1Block(4, page));
                // Of the 16 bytes in the compatibility write, only the first 4 reach page 5; pages
                // 6 and 7 stay zero, as the read of pages 4 to 7 shows.
                Assert.Equal(ErrorCode.Ok, th.compatibilityWriteCmd(5, wide));
                Assert.Equal(ErrorCode.Ok, th.read4Blocks(4, data));
                Assert.Equal(Convert.FromHexString("11223344DDEEFF000000000000000000"), data.data());

                Assert.Equal(ErrorCode.Ok, th.setPassword(pwd));
                // Once a password is set, writes need an access with it first, and a wrong
                // password is refused.
                Assert.Equal(ReaderStatus.TagAuthentError, th.write2Blocks(6, pair));
                Assert.Equal(ReaderStatus.TagAuthentError, th.access(wrong));
                Assert.Equal(ErrorCode.Ok, th.access(pwd));
                Assert.Equal(ErrorCode.Ok, th.write2Blocks(6, pair));
                Assert.Equal(ErrorCode.Ok, th.read2Blocks(6, data));
                Assert.Equal(pair.data(), data.data());
                // decrement lowers the counter from 3 to 2 and returns the new value.
                Assert.Equal(ErrorCode.Ok, th.decrement(out ulong counter));
                Assert.Equal(2UL, counter);
            }
        }

        [Fact]
        public void MydAuthenticationCountsItsTries()
        {
            // Blocks 0 and 1 are zero, block 2 holds 0102030405060708 and block 3 holds
            // 0002000000000000.
            FieldFile.Write(Reader, "tag iso14443a uid=05B50000000031 type=29 blocksize=8 blocks=8 data=" +
                "00000000000000000000000000000000" + "0102030405060708" + "0002000000000000");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_3_Infineon_Myd>(reader))
            {
                // Reader key 6 has the bytes of block 2, and key 7 has them in reverse order.
                writeKey(reader, 6, KeyMifareDesfire.AuthenticationMode.StandardDES, "0102030405060708");
                writeKey(reader, 7, KeyMifareDesfire.AuthenticationMode.StandardDES, "0807060504030201");
                Assert.Equal(ErrorCode.Ok, th.authentication(2, 3, true, 6));
                // After the wrong key 7 is refused, the right key 6 is refused too, and block 3
                // then reads back as zeros where it held 0002000000000000.
                Assert.Equal(ReaderStatus.TagAuthentError, th.authentication(2, 3, true, 7));
                Assert.Equal(ReaderStatus.TagAuthentError, th.authentication(2, 3, true, 6));
                Assert.Equal(new byte[8], read(th, 3, 1));
            }
        }

        [Fact]
        public void AskCtxCodesAreItsReadOnlyFirstBytes()
        {
            // With 2-byte blocks, block 0 is A1B2 and block 1 is C3D4; the four codes are these
            // bytes in order.
            FieldFile.Write(Reader, "tag askctx uid=B500000000000040 blocksize=2 blocks=16 data=A1B2C3D4");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_3_ASK_CTx>(reader))
            {
                Assert.Equal((0xA1, 0xB2, 0xC3, 0xD4), (th.productCode(), th.fabCode(), th.appCode(), th.embedderCode()));
                // Block 1, which holds C3D4, is read-only, while block 2 takes the write.
                Assert.Equal(ReaderStatus.TagWriteError, write(th, 1, 2, "0000"));
                Assert.Equal(ErrorCode.Ok, write(th, 2, 2, "0000"));
            }
        }

        [Fact]
        public void Iso14443_4ApdusActOnTheTagFile()
        {
            // ATS 05 75 91 70 01: T0 0x75 gives FSCI 5 and announces TA, TB and TC; TB 0x70 gives
            // FWI 7; TC 0x01 sets the NAD bit and leaves the CID bit clear.
            FieldFile.Write(Reader, "tag iso14443b uid=B5000050 blocksize=4 blocks=4 data=48656C6C6F fileid=E104 ats=0575917001");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_4>(reader))
            using (DataBuffer resp = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.getProtocolInfo(out byte maxFrameSize, out byte protocolType));
                Assert.Equal(5, maxFrameSize);
                Assert.Equal(1, protocolType);
                var info = new ThIso14443_4.Iso14443_4_TransponderInfo();
                Assert.Equal(ErrorCode.Ok, th.getTransponderInfo(info));
                Assert.Equal(7, info.fwi());
                // TA 0x91 sets the DS bit for divisor 2, which is read back as dsi 1.
                Assert.Equal(1, info.dsi());
                Assert.Equal(1, info.nadSupport());
                Assert.Equal(0, info.cidSupport());
                // The tag does not support CID, so enabling it is refused, while NAD can be
                // enabled with address 3.
                Assert.Equal(ErrorCode.CommandParameter, th.enableCid(true));
                th.setNad(3);
                Assert.Equal(ErrorCode.Ok, th.enableNad(true));
                Assert.Equal(3, th.nad());
                Assert.True(th.isNadEnabled());
                Assert.False(th.isCidEnabled());

                // Sends a hex APDU, asserts that the call succeeded and returns the response with
                // its status word.
                string apdu(string hex)
                {
                    using (DataBuffer req = new DataBuffer(Convert.FromHexString(hex)))
                        Assert.Equal(ErrorCode.Ok, th.apdu(req, resp));
                    return Convert.ToHexString(resp.data());
                }
                // Selecting file 0001 answers 6A82 (file not found), while selecting E104, the
                // fileid of the field line, answers 9000.
                Assert.Equal("6A82", apdu("00A4000C020001"));
                Assert.Equal("9000", apdu("00A4000C02E104"));
                Assert.Equal("48656C6C6F9000", apdu("00B0000005"));
                // UPDATE BINARY writes 594F at offset 0, so block 0 becomes 594F followed by the
                // old data bytes 6C6C.
                Assert.Equal("9000", apdu("00D6000002594F"));
                Assert.Equal(Convert.FromHexString("594F6C6C"), read(th, 0, 1));

                Assert.Equal(ErrorCode.Ok, th.ping());
                // After deselect the tag no longer answers, so ping returns NoTag.
                Assert.Equal(ErrorCode.Ok, th.deselect());
                Assert.Equal(ReaderStatus.NoTag, th.ping());
            }
        }

        [Fact]
        public void InnovatronSessionEndsWithDiscard()
        {
            // getAtr returns this tag's ats value.
            FieldFile.Write(Reader, "tag innovatron uid=B5000060 ats=3B8F8001");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso14443_Innovatron>(reader))
            using (DataBuffer atr = new DataBuffer(), req = new DataBuffer(Convert.FromHexString("00A4000C020001")), resp = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.getAtr(atr));
                Assert.Equal(Convert.FromHexString("3B8F8001"), atr.data());
                // The same select of file 0001 that the 14443-4 tag refused with 6A82 is answered
                // with 9000 here.
                Assert.Equal(ErrorCode.Ok, th.apdu(req, resp));
                Assert.Equal(new byte[] { 0x90, 0x00 }, resp.data());
                Assert.Equal(ErrorCode.Ok, th.getCardInfo());
                // discard ends the session, and getCardInfo then finds no tag.
                Assert.Equal(ErrorCode.Ok, th.discard());
                Assert.Equal(ReaderStatus.NoTag, th.getCardInfo());
            }
        }
    }
}
