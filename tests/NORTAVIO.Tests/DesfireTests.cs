/*
 * Tests of the MIFARE DESFire tag handler (software, flexible and SAM crypto command sets) through
 * the library's classes against the nortavio-c-api stand-in: applications, free memory, data, value
 * and record files, transactions, keys and key settings, access rights and card configuration.
 */
using NORTAVIO.TagHandler;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class DesfireTests
    {
        /// <summary>
        /// The samkey fields line up with the SAM calls below: 1:5:0 is used to authenticate first,
        /// and 1:6:2 after the key change.
        /// </summary>
        private const string Reader = "reader usb=0001E240 type=0x0204 serial=SIM-DF01 samkey=1:5:0:00112233445566778899AABBCCDDEEFF samkey=1:6:2:0F0E0D0C0B0A09080706050403020100";
        private static readonly byte[] Zero16 = new byte[16];
        private static readonly byte[] Aes1 = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Connects to the reader with the DESFire card uid in its field, reader keys 0 (TDES, zero),
        /// 1 (AES, Aes1) and 2 (AES, zero) written, and the card's handler.
        /// </summary>
        private static ThIso14443_4_NXP_MifareDesfire connect(string uid, out ReaderModule reader, string extra = "")
        {
            // The extra text ends the tag line, so a test can add tag fields such as picckey.
            FieldFile.Write(Reader, "tag iso14443a type=0x33 uid=" + uid + " " + extra);
            reader = FieldFile.Connect();
            writeKey(reader, 0, KeyMifareDesfire.AuthenticationMode.DESFireNativeTDES, Zero16);
            writeKey(reader, 1, KeyMifareDesfire.AuthenticationMode.AES, Aes1);
            writeKey(reader, 2, KeyMifareDesfire.AuthenticationMode.AES, Zero16);
            // Inventory must run before createTagHandler, and index 0 takes the first tag found.
            Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
            // IsType fails the test unless the type=0x33 tag yields the DESFire handler, and
            // returns that handler typed.
            return Assert.IsType<ThIso14443_4_NXP_MifareDesfire>(reader.hm().createTagHandler(0));
        }

        private static void writeKey(ReaderModule reader, byte index, KeyMifareDesfire.AuthenticationMode mode, byte[] key)
        {
            KeyMifareDesfire k = new KeyMifareDesfire();
            k.setKey(key);
            k.setAuthMode(mode);
            Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyIso14443(k, index, false));
        }

        /// <summary>
        /// status is the failing call's return value; the DESFire status byte and the error source
        /// are read back from the handler afterwards, so this must run right after that call.
        /// </summary>
        private static void cardError(ThIso14443_4_NXP_MifareDesfire th, int desfireStatus, int status)
        {
            Assert.Equal(ReaderStatus.IsoError14443, status);
            Assert.Equal(desfireStatus, th.lastErrorCode());
            Assert.Equal(1, th.lastErrorSource());
        }

        /// <summary>
        /// A PICC-level session (PICC master key) that has created and selected application aid
        /// (DES keys, free create/delete) and authenticated with its master key.
        /// </summary>
        private static ThIso14443_4_NXP_MifareDesfire_SoftCrypto inApplication(ThIso14443_4_NXP_MifareDesfire th, uint aid)
        {
            // Authenticates at aid 0, creates the application, then authenticates inside it, so
            // callers can create and use files at once; the response buffer is thrown away.
            ThIso14443_4_NXP_MifareDesfire_SoftCrypto sc = th.softCrypto();
            using (DataBuffer resp = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, sc.authenticate(0, 0, 0));
                Assert.Equal(ErrorCode.Ok, sc.createApplication(aid, 0x0F, 0x02, 0, "", resp));
                Assert.Equal(ErrorCode.Ok, sc.authenticate(aid, 0, 0));
            }
            return sc;
        }

        [Fact]
        public void ApplicationsAreCreatedListedAndDeleted()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000101", out ReaderModule reader))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            {
                ThIso14443_4_NXP_MifareDesfire_SoftCrypto sc = th.softCrypto();
                Assert.Equal(ErrorCode.Ok, sc.getVersion(data));
                // Hex characters 28 to 41 are bytes 14 to 20 of the version data, where the 7-byte
                // uid sits.
                Assert.Equal("04DF0000000101", data.toHexString().Substring(28, 14));

                Assert.Equal(ErrorCode.Ok, sc.authenticate(0, 0, 0));
                Assert.Equal(ErrorCode.Ok, sc.createApplication(0x112233, 0x0F, 0x82, 0xE110, "DF1", data));
                // The response buffer holds the card's status byte: 00 on success, DE when the
                // same aid is created twice.
                Assert.Equal("00", data.toHexString());
                cardError(th, 0xDE, sc.createApplication(0x112233, 0x0F, 0x82, 0, "", data));
                Assert.Equal("DE", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.createApplication(0x445566, 0x0F, 0x01, 0, "", data));
                sc.getApplicationIds(data);
                // Application ids come three bytes each, low byte first: 112233 reads 332211 and
                // 445566 reads 665544.
                Assert.Equal("332211665544", data.toHexString());
                sc.getDfNames(data);
                // The name entry gives the aid and the ISO file id 0xE110 low byte first (332211,
                // 10E1) and ends with "DF1" as the ASCII bytes 44 46 31.
                Assert.Equal("33221110E103444631", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.deleteApplication(0x445566, data));
                sc.getApplicationIds(data);
                Assert.Equal("332211", data.toHexString());
                // The deleted application can no longer be selected, and the card answers A0.
                cardError(th, 0xA0, sc.selectApplication(0x445566, data));

                // Authenticates at PICC level again before the uid read and the format; after
                // formatPicc no application ids remain.
                Assert.Equal(ErrorCode.Ok, sc.authenticate(0, 0, 0));
                Assert.Equal(ErrorCode.Ok, sc.getCardUid(data));
                Assert.Equal("04DF0000000101", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.formatPicc(data));
                sc.getApplicationIds(data);
                Assert.Equal("", data.toHexString());

                // format disabled and random UID, both for good
                using (DataBuffer config = DataBuffer.fromHexString("0003"))
                    Assert.Equal(ErrorCode.Ok, sc.setConfiguration(config, data));
                // Once the configuration is set, formatPicc is refused with 9D, and the uid in the
                // version data reads as zeros.
                cardError(th, 0x9D, sc.formatPicc(data));
                sc.getVersion(data);
                Assert.Equal("00000000000000", data.toHexString().Substring(28, 14));
            }
        }

        [Fact]
        public void FilesKeepWhatIsWrittenAndBackupFilesWaitForCommit()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000201", out ReaderModule reader))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            using (DataBuffer abcd = DataBuffer.fromHexString("61626364"))
            using (DataBuffer wxyz = DataBuffer.fromHexString("7778797A"))
            {
                ThIso14443_4_NXP_MifareDesfire_SoftCrypto sc = inApplication(th, 0xA1);
                // Four files: a 32-byte standard file, a 16-byte backup file with ISO id 0xE102, a
                // linear record file of 2 records of 4 bytes and a cyclic one of 3.
                Assert.Equal(ErrorCode.Ok, sc.createStdDataFile(1, false, 0, 0, 0, 0, 0xE, 0, 32, data));
                Assert.Equal(ErrorCode.Ok, sc.createBackupDataFile(2, true, 0xE102, 0, 0, 0, 0xE, 0, 16, data));
                Assert.Equal(ErrorCode.Ok, sc.createLinearRecordFile(3, false, 0, 0, 0, 0, 0xE, 0, 4, 2, data));
                Assert.Equal(ErrorCode.Ok, sc.createCyclicRecordFile(4, false, 0, 0, 0, 0, 0xE, 0, 4, 3, data));
                sc.getFileIds(data);
                Assert.Equal("01020304", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.freeMemory(data));
                // Free memory is three bytes, low byte first: 80 0F 00 is 0x000F80, or 3968 bytes.
                Assert.Equal("800F00", data.toHexString());
                sc.getIsoFileIds(data);
                // Only file 2 was given an ISO id, so the list holds just 0xE102, low byte first.
                Assert.Equal("02E1", data.toHexString());
                sc.getFileSettings(2, data);
                // The settings end in 10 00 00, the size 16 low byte first.
                Assert.Equal("010000E0100000", data.toHexString());

                Assert.Equal(ErrorCode.Ok, sc.writeStandardData(0xA1, 0, 0, 1, 0, 4, abcd));
                Assert.Equal(ErrorCode.Ok, sc.readStandardData(0xA1, 0, 0, 1, 0, 4, 4, data));
                Assert.Equal("61626364", data.toHexString());

                // A backup file shows a write only after commit: the read before commitTransaction
                // gives zeros, and a later write dropped by abortTransaction leaves abcd in place.
                Assert.Equal(ErrorCode.Ok, sc.writeStandardData(0xA1, 0, 0, 2, 0, 0, abcd));
                sc.readStandardData(0xA1, 0, 0, 2, 0, 0, 4, data);
                Assert.Equal("00000000", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.commitTransaction(data));
                sc.writeStandardData(0xA1, 0, 0, 2, 0, 0, wxyz);
                Assert.Equal(ErrorCode.Ok, sc.abortTransaction(data));
                sc.readStandardData(0xA1, 0, 0, 2, 0, 0, 4, data);
                Assert.Equal("61626364", data.toHexString());

                // Record writes also wait for commitTransaction before readRecords sees them.
                Assert.Equal(ErrorCode.Ok, sc.writeRecord(0xA1, 0, 0, 3, 0, 0, wxyz));
                sc.commitTransaction(data);
                Assert.Equal(ErrorCode.Ok, sc.readRecords(0xA1, 0, 0, 3, 0, 0, 1, 4, data));
                Assert.Equal("7778797A", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.clearRecordFile(0xA1, 0, 0, 3, 0));
                sc.commitTransaction(data);
                // After the clear is committed the file holds no records, and readRecords fails
                // with BE.
                cardError(th, 0xBE, sc.readRecords(0xA1, 0, 0, 3, 0, 0, 1, 4, data));

                Assert.Equal(ErrorCode.Ok, sc.deleteFile(1, data));
                // After deleteFile, reading file 1 fails with F0.
                cardError(th, 0xF0, sc.readStandardData(0xA1, 0, 0, 1, 0, 0, 4, data));
            }
        }

        [Fact]
        public void AccessRightsAndCommunicationModeGuardFiles()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000301", out ReaderModule reader))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            {
                // read: key 1 enciphered; write and change: never
                ThIso14443_4_NXP_MifareDesfire_SoftCrypto sc = inApplication(th, 0xA2);
                Assert.Equal(ErrorCode.Ok, sc.createStdDataFile(1, false, 0, 3, 0xF, 0xF, 1, 0xF, 8, data));
                // With the session's key 0 the read is refused with AE; with 1 in the third
                // argument it succeeds and returns all 8 bytes of the file.
                cardError(th, 0xAE, sc.readStandardData(0xA2, 0, 0, 1, 3, 0, 0, data));
                Assert.Equal(ErrorCode.Ok, sc.readStandardData(0xA2, 0, 1, 1, 3, 0, 0, data));
                Assert.Equal(8, data.data().Length);
                // Write access is never granted, so even this call with key 1 gets 9D.
                cardError(th, 0x9D, sc.writeStandardData(0xA2, 0, 1, 1, 3, 0, data));
            }
        }

        [Fact]
        public void ValueFilesCountWithinTheirLimits()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000401", out ReaderModule reader))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            {
                ThIso14443_4_NXP_MifareDesfire_SoftCrypto sc = inApplication(th, 0xA3);
                // The 50 among the arguments is the start value; a credit of 30 leaves 50 until
                // the commit, which brings it to 80.
                Assert.Equal(ErrorCode.Ok, sc.createValueFile(3, 0, 0, 0, 0, 0, 0, 100, 50, 1, data));
                Assert.Equal(ErrorCode.Ok, sc.credit(0xA3, 0, 0, 3, 0, 30));
                sc.getValue(0xA3, 0, 0, 3, 0, out uint value);
                Assert.Equal(50u, value);
                sc.commitTransaction(data);
                sc.getValue(0xA3, 0, 0, 3, 0, out value);
                Assert.Equal(80u, value);

                Assert.Equal(ErrorCode.Ok, sc.debit(0xA3, 0, 0, 3, 0, 20));
                sc.commitTransaction(data);
                // The debit of 20 takes 80 to 60; a limited credit may give back at most that 20,
                // so 25 fails with BE and 20 restores 80.
                cardError(th, 0xBE, sc.limitedCredit(0xA3, 0, 0, 3, 0, 25));
                Assert.Equal(ErrorCode.Ok, sc.limitedCredit(0xA3, 0, 0, 3, 0, 20));
                sc.commitTransaction(data);
                sc.getValue(0xA3, 0, 0, 3, 0, out value);
                Assert.Equal(80u, value);
            }
        }

        [Fact]
        public void RecordFilesKeepTheirRecordsThroughTheFlexibleCommandSet()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000501", out ReaderModule reader))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            {
                ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto fc = th.flexSoftCrypto();
                Assert.Equal(ErrorCode.Ok, fc.authenticate(0, 0));
                Assert.Equal(ErrorCode.Ok, fc.createApplication(0, 0xB2, 0x0F, 0x01, 0, ""));
                Assert.Equal(ErrorCode.Ok, fc.selectApplication(0, 0xB2));
                // By the settings read below, linear file 4 takes 2 records and cyclic file 5
                // takes 3, each of 2 bytes.
                Assert.Equal(ErrorCode.Ok, fc.createLinearRecordFile(0, 4, 0, 0, 0, 0, 0xE, 0, 2, 2));
                Assert.Equal(ErrorCode.Ok, fc.createCyclicRecordFile(0, 5, 0, 0, 0, 0, 0xE, 0, 2, 3));
                Assert.Equal(ErrorCode.Ok, fc.authenticate(0, 0));

                foreach (string record in new[] { "AAAA", "BBBB", "CCCC" })
                    using (DataBuffer r = DataBuffer.fromHexString(record))
                    {
                        Assert.Equal(ErrorCode.Ok, fc.writeRecord(0, 5, 0, 0, r));
                        // The linear file is full after two records, so its third write (CCCC)
                        // fails, while the cyclic file accepts all three.
                        Assert.Equal(record == "CCCC" ? ReaderStatus.IsoError14443 : ErrorCode.Ok, fc.writeRecord(0, 4, 0, 0, r));
                        Assert.Equal(ErrorCode.Ok, fc.commitTransaction(0));
                    }
                Assert.Equal(ErrorCode.Ok, fc.readRecords(0, 4, 0, 0, 0, 2, data));
                Assert.Equal("AAAABBBB", data.toHexString());
                // Moving the fifth argument from 0 to 1 skips AAAA, so only BBBB comes back.
                fc.readRecords(0, 4, 0, 0, 1, 2, data);
                Assert.Equal("BBBB", data.toHexString());
                fc.readRecords(0, 5, 0, 0, 0, 2, data);
                // After three writes the cyclic file gives BBBB then CCCC, and AAAA is gone.
                Assert.Equal("BBBBCCCC", data.toHexString());
                fc.getFileSettings(0, 5, data);
                // The settings end with record size 2, at most 3 records and 2 records now, each
                // as three bytes, low byte first.
                Assert.Equal("040000E0020000030000020000", data.toHexString());

                Assert.Equal(ErrorCode.Ok, fc.clearRecordFile(0, 4, 0));
                // Abort undoes the clear, so both records read back; clearing again and committing
                // leaves none, and the read fails with BE.
                Assert.Equal(ErrorCode.Ok, fc.abortTransaction(0));
                fc.readRecords(0, 4, 0, 0, 0, 2, data);
                Assert.Equal("AAAABBBB", data.toHexString());
                fc.clearRecordFile(0, 4, 0);
                fc.commitTransaction(0);
                cardError(th, 0xBE, fc.readRecords(0, 4, 0, 0, 0, 2, data));
            }
        }

        [Fact]
        public void KeysAreCheckedAndChangedUnderTheKeySettings()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000601", out ReaderModule reader))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            using (DataBuffer oldKey = new DataBuffer(Zero16))
            using (DataBuffer newKey = new DataBuffer(Aes1))
            {
                ThIso14443_4_NXP_MifareDesfire_SoftCrypto sc = th.softCrypto();
                sc.authenticate(0, 0, 0);
                Assert.Equal(ErrorCode.Ok, sc.createApplication(0xC3, 0x0F, 0x82, 0, "", data));
                // In the new application, reader key 1 fails to authenticate with AE, while reader
                // key 2 succeeds with card key 0.
                cardError(th, 0xAE, sc.authenticate(0xC3, 1, 0));
                Assert.Equal(ErrorCode.Ok, sc.authenticate(0xC3, 2, 0));

                // Changes card key 1 from oldKey to newKey with version 7; reader key 1 holds the
                // same Aes1 bytes as newKey, so afterwards it authenticates against card key 1.
                Assert.Equal(ErrorCode.Ok, sc.changeKey(0xC3, 2, 0, 1, 7, oldKey, newKey));
                sc.getKeyVersion(1, data);
                Assert.Equal("07", data.toHexString());
                Assert.Equal(ErrorCode.Ok, sc.authenticate(0xC3, 1, 1));
                // A session on key 1 may not change key 0, and the card answers AE.
                cardError(th, 0xAE, sc.changeKey(0xC3, 1, 1, 0, 1, newKey, newKey));

                Assert.Equal(ErrorCode.Ok, sc.changeKeySettings(0xC3, 2, 0x01));
                sc.getKeySettings(data);
                // getKeySettings returns the new 0x01 followed by the 0x82 given at creation, and
                // after that change a further one is refused with 9D.
                Assert.Equal("0182", data.toHexString());
                cardError(th, 0x9D, sc.changeKeySettings(0xC3, 2, 0x0F));
            }
        }

        [Fact]
        public void SamCryptoAuthenticatesWithTheKeysOfTheReadersSam()
        {
            using (ThIso14443_4_NXP_MifareDesfire th = connect("04DF0000000701", out ReaderModule reader, "picckey=00112233445566778899AABBCCDDEEFF"))
            using (reader)
            using (DataBuffer data = new DataBuffer())
            using (DataBuffer div = new DataBuffer())
            {
                ThIso14443_4_NXP_MifareDesfire_SamCrypto sam = th.samCrypto();
                // With 2 as the first argument the call returns SamNo; every SAM call below passes
                // 1.
                Assert.Equal(ReaderStatus.SamNo, sam.getVersion(2, 0, data));
                // The tag's picckey is the same value as the samkey at 1:5:0, so authenticating
                // with entry 5, version 0 succeeds.
                Assert.Equal(ErrorCode.Ok, sam.authenticate(1, 0, 0, 0, 5, 0, div));
                Assert.Equal(ErrorCode.Ok, sam.getCardUid(1, 0, data));
                Assert.Equal("04DF0000000701", data.toHexString());

                // After the key from entry 6, version 2 goes onto the card, the key version reads
                // 02, entry 5 no longer authenticates and entry 6 does.
                Assert.Equal(ErrorCode.Ok, sam.changeKey(1, 0, 0, 5, 0, 6, 2, div));
                sam.getKeyVersion(1, 0, data);
                Assert.Equal("02", data.toHexString());
                cardError(th, 0xAE, sam.authenticate(1, 0, 0, 0, 5, 0, div));
                Assert.Equal(ErrorCode.Ok, sam.authenticate(1, 0, 0, 0, 6, 2, div));
                Assert.Equal(ErrorCode.Ok, sam.createApplication(1, 0, 0xD4, 0x0F, 0x01, 0, ""));
                sam.getApplicationIds(1, 0, data);
                Assert.Equal("D40000", data.toHexString());

                // The timeout given to setTimeout is read back unchanged by timeout().
                sam.setTimeout(250);
                Assert.Equal(250, sam.timeout());
            }
        }
    }
}
