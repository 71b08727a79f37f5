/*
 * Tests of Config through the library's classes against the nortavio-c-api stand-in: named
 * parameters in the module's copy and the reader's RAM and EEPROM, pages, profiles, the reader
 * login and configuration files. ModuleReader connects to a reader of its own for each test.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Builds the field line for one USB reader and connects to it by device id.
    /// </summary>
    internal static class ModuleReader
    {
        /// <summary>
        /// For 0x00A40101 this gives "reader usb=00A40101 type=0x0105 serial=SIM-A40101 " with keys
        /// empty. The usb id is padded to eight hex digits; the serial is not padded.
        /// </summary>
        internal static string Line(uint deviceId, string keys = "")
        {
            return $"reader usb={deviceId:X8} type=0x0105 serial=SIM-{deviceId:X} {keys}";
        }

        /// <summary>
        /// Writes a field file with one USB reader (its extra keys and lines below it) and connects to it.
        /// </summary>
        internal static ReaderModule Connect(uint deviceId, string keys = "", params string[] lines)
        {
            FieldFile.Write(new[] { Line(deviceId, keys) }.Concat(lines).ToArray());
            return FieldFile.Connect(deviceId);
        }
    }

    /// <summary>
    /// Shares the Native collection because each test rewrites the field.
    /// </summary>
    [Collection("Native")]
    public class ConfigTests
    {
        /// <summary>
        /// This parameter lives on page 3; in these tests its value from the reader starts at 8.
        /// </summary>
        private const string Power = "AirInterface.Antenna.HF.No1.OutputPower";

        [Fact]
        public void ParametersAreSetInTheCopyAndChangedInTheReader()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40101))
            {
                Config config = reader.config();
                // setConfigPara changes only the module's copy. Reloading page 3 from the reader
                // brings back 8, which shows the 12 never reached the reader.
                Assert.Equal(ErrorCode.Ok, config.setConfigPara(Power, (byte)12, false));
                Assert.Equal(ErrorCode.Ok, config.getConfigPara(Power, out byte power, false));
                Assert.Equal(12, power);
                config.readConfigurationPage(3, false);
                config.getConfigPara(Power, out power, false);
                Assert.Equal(8, power);

                // changeConfigPara writes both the copy and the reader, so 20 survives the reload.
                // The location selected by true still holds 8, so only the selected location
                // changed.
                Assert.Equal(ErrorCode.Ok, config.changeConfigPara(Power, (byte)20, false));
                config.readConfigurationPage(3, false);
                config.getConfigPara(Power, out power, false);
                Assert.Equal(20, power);
                config.getConfigPara(Power, out power, true);
                Assert.Equal(8, power);

                config.changeConfigPara("AirInterface.Antenna.HF.No1.Enable", false);
                config.readConfigurationPage(3);
                Assert.Equal(ErrorCode.Ok, config.getConfigPara("AirInterface.Antenna.HF.No1.Enable", out bool enabled));
                Assert.False(enabled);
                config.setConfigPara("AirInterface.TimeLimit", 5000u);
                Assert.Equal(ErrorCode.Ok, config.getConfigPara("AirInterface.TimeLimit", out uint limit));
                Assert.Equal(5000u, limit);
                // A DataBuffer carries raw bytes both in and out.
                using (DataBuffer ip = new DataBuffer(new byte[] { 10, 0, 0, 7 }))
                using (DataBuffer read = new DataBuffer())
                {
                    config.changeConfigPara("HostInterface.LAN.IPv4.IP_Address", ip);
                    Assert.Equal(ErrorCode.Ok, config.getConfigPara("HostInterface.LAN.IPv4.IP_Address", read));
                    Assert.Equal(new byte[] { 10, 0, 0, 7 }, read.data());
                }
                Assert.Equal(ErrorCode.Ok, config.setConfigPara("HostInterface.LAN.Hostname", "6C6962"));
                Assert.Equal(ErrorCode.Ok, config.getConfigPara("HostInterface.LAN.Hostname", out string name));
                Assert.Equal("lib", name);
                config.getConfigPara("HostInterface.LAN.IPv4.IP_Address", out string ipText);
                Assert.Equal("0A000007", ipText);
            }
        }

        [Fact]
        public void WrongParametersAndPagesAreRefused()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40102))
            {
                Config config = reader.config();
                // An unknown name and a known name read as the wrong type both give
                // ConfigParameter.
                Assert.Equal(ErrorCode.ConfigParameter, config.getConfigPara("No.Such.Parameter", out byte _));
                Assert.Equal(ErrorCode.ConfigParameter, config.getConfigPara(Power, out bool _));
                // 300 does not fit the byte-sized power parameter.
                Assert.Equal(ErrorCode.CommandParameter, config.setConfigPara(Power, 300u));
                // "6C6" has an odd number of hex digits, so it is refused as hex text.
                Assert.Equal(ErrorCode.WrpInvalidHexStr, config.setConfigPara("HostInterface.LAN.Hostname", "6C6"));
                using (DataBuffer shortIp = new DataBuffer(new byte[] { 10, 0 }))
                    Assert.Equal(ErrorCode.CommandParameter, config.setConfigPara("HostInterface.LAN.IPv4.IP_Address", shortIp));
                // Page 64 lies past the range the module accepts.
                Assert.Equal(ErrorCode.WrpIndexOutOfRange, config.readConfigurationPage(64));
                Assert.Equal(ErrorCode.ConfigMemNotAvailable, config.writeConfigurationPage(5));
                // 7 is cast to ReaderResetMode and is refused as a reset mode.
                Assert.Equal(ErrorCode.CommandParameter, config.resetCompleteConfiguration((ReaderResetMode)7));
                ReaderModule gone = new ReaderModule(RequestMode.Iso15693Mode);
                Config goneConfig = gone.config();
                gone.Dispose();
                // On a disposed module, hasConfigPara throws instead of returning false.
                Assert.Throws<UnexpectedReturnValueFromNativeMethodException>(() => goneConfig.hasConfigPara(Power, new ConfigParamInfo()));
            }
        }

        [Fact]
        public void PagesMoveBetweenTheCopyAndTheReader()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40103))
            {
                Config config = reader.config();
                config.setConfigPara(Power, (byte)30, true);
                Assert.Equal(ErrorCode.Ok, config.writeConfigurationPage(3, true));
                config.setConfigPara("AirInterface.TimeLimit", 77u, true);
                Assert.Equal(ErrorCode.Ok, config.applyConfiguration(true));
                config.setConfigPara(Power, (byte)31, false);
                Assert.Equal(ErrorCode.Ok, config.writeCompleteConfiguration(false));
                Assert.Equal(ErrorCode.Ok, config.readCompleteConfiguration(true));
                config.getConfigPara(Power, out byte power, true);
                config.getConfigPara("AirInterface.TimeLimit", out uint limit, true);
                Assert.Equal((30, 77u), (power, limit));

                // After page 3 at the true location is reset, a read with the default location
                // shows 8.
                Assert.Equal(ErrorCode.Ok, config.resetConfigurationPage(3, true));
                config.readCompleteConfiguration();
                config.getConfigPara(Power, out power);
                Assert.Equal(8, power);
                // The Ram reset brings the false location's power back from 31 to 8.
                Assert.Equal(ErrorCode.Ok, config.resetCompleteConfiguration(ReaderResetMode.Ram));
                config.readCompleteConfiguration(false);
                config.getConfigPara(Power, out power, false);
                Assert.Equal(8, power);
                Assert.Equal(ErrorCode.Ok, config.resetCompleteConfiguration());
            }
        }

        [Fact]
        public void EachProfileHasItsOwnConfiguration()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40104))
            {
                Config config = reader.config();
                // Each profile keeps its own values: 2 in profile 1, the default 8 in profile 0.
                Assert.Equal(ErrorCode.Ok, config.setConfigurationProfile(1));
                config.changeConfigPara(Power, (byte)2);
                config.setConfigurationProfile(0);
                config.readCompleteConfiguration();
                config.getConfigPara(Power, out byte power);
                Assert.Equal(8, power);
                config.setConfigurationProfile(1);
                config.readCompleteConfiguration();
                config.getConfigPara(Power, out power);
                Assert.Equal(2, power);
                // Profile 4 is refused.
                Assert.Equal(ErrorCode.CommandParameter, config.setConfigurationProfile(4));
            }
        }

        [Fact]
        public void ReadersWithoutSerialKeepTheirOwnConfiguration()
        {
            // Both readers lack a serial key, yet a change on the first does not reach the second.
            FieldFile.Write("reader usb=00A40105 type=0x0105", "reader usb=00A40106 type=0x0105");
            using (ReaderModule first = FieldFile.Connect(0x00A40105))
            using (ReaderModule second = FieldFile.Connect(0x00A40106))
            {
                Assert.Equal(ErrorCode.Ok, first.config().changeConfigPara(Power, (byte)2));
                second.config().readCompleteConfiguration();
                second.config().getConfigPara(Power, out byte power);
                Assert.Equal(8, power);
            }
        }

        [Fact]
        public void APasswordReaderNeedsTheLogin()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40105, "password=1234ABCD"))
            {
                Config config = reader.config();
                // Reading the configuration needs a login first.
                Assert.Equal(ReaderStatus.EepromLoginRequest, config.readCompleteConfiguration());
                Assert.Equal(ReaderStatus.EepromLoginError, config.readerLogin("00000000"));
                // The login accepts lowercase hex for the uppercase password in the field line.
                Assert.Equal(ErrorCode.Ok, config.readerLogin("1234abcd"));
                Assert.Equal(ErrorCode.Ok, config.readCompleteConfiguration());
            }
        }

        [Fact]
        public void FilesHoldTheConfiguration()
        {
            // GetTempFileName creates empty files, which the finally block deletes even when a
            // test step fails.
            string copy = Path.GetTempFileName(), readerCfg = Path.GetTempFileName();
            try
            {
                using (ReaderModule reader = ModuleReader.Connect(0x00A40106))
                {
                    Config config = reader.config();
                    config.changeConfigPara(Power, (byte)40);
                    Assert.Equal(ErrorCode.Ok, config.serializeToFile(copy, new CustomXmlData("Tool", "1.2", "a <b> & c")));
                    Assert.Equal(ErrorCode.Ok, config.transferReaderCfgToXmlFile(readerCfg));
                    // After the persistent reset, power 40 can only come from the file the second
                    // module deserializes.
                    config.resetCompleteConfiguration(ReaderResetMode.Persistent);

                    using (ReaderModule other = ModuleReader.Connect(0x00A40106))
                    {
                        CustomXmlData data = new CustomXmlData();
                        Assert.Equal(ErrorCode.Ok, other.config().deserializeFromFile(copy, data));
                        Assert.Equal(("Tool", "1.2", "a <b> & c"), (data.programName(), data.programVersion(), data.comment()));
                        other.config().getConfigPara(Power, out byte power);
                        Assert.Equal(40, power);
                    }
                    // Writing the XML file back into the reader restores 40 on page 3.
                    Assert.Equal(ErrorCode.Ok, config.transferXmlFileToReaderCfg(readerCfg));
                    config.readConfigurationPage(3);
                    config.getConfigPara(Power, out byte restored);
                    Assert.Equal(40, restored);

                    // A missing file gives FileRead.
                    Assert.Equal(ErrorCode.FileRead, config.deserializeFromFile(copy + ".missing", new CustomXmlData()));
                    File.WriteAllText(copy, "<Other/>");
                    // An XML file whose root is not a reader configuration gives WrpCorruptedData.
                    Assert.Equal(ErrorCode.WrpCorruptedData, config.transferXmlFileToReaderCfg(copy));
                }
            }
            finally
            {
                File.Delete(copy);
                File.Delete(readerCfg);
            }
        }

        [Fact]
        public void HasConfigParaTellsWhereAParameterLives()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40107))
            {
                ConfigParamInfo info = new ConfigParamInfo();
                Assert.True(reader.config().hasConfigPara("AirInterface.TimeLimit", info));
                // The time limit sits on page 3 at byte 4 and is 4 bytes long, the size of the
                // uint it holds.
                Assert.Equal((3UL, 4UL, 4UL), (info.page(), info.startByte(), info.byteLength()));
                Assert.True(reader.config().hasConfigPara("AirInterface.Antenna.HF.No1.Enable", info));
                Assert.True(info.isBool());
                // A failed lookup leaves the info invalid, even though the earlier lookups filled
                // it.
                Assert.False(reader.config().hasConfigPara("No.Such.Parameter", info));
                Assert.False(info.isValid());
            }
        }
    }
}
