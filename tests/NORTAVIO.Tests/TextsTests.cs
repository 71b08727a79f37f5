/*
 * Tests of the text and lookup functions through the library's classes against the
 * nortavio-c-api stand-in: the names of codes, the library's version and the reader information
 * report of a connected reader.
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
            Assert.Equal("Impinj", EpcC1G2_MaskDesignerId.toString(EpcC1G2_MaskDesignerId.Impinj));
            Assert.Equal("Index out of range", ErrorCode.toString(ErrorCode.WrpIndexOutOfRange));
            Assert.Equal("No transponder", ReaderStatus.toString(ReaderStatus.NoTag));
        }

        [Fact]
        public void LibInfoReadsTheLibraryVersion()
        {
            Assert.Contains($" {LibInfo.libVersionMajor()}.{LibInfo.libVersionMinor()}.", LibInfo.libVersion());
        }

        [Fact]
        public void ConnectedReaderWritesItsReport()
        {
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
