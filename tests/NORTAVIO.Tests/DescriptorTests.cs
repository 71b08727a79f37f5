/*
 * Tests of the library's descriptors and conversions that need no native call: hex texts and the
 * connection, listener and detector descriptions, the addresses and the configuration id.
 */
using System;
using NORTAVIO.Utility;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Carries no Collection("Native") attribute, so none of these tests may depend on the field
    /// file or a connected reader.
    /// </summary>
    public class DescriptorTests
    {
        [Fact]
        public void HexTextConvertsBothWays()
        {
            // Output is upper case with the separator between bytes, while input may mix cases.
            Assert.Equal("0A:FF", HexConvert.toHexString(new byte[] { 0x0A, 0xFF }, ":"));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, HexConvert.fromHexString("0aFF"));
            // An odd digit count and a non-hex digit both throw ArgumentException instead of
            // yielding partial bytes.
            Assert.Throws<ArgumentException>(() => HexConvert.fromHexString("0A F"));
            Assert.Throws<ArgumentException>(() => HexConvert.fromHexString("0G"));
        }

        [Fact]
        public void ConnectorsDescribeTheirTransport()
        {
            // Given only a device, createComConnector fills in frame 8E1, 38400 baud and bus
            // address 255; addresses are quoted in the text, the device name is not.
            Assert.Equal("COM:Device=COM3:Frame=8E1:Baud=38400:BusAddress=255", Connector.createComConnector("COM3").ToString());
            Assert.Equal("TLS:IpAddress=\"127.0.0.1\":Port=4001:ConnectTimeout=0", Connector.createTlsConnector("127.0.0.1", 4001).ToString());
            Assert.Equal("BTHSPP:MacAddress=\"02:00:00:00:00:01\":Secure=true", Connector.createBluetoothSppConnector("02:00:00:00:00:01").ToString());
            Connector none = new Connector();
            Assert.False(none.isValid());
            // An invalid connector describes itself as an empty string.
            Assert.Equal("", none.ToString());
        }

        [Fact]
        public void ListenerAndDetectorDescribeTheirSettings()
        {
            // This TLS listener reports KeepAlive=0, and a PSK identity set after creation is
            // appended in quotes.
            ListenerParam tls = ListenerParam.createTlsListenerParam(4100, "", false);
            tls.setTlsPskIdentity("id");
            Assert.Equal("TLS:Port=4100:KeepAlive=0:PskIdentity=\"id\"", tls.ToString());
            Assert.Equal("TCP:Port=4100:IpAddress=\"0.0.0.0\":KeepAlive=1:KeepIdle=1:KeepCount=5:KeepInterval=1", ListenerParam.createTcpListenerParam(4100).ToString());
            Assert.False(new ListenerParam().isValid());

            DetectorSerial detector = DetectorSerial.createDetector("COM3", DetectorSerial.ModeFast);
            Assert.True(detector.isValid());
            // The detector adds a DetectDelay of 5 to the mode it was given.
            Assert.Equal("COM:Device=COM3:BusAddress=255:DetectMode=" + DetectorSerial.ModeFast + ":DetectDelay=5", detector.ToString());
        }

        [Fact]
        public void AddressesAndConfigIdGiveTheirParts()
        {
            Assert.Equal("0.0.0.0", new IpV4Address().toString());
            Assert.Equal(16, new IpV6Address().size());
            Assert.Equal("00:00:00:00:00:00", new MacAddress().toString());

            // 0x01020304 splits into its four bytes, highest first: layoutId 1, customId 2,
            // versionHigh 3, versionLow 4.
            Native_NORTAVIO_ConfigId native = new Native_NORTAVIO_ConfigId { m_id = 0x01020304 };
            ConfigId id = new ConfigId(ref native);
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { id.layoutId(), id.customId(), id.versionHigh(), id.versionLow() });
        }
    }
}
