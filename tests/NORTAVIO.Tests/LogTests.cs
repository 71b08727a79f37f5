/*
 * Tests of Log and AppLoggingParam through the library's classes against the nortavio-c-api
 * stand-in: appended messages and the outcome of module calls go to the log queue and file.
 */
using System.IO;
using Xunit;

namespace NORTAVIO.Tests
{
    [Collection("Native")]
    public class LogTests
    {
        [Fact]
        public void LoggingWritesTheQueueAndTheFile()
        {
            // GetTempFileName creates an empty file for the file logger, and the finally block
            // deletes it even when an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                using (ReaderModule reader = ModuleReader.Connect(0x00A40601))
                {
                    Log log = reader.log();
                    AppLoggingParam param = AppLoggingParam.createQueueLogger();
                    param.useFileLogging(file);
                    // The Android LogCat logger is not supported, and the failure is also kept as
                    // the reader's lastError.
                    Assert.Equal(ErrorCode.FunctionNotSupported, log.startLogging(AppLoggingParam.createAndroidLogCatLogger()));
                    Assert.Equal(ErrorCode.FunctionNotSupported, reader.lastError());
                    Assert.Equal(ErrorCode.Ok, log.startLogging(param));
                    log.appendLogMessage("shelf 3 scanned");
                    // The queue holds the appended message and then the logged failure of
                    // setSystemTimezone, popped in that order. popItem returns null once the queue
                    // is empty.
                    reader.clock().setSystemTimezone("Nowhere");
                    Assert.Equal(2UL, log.queueItemCount());
                    Assert.EndsWith(" shelf 3 scanned", log.popItem());
                    Assert.EndsWith(" setSystemTimezone: Command parameter error", log.popItem());
                    Assert.Null(log.popItem());
                    Assert.Equal(ErrorCode.Ok, log.stopLogging());
                    // After stopLogging, an appended message is no longer queued.
                    log.appendLogMessage("not logged");
                    Assert.Equal(0UL, log.queueItemCount());
                }
                // The file is read after the reader is disposed. It holds two lines, the first
                // being the appended message.
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(2, lines.Length);
                Assert.EndsWith(" shelf 3 scanned", lines[0]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheQueueKeepsItsLimit()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40602))
            {
                Log log = reader.log();
                // UDP logging is not supported. The queue logger is then started without checking
                // its result.
                Assert.Equal(ErrorCode.FunctionNotSupported, log.startLogging(AppLoggingParam.createUdpLogger("127.0.0.1", 1427)));
                log.startLogging(AppLoggingParam.createQueueLogger());
                // With a limit of one, appending two messages leaves a single item, and clearQueue
                // empties the queue.
                log.setQueueMaxItemCount(1);
                Assert.Equal(1UL, log.queueMaxItemCount());
                log.appendLogMessage("one");
                log.appendLogMessage("two");
                Assert.Equal(1UL, log.queueItemCount());
                log.clearQueue();
                Assert.Equal(0UL, log.queueItemCount());
            }
        }
    }
}
