/*
 * Serializes a model's NISO elements into the byte layout that NisoTagParser reads back, and turns
 * single string values into raw elements. Encode writes the elements in ascending OID order, then
 * a 0x00 terminator and zero padding to a four-byte boundary. EncodeElement picks the compaction
 * code that the stored bytes use.
 */
namespace TagWatch;

public static class NisoTagEncoder
{
    public static byte[] Encode(TagDataModel model)
    {
        using var ms = new System.IO.MemoryStream();
        if (model.NisoElements != null)
        {
            // The OID comes from the dictionary key, not from the element. Sorting by key keeps
            // the output order the same whatever the dictionary's insertion order.
            foreach (var (oid, el) in System.Linq.Enumerable.OrderBy(model.NisoElements, x => x.Key))
            {
                if (oid < 1 || oid > 26)
                    throw new System.InvalidOperationException($"OID {oid} is outside the valid NISO range 1–26");
                if (el.RawBytes.Length > 255)
                    throw new System.InvalidOperationException($"OID {oid} element is {el.RawBytes.Length} bytes — exceeds the 255-byte per-element limit");
                if (el.Compaction < 0 || el.Compaction > 7)
                    throw new System.InvalidOperationException($"OID {oid} has invalid compaction code {el.Compaction} — must be 0–7");
                // The compaction code goes in bits 4–6 and the OID in bits 0–3. For OIDs 15–26,
                // the low bits hold 15 and a full OID byte follows. Example: OID 3 with compaction
                // 6 gives 0x63, and OID 20 with compaction 6 gives 0x6F then 0x14.
                byte header = (byte)(((el.Compaction & 0x07) << 4) | (oid <= 14 ? oid : 15));
                ms.WriteByte(header);
                if (oid > 14)
                    ms.WriteByte((byte)oid);
                ms.WriteByte((byte)el.RawBytes.Length);
                ms.Write(el.RawBytes, 0, el.RawBytes.Length);
            }
        }
        ms.WriteByte(0x00);
        var bytes = ms.ToArray();
        // Array.Resize fills the added bytes with zeros. Example: 11 bytes leaves a remainder of
        // 3, so one zero byte is added to make 12.
        int pad = bytes.Length % 4;
        if (pad != 0) System.Array.Resize(ref bytes, bytes.Length + 4 - pad);
        return bytes;
    }

    private static bool IsDigitStringOid(int oid) => oid == 4;

    public static NisoRawElement EncodeElement(int oid, string value)
    {
        // An all-digit OID 4 value that fits a ulong is stored as compaction 1. Leading zeros are
        // not kept: "0042" becomes 0x2A and reads back as "42".
        if (IsDigitStringOid(oid) && value.Length > 0)
        {
            if (System.Linq.Enumerable.All(value, System.Char.IsAsciiDigit) && System.UInt64.TryParse(value, out ulong num))
                return new NisoRawElement(oid, 1, EncodeBigEndian(num));
        }
        // An empty string passes All and yields an empty Latin-1 element with compaction 6.
        if (System.Linq.Enumerable.All(value, c => c <= 0xFF))
            return new NisoRawElement(oid, 6, System.Text.Encoding.Latin1.GetBytes(value));
        return new NisoRawElement(oid, 7, System.Text.Encoding.UTF8.GetBytes(value));
    }

    private static byte[] EncodeBigEndian(ulong n)
    {
        // Returns the fewest bytes that hold n, most significant first. For example, 300 needs two
        // bytes and gives 0x01 0x2C, while zero still gets one byte.
        if (n == 0) return new byte[] { 0 };
        int k = 0;
        for (ulong tmp = n; tmp > 0; tmp >>= 8) k++;
        var bytes = new byte[k];
        for (int i = k - 1; i >= 0; i--)
        {
            bytes[i] = (byte)(n & 0xFF);
            n >>= 8;
        }
        return bytes;
    }
}
