/*
 * TagDecoder against the nortavio-c-api stand-in: each test describes a USB reader and one ISO 15693
 * tag in a field file (NORTAVIO_FIELD_FILE), takes the tag's handler from an inventory and decodes,
 * writes or fully reads it. The stand-in keeps a tag's memory by UID, so every test has its own UID.
 */
using System.Collections.Generic;
using System.IO;
using NORTAVIO;
using NORTAVIO.TagHandler;
using TagWatch;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test and disposes it afterwards, so each test gets its own
/// field file, reader and handler.
/// </summary>
public class TagDecoderTests : System.IDisposable
{
    /// <summary>
    /// Sets the variable in the C runtime's environment of the process, where native code that
    /// reads it with getenv finds it; the 1 replaces any earlier value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    /// <summary>
    /// Path.GetTempFileName creates an empty file, which Dispose deletes.
    /// </summary>
    private readonly string _fieldFile = Path.GetTempFileName();
    private readonly ReaderModule _reader = new(RequestMode.Iso15693Mode);
    /// <summary>
    /// Holds the handler from the last Tag call so that Dispose can free it.
    /// </summary>
    private ThIso15693? _handler;

    /// <summary>
    /// One model shared by several tests, with NISO elements for OIDs 1 and 3.
    /// </summary>
    private static readonly TagDataModel Book = new()
    {
        NisoElements = new Dictionary<int, NisoRawElement>
        {
            [1] = NisoTagEncoder.EncodeElement(1, "30400123"),
            [3] = NisoTagEncoder.EncodeElement(3, "DK-710100"),
        }
    };

    /// <summary>
    /// The field file and the environment variable are set before connect, so the reader found has
    /// the device id given to setUsb, and the inventory finds the one tag described.
    /// </summary>
    private ThIso15693 Tag(string uid, string settings)
    {
        File.WriteAllText(_fieldFile, $"reader usb=0A1B2C3D\ntag iso15693 uid={uid} {settings}\n");
        setenv("NORTAVIO_FIELD_FILE", _fieldFile, 1);
        var connector = new Connector();
        connector.setUsb(0x0A1B2C3D);
        _reader.connect(connector);
        Assert.Equal(ErrorCode.Ok, _reader.hm().inventory(true));
        return _handler = (ThIso15693)_reader.hm().createTagHandler(0);
    }

    /// <summary>
    /// The handler is freed before the reader it came from, and the field file is removed last.
    /// </summary>
    public void Dispose()
    {
        _handler?.Dispose();
        _reader.Dispose();
        File.Delete(_fieldFile);
    }

    [Fact]
    public void NisoTagDecodes()
    {
        string data = System.Convert.ToHexString(NisoTagEncoder.Encode(Book));
        var handler = Tag("E004010000000001", $"dsfid=06 afi=07 blocks=16 data={data}");

        // The null AFI leaves the tag's AFI unchanged, and false asks for no full read, so RawData
        // stays null.
        var result = new TagDecoder().Decode(handler, "E004010000000001", null, false);

        Assert.Null(result.Error);
        Assert.Equal(((byte?)6, (byte?)0x07), (result.Dsfid, result.Afi));
        Assert.Equal("30400123", result.Model!.Elements[NisoField.ByOid[1]]);
        Assert.Equal("DK-710100", result.Model.Elements[NisoField.ByOid[3]]);
        Assert.Null(result.RawData);
    }

    [Fact]
    public void OtherDsfidGivesNoModel()
    {
        string data = System.Convert.ToHexString(NisoTagEncoder.Encode(Book));
        // With DSFID 0x3E the same data gives no model, yet no error is reported either.
        var handler = Tag("E004010000000002", $"dsfid=3E blocks=16 data={data}");

        var result = new TagDecoder().Decode(handler, "E004010000000002", null, false);

        Assert.Equal(((byte?)0x3E, null, null), (result.Dsfid, result.Model, result.Error));
    }

    [Fact]
    public void AfiIsWrittenUntilLocked()
    {
        var handler = Tag("E004010000000003", "dsfid=06 afi=07");

        // Passing an AFI value writes it to the tag; the system information read next shows the
        // new value on the tag itself.
        var result = new TagDecoder().Decode(handler, "E004010000000003", LibraryAfi.Desensitized, false);

        Assert.Equal(LibraryAfi.Desensitized, result.Afi);
        var info = new ThIso15693.SystemInfo();
        Assert.Equal(ErrorCode.Ok, handler.getSystemInformation(info, false));
        Assert.Equal(LibraryAfi.Desensitized, info.afi());
        Assert.Equal(ErrorCode.Ok, handler.lockAFI());
        // After the lock, WriteAfi reports failure by returning false instead of throwing.
        Assert.False(TagDecoder.WriteAfi(handler, LibraryAfi.Sensitized));
    }

    [Fact]
    public void WrittenPayloadDecodesOnABlankTag()
    {
        // A blank tag with DSFID 0x00 and eight blocks of eight bytes.
        var handler = Tag("E004010000000004", "dsfid=00 blocksize=8 blocks=8");
        var payload = new TagDataModel { NisoElements = new() { [1] = NisoTagEncoder.EncodeElement(1, "30400124") } };

        Assert.True(TagDecoder.WritePayload(handler, payload));
        var result = new TagDecoder().Decode(handler, "E004010000000004", null, false);

        Assert.Equal("30400124", result.Model!.Elements[NisoField.ByOid[1]]);
        // An OID the payload does not contain reads as null in the decoded model.
        Assert.Null(result.Model.Elements[NisoField.ByOid[3]]);
    }

    [Fact]
    public void FullReadKeepsEveryBlock()
    {
        // The encoded data is padded with zeros to 28 bytes, and four more bytes follow, which
        // makes 32 bytes in all for the eight blocks.
        string data = System.Convert.ToHexString(NisoTagEncoder.Encode(Book)).PadRight(56, '0') + "CAFEF00D";
        var handler = Tag("E004010000000005", $"dsfid=06 blocks=8 data={data}");

        var result = new TagDecoder().Decode(handler, "E004010000000005", null, true);

        // With a full read, RawData holds every block, including the bytes after the NISO data.
        Assert.Equal(data, System.Convert.ToHexString(result.RawData!));
        Assert.Equal("30400123", result.Model!.Elements[NisoField.ByOid[1]]);
    }

    [Fact]
    public void TagThatLeftGivesError()
    {
        var handler = Tag("E004010000000006", "dsfid=06");
        // The tag is removed from the field file after its handler was made, so the tag has left
        // the field.
        File.WriteAllText(_fieldFile, "reader usb=0A1B2C3D\n");

        var result = new TagDecoder().Decode(handler, "E004010000000006", null, false);

        // The failure comes back in result.Error rather than as an exception.
        Assert.NotNull(result.Error);
        Assert.Null(result.Model);
    }
}
