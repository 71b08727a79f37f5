/*
 * The decoded content of a tag and what one decode hands to the window. A model carries the field
 * values by name and, for NISO tags, the raw elements by OID, which a payload write encodes again.
 * A TagDecodeResult with Error set is a failed decode (DSFID and AFI stay null when they were not
 * read); RawData is set only by a full read.
 */
namespace TagWatch;

public enum TagFormat { Niso }

public interface ITagFormatParser
{
    TagDataModel? TryDecode(byte[] data, byte dsfid);
}

public record NisoRawElement(int Oid, int Compaction, byte[] RawBytes);

public class TagDataModel
{
    public TagFormat Format { get; init; }
    public System.Collections.Generic.Dictionary<string, string?> Elements { get; init; } = new();
    public System.Collections.Generic.Dictionary<int, NisoRawElement>? NisoElements { get; init; }
}

public class TagDecodeResult
{
    public string Idd { get; init; } = "";
    public byte? Dsfid { get; init; }
    public byte? Afi { get; init; }
    public TagDataModel? Model { get; init; }
    public byte[]? RawData { get; init; }
    public string? Error { get; init; }
}
