/*
 * Tests of Diagnostic and DiagEventItem through the library's classes against the nortavio-c-api
 * stand-in: diagnostic events and data read from the simulated reader's state, its diagnostic
 * buffer and the event queue with its limit.
 */
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Shares the "Native" collection, so these tests never run alongside the other native-backed
    /// classes that rewrite the same field file.
    /// </summary>
    [Collection("Native")]
    public class DiagnosticTests
    {
        private const string Reader = "reader usb=0001E240 type=0x0105 serial=SIM-DIAG";
        private const string BufferReader = "reader usb=0001E240 type=0x0105 serial=SIM-DIAG-BUF";

        [Fact]
        public void ReaderDiagnosticQueuesTheReaderState()
        {
            // diag-hf pairs each antenna with a state: antenna 1 with 0 and antenna 2 with 11,
            // which the report shows as OK and Detuning high.
            FieldFile.Write(Reader + " diag-error=0110 diag-alert=08 diag-warning=04 diag-hf=1:0,2:11");
            using (ReaderModule reader = FieldFile.Connect())
            {
                Diagnostic diag = reader.diagnostic();
                // Setting the reader clock first makes the item's time stamp predictable; it is
                // compared only up to the minute.
                reader.clock().setSystemClock(new DateTime(2031, 3, 4, 5, 6, 7, 0));
                Assert.Equal(ErrorCode.Ok, diag.readReaderDiagnostic());
                // One read queues one item; once it is popped the queue is empty, and popItem
                // returns null.
                Assert.Equal(1UL, diag.queueItemCount());
                DiagEventItem item = diag.popItem();
                Assert.Null(diag.popItem());
                Assert.Equal("2031-03-04T05:06", item.dateTime().toString().Substring(0, 16));

                Assert.True(item.error().eeprom1().isOn());
                Assert.True(item.error().adc().isOff());
                // hfState is indexed from zero, so [1] is antenna 2.
                Assert.Equal(DiagEventItem.AntennaState.StateImpHigh, item.hfState()[1].state());
                // Reports give one flag per line, indented two spaces, with on or off after a
                // colon.
                Assert.Contains("  EEPROM 1: on\n", item.error().toReport());
                Assert.Contains("  Battery low: on\n", item.alert().toReport());
                Assert.Contains("  HF noise: off\n", item.warning().toReport());
                Assert.Equal("HF-STATE:\n  Antenna 1: OK\n  Antenna 2: Detuning high\n", item.allHfStatesToReport());
                Assert.Contains("  Init: on\n", item.toReport());
            }
        }

        [Fact]
        public void DataReportsTheStateNow()
        {
            FieldFile.Write(Reader + " diag-warning=10");
            using (ReaderModule reader = FieldFile.Connect())
            {
                // data() reads the state at the time of the call: after diag-warning is removed
                // from the field, the same connection reports no flag on.
                Assert.Contains("  Temperature: on\n", reader.diagnostic().data().getReport());
                FieldFile.Write(Reader);
                Assert.DoesNotContain(": on", reader.diagnostic().data().getReport());
            }
        }

        [Fact]
        public void DiagnosticBufferRecordsEachChange()
        {
            FieldFile.Write(BufferReader + " diag-alert=01");
            using (ReaderModule reader = FieldFile.Connect())
            {
                Diagnostic diag = reader.diagnostic();
                // Clearing first leaves only the alert change made below in the buffer, so one
                // item is read.
                Assert.Equal(ErrorCode.Ok, diag.clearDiagnosticBuffer());
                FieldFile.Write(BufferReader + " diag-alert=02");
                Assert.Equal(ErrorCode.Ok, diag.readDiagnosticBuffer(5));
                Assert.Equal(1UL, diag.queueItemCount());
                Assert.True(diag.popItem().alert().batteryEmpty().isOn());

                FieldFile.Write(BufferReader + " diag-alert=04");
                Assert.Equal(ErrorCode.Ok, diag.readDiagnosticBuffer(1));
                Assert.True(diag.popItem().alert().batteryVeryLow().isOn());
                // A count of 0 is refused with CommandParameter, and once the buffer is cleared a
                // read finds nothing and returns NoData.
                Assert.Equal(ErrorCode.CommandParameter, diag.readDiagnosticBuffer(0));
                diag.clearDiagnosticBuffer();
                Assert.Equal(ErrorCode.NoData, diag.readDiagnosticBuffer(5));
            }
        }

        [Fact]
        public void QueueKeepsItemsUpToItsLimit()
        {
            FieldFile.Write(Reader);
            using (ReaderModule reader = FieldFile.Connect())
            {
                Diagnostic diag = reader.diagnostic();
                // With a limit of 2, three reads still leave only 2 items queued.
                diag.setQueueMaxItemCount(2);
                Assert.Equal(2UL, diag.queueMaxItemCount());
                for (int i = 0; i < 3; i++)
                    diag.readReaderDiagnostic();
                Assert.Equal(2UL, diag.queueItemCount());
                diag.clearQueue();
                Assert.Equal(0UL, diag.queueItemCount());
            }
        }

        [Fact]
        public void DiagnosticNeedsAReader()
        {
            FieldFile.Write(Reader);
            // The module never connects, so the diagnostic read fails with WrpInvalidReaderHandle.
            ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode);
            Diagnostic diag = reader.diagnostic();
            Assert.Equal(ErrorCode.WrpInvalidReaderHandle, diag.readReaderDiagnostic());
            // After Dispose, the Diagnostic taken from the reader can't be used, and even its
            // queue count throws.
            reader.Dispose();
            Assert.Throws<UnexpectedReturnValueFromNativeMethodException>(() => diag.queueItemCount());
        }
    }
}
