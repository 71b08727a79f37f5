/*
 * Tests of Async through the library's classes against the nortavio-c-api stand-in: while
 * notification runs, input changes and tags entering the field queue events and call the
 * listener; the event queue keeps its limit.
 */
using System.Collections.Generic;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Shares the Native collection so these tests never run while another class rewrites the
    /// field.
    /// </summary>
    [Collection("Native")]
    public class AsyncTests
    {
        [Fact]
        public void NotificationReportsInputsAndTagsEnteringTheField()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40401, "inputs=00"))
            {
                Async async = reader.async();
                Listener listener = new Listener();
                // From here on, the listener's Event is set whenever events arrive, and WaitOne
                // blocks for up to 5 seconds for it.
                Assert.Equal(ErrorCode.Ok, async.startNotification(listener));
                // A single write both changes the input and puts a tag in the field, so it gives
                // two events.
                FieldFile.Write(ModuleReader.Line(0x00A40401, "inputs=01"), "tag iso15693 uid=E0040100A4040101");
                Assert.True(listener.Event.WaitOne(5000));
                List<EventType> events = new List<EventType>();
                // popEvent returns Unknown once the queue is empty, which ends the loop. The
                // events come out as the input event first, then the BRM event.
                for (EventType type; (type = async.popEvent()) != EventType.Unknown;)
                    events.Add(type);
                Assert.Equal(new[] { EventType.InputEvent, EventType.BrmEvent }, events);
                // Events only tell that something happened; the tag and input data sit in the Brm
                // and Io queues, which are popped separately.
                Assert.Equal("E0040100A4040101", reader.brm().popItem().tag().iddToHexString());
                Assert.Equal(1u, reader.io().popInItem().currentInput());

                // After stopNotification, a later input change sets no Event within 300 ms. The
                // event count is 0 because the loop above popped every event.
                Assert.Equal(ErrorCode.Ok, async.stopNotification());
                FieldFile.Write(ModuleReader.Line(0x00A40401, "inputs=03"));
                Assert.False(listener.Event.WaitOne(300));
                Assert.Equal(0UL, async.eventCount());
            }
        }

        [Fact]
        public void InQueueModeTagsGoToTheHmQueueUpToTheEventLimit()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40402))
            {
                Async async = reader.async();
                reader.hm().setUsageMode(Hm.UsageMode.UseQueue);
                // This is turned on so that the second tag also gets reported. Without an
                // acknowledgement, BrmTests shows the reader holding a second tag back until
                // triggerNotification.
                reader.brm().setSendAcknowlegdeToBrmEvent_0x22(true);
                async.setMaxEventCount(1);
                Listener listener = new Listener();
                async.startNotification(listener);
                try
                {
                    FieldFile.Write(ModuleReader.Line(0x00A40402), "tag iso15693 uid=E0040100A4040201");
                    Assert.True(listener.Event.WaitOne(5000));
                    FieldFile.Write(ModuleReader.Line(0x00A40402), "tag iso15693 uid=E0040100A4040202");
                    Assert.True(listener.Event.WaitOne(5000));
                    Assert.Equal(1UL, async.maxEventCount());
                    Assert.Equal(1UL, async.eventCount());
                    Assert.Equal(2UL, reader.hm().queueItemCount());
                    // Items pop oldest first.
                    Assert.Equal("E0040100A4040201", reader.hm().popItem().iddToHexString());
                    async.clearEvent();
                    Assert.Equal(EventType.Unknown, async.popEvent());
                }
                finally
                {
                    // Stopping in finally ends the notification even when an assertion above
                    // fails.
                    async.stopNotification();
                }
            }
        }

        [Fact]
        public void AsyncNeedsAConnectedReader()
        {
            // A module created without connecting has no reader handle, so startNotification
            // reports WrpInvalidReaderHandle instead of throwing.
            ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode);
            Async async = reader.async();
            Assert.Equal(ErrorCode.WrpInvalidReaderHandle, async.startNotification());
            reader.Dispose();
            // The Async object outlives its disposed module; using it afterwards throws instead of
            // returning a code.
            Assert.Throws<UnexpectedReturnValueFromNativeMethodException>(() => async.popEvent());
        }
    }
}
