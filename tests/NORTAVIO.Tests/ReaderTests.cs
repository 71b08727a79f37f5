/*
 * Tests of the reader side through the library's classes against the nortavio-c-api stand-in:
 * USB discovery, connecting and the reader information.
 */
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another rather than in parallel, so the
    /// writes to the shared field file by different tests do not interleave.
    /// </summary>
    [Collection("Native")]
    public class ReaderTests
    {
        [Fact]
        public void DiscoveryReportsReadersComingAndGoing()
        {
            FieldFile.Write(FieldFile.UsbReader);
            Listener listener = new Listener();
            Assert.Equal(ErrorCode.Ok, UsbManager.startDiscover(listener));
            try
            {
                // The count is already 1 right after startDiscover returns, so the reader
                // described before the call is reported without waiting for the listener.
                Assert.Equal(1UL, UsbManager.readerCount());
                // popDiscover takes the next queued discovery event; the first one is the arrival
                // of the reader from the field file.
                UsbScanInfo info = UsbManager.popDiscover();
                Assert.True(info.isNewReader());
                Assert.Equal("0001E240", info.deviceIdToHexString());
                Assert.Equal(0x0105u, info.readerType());
                // The reader is disposed at the end of this statement, before the field file is
                // rewritten below.
                using (ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode))
                    Assert.Equal(ErrorCode.Ok, reader.connect(info.connector()));

                // A field file holding only a comment line describes no reader, which discovery
                // reports as the reader going away.
                FieldFile.Write("# the reader was unplugged");
                // WaitOne returns false after 5000 ms without a signal, which fails the test
                // instead of letting it hang.
                Assert.True(listener.Event.WaitOne(5000));
                Assert.True(UsbManager.popDiscover().isReaderGone());
                // Only one event was queued, so this pop finds the queue empty and gets an invalid
                // info rather than an exception.
                Assert.False(UsbManager.popDiscover().isValid());
            }
            finally
            {
                // Runs even when an assertion above fails, so discovery does not go on into the
                // next test.
                UsbManager.stopDiscover();
            }
        }

        [Fact]
        public void ConnectedReaderDescribesItself()
        {
            // Two readers are described; the USB reader is the one FieldFile.Connect reaches, as
            // its type and device id show, and the TCP entry is used further down.
            FieldFile.Write(FieldFile.UsbReader, "reader tcp=127.0.0.1:10001 type=0x0341 serial=SIM-0002");
            using (ReaderModule reader = FieldFile.Connect())
            {
                Assert.Equal(ErrorCode.Ok, reader.lastError());
                ReaderInfo info = reader.info();
                Assert.Equal(0x0105u, info.readerType());
                Assert.Equal("HF USB Reader (simulated)", info.readerTypeToString());
                Assert.Equal("0001E240", info.deviceIdToHexString());
                Assert.True(info.rfcFw().isISO15693Reader());
                // the same MAC read twice compares equal
                Assert.Equal(info.lanInfo().mac(), reader.info().lanInfo().mac());
            }
            // RequestMode.All rather than Iso15693Mode, for the second reader reached over TCP.
            using (ReaderModule reader = new ReaderModule(RequestMode.All))
            {
                Assert.Equal(ErrorCode.Ok, reader.connect(Connector.createTcpConnector("127.0.0.1", 10001)));
                Assert.True(reader.info().rfcFw().isUhfReader());
            }
        }

        [Fact]
        public void ConnectToAnUnknownDeviceFails()
        {
            FieldFile.Write(FieldFile.UsbReader);
            using (ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode))
            {
                // No reader with this device id is in the field file.
                Assert.NotEqual(ErrorCode.Ok, reader.connect(Connector.createUsbConnector(0xBEEF)));
                Assert.Equal(ErrorCode.CommandParameter, reader.lastError());
                // The status text names the requested id as eight hex digits.
                Assert.Contains("0000BEEF", reader.lastErrorStatusText());
                // After a failed connect, info() throws rather than returning an empty
                // description.
                Assert.Throws<UnexpectedReturnValueFromNativeMethodException>(() => reader.info());
            }
        }
    }
}
