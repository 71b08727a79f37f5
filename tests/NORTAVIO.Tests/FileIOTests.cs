/*
 * Tests of FileIO and FileId through the library's classes against the nortavio-c-api stand-in:
 * files of the simulated reader read, written and deleted, from and to byte arrays and local
 * files, and the file names.
 */
using System.IO;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class FileIOTests
    {
        [Fact]
        public void FilesAreWrittenReadAndDeleted()
        {
            // The file-0210 entry preloads C0FFEE into the simulated reader, and the TlsPsk read
            // below returns those bytes.
            FieldFile.Write("reader usb=0001E240 type=0x0105 serial=SIM-FILES file-0210=C0FFEE");
            using (ReaderModule reader = FieldFile.Connect())
            using (DataBuffer data = new DataBuffer())
            {
                FileIO files = reader.fileIO();
                Assert.Equal(ErrorCode.Ok, files.readFile(FileId.TlsPsk, data));
                Assert.Equal(new byte[] { 0xC0, 0xFF, 0xEE }, data.data());

                data.setData(new byte[] { 1, 2, 3 });
                Assert.Equal(ErrorCode.Ok, files.writeFile(FileId.ConfigData, data));
                string dir = Directory.CreateTempSubdirectory().FullName;
                // This overload stores the file under a name inside dir and hands back its full
                // path in local.
                Assert.Equal(ErrorCode.Ok, files.readFile(FileId.ConfigData, dir, out string local));
                Assert.Equal(dir, Path.GetDirectoryName(local));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(local));

                File.WriteAllBytes(local, new byte[] { 9, 8 });
                // Writes the contents of the local file, not of a DataBuffer, to a second file id.
                Assert.Equal(ErrorCode.Ok, files.writeFile(FileId.ProfileList, local));
                files.readFile(FileId.ProfileList, data);
                Assert.Equal(new byte[] { 9, 8 }, data.data());
                // The directory is removed here, so the later write from a path inside it finds no
                // file and returns FileRead.
                Directory.Delete(dir, true);

                Assert.Equal(ErrorCode.Ok, files.deleteFile(FileId.ConfigData));
                Assert.Equal(ErrorCode.FileRead, files.readFile(FileId.ConfigData, data));
                // Deleting a file that is already gone fails with FileDelete and does not report
                // success a second time.
                Assert.Equal(ErrorCode.FileDelete, files.deleteFile(FileId.ConfigData));
                Assert.Equal(ErrorCode.FileRead, files.writeFile(FileId.ConfigData, Path.Combine(dir, "missing")));
                // 0x1234 is not a known file id, so the write is refused with FileId.
                Assert.Equal(ErrorCode.FileId, files.writeFile(0x1234, data));
            }
        }

        [Fact]
        public void FileIdsHaveNames()
        {
            Assert.Equal("TlsPsk", FileId.toString(FileId.TlsPsk));
            // Spaces in the reader name become underscores and the parentheses are dropped, the id
            // is written as 8 hex digits, and the file id's name and .dat follow:
            // HF_USB_Reader_simulated, 0001E240, ConfigData.dat.
            Assert.Equal("HF_USB_Reader_simulated_0001E240_ConfigData.dat",
                FileId.defaultLocalFilename(FileId.ConfigData, "HF USB Reader (simulated)", 0x0001E240));
            // An unknown id has no name, and toString throws instead of returning an error code.
            Assert.Throws<UnexpectedReturnValueFromNativeMethodException>(() => FileId.toString(0x1234));
        }
    }
}
