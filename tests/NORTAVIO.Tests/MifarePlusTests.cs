/*
 * Tests of the MIFARE Plus tag handlers (SL1, SL2 at ISO 14443-3 and -4, SL3) through the library's
 * classes against the nortavio-c-api stand-in: AES keys from the reader's key memory against the
 * card's, the session they open, reads, writes and value commands, and the card's error codes.
 */
using System;
using System.Linq;
using NORTAVIO.TagHandler;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class MifarePlusTests
    {
        /// <summary>
        /// AesKey equals the cards' aeskey and goes into key slot 2. Blocks is 32 bytes, that is,
        /// two 16-byte blocks.
        /// </summary>
        private const string AesKey = "00112233445566778899AABBCCDDEEFF";
        private const string Blocks = "000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1F";

        /// <summary>
        /// Writes the shared reader line followed by the given tag lines, then connects. It stores
        /// AesKey in slot 2, matching the cards here, and a different AES key in slot 3 for the
        /// failure cases. The caller disposes the returned reader.
        /// </summary>
        private static ReaderModule connect(params string[] tags)
        {
            FieldFile.Write(new[] { Iso14443Tests.Reader }.Concat(tags).ToArray());
            ReaderModule reader = FieldFile.Connect();
            Iso14443Tests.writeKey(reader, 2, KeyMifareDesfire.AuthenticationMode.AES, AesKey);
            Iso14443Tests.writeKey(reader, 3, KeyMifareDesfire.AuthenticationMode.AES, "FFEEDDCCBBAA99887766554433221100");
            return reader;
        }

        [Fact]
        public void Sl3SessionOpensItsSectorForReadsWritesAndValues()
        {
            using (ReaderModule reader = connect("tag iso14443a uid=04B50000000050 type=36 blocksize=16 blocks=128 aeskey=" + AesKey))
            using (var th = Iso14443Tests.firstTag<ThIso14443_4_NXP_MifarePlusSL3>(reader))
            using (DataBuffer cap = new DataBuffer(), data = new DataBuffer(), blocks = new DataBuffer(Convert.FromHexString(Blocks)),
                   value = new DataBuffer(Convert.FromHexString("0A000000F5FFFFFF0A00000006F906F9")))
            {
                // With no session yet, followingAuthent fails. firstAuthent with slot 3 fails with
                // error source 0x06; with slot 2 it succeeds and the error source returns to 0.
                Assert.Equal(ReaderStatus.TagAuthentError, th.followingAuthent(0x4002, 2));
                Assert.Equal(ReaderStatus.TagAuthentError, th.firstAuthent(0x4002, cap, 3));
                Assert.Equal(0x06, th.lastErrorSource());
                Assert.Equal(ErrorCode.Ok, th.firstAuthent(0x4002, cap, 2));
                Assert.Equal(0, th.lastErrorSource());

                // Blocks 4 and 5, written encrypted and MACed, read back unchanged as plain with
                // MAC.
                Assert.Equal(ErrorCode.Ok, th.writeEncryptedMaced(4, 2, blocks));
                Assert.Equal(ErrorCode.Ok, th.readPlainMaced(4, 2, data));
                Assert.Equal(blocks.data(), data.data());

                // Block 6 gets a value block: value 10 as 0A000000, its inverse F5FFFFFF, the
                // value again, then address byte 06 with inverse F9, twice. Decrementing block 6
                // by 3 into block 5 stores 7; incrementing block 5 by 1 into block 6 stores 8. The
                // read of blocks 5 and 6 therefore shows 7 and 8, both keeping address byte 06.
                Assert.Equal(ErrorCode.Ok, th.writePlain(6, 1, value));
                Assert.Equal(ErrorCode.Ok, th.decrementTransferEncrypted(6, 5, 3));
                Assert.Equal(ErrorCode.Ok, th.restore(5));
                Assert.Equal(ErrorCode.Ok, th.incrementEncrypted(5, 1));
                Assert.Equal(ErrorCode.Ok, th.transferMaced(6));
                Assert.Equal(ErrorCode.Ok, th.readEncrypted(5, 2, data));
                Assert.Equal(Convert.FromHexString("07000000F8FFFFFF0700000006F906F908000000F7FFFFFF0800000006F906F9"), data.data());

                // Block 8 lies outside what the session opened at 0x4002 allows and is refused.
                // After resetAuthentication even block 4 is refused.
                Assert.Equal(ReaderStatus.TagAuthentError, th.readPlain(8, 1, data));
                Assert.Equal(ErrorCode.Ok, th.resetAuthentication());
                Assert.Equal(ReaderStatus.TagAuthentError, th.readPlain(4, 1, data));
            }
        }

        [Fact]
        public void Sl1AndSl2CardsAddAesToCrypto1()
        {
            // Two cards: index 0 is the SL1 card, and index 1 is the SL2 card, whose key A matches
            // the MIFARE Classic key written into slot 1 below.
            using (ReaderModule reader = connect(
                "tag iso14443a uid=04B50000000051 type=2D blocksize=16 blocks=64 aeskey=" + AesKey,
                "tag iso14443a uid=04B50000000052 type=2E blocksize=16 blocks=64 keya=A0A1A2A3A4A5 aeskey=" + AesKey))
            using (DataBuffer blocks = new DataBuffer(Convert.FromHexString(Blocks)), data = new DataBuffer())
            {
                KeyMifareClassic key = new KeyMifareClassic();
                key.setKey(Convert.FromHexString("A0A1A2A3A4A5"));
                Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyMifare(key, 1));
                Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
                using (var sl1 = Assert.IsType<ThIso14443_3_NXP_MifarePlusSL1>(reader.hm().createTagHandler(0)))
                {
                    // AES authentication with slot 3 fails with error source 0x06; with slot 2 it
                    // succeeds. After that, a Crypto1 authentication of block 4 works, and the
                    // block reads as 16 zero bytes.
                    Assert.Equal(ReaderStatus.TagAuthentError, sl1.aesAuthenticate(3));
                    Assert.Equal(0x06, sl1.lastErrorSource());
                    Assert.Equal(ErrorCode.Ok, sl1.aesAuthenticate(2));
                    Assert.Equal(ErrorCode.Ok, sl1.authenticate(4, 0, Convert.FromHexString("FFFFFFFFFFFF")));
                    Assert.Equal(new byte[16], Iso14443Tests.read(sl1, 4, 1));
                }
                using (var sl2 = Assert.IsType<ThIso14443_3_NXP_MifarePlusSL2>(reader.hm().createTagHandler(1)))
                {
                    // Crypto1 alone with the card's own key A is refused.
                    // aesAndCrypto1Authenticate with slots 1 and 2 succeeds, after which a
                    // two-block write at block 4 reads back unchanged.
                    Assert.Equal(ReaderStatus.TagAuthentError, sl2.authenticate(4, 0, Convert.FromHexString("A0A1A2A3A4A5")));
                    Assert.Equal(ErrorCode.Ok, sl2.aesAndCrypto1Authenticate(4, 0, 1, 2));
                    Assert.Equal(ErrorCode.Ok, sl2.multiBlockWrite(4, 2, blocks));
                    Assert.Equal(ErrorCode.Ok, sl2.multiBlockRead(4, 2, data));
                    Assert.Equal(blocks.data(), data.data());
                }
            }
        }

        [Fact]
        public void Sl1AtLevel4TakesOnlyCardKeys()
        {
            using (ReaderModule reader = connect("tag iso14443a uid=04B50000000053 type=34 blocksize=16 blocks=64 aeskey=" + AesKey))
            using (var th = Iso14443Tests.firstTag<ThIso14443_4_NXP_MifarePlusSL1>(reader))
            using (DataBuffer cap = new DataBuffer(new byte[3]))
            {
                // At level 4, firstAuthent at 0x4000 fails with TagAddrError and error source
                // 0x09, while 0x9004 with the same key slot succeeds.
                Assert.Equal(ReaderStatus.TagAddrError, th.firstAuthent(0x4000, cap, 2));
                Assert.Equal(0x09, th.lastErrorSource());
                Assert.Equal(ErrorCode.Ok, th.firstAuthent(0x9004, cap, 2));
            }
        }
    }
}
