/*
 * Tests of the ISO 15693 chip classes (NXP I-CODE SLIX, SLI-L, SLI-S, SLIX2, DNA, STM, EM, Fujitsu,
 * Infineon) and of the raw and authentication commands of ThIso15693 against the nortavio-c-api
 * stand-in: passwords, EAS, privacy, destroy and kill, page and sector protection, configuration.
 */
using System;
using NORTAVIO.TagHandler;
using Xunit;
using Pwd = NORTAVIO.TagHandler.ThIso15693_NXP.PasswordIdentifier;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another and never in parallel. These tests and
    /// any others in "Native" therefore cannot overlap while each one rewrites the field file and
    /// connects to the simulated reader.
    /// </summary>
    [Collection("Native")]
    public class Iso15693ChipTests
    {
        /// <summary>
        /// Runs an inventory, requires it to succeed and builds the handler for the first tag
        /// found. Assert.IsType checks the exact runtime type, so a handler of a subclass or of a
        /// sibling class of T fails the test instead of passing as T. Every caller disposes the
        /// returned handler through using.
        /// </summary>
        private static T firstTag<T>(ReaderModule reader) where T : ThBase
        {
            Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
            return Assert.IsType<T>(reader.hm().createTagHandler(0));
        }

        /// <summary>
        /// Turns a hex literal into a DataBuffer, for example "A5A5" into the two bytes 0xA5 0xA5.
        /// Convert.FromHexString throws FormatException on an odd length or a non-hex character, so
        /// every literal passed here must hold whole bytes.
        /// </summary>
        private static DataBuffer B(string hex) => new DataBuffer(Convert.FromHexString(hex));

        /// <summary>
        /// Reads exactly one block, starting at the given block, into data and discards the block
        /// size the handler reports. The status comes back so callers can assert success as well as
        /// the ISO error case.
        /// </summary>
        private static int read(ThBase th, ulong block, DataBuffer data) => th.readMultipleBlocks(block, 1, out ulong blockSize, data);

        [Fact]
        public void SlixPasswordsGuardEasAndAfi()
        {
            // One tag whose EAS/AFI password is 11223344 and whose EAS is already set, so the
            // first easAlarm gets an answer.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004011000005A01 type=0xE0040110 pwd-eas=11223344 eas=1");
            // Nested using blocks end innermost first, so the tag handler is disposed before the
            // reader it came from.
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_NXP_IcodeSLIX>(reader))
            {
                Assert.Equal(ErrorCode.Ok, th.easAlarm());
                // A wrong EAS/AFI password is refused with TagAuthentError. Only after the right
                // one is presented do the protect and password-write commands that follow succeed.
                Assert.Equal(ReaderStatus.TagAuthentError, th.setPassword(Pwd.EAS_AFI, B("00000000")));
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.EAS_AFI, B("11223344")));
                Assert.Equal(ErrorCode.Ok, th.passwordProtectEas());
                Assert.Equal(ErrorCode.Ok, th.passwordProtectAfi());
                // The password is changed to 55667788 and then locked, so a second write fails
                // with an ISO error, and lastIsoError returns the tag's code 0x12.
                Assert.Equal(ErrorCode.Ok, th.writePassword(Pwd.EAS_AFI, B("55667788")));
                Assert.Equal(ErrorCode.Ok, th.lockPassword(Pwd.EAS_AFI));
                Assert.Equal(ReaderStatus.IsoError, th.writePassword(Pwd.EAS_AFI, B("11223344")));
                Assert.Equal(0x12, th.lastIsoError());
                Assert.Equal(ErrorCode.Ok, th.getRandomNumber(out _));

                // From here on the password is 55667788. The old value is refused, and resetEas
                // and writeAFI, both put under the password above, stay refused until the new
                // value is presented.
                Assert.Equal(ReaderStatus.TagAuthentError, th.setPassword(Pwd.EAS_AFI, B("11223344")));
                Assert.Equal(ReaderStatus.TagAuthentError, th.resetEas());
                Assert.Equal(ReaderStatus.TagAuthentError, th.writeAFI(0x07));
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.EAS_AFI, B("55667788")));
                Assert.Equal(ErrorCode.Ok, th.resetEas());
                // With EAS reset the tag no longer answers the alarm command, which the handler
                // reports as NoTag.
                Assert.Equal(ReaderStatus.NoTag, th.easAlarm());
                // After lockEas the EAS state can no longer be changed, so setEas fails with an
                // ISO error.
                Assert.Equal(ErrorCode.Ok, th.lockEas());
                Assert.Equal(ReaderStatus.IsoError, th.setEas());
            }
        }

        [Fact]
        public void SlixLPrivacyHidesTheTagAndDestroyEndsIt()
        {
            // Only the privacy and destroy passwords are configured; this tag accepts the EAS/AFI
            // password presented first.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004011000005A02 type=0xE0040310 pwd-privacy=0A0B0C0D pwd-destroy=01020304");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_NXP_IcodeSLIX_L>(reader))
            {
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.EAS_AFI, B("00000000")));
                Assert.Equal(ErrorCode.Ok, th.passwordProtectEas());
                Assert.Equal(ErrorCode.Ok, th.passwordProtectAfi());
                Assert.Equal(ErrorCode.Ok, th.writeEasId(B("A5A5")));
                Assert.Equal(ErrorCode.Ok, th.getRandomNumber(out _));
                // enablePrivacy needs the privacy password to have been presented, so it fails
                // until setPassword(Pwd.Privacy) has succeeded.
                Assert.Equal(ReaderStatus.TagAuthentError, th.enablePrivacy());
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Privacy, B("0A0B0C0D")));
                Assert.Equal(ErrorCode.Ok, th.enablePrivacy());
                // In privacy mode the tag answers neither inventory nor the addressed
                // destroy-password command, both reported as NoTag. Presenting the privacy
                // password again brings it back into inventory.
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
                Assert.Equal(ReaderStatus.NoTag, th.setPassword(Pwd.Destroy, B("01020304")));
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Privacy, B("0A0B0C0D")));
                Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
                // The EAS/AFI password was presented before privacy mode, yet the protected AFI
                // and EAS commands are refused now.
                Assert.Equal(ReaderStatus.TagAuthentError, th.writeAFI(0x07));
                Assert.Equal(ReaderStatus.TagAuthentError, th.setEas());

                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Destroy, B("01020304")));
                // destroy succeeds only after the destroy password, and it removes the tag for
                // good: the next inventory finds nothing.
                Assert.Equal(ErrorCode.Ok, th.destroy());
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void SlixSPagesNeedTheirPasswords()
        {
            // Eight blocks, of which the first two hold data (block 0 is 11111111, block 1 is
            // 22222222). The tag also has separate read and write passwords and the EPC that
            // readEpc must return.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004011000005A03 type=0xE0040210 blocks=8 data=1111111122222222 " +
                                                 "pwd-read=0000AAAA pwd-write=0000BBBB epc=3034257BF7194E4000001A85");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_NXP_IcodeSLIX_S>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Read, B("0000AAAA")));
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Write, B("0000BBBB")));
                // Page 0 is made read- and write-protected by the read password, and its condition
                // is locked. A later attempt to make the page public therefore fails with an ISO
                // error.
                Assert.Equal(ErrorCode.Ok, th.protectPage(0, ThIso15693_NXP.ProtectionStatus.ReadWriteProtectedByReadPwd));
                Assert.Equal(ErrorCode.Ok, th.lockPageProtectionCondition(0));
                Assert.Equal(ReaderStatus.IsoError, th.protectPage(0, ThIso15693_NXP.ProtectionStatus.Public));
                // Asks for the status of blocks 3 and 4. Block 3 reports 5 and block 4 reports 0,
                // so page 0 covers block 3 but not block 4, which is why block 4 still reads later
                // without the password.
                Assert.Equal(ErrorCode.Ok, th.getMultipleBlockProtectionStatus(3, 2, data));
                Assert.Equal(new byte[] { 5, 0 }, data.data());
                // The read password presented above is still in force, so block 1 of the protected
                // page returns its configured value.
                Assert.Equal(ErrorCode.Ok, read(th, 1, data));
                Assert.Equal("22222222", data.toHexString());

                // A wrong read password fails and also ends the earlier read access: block 1 now
                // gives an ISO error with code 0x15, while block 4, outside page 0, still reads.
                Assert.Equal(ReaderStatus.TagAuthentError, th.setPassword(Pwd.Read, B("00000000")));
                Assert.Equal(ReaderStatus.IsoError, read(th, 1, data));
                Assert.Equal(0x15, th.lastIsoError());
                Assert.Equal(ErrorCode.Ok, read(th, 4, data));
                // passwordProtection is refused in this state, but the EPC is read without any
                // password and matches the tag line.
                Assert.Equal(ReaderStatus.TagAuthentError, th.passwordProtection(true));
                Assert.Equal(ErrorCode.Ok, th.readEpc(data));
                Assert.Equal("3034257BF7194E4000001A85", data.toHexString());

                // Once the AFI is put under the EAS/AFI password, a wrong password and writeAFI
                // are both refused. destroySLI_S, after the destroy password, then removes the tag
                // from inventory.
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.EAS_AFI, B("00000000")));
                Assert.Equal(ErrorCode.Ok, th.passwordProtectAfi());
                Assert.Equal(ReaderStatus.TagAuthentError, th.setPassword(Pwd.EAS_AFI, B("11111111")));
                Assert.Equal(ReaderStatus.TagAuthentError, th.writeAFI(0x07));
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Destroy, B("00000000")));
                Assert.Equal(ErrorCode.Ok, th.destroySLI_S());
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void Slix2ProtectionPointerSplitsTheMemory()
        {
            // 32 signature bytes as 64 hex characters; readSignature must return them unchanged.
            string signature = "00112233445566778899AABBCCDDEEFF00112233445566778899AABBCCDDEEFF";
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004011000005A04 type=0xE0040108 blocks=8 pwd-write=CAFE0001 " +
                                                 "features=01020304 signature=" + signature);
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_NXP_IcodeSLIX2>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                Assert.Equal(ErrorCode.Ok, th.readSignature(data));
                Assert.Equal(signature, data.toHexString());
                Assert.Equal(ErrorCode.Ok, th.setPassword(Pwd.Write, B("CAFE0001")));
                // Sets the protection pointer to block 4 with condition byte 0x20, and
                // getSystemInformation reports both values back. The features=01020304 of the tag
                // line come back as the four feature flags 1, 2, 3 and 4.
                Assert.Equal(ErrorCode.Ok, th.protectPage(4, 0x20));
                ThIso15693_NXP.SystemInfo info = new ThIso15693_NXP.SystemInfo();
                Assert.Equal(ErrorCode.Ok, th.getSystemInformation(info));
                Assert.Equal(4UL, info.protectionPointerAddress());
                Assert.Equal(0x20, info.protectionPointerConditions());
                Assert.Equal(new ulong[] { 1, 2, 3, 4 }, info.featureFlags());

                // Without a valid write password, block 5 above the pointer cannot be written,
                // while block 3 below it can. passwordProtection is refused as well.
                Assert.Equal(ReaderStatus.TagAuthentError, th.setPassword(Pwd.Write, B("00000000")));
                Assert.Equal(ReaderStatus.IsoError, th.writeMultipleBlocks(5, 1, 4, B("01020304")));
                Assert.Equal(ErrorCode.Ok, th.writeMultipleBlocks(3, 1, 4, B("01020304")));
                Assert.Equal(ReaderStatus.TagAuthentError, th.passwordProtection(true));
            }
        }

        [Fact]
        public void DnaAuthenticatesWithTheReadersAesKey()
        {
            // key0 is the AES key the tag checks, config holds config block 0, and signature is
            // the value readSignature must return.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004011000005A05 type=0xE0040118 key0=000102030405060708090A0B0C0D0E0F config=A1A2A3A4 signature=5167");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_NXP_IcodeDNA>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                // The reader's slot 0 first gets a key that differs from the tag's key0 only in
                // its last byte (00 instead of 0F), so authenticate fails. After the matching key
                // is written to the same slot, it succeeds.
                string challenge = "11223344556677889900";
                KeyAes key = new KeyAes();
                key.setKey(Convert.FromHexString("000102030405060708090A0B0C0D0E00"));
                Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyUcodeDna(key, 0, false));
                Assert.Equal(ReaderStatus.TagAuthentError, th.authenticate(0, 0, 0, 128, B("0000" + challenge), data));

                key.setKey(Convert.FromHexString("000102030405060708090A0B0C0D0E0F"));
                Assert.Equal(ErrorCode.Ok, reader.keyManagement().writeTagAuthentKeyUcodeDna(key, 0, false));
                Assert.Equal(ErrorCode.Ok, th.authenticate(0, 0, 0, 128, B("0000" + challenge), data));
                // The response starts with 96C5 and ends with the challenge sent. Sending
                // challenge and then calling readBuffer gives a buffer that ends with the same
                // challenge.
                Assert.StartsWith("96C5", data.toHexString());
                Assert.EndsWith(challenge, data.toHexString());
                Assert.Equal(ErrorCode.Ok, th.challenge(0, 0, 0, 128, B("0000" + challenge)));
                Assert.Equal(ErrorCode.Ok, th.readBuffer(data));
                Assert.EndsWith(challenge, data.toHexString());

                // Writes config block 1, then reads two blocks from block 0. The result is block 0
                // from the tag line followed by the written block: A1A2A3A4 then 0A0B0C0D.
                Assert.Equal(ErrorCode.Ok, th.writeConfig(1, B("0A0B0C0D")));
                Assert.Equal(ErrorCode.Ok, th.readConfig(0, 2, data));
                Assert.Equal("A1A2A3A40A0B0C0D", data.toHexString());
                Assert.Equal(ErrorCode.Ok, th.passwordProtectEas());
                Assert.Equal(ErrorCode.Ok, th.passwordProtectAfi());
                Assert.Equal(ErrorCode.Ok, th.writeEasId(B("A5A5")));
                Assert.Equal(ErrorCode.Ok, th.getRandomNumber(out _));
                Assert.Equal(ErrorCode.Ok, th.readSignature(data));
                Assert.Equal("5167", data.toHexString());
                // As on the SLIX2, the protection pointer and its condition set here show up in
                // the system information.
                Assert.Equal(ErrorCode.Ok, th.protectPage(4, 0x20));
                ThIso15693_NXP.SystemInfo info = new ThIso15693_NXP.SystemInfo();
                Assert.Equal(ErrorCode.Ok, th.getSystemInformation(info));
                Assert.Equal((4UL, 0x20), (info.protectionPointerAddress(), info.protectionPointerConditions()));
                // After pickRandomId the existing handler's getSystemInformation gets NoTag. A new
                // inventory builds a handler whose UID differs from the one in the tag line.
                Assert.Equal(ErrorCode.Ok, th.pickRandomId());
                Assert.Equal(ReaderStatus.NoTag, th.getSystemInformation(info));
                using (ThBase renamed = firstTag<ThIso15693_NXP_IcodeDNA>(reader))
                    Assert.NotEqual("E004011000005A05", renamed.iddToHexString());
            }
        }

        [Fact]
        public void StmKillCodeKillsTheTag()
        {
            // The configured kill code 5A5A is replaced before the kill.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E002200000005A06 type=0xE0022000 kill=5A5A");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_STM_LRI2K>(reader))
            {
                // Kill code 1234 is written and locked, so writing 5678 fails with an ISO error.
                // kill then works only with 1234 and no longer with 5A5A.
                Assert.Equal(ErrorCode.Ok, th.writeKill(B("1234")));
                Assert.Equal(ErrorCode.Ok, th.lockKill());
                Assert.Equal(ReaderStatus.IsoError, th.writeKill(B("5678")));
                Assert.Equal(ReaderStatus.TagAuthentError, th.kill(B("5A5A")));
                Assert.Equal(ErrorCode.Ok, th.kill(B("1234")));
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void StmSectorNeedsItsPassword()
        {
            // 64 blocks, with password 1 set to 01020304.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E002020000005A07 type=0xE00202C0 blocks=64 pwd-1=01020304");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_STM_M24LR64R>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                // sector lock, reads and writes with password 1
                Assert.Equal(ErrorCode.Ok, th.lockSectorPassword(1, 0x0B));
                // With sector 1 locked, block 32 fails with ISO error 0x15 while block 31 still
                // reads, so on this tag sector 1 begins at block 32.
                Assert.Equal(ReaderStatus.IsoError, read(th, 32, data));
                Assert.Equal(0x15, th.lastIsoError());
                Assert.Equal(ErrorCode.Ok, read(th, 31, data));
                Assert.Equal(ReaderStatus.TagAuthentError, th.presentSectorPassword(ThIso15693_STM.PasswordNumber.Password1, B("00000000")));

                // With password 1 presented, block 32 can be written and read back.
                Assert.Equal(ErrorCode.Ok, th.presentSectorPassword(ThIso15693_STM.PasswordNumber.Password1, B("01020304")));
                Assert.Equal(ErrorCode.Ok, th.writeMultipleBlocks(32, 1, 4, B("01020304")));
                Assert.Equal(ErrorCode.Ok, read(th, 32, data));
                // Password 1 is changed to 0A0B0C0D. Locking sector 1 a second time then fails
                // with ISO error code 0x11.
                Assert.Equal(ErrorCode.Ok, th.writeSectorPassword(ThIso15693_STM.PasswordNumber.Password1, B("0A0B0C0D")));
                Assert.Equal(ReaderStatus.IsoError, th.lockSectorPassword(1, 0x01));
                Assert.Equal(0x11, th.lastIsoError());
            }

            // each documented access value and password number builds its own status byte
            var statuses = new System.Collections.Generic.HashSet<byte>();
            // createSectorSecurityStatus is static, so it runs here without a connected reader.
            // The set drops duplicates, so the expected count of 20 checks how many different
            // bytes the five access values and every PasswordNumber member produce together; two
            // pairs giving the same byte would lower it.
            foreach (uint rw in new uint[] { 0, 2, 4, 8, 9 })
                foreach (ThIso15693_STM.PasswordNumber number in Enum.GetValues<ThIso15693_STM.PasswordNumber>())
                    statuses.Add(ThIso15693_STM_M24LR64R.createSectorSecurityStatus(rw, number));
            Assert.Equal(20, statuses.Count);
        }

        [Fact]
        public void Lris2kPasswordsGuardItsMemoryAreaAndKillCode()
        {
            // 64 blocks, with password 2 set to 01020304.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E002028000005A0D type=0xE0020280 blocks=64 pwd-2=01020304");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_STM_LRIS2K>(reader))
            using (DataBuffer data = new DataBuffer())
            {
                // the area of block 40 read and written with password 2
                Assert.Equal(ErrorCode.Ok, th.lockMemoryArea(40, 0x13));
                // Once lockMemoryArea(40, 0x13) has run, reading block 40 fails until password 2
                // is presented, and then it succeeds.
                Assert.Equal(ReaderStatus.IsoError, read(th, 40, data));
                Assert.Equal(ErrorCode.Ok, th.presentPassword(ThIso15693_STM.PasswordNumber.Password2, B("01020304")));
                Assert.Equal(ErrorCode.Ok, read(th, 40, data));
                // Password 2 is changed, then locked with 0x01, so writing it again fails with an
                // ISO error.
                Assert.Equal(ErrorCode.Ok, th.writePassword(ThIso15693_STM.PasswordNumber.Password2, B("0A0B0C0D")));
                Assert.Equal(ErrorCode.Ok, th.lockPassword(ThIso15693_STM.PasswordNumber.Password2, 0x01));
                Assert.Equal(ReaderStatus.IsoError, th.writePassword(ThIso15693_STM.PasswordNumber.Password2, B("01020304")));

                // The kill code is written and locked with 0x01, so a second write fails; kill
                // with the written code removes the tag from inventory.
                Assert.Equal(ErrorCode.Ok, th.writeKill(B("1234")));
                Assert.Equal(ErrorCode.Ok, th.lockKill(0x01));
                Assert.Equal(ReaderStatus.IsoError, th.writeKill(B("5678")));
                Assert.Equal(ErrorCode.Ok, th.kill(B("1234")));
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void StmEnergyHarvestingConfiguration()
        {
            // The configuration byte starts at 01.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E002050000005A08 type=0xE00205C0 cfg=01");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_STM_M24LRxxER>(reader))
            {
                // The energy-harvesting enable value starts at 0. After setRstEHEn(true),
                // writeEHCfg(0x02) and writeDOCfg(true), the configuration reads 0x0A and the
                // enable value reads 0x06.
                Assert.Equal(ErrorCode.Ok, th.checkEHEn(out byte eh));
                Assert.Equal(0, eh);
                Assert.Equal(ErrorCode.Ok, th.setRstEHEn(true));
                Assert.Equal(ErrorCode.Ok, th.writeEHCfg(0x02));
                Assert.Equal(ErrorCode.Ok, th.writeDOCfg(true));
                Assert.Equal(ErrorCode.Ok, th.readCfg(out byte cfg));
                Assert.Equal(0x0A, cfg);
                th.checkEHEn(out eh);
                Assert.Equal(0x06, eh);
            }
        }

        [Fact]
        public void Em4034TogglesEasWithItsPassword()
        {
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E016000000005A09 type=0xE0160004 pwd-eas=01020304");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_EM_EM4034>(reader))
            {
                // login takes the configured EAS password. toggleEas takes its own password
                // argument and refuses one that differs in the last byte.
                Assert.Equal(ErrorCode.Ok, th.login(B("01020304")));
                Assert.Equal(ReaderStatus.TagAuthentError, th.toggleEas(B("01020300")));
                Assert.Equal(ErrorCode.Ok, th.toggleEas(B("01020304")));
            }
        }

        [Fact]
        public void FujitsuEasAndKill()
        {
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E008010000005A0A type=0xE0080001");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_Fujitsu_MB89R1xx>(reader))
            {
                // While EAS is not set, the tag does not answer eas() and the handler reports
                // NoTag. After writeEas(true) it answers, and kill then removes it from inventory.
                Assert.Equal(ReaderStatus.NoTag, th.eas());
                Assert.Equal(ErrorCode.Ok, th.writeEas(true));
                Assert.Equal(ErrorCode.Ok, th.eas());
                Assert.Equal(ErrorCode.Ok, th.kill());
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
            }
        }

        [Fact]
        public void InfineonReadsWritesAndStaysQuiet()
        {
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E005000000005A0B type=0xE005FFFF blocks=8");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693_Infineon_Myd>(reader))
            using (DataBuffer security = new DataBuffer())
            using (DataBuffer data = new DataBuffer())
            {
                // Writes one 4-byte block at block 2 and reads it back. read returns the block
                // security status in security and the block contents in data, separately.
                Assert.Equal(ErrorCode.Ok, th.write(2, 1, 4, B("01020304")));
                Assert.Equal(ErrorCode.Ok, th.read(2, 1, out ulong blockSize, security, data));
                Assert.Equal("01020304", data.toHexString());
                // writeByte is not supported by this handler, and the reader's lastError holds the
                // same code afterwards.
                Assert.Equal(ErrorCode.FunctionNotSupported, th.writeByte(2, 1));
                Assert.Equal(ErrorCode.FunctionNotSupported, reader.lastError());
                // With the advanced quiet bit set, the tag stays out of inventory but still takes
                // the addressed command that clears the bit; after that it answers inventory
                // again.
                Assert.Equal(ErrorCode.Ok, th.setAdvancedQuietBit(true));
                Assert.Equal(ReaderStatus.NoTag, reader.hm().inventory());
                Assert.Equal(ErrorCode.Ok, th.setAdvancedQuietBit(false));
                Assert.Equal(ErrorCode.Ok, reader.hm().inventory());
            }
        }

        [Fact]
        public void RawRequestsAndManufacturer()
        {
            // With no type in the tag line, the handler built is exactly ThIso15693. The
            // manufacturer code 04 in the UID's second byte is reported as NXP.
            FieldFile.Write(FieldFile.UsbReader, "tag iso15693 uid=E004011000005A0C blocks=8");
            using (ReaderModule reader = FieldFile.Connect())
            using (var th = firstTag<ThIso15693>(reader))
            using (DataBuffer rsp = new DataBuffer())
            {
                Assert.Equal("NXP", th.manufacturerName());
                th.setTransparentResponseTimeout(5000);
                // The UID as sent over the air, bytes in reverse order: E004011000005A0C becomes
                // 0C5A0000100104E0.
                string uid = "0C5A0000100104E0";
                // Flags 22 (addressed, high data rate) with command 21, write single block, for
                // block 01 and data CAFEBABE; the tag answers with the single flags byte 00. In
                // each call here the second argument equals the response length in bits: 8 for one
                // byte, 48 for six, 16 for two.
                Assert.Equal(ErrorCode.Ok, th.transparentCommand(0, 8, 0, 0, 8, B("2221" + uid + "01CAFEBABE"), rsp));
                Assert.Equal("00", rsp.toHexString());
                // Flags 62 add the option flag to read single block (20) of block 01. The answer
                // is flags 00, then block security status 00, then the CAFEBABE written above.
                Assert.Equal(ErrorCode.Ok, th.transparentCommand(0, 48, 0, 0, 8, B("6220" + uid + "01"), rsp));
                Assert.Equal("0000CAFEBABE", rsp.toHexString());
                // Custom command A0 with manufacturer code 04 and no UID (flags 02) is answered
                // with error flag 01 and error code 01. The handler reports this as IsoError and
                // still fills rsp.
                Assert.Equal(ReaderStatus.IsoError, th.transparentCommand(0, 16, 0, 0, 8, B("02A004"), rsp));
                Assert.Equal("0101", rsp.toHexString());
            }
        }
    }
}
