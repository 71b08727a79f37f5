/*
 * Reads an ISO 15693 tag and decodes its data with the first parser that accepts it. Decode reads
 * the system information, writes the requested AFI, then reads from block 0 up to the block that
 * holds the NISO 0x00 terminator, or every block for a full read, whose bytes the result keeps. A
 * failure is returned in the result's Error, and the handler is left for the caller to dispose.
 */
namespace TagWatch;

public class TagDecoder
{
    private readonly ITagFormatParser[] _parsers = { new NisoTagParser() };

    public TagDecodeResult Decode(NORTAVIO.TagHandler.ThIso15693 handler, string idd, byte? afiToWrite, bool doFullRead)
    {
        try
        {
            var info = new NORTAVIO.TagHandler.ThIso15693.SystemInfo();
            int rc = handler.getSystemInformation(info, false);
            if (rc != NORTAVIO.ErrorCode.Ok)
                return new TagDecodeResult { Idd = idd, Error = $"Get system information failed ({rc})" };
            byte afi = info.afi();
            string? error = null;
            if (afiToWrite is byte newAfi)
            {
                if (WriteAfi(handler, newAfi)) afi = newAfi;
                else error = $"AFI write 0x{newAfi:X2} failed";
            }
            ulong blockSize = info.blockSize(), blockCount = info.blockCount(), blocksRead = 0;
            var data = new System.Collections.Generic.List<byte>();
            // A short read stops at the terminator; a full read takes every block in one call.
            while (blocksRead < blockCount && (doFullRead || NisoEnd(data) > data.Count))
            {
                ulong upTo = doFullRead ? blockCount : System.Math.Min(blockCount,
                    System.Math.Max(blocksRead + 1, ((ulong)NisoEnd(data) + blockSize - 1) / blockSize));
                using var buffer = new NORTAVIO.DataBuffer();
                rc = handler.readMultipleBlocks(blocksRead, upTo - blocksRead, out _, buffer);
                if (rc != NORTAVIO.ErrorCode.Ok)
                    return new TagDecodeResult { Idd = idd, Dsfid = info.dsfId(), Afi = afi, Error = $"Read of blocks {blocksRead} to {upTo - 1} failed ({rc})" };
                data.AddRange(buffer.data());
                blocksRead = upTo;
            }
            byte[] bytes = data.ToArray();
            TagDataModel? model = null;
            foreach (var parser in _parsers)
                if ((model = parser.TryDecode(bytes, info.dsfId())) != null) break;
            return new TagDecodeResult { Idd = idd, Dsfid = info.dsfId(), Afi = afi, Model = model, RawData = doFullRead ? bytes : null, Error = error };
        }
        catch (System.Exception e)
        {
            return new TagDecodeResult { Idd = idd, Error = e.Message };
        }
    }

    /// <summary>
    /// Walks the NISO elements as NisoTagParser does and returns the length that holds the 0x00
    /// terminator, or a length past the end when the data stops before it.
    /// </summary>
    private static int NisoEnd(System.Collections.Generic.List<byte> data)
    {
        int offset = 0;
        while (offset < data.Count && data[offset] != 0x00)
        {
            byte header = data[offset];
            int next = offset + ((header & 0x0F) == 0x0F ? 2 : 1);
            int extra = 0;
            if ((header & 0x80) != 0)
            {
                if (next >= data.Count) return next + 1;
                extra = data[next++];
            }
            if (next >= data.Count) return next + 1;
            offset = next + 1 + data[next] + extra;
        }
        return offset + 1;
    }

    public static bool WritePayload(NORTAVIO.TagHandler.ThIso15693 handler, TagDataModel model)
    {
        var info = new NORTAVIO.TagHandler.ThIso15693.SystemInfo();
        if (handler.getSystemInformation(info, false) != NORTAVIO.ErrorCode.Ok) return false;
        byte[] bytes = NisoTagEncoder.Encode(model);
        int blockSize = (int)info.blockSize();
        int blocks = (bytes.Length + blockSize - 1) / blockSize;
        System.Array.Resize(ref bytes, blocks * blockSize);
        using var buffer = new NORTAVIO.DataBuffer(bytes);
        if (handler.writeMultipleBlocks(0, (ulong)blocks, (ulong)blockSize, buffer) != NORTAVIO.ErrorCode.Ok) return false;
        // NisoTagParser decodes DSFID 6 only, so a blank or non-library tag gets that DSFID too.
        return info.dsfId() == 6 || handler.writeDsfId(6) == NORTAVIO.ErrorCode.Ok;
    }

    public static bool WriteAfi(NORTAVIO.TagHandler.ThIso15693 handler, byte afi) => handler.writeAFI(afi) == NORTAVIO.ErrorCode.Ok;
}
