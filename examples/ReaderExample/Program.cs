/*
 * Example of the NORTAVIO library: finds the USB reader, connects to it, prints its type, runs an
 * inventory and prints UID, AFI, DSFID and the first blocks of each ISO 15693 tag.
 */
using System;
using NORTAVIO;
using NORTAVIO.TagHandler;

UsbManager.startDiscover();
UsbScanInfo found = UsbManager.popDiscover();
UsbManager.stopDiscover();
if (!found.isNewReader())
{
    Console.WriteLine("No USB reader found.");
    return 1;
}

using ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode);
if (reader.connect(found.connector()) != ErrorCode.Ok)
{
    Console.WriteLine("Connect failed: " + reader.lastErrorStatusText());
    return 1;
}
Console.WriteLine("Reader " + found.deviceIdToHexString() + ": " + reader.info().readerTypeToString());

int rc = reader.hm().inventory();
if (rc != ErrorCode.Ok)
    Console.WriteLine("Inventory: " + reader.lastErrorStatusText());
for (uint i = 0; i < reader.hm().itemCount(); i++)
{
    using ThBase tag = reader.hm().createTagHandler(i);
    ThIso15693.SystemInfo info = new ThIso15693.SystemInfo();
    if (tag is not ThIso15693 iso || iso.getSystemInformation(info, false) != ErrorCode.Ok)
        continue;
    using DataBuffer blocks = new DataBuffer();
    ulong count = Math.Min(4UL, info.blockCount());
    iso.readMultipleBlocks(0, count, out ulong blockSize, blocks);
    Console.WriteLine($"UID {info.iddToHexString()}  AFI {info.afi():X2}  DSFID {info.dsfId():X2}  blocks 0-{count - 1}: {blocks.toHexString(" ")}");
}
return 0;
