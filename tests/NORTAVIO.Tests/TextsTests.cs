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
            Assert.Equal("en:Hitachi Ltd., Japan", Iec7816_MfrCode.toString(Iec7816_MfrCode.Hitachi));
            Assert.Equal("Tego", EpcC1G2_MaskDesignerId.toString(EpcC1G2_MaskDesignerId.Tego));
            Assert.Equal("Java internal error", ErrorCode.toString(ErrorCode.WrpJavaInternalError));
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
