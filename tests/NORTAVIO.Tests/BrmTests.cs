/*
 * Tests of Brm through the library's classes against the nortavio-c-api stand-in: the reader's
 * buffer records tags entering its field with the sections the reader line, the tag line and the
 * configuration give; a handler for a recorded tag; reading, clearing and the acknowledgement of
 * notifications.
 */
using System.Threading;
using NORTAVIO.TagHandler;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Shares the Native collection because each test rewrites the field.
    /// </summary>
    [Collection("Native")]
    public class BrmTests
    {
        /// <summary>
        /// The tag has four 4-byte blocks, but data covers only blocks 0 and 1. In this line, "0101
        /// " followed by a space occurs only at the end of the uid, so Tag.Replace changes only the
        /// uid.
        /// </summary>
        private const string Tag = "tag iso15693 uid=E0040100A4050101 blocksize=4 blocks=4 data=0102030405060708 antenna=2 rssi=-50 direction=1";

        [Fact]
        public void TheBufferRecordsTagsEnteringTheField()
        {
            // The inputs, mac and scannerid keys on the reader line become the input, MAC and
            // scanner id sections of the item.
            using (ReaderModule reader = ModuleReader.Connect(0x00A40501, "inputs=05 mac=024E560A0B0C scannerid=GATE-7", Tag))
            {
                Brm brm = reader.brm();
                BufferInfo info = new BufferInfo();
                Assert.Equal(ErrorCode.Ok, brm.readReaderBufferInfo(info));
                // The buffer holds up to 500 tags, and one tag is recorded at index 0.
                Assert.Equal((500UL, 0UL, 1UL), (info.maxTags(), info.firstTag(), info.numTags()));
                // Reading from index 0 copies the recorded tag into the queue. A second read finds
                // no new data, yet the tag stays counted until the buffer is cleared.
                Assert.Equal(ErrorCode.Ok, brm.readReaderBuffer(0));
                Assert.Equal(ReaderStatus.DataTableNoData, brm.readReaderBuffer(0));
                Assert.Equal(1UL, brm.queueItemCount());
                BrmItem item = brm.popItem();
                Assert.Equal("E0040100A4050101", item.tag().iddToHexString());
                // By default one block is read from block 0, which gives the first four data
                // bytes.
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, item.dataBlocks().blocks());
                Assert.True(item.dateTime().isValidDate());
                Assert.Equal((2u, -50), (item.antennas().antennas(), item.antennas().rssiMax()));
                Assert.Equal(5u, item.input().input());
                Assert.True(item.mac().isSelretecMacAddress());
                Assert.Equal((BrmItem.SectorScannerId.TypeScannerId, "GATE-7"), (item.scannerId().type(), item.scannerId().scannerId()));
                Assert.True(item.direction().isDirection1());
                Assert.Null(brm.popItem());
                // The handler built for the recorded tag reads block 0 back as the same bytes the
                // buffer recorded.
                using (ThBase th = brm.createTagHandler(item))
                    Assert.Equal(new byte[] { 1, 2, 3, 4 }, Iso14443Tests.read(th, 0, 1));

                // Clearing drops the tags already read: firstTag moves on to 1 and numTags falls
                // to 0.
                Assert.Equal(ErrorCode.Ok, brm.clearReaderBuffer());
                brm.readReaderBufferInfo(info);
                Assert.Equal((1UL, 0UL), (info.firstTag(), info.numTags()));

                // Block 1 onward, nine blocks, is asked for, but the tag has only four blocks.
                reader.config().changeConfigPara("OperatingMode.BufferedReadMode.DataBlocks.FirstBlock", (byte)1, false);
                reader.config().changeConfigPara("OperatingMode.BufferedReadMode.DataBlocks.NoOfBlocks", (byte)9, false);
                FieldFile.Write(ModuleReader.Line(0x00A40501), Tag.Replace("0101 ", "0102 "));
                brm.readReaderBuffer(0);
                item = brm.popItem();
                // The request is cut to blocks 1 to 3, giving 3 blocks. The first four bytes are
                // block 1's data 05 to 08, so blocks()[3] is 8.
                Assert.Equal((3UL, 5, 8), (item.dataBlocks().blockCount(), item.dataBlocks().blocks()[0], item.dataBlocks().blocks()[3]));
                Assert.False(item.input().isValid() || item.mac().isSelretecMacAddress());
                Assert.Equal((BrmItem.SectorScannerId.TypeDeviceId, "00A40501"), (item.scannerId().type(), item.scannerId().scannerId()));
                // Unlike clearing, initializing resets firstTag to 0 as well.
                Assert.Equal(ErrorCode.Ok, brm.initializeReaderBuffer());
                brm.readReaderBufferInfo(info);
                Assert.Equal((0UL, 0UL), (info.firstTag(), info.numTags()));
            }
        }

        [Fact]
        public void TheQueueKeepsItsLimit()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40502, "", Tag, Tag.Replace("0101 ", "0202 ")))
            {
                Brm brm = reader.brm();
                // With a maximum of 1, reading from index 0 queues only one of the two recorded
                // tags.
                brm.setQueueMaxItemCount(1);
                Assert.Equal(1UL, brm.queueMaxItemCount());
                brm.readReaderBuffer(0);
                Assert.Equal(1UL, brm.queueItemCount());
                brm.clearQueue();
                // Reading from index 1 starts at the second tag.
                Assert.Equal(ErrorCode.Ok, brm.readReaderBuffer(1));
                Assert.Equal("E0040100A4050202", brm.popItem().tag().iddToHexString());
            }
        }

        [Fact]
        public void NotificationsWaitForTheAcknowledgement()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40503))
            {
                Brm brm = reader.brm();
                Async async = reader.async();
                // Notification runs without a listener here; the test polls the queue instead.
                async.startNotification();
                try
                {
                    FieldFile.Write(ModuleReader.Line(0x00A40503), Tag);
                    // SpinUntil polls for up to 5 seconds until the notified tag reaches the
                    // queue.
                    Assert.True(SpinWait.SpinUntil(() => brm.queueItemCount() == 1, 5000));
                    FieldFile.Write(ModuleReader.Line(0x00A40503), Tag.Replace("0101 ", "0302 "));
                    // For 300 ms the second tag is held back, because the first notification has
                    // not been acknowledged.
                    Thread.Sleep(300);
                    Assert.Equal(1UL, brm.queueItemCount());
                    // triggerNotification releases the held tag. The event count is 2 because no
                    // event was popped.
                    Assert.Equal(ErrorCode.Ok, brm.triggerNotification());
                    Assert.True(SpinWait.SpinUntil(() => brm.queueItemCount() == 2, 5000));
                    Assert.Equal(2UL, async.eventCount());
                }
                finally
                {
                    async.stopNotification();
                }
            }
        }
    }
}
