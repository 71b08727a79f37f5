/*
 * Tests of IO through the library's classes against the nortavio-c-api stand-in: the inputs of
 * the reader line, the input events of their changes, outputs and the reader signal.
 */
using System.Collections.Generic;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class IoTests
    {
        [Fact]
        public void InputChangesQueueInputEvents()
        {
            // Connects with inputs 01, which getInput reports as 1.
            using (ReaderModule reader = ModuleReader.Connect(0x00A40301, "inputs=01"))
            {
                IO io = reader.io();
                Assert.Equal(ErrorCode.Ok, io.getInput(out uint input));
                Assert.Equal(1u, input);
                // Sets the reader clock so the event's timestamp is known; only the part up to the
                // minutes is compared, so the seconds the test takes don't matter.
                reader.clock().setSystemClock(new DateTime(2030, 11, 12, 13, 14, 15, 0));
                // Rewriting the line with inputs 03 changes the inputs from 1 to 3 and queues one
                // event that holds both values.
                FieldFile.Write(ModuleReader.Line(0x00A40301, "inputs=03"));
                Assert.Equal(1UL, io.inQueueItemCount());
                InputEventItem item = io.popInItem();
                Assert.Equal((1u, 3u), (item.previousInput(), item.currentInput()));
                Assert.Equal("2030-11-12T13:14", item.dateTime().toString().Substring(0, 16));
                Assert.Null(io.popInItem());

                FieldFile.Write(ModuleReader.Line(0x00A40301, "inputs=00"));
                Assert.Equal(1UL, io.inQueueItemCount());
                // clearInQueue drops the event that the change to 00 queued.
                io.clearInQueue();
                Assert.Equal(0UL, io.inQueueItemCount());
                // With a maximum of 0 items, the change to 02 queues nothing.
                io.setInQueueMaxItemCount(0);
                Assert.Equal(0UL, io.inQueueMaxItemCount());
                FieldFile.Write(ModuleReader.Line(0x00A40301, "inputs=02"));
                Assert.Equal(0UL, io.inQueueItemCount());
            }
        }

        [Fact]
        public void OutputsOneToEightAreSet()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40302))
            {
                IO io = reader.io();
                // Outputs 1 and 8 are accepted; output 9 and an empty list are both refused with
                // CommandParameter.
                Assert.Equal(ErrorCode.Ok, io.setOutput(1, new List<OutputSetting> { new OutputSetting(1, 1, 0, 5), new OutputSetting(8, 2, 0, 0) }));
                Assert.Equal(ErrorCode.CommandParameter, io.setOutput(1, new List<OutputSetting> { new OutputSetting(9, 1, 0, 5) }));
                Assert.Equal(ErrorCode.CommandParameter, io.setOutput(1, new List<OutputSetting>()));
                Assert.Equal(ErrorCode.Ok, io.findReader(true));
            }
            // A ReaderModule that never connected has no reader handle, so findReader fails with
            // WrpInvalidReaderHandle.
            using (ReaderModule unconnected = new ReaderModule(RequestMode.Iso15693Mode))
                Assert.Equal(ErrorCode.WrpInvalidReaderHandle, unconnected.io().findReader(false));
        }
    }
}
