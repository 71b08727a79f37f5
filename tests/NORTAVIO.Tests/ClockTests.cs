/*
 * Tests of Clock through the library's classes against the nortavio-c-api stand-in: the reader's
 * time runs on from the time set, and its timezone shifts the time it shows.
 */
using System.Threading;
using Xunit;

namespace NORTAVIO.Tests
{
    /// <summary>
    /// Shares the Native collection because each test rewrites the field.
    /// </summary>
    [Collection("Native")]
    public class ClockTests
    {
        [Fact]
        public void TheClockRunsOnFromTheTimeSet()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40201))
            {
                Clock clock = reader.clock();
                // The time set is 2020-02-29, a leap day, at 23:59:59.900. After the 300 ms sleep,
                // the clock has passed midnight into 2020-03-01.
                Assert.Equal(ErrorCode.Ok, clock.setSystemClock(new DateTime(2020, 2, 29, 23, 59, 59, 900)));
                Thread.Sleep(300);
                DateTime now = new DateTime();
                Assert.Equal(ErrorCode.Ok, clock.getSystemClock(now));
                // The first 16 characters cover the date, hour and minute, so seconds and
                // milliseconds don't affect the comparison.
                Assert.Equal("2020-03-01T00:00", now.toString().Substring(0, 16));

                // The four-argument DateTime sets only the time of day, so the date stays
                // 2020-03-01.
                clock.setSystemClock(new DateTime(12, 30, 0, 0));
                clock.getSystemClock(now);
                Assert.Equal("2020-03-01T12:30", now.toString().Substring(0, 16));
                // 2021 is not a leap year, so 30 February is refused.
                Assert.Equal(ErrorCode.CommandParameter, clock.setSystemClock(new DateTime(2021, 2, 30, 0, 0, 0, 0)));
            }
            // Without a connection there is no reader handle, so the getter reports
            // WrpInvalidReaderHandle.
            using (ReaderModule unconnected = new ReaderModule(RequestMode.Iso15693Mode))
                Assert.Equal(ErrorCode.WrpInvalidReaderHandle, unconnected.clock().getSystemClock(new DateTime()));
        }

        [Fact]
        public void TheTimezoneShiftsTheReadersTime()
        {
            using (ReaderModule reader = ModuleReader.Connect(0x00A40202))
            {
                Clock clock = reader.clock();
                DateTime gmt = new DateTime(), india = new DateTime();
                clock.setSystemClock(new DateTime(2021, 6, 1, 12, 0, 0, 0));
                Assert.Equal(ErrorCode.Ok, clock.setSystemTimezone("GMT"));
                clock.getSystemClock(gmt);
                Assert.Equal(ErrorCode.Ok, clock.setSystemTimezone("UTC+05:30"));
                clock.getSystemClock(india);
                // UTC+05:30 adds 330 minutes, and % 1440 wraps past midnight. The clock was set to
                // 12:00, so 12 * 60 + 330 = 1050, which is 17:30.
                Assert.Equal((gmt.hour() * 60 + 330) % 1440, india.hour() * 60 + india.minute());
                // An unknown timezone name is refused.
                Assert.Equal(ErrorCode.CommandParameter, clock.setSystemTimezone("Mars/Base"));
            }
        }
    }
}
