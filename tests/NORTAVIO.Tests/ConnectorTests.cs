/*
 * Tests of the connections other than USB and TCP through the library's classes against the
 * nortavio-c-api stand-in: Bluetooth LE discovery, the serial port list, and connecting over TLS,
 * COM, Bluetooth LE and SPP.
 */
using System.Collections.Generic;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Shares the xUnit collection "Native" with the other native-backed test classes, so xUnit
    /// runs none of them in parallel; each test rewrites the field description before it connects.
    /// </summary>
    [Collection("Native")]
    public class ConnectorTests
    {
        /// <summary>
        /// The scan result must echo this line's ble address, type and serial, and give the serial
        /// as both its local name and its device id.
        /// </summary>
        private const string BleReader = "reader ble=02:4E:56:00:00:07 type=0x0204 serial=0000BEE7";

        [Fact]
        public void BluetoothLeDiscoveryFindsReadersInRange()
        {
            // The field holds the USB reader and this BLE reader, yet the count below is 1, so
            // discovery reports only readers that carry a ble address.
            FieldFile.Write(FieldFile.UsbReader, BleReader);
            Listener listener = new Listener();
            Assert.Equal(ErrorCode.Ok, BluetoothLeManager.startDiscover(listener));
            try
            {
                Assert.Equal(1UL, BluetoothLeManager.readerCount());
                BluetoothLeScanInfo info = BluetoothLeManager.popDiscover();
                Assert.True(info.isNewReader());
                Assert.Equal("02:4E:56:00:00:07", info.macAddress());
                Assert.Equal("0000BEE7", info.localName());
                Assert.Equal("0000BEE7", info.deviceIdToHexString());
                Assert.Equal(0x0204u, info.readerType());
                using (ReaderModule reader = new ReaderModule(RequestMode.All))
                {
                    // The connector taken from the scan result reaches the reader without any
                    // address given by hand.
                    Assert.Equal(ErrorCode.Ok, reader.connect(info.connector()));
                    Assert.True(reader.info().rfcFw().isISO14443Reader());
                }

                // Writing the field without the BLE reader takes it out of range: the listener's
                // event is signalled within 5000 ms, one reader-gone item is queued, and a further
                // pop returns an invalid item with NoData recorded.
                FieldFile.Write(FieldFile.UsbReader);
                Assert.True(listener.Event.WaitOne(5000));
                Assert.True(BluetoothLeManager.popDiscover().isReaderGone());
                Assert.False(BluetoothLeManager.popDiscover().isValid());
                Assert.Equal(ErrorCode.NoData, BluetoothLeManager.lastError());
                Assert.Equal("No data", BluetoothLeManager.lastErrorText());
            }
            finally
            {
                // Stopping in finally keeps discovery from running on into the next test when an
                // assertion fails.
                BluetoothLeManager.stopDiscover();
            }
        }

        [Fact]
        public void ComPortListHoldsTheNumberedPortsOfThePrefixOrAll()
        {
            FieldFile.Write("reader com=COM12 type=0x0105 serial=SIM-COM-12", "reader com=COM3 type=0x0105 serial=SIM-COM-3",
                "reader com=/dev/ttyUSB0 type=0x0105 serial=SIM-COM-USB");
            List<string> ports = new List<string>();
            // With prefix COM and numbers 1 to 20, COM3 comes before COM12, so ports sort by
            // number rather than by text, and /dev/ttyUSB0 is left out by its prefix.
            Assert.Equal(ErrorCode.Ok, ComManager.comPortList("COM", 1, 20, ports));
            Assert.Equal(new[] { "COM3", "COM12" }, ports);
            // With no prefix and numbers 0 to 5, /dev/ttyUSB0 and COM3 stay while COM12 falls
            // outside; the list then holds only these two, so each call replaces its contents.
            Assert.Equal(ErrorCode.Ok, ComManager.comPortList(null, 0, 5, ports));
            Assert.Equal(new[] { "/dev/ttyUSB0", "COM3" }, ports);
            // A first number above the last is refused with CommandParameter, which lastError and
            // lastErrorText then report.
            Assert.Equal(ErrorCode.CommandParameter, ComManager.comPortList("COM", 5, 1, ports));
            Assert.Equal(ErrorCode.CommandParameter, ComManager.lastError());
            Assert.Equal("Command parameter error", ComManager.lastErrorText());
        }

        [Fact]
        public void ConnectorsReachTheReadersAtTheirAddresses()
        {
            // One reader answers at four addresses, so a single ReaderModule can reconnect over
            // each transport in turn.
            FieldFile.Write("reader tcp=127.0.0.1:10001 tls=127.0.0.1:4443 com=COM3 spp=02:4E:56:00:00:08 type=0x0206 serial=SIM-CONN");
            // The SPP address is written in lower case while the field line uses upper case, and
            // the connect still succeeds.
            Connector[] good = {
                Connector.createTlsConnector("127.0.0.1", 4443), Connector.createComConnector("COM3"),
                Connector.createBluetoothSppConnector("02:4e:56:00:00:08"),
            };
            using (ReaderModule reader = new ReaderModule(RequestMode.All))
            {
                foreach (Connector c in good)
                {
                    Assert.Equal(ErrorCode.Ok, reader.connect(c));
                    Assert.True(reader.info().rfcFw().isISO15693Reader());
                }
                // The reader has no ble address, so a BLE connector to its SPP address fails, and
                // the status text names that address.
                Assert.Equal(ErrorCode.CommandParameter, reader.connect(Connector.createBluetoothLeConnector("02:4E:56:00:00:08")));
                Assert.Equal("No reader at 02:4E:56:00:00:08", reader.lastErrorStatusText());
                // A default Connector is invalid, and connect refuses it with
                // FunctionNotSupported.
                Assert.Equal(ErrorCode.FunctionNotSupported, reader.connect(new Connector()));
            }
        }
    }
}
