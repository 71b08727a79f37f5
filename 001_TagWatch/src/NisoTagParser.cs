/*
 * Decodes DSFID 6 tags into a TagDataModel that carries both field-name strings and the raw
 * elements. ParseAll walks the bytes once and collects raw elements by OID. TryDecode then fills
 * every named OID slot using Decompact.
 */
namespace TagWatch;

public class NisoTagParser : ITagFormatParser
{
    public TagDataModel? TryDecode(byte[] data, byte dsfid)
    {
        // Any other DSFID, or data with no OID 1 element, returns null instead of a model.
        if (dsfid != 6) return null;
        var rawElements = new System.Collections.Generic.Dictionary<int, NisoRawElement>();
        ParseAll(data, rawElements);
        if (!rawElements.ContainsKey(1)) return null;
        var elements = new System.Collections.Generic.Dictionary<string, string?>();
        for (int i = 1; i < NisoField.ByOid.Length; i++)
        {
            var name = NisoField.ByOid[i];
            elements[name] = rawElements.TryGetValue(i, out var el) ? Decompact(el.Compaction, el.RawBytes) : null;
        }
        return new TagDataModel { Format = TagFormat.Niso, Elements = elements, NisoElements = rawElements };
    }
    private static void ParseAll(byte[] bytes, System.Collections.Generic.Dictionary<int, NisoRawElement> rawElements)
    {
        int offset = 0;
        while (offset < bytes.Length)
        {
            if (bytes[offset] == 0x00) break;
            byte header = bytes[offset++];
            // In the header byte, bit 7 flags an extra length byte, bits 4–6 are the compaction
            // code and bits 0–3 the OID. An OID of 15 means the real OID is in the next byte.
            bool hasExtraLength = (header & 0x80) != 0;
            int compaction = (header >> 4) & 0x07;
            int oidBits = header & 0x0F;
            int oid;
            if (oidBits == 0x0F)
            {
                if (offset >= bytes.Length) break;
                oid = bytes[offset++];
            }
            else
            {
                oid = oidBits;
            }
            int extraLength;
            if (hasExtraLength)
            {
                if (offset >= bytes.Length) break;
                extraLength = bytes[offset++];
            }
            else
            {
                extraLength = 0;
            }
            // Each truncation check breaks out of the loop and keeps what was parsed so far. An
            // element whose stated length runs past the end is dropped.
            if (offset >= bytes.Length) break;
            int elemLen = bytes[offset++];
            if (offset + elemLen > bytes.Length) break;
            var elemBytes = bytes[offset..(offset + elemLen)];
            // The bytes counted by the extra length byte are skipped after the element data
            // without being read. If this moves past the end, the loop simply stops.
            offset += elemLen + extraLength;
            // Elements with OIDs outside 1–26 are stepped over. For a repeated OID, the first
            // occurrence wins.
            if (oid >= 1 && oid <= 26 && !rawElements.ContainsKey(oid))
                rawElements[oid] = new NisoRawElement(oid, compaction, elemBytes);
        }
    }

    public static string Decompact(int scheme, byte[] data) => scheme switch
    {
        0 => System.Text.Encoding.UTF8.GetString(data),
        1 => DecompactInteger(data),
        2 => DecompactNibbles(data),
        3 => DecompactBits(data, 5, Decode5Bit),
        4 => DecompactBits(data, 6, Decode6Bit),
        5 => DecompactBits(data, 7, Decode7Bit),
        6 => System.Text.Encoding.Latin1.GetString(data),
        7 => System.Text.Encoding.UTF8.GetString(data),
        _ => System.Text.Encoding.Latin1.GetString(data)
    };

    private static string DecompactInteger(byte[] data)
    {
        if (data.Length == 0) return "";
        var n = new System.Numerics.BigInteger(data, isUnsigned: true, isBigEndian: true);
        return n.ToString();
    }

    private static string DecompactNibbles(byte[] data)
    {
        var sb = new System.Text.StringBuilder();
        foreach (byte b in data)
        {
            int hi = (b >> 4) & 0x0F, lo = b & 0x0F;
            // Each nibble is a decimal digit and values 10–15 are dropped, so 0x12 0x3F gives
            // "123".
            if (hi <= 9) sb.Append((char)('0' + hi));
            if (lo <= 9) sb.Append((char)('0' + lo));
        }
        return sb.ToString();
    }

    private static string DecompactBits(byte[] data, int bitsPerChar, System.Func<int, char?> decode)
    {
        var sb = new System.Text.StringBuilder();
        int buffer = 0, buffered = 0, mask = (1 << bitsPerChar) - 1;
        foreach (byte b in data)
        {
            // Bits are consumed most significant first, and fewer than bitsPerChar leftover bits
            // at the end are ignored. With 5 bits, 0x08 0x80 gives 00001 = 'A', then 00010 = 'B',
            // then 00000, which yields no character.
            buffer = (buffer << 8) | b;
            buffered += 8;
            while (buffered >= bitsPerChar)
            {
                buffered -= bitsPerChar;
                char? c = decode((buffer >> buffered) & mask);
                if (c.HasValue) sb.Append(c.Value);
            }
        }
        return sb.ToString();
    }

    private static char? Decode5Bit(int v) => v is >= 1 and <= 26 ? (char)('A' + v - 1) : null;
    /// <summary>
    /// Values 1–26 map to A–Z and 32–63 map to the same ASCII codes (space, digits, punctuation).
    /// Values 0 and 27–31 produce no character.
    /// </summary>
    private static char? Decode6Bit(int v) => v == 0 ? null : v is >= 1 and <= 26 ? (char)('A' + v - 1) : v >= 32 ? (char)v : null;
    private static char? Decode7Bit(int v) => v is >= 32 and < 127 ? (char)v : null;
}
