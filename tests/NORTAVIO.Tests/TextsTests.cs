/*
 * Tests of the text and lookup functions through the library's classes against the
 * nortavio-c-api stand-in: manufacturer and mask designer names, the library's versions and the
 * reader information report written from the record's sections.
 */
using NORTAVIO.Utility;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class TextsTests
    {
        [Fact]
        public void CodesHaveNames()
        {
            Assert.Equal("NXP Semiconductors", Iec7816_MfrCode.toString(Iec7816_MfrCode.Nxp));
            Assert.Equal("Unknown manufacturer (0x7F)", Iec7816_MfrCode.toString(0x7F));
            Assert.Equal("Impinj", EpcC1G2_MaskDesignerId.toString(EpcC1G2_MaskDesignerId.Impinj));
            Assert.Equal("Unknown mask designer (99)", EpcC1G2_MaskDesignerId.toString(99));
        }

        [Fact]
        public void LibInfoDescribesTheLibrary()
        {
            string version = $"{LibInfo.libVersionMajor()}.{LibInfo.libVersionMinor()}.{LibInfo.libVersionDevel()}";
            Assert.Equal($"nortavio-c-api {version} (stand-in)", LibInfo.libVersion());
            Assert.NotEmpty(LibInfo.libVersionRevision());
            Assert.StartsWith("glibc 2.", LibInfo.getDependentLibVersions());
            Assert.True(LibInfo.evaluateLibDependencies());
        }

        [Fact]
        public void ReportSectionsComeFromTheRecord()
        {
            ReaderInfo info = new ReaderInfo();
            ref Native_NORTAVIO_ReaderInfo record = ref info.internalReaderInfo();
            record.m_ioCap.m_isValid = true;
            record.m_ioCap.m_noOfInputs = 2;
            record.m_ioCap.m_noOfOutputs = 3;
            record.m_wlanInfo.m_isIpAddressValid = true;
            record.m_wlanInfo.m_ipAddressV4.m_array = new byte[] { 192, 168, 4, 1 };
            Assert.Equal("Inputs: 2, outputs: 3, relays: 0\n", info.ioCap().toReport());
            Assert.Equal("WLAN IPv4 address: 192.168.4.1\n", info.wlanInfo().toReport());
            Assert.Equal("", info.lanInfo().toReport());
            Assert.Equal("", info.osFw().toReport());

            FieldFile.Write(FieldFile.UsbReader);
            using (ReaderModule reader = FieldFile.Connect())
            {
                string report = reader.info().getReport();
                Assert.Contains("Reader type: HF USB Reader (simulated)\n", report);
                Assert.Contains("Device ID: 0001E240\n", report);
                Assert.Equal("USB firmware: 1.0.0\nUSB hardware type: 0x00\n", reader.info().usbFw().toReport());
            }
        }
    }
}
