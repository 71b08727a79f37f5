/*
 * NISO (ISO 28560-2) encoding and parsing: fields written by NisoTagEncoder read back through
 * NisoTagParser, each compaction code, data cut short, and the elements Encode refuses.
 */
using System.Collections.Generic;
using System.Linq;
using TagWatch;
using Xunit;

public class NisoTests
{
    [Fact]
    public void EveryFieldReadsBackAfterEncoding()
    {
        // OIDs 1 to 26, each with the text "Field n"; two entries are then replaced to get other
        // compaction codes.
        var values = Enumerable.Range(1, 26).ToDictionary(oid => oid, oid => $"Field {oid}");
        values[4] = "300";
        values[17] = "Æblet €";
        var model = new TagDataModel
        {
            NisoElements = values.ToDictionary(v => v.Key, v => NisoTagEncoder.EncodeElement(v.Key, v.Value))
        };
        // The digits "300" in OID 4 are encoded with compaction 1, plain ASCII text with 6, and
        // the non-ASCII text in OID 17 with 7.
        Assert.Equal((1, 6, 7), (model.NisoElements[4].Compaction, model.NisoElements[3].Compaction, model.NisoElements[17].Compaction));

        byte[] bytes = NisoTagEncoder.Encode(model);

        // The encoded data fills whole four-byte units.
        Assert.Equal(0, bytes.Length % 4);
        // The last element has compaction 6 in the high nibble and 0x0F in the low nibble, then
        // OID 26 in its own byte (0x1A), then the length 8 of "Field 26".
        Assert.Contains("6F1A08" + System.Convert.ToHexString("Field 26"u8), System.Convert.ToHexString(bytes));
        var parsed = new NisoTagParser().TryDecode(bytes, 6)!;
        Assert.Equal(TagFormat.Niso, parsed.Format);
        Assert.All(values, v => Assert.Equal(v.Value, parsed.Elements[NisoField.ByOid[v.Key]]));
    }

    [Theory]
    [InlineData(0, new byte[] { 0x41, 0xC3, 0xA6 }, "Aæ")]
    [InlineData(1, new byte[] { 0x01, 0x2C }, "300")]
    [InlineData(2, new byte[] { 0x12, 0x3F }, "123")]
    [InlineData(3, new byte[] { 0x08, 0x80 }, "AB")]
    [InlineData(4, new byte[] { 0x07, 0x10 }, "A1")]
    [InlineData(5, new byte[] { 0x91, 0xA4 }, "Hi")]
    [InlineData(6, new byte[] { 0x41, 0xE6 }, "Aæ")]
    [InlineData(7, new byte[] { 0x41, 0xC3, 0xA6 }, "Aæ")]
    public void CompactionCodeDecodes(int compaction, byte[] data, string expected)
    {
        // Builds one element for OID 1: the compaction code in the high nibble with OID 1 in the
        // low nibble, one length byte, the data, then a zero byte. For compaction 1, the data 0x01
        // 0x2C is read as 0x012C, which is 300.
        byte[] bytes = new byte[] { (byte)(compaction << 4 | 1), (byte)data.Length }.Concat(data).Append((byte)0).ToArray();

        var parsed = new NisoTagParser().TryDecode(bytes, 6)!;

        Assert.Equal(expected, parsed.Elements[NisoField.ByOid[1]]);
        Assert.Equal(compaction, parsed.NisoElements![1].Compaction);
    }

    [Fact]
    public void ElementRunningPastTheEndIsDropped()
    {
        // An element for OID 1 (0x61 = compaction 6, OID 1) with the two bytes "12", then an
        // element for OID 3 (0x63) that claims 10 bytes when only 2 follow.
        byte[] bytes = { 0x61, 2, 0x31, 0x32, 0x63, 10, 0x44, 0x4B };

        var parsed = new NisoTagParser().TryDecode(bytes, 6)!;

        Assert.Equal("12", parsed.Elements[NisoField.ByOid[1]]);
        // The cut element is dropped while the complete one before it is kept.
        Assert.Null(parsed.Elements[NisoField.ByOid[3]]);
        // With only the cut element, TryDecode returns null rather than an empty result.
        Assert.Null(new NisoTagParser().TryDecode(bytes[4..], 6));
    }

    [Theory]
    [InlineData(27, 6, 1)]
    [InlineData(1, 6, 256)]
    [InlineData(1, 8, 1)]
    public void EncodeRefusesBadElement(int oid, int compaction, int length)
    {
        var model = new TagDataModel
        {
            NisoElements = new Dictionary<int, NisoRawElement> { [oid] = new NisoRawElement(oid, compaction, new byte[length]) }
        };

        Assert.Throws<System.InvalidOperationException>(() => NisoTagEncoder.Encode(model));
    }
}
