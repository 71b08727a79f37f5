/*
 * Tests of KeyManagement and the key classes through the library's classes against the
 * nortavio-c-api stand-in: writing keys into the simulated reader's key memory and the checks of
 * their places and lengths.
 */
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Kept in the Native collection so these tests run serially with the other tests that rewrite
    /// the field file.
    /// </summary>
    [Collection("Native")]
    public class KeyManagementTests
    {
        [Fact]
        public void KeysAreWrittenIntoTheKeyMemory()
        {
            // Only the reader line is written, with no tag lines, since these tests touch just the
            // key memory.
            FieldFile.Write(FieldFile.UsbReader);
            using (ReaderModule reader = FieldFile.Connect())
            {
                KeyManagement keys = reader.keyManagement();
                KeyMifareClassic mifare = new KeyMifareClassic();
                mifare.setKey(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
                mifare.setType(KeyMifareClassic.KeyType.KeyB);
                // MIFARE Classic key slot 15 is accepted and slot 16 is refused with
                // WrpIndexOutOfRange.
                Assert.Equal(ErrorCode.Ok, keys.writeTagAuthentKeyMifare(mifare, 15));
                Assert.Equal(ErrorCode.WrpIndexOutOfRange, keys.writeTagAuthentKeyMifare(mifare, 16));

                KeyMifareDesfire desfire = new KeyMifareDesfire();
                desfire.setKey(new byte[16]);
                desfire.setAuthMode(KeyMifareDesfire.AuthenticationMode.AES);
                // A 16-byte DESFire key in AES mode is taken at slot 0. The same buffer in 3K TDES
                // mode at slot 1 is refused with CommandParameter.
                Assert.Equal(ErrorCode.Ok, keys.writeTagAuthentKeyIso14443(desfire, 0, true));
                desfire.setAuthMode(KeyMifareDesfire.AuthenticationMode._3KTDES);
                Assert.Equal(ErrorCode.CommandParameter, keys.writeTagAuthentKeyIso14443(desfire, 1, false));

                KeyAes aes = new KeyAes();
                aes.setKey(new byte[16]);
                // For UCODE DNA a 16-byte AES key is accepted at slot 3, while a 32-byte key typed
                // Aes256Key is refused with CommandParameter.
                Assert.Equal(ErrorCode.Ok, keys.writeTagAuthentKeyUcodeDna(aes, 3, false));
                aes.setKey(new byte[32]);
                aes.setType(KeyAes.AesKeyType.Aes256Key);
                Assert.Equal(ErrorCode.CommandParameter, keys.writeTagAuthentKeyUcodeDna(aes, 3, false));

                KeyEpc epc = new KeyEpc();
                epc.setKey(new byte[] { 1, 2, 3, 4 });
                Assert.Equal(ErrorCode.Ok, keys.writeTagAuthentKeyEpc(epc, true));
            }
        }

        [Fact]
        public void NetworkKeyNeedsEightToSixtyThreeCharacters()
        {
            FieldFile.Write(FieldFile.UsbReader);
            using (ReaderModule reader = FieldFile.Connect())
            {
                KeyManagement keys = reader.keyManagement();
                // "correct horse" has 13 characters and passes; "short" has 5 and is refused,
                // below the 8 to 63 character bound.
                Assert.Equal(ErrorCode.Ok, keys.writeWpa2NetworkKey("correct horse", "peap", "pw", true));
                Assert.Equal(ErrorCode.CommandParameter, keys.writeWpa2NetworkKey("short", "", "", false));
            }
            using (ReaderModule unconnected = new ReaderModule(RequestMode.All))
            {
                // A ReaderModule that was never connected has no reader handle, so even a key
                // write fails with WrpInvalidReaderHandle.
                Assert.Equal(ErrorCode.WrpInvalidReaderHandle, unconnected.keyManagement().writeTagAuthentKeyEpc(new KeyEpc(), false));
            }
        }
    }
}
