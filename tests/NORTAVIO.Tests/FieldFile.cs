/*
 * Test helper: writes the field file of the nortavio-c-api stand-in (its simulated readers and
 * tags) and points NORTAVIO_FIELD_FILE at it in the native environment. Tests that use the
 * stand-in share its global state, so they run one at a time in the "Native" collection.
 * Listener signals each USB, Bluetooth LE and reader event.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace NORTAVIO.Tests
{
    [CollectionDefinition("Native", DisableParallelization = true)]
    public class NativeCollection { }

    internal class Listener : IUsbListener, IBluetoothLeListener, IReaderListener
    {
        internal readonly AutoResetEvent Event = new AutoResetEvent(false);
        public void onUsbEvent() { Event.Set(); }
        public void onBluetoothLeEvent() { Event.Set(); }
        public void onNewRequest() { Event.Set(); }
    }

    internal static class FieldFile
    {
        private static readonly string path = Path.Combine(Path.GetTempPath(), "nortavio-field-" + Environment.ProcessId + ".txt");
        private static int version;

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        static FieldFile()
        {
            // Environment.SetEnvironmentVariable does not reach the native getenv on Linux.
            setenv("NORTAVIO_FIELD_FILE", path, 1);
        }

        /// <summary>
        /// Replaces the field file; a new modification time makes the stand-in read it again.
        /// </summary>
        internal static void Write(params string[] lines)
        {
            File.WriteAllLines(path + ".new", lines);
            File.Move(path + ".new", path, true);
            File.SetLastWriteTimeUtc(path, new System.DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(++version));
        }

        internal const string UsbReader = "reader usb=0001E240 type=0x0105 serial=SIM-0001";

        /// <summary>
        /// A reader connected over USB, by default the one of the UsbReader line.
        /// </summary>
        internal static ReaderModule Connect(uint usbId = 0x0001E240)
        {
            ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode);
            Assert.Equal(ErrorCode.Ok, reader.connect(Connector.createUsbConnector(usbId)));
            return reader;
        }
    }
}
