/*
 * Tests of Hm through the library's classes against the nortavio-c-api stand-in: inventory into
 * the item table, the queue mode and their limits.
 */
using System;
using NORTAVIO.TagHandler;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class HmTests
    {
        [Fact]
        public void InventoryListsTheTagsInTheField()
        {
            // Both tags are in the field, but only the second names antenna 2 and an RSSI, which
            // the assertions below read back.
            FieldFile.Write(FieldFile.UsbReader,
                "tag iso15693 uid=E004010000000101 blocksize=4 blocks=8",
                "tag iso15693 uid=E004010000000102 blocksize=4 blocks=8 antenna=2 rssi=-40");
            using (ReaderModule reader = FieldFile.Connect())
            {
                Hm hm = reader.hm();
                Assert.Equal(ErrorCode.Ok, hm.inventory());
                Assert.Equal(2UL, hm.itemCount());
                Assert.Equal("E004010000000101", hm.tagItem(0).iddToHexString());
                // Item 1 carries the RSSI given in its line, -40, as the first of its RSSI values.
                Assert.Equal(-40, hm.tagItem(1).rssiValues()[0].rssi());
                Assert.Equal(ThBase.TypeIso15693, hm.getTagHandlerType(1));
                // With 2 items, index 2 is past the end and throws IndexOutOfRangeException.
                Assert.Throws<IndexOutOfRangeException>(() => hm.tagItem(2));

                InventoryParam antenna2 = new InventoryParam();
                // Antenna mask 0x02 sets only bit 1, which selects antenna 2; only the second tag
                // is found there, so the item table holds 1 item.
                antenna2.setAntennas(0x02);
                Assert.Equal(ErrorCode.Ok, hm.inventory(true, antenna2));
                Assert.Equal(1UL, hm.itemCount());
            }
        }

        [Fact]
        public void QueueModeCollectsItemsUpToItsLimit()
        {
            FieldFile.Write(FieldFile.UsbReader,
                "tag iso15693 uid=E004010000000201 blocksize=4 blocks=8",
                "tag iso15693 uid=E004010000000202 blocksize=4 blocks=8");
            using (ReaderModule reader = FieldFile.Connect())
            {
                Hm hm = reader.hm();
                // In queue mode, inventory results go to a queue read with popItem instead of the
                // item table used above.
                hm.setUsageMode(Hm.UsageMode.UseQueue);
                hm.inventory();
                Assert.Equal(2UL, hm.queueItemCount());
                // Items come out in the order of the field file, and popItem returns null once the
                // queue is empty.
                Assert.Equal("E004010000000201", hm.popItem().iddToHexString());
                Assert.NotNull(hm.popItem());
                Assert.Null(hm.popItem());

                // The pops have emptied the queue, so an inventory that finds 2 tags stores only 1
                // under this limit.
                hm.setQueueMaxItemCount(1);
                Assert.Equal(1UL, hm.queueMaxItemCount());
                hm.inventory();
                Assert.Equal(1UL, hm.queueItemCount());
                hm.clearQueue();
                Assert.Equal(0UL, hm.queueItemCount());
            }
        }
    }
}
