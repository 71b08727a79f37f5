/*
 * Tests of the peripheral devices through the extension's classes against the
 * nortavio-funit-c-api stand-in: enumeration, info and diagnostics, people counter values and
 * events, LED outputs and CPU reset.
 */
using NORTAVIO.Tests;
using Xunit;

namespace NORTAVIO.FunctionUnit.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another; every class in this collection
    /// rewrites the field through the static FieldFile, and running them one at a time keeps one
    /// test's field from replacing another's while it runs.
    /// </summary>
    [Collection("Native")]
    public class PdeviceTests
    {
        [Fact]
        public void DevicesAreFoundOnTheBusAndDescribeThemselves()
        {
            FieldFile.Write("reader usb=00F00101 type=0x0105 serial=PD-1",
                "pdevice people-counter bus=3 sw=2.1.4 hw=7 rf=1 error=4", "pdevice led bus=5", "pdevice led port=rs232");
            // Nested using blocks dispose in reverse order, so the extension module is disposed
            // before the reader it wraps.
            using (ReaderModule reader = FieldFile.Connect(0x00F00101))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Pdevice pdevice = ext.pdevice();
                // Devices are not found at connection time: the list stays empty, and firstDevice
                // returns null, until createAllDevices runs.
                Assert.Null(pdevice.firstDevice());
                Assert.Equal(ErrorCode.Ok, pdevice.createAllDevices());
                // firstDevice and nextDevice walk the devices in the order of the field lines, and
                // each one comes back as its concrete subclass.
                PdeviceHfPeopleCounter counter = Assert.IsType<PdeviceHfPeopleCounter>(pdevice.firstDevice());
                Assert.IsType<PdeviceLed>(pdevice.nextDevice());
                // The third device has no bus number, so its address reports the RS232 port type
                // instead.
                Assert.Equal(PdeviceAddress.PortTypeRs232, pdevice.nextDevice().address().portType());
                // Past the last device, nextDevice returns null, which ends a walk.
                Assert.Null(pdevice.nextDevice());
                Assert.Equal(counter, pdevice.deviceByAddress(PdeviceAddress.createRs485Address(3)));
                Assert.Equal((PdeviceElement.TypeHfPeopleCounter, "HF people counter"), (counter.type(), counter.typeToString()));
                Assert.Null(pdevice.deviceByAddress(PdeviceAddress.createRs485Address(4)));
                // summary gives one line per device in list order, and a newline ends every line,
                // the last one included.
                Assert.Equal("RS485 bus address 3: HF people counter\nRS485 bus address 5: LED module\nRS232: LED module\n",
                    pdevice.summary());

                // readInfo fills a PdeviceInfo that the caller creates. Its toString joins the
                // field's sw=2.1.4, hw=7 and bus=3.
                PdeviceInfo info = new PdeviceInfo();
                Assert.Equal(ErrorCode.Ok, counter.readInfo(info));
                Assert.Equal(PdeviceInfo.SwTypeHfPeopleCounter, info.swType());
                Assert.Equal("HF people counter", info.swTypeToString());
                Assert.Equal("HF people counter 2.1.4, hardware type 7, RS485 bus address 3", info.toString());
                PdeviceHfPcDiag diag = new PdeviceHfPcDiag();
                Assert.Equal(ErrorCode.Ok, counter.readDiagnostic(diag));
                Assert.Equal("RS485 bus address 3: internal error 4, RF detect 1", diag.toString());
                // After resetCpu, a fresh diagnostic read shows internal error 0 where it showed 4
                // before. The return value of that second read is not checked.
                Assert.Equal(ErrorCode.Ok, counter.resetCpu());
                counter.readDiagnostic(diag);
                Assert.Equal(0, diag.intError());

                // removeAllDevices empties the list, so a walk starts at null again.
                pdevice.removeAllDevices();
                Assert.Null(pdevice.firstDevice());
            }
        }

        [Fact]
        public void PeopleCounterCountsAndReportsEvents()
        {
            FieldFile.Write("reader usb=00F00102 type=0x0105 serial=PD-2", "pdevice people-counter bus=1 counts=10/2/7/1");
            using (ReaderModule reader = FieldFile.Connect(0x00F00102))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Pdevice pdevice = ext.pdevice();
                pdevice.createAllDevices();
                PdeviceHfPeopleCounter counter = (PdeviceHfPeopleCounter)pdevice.firstDevice();
                PdevicePeopleCounterValues values = new PdevicePeopleCounterValues();
                Assert.Equal(ErrorCode.Ok, counter.getCounterValues(values));
                Assert.True(values.isValid());
                Assert.Equal(10u, values.detector1Counter1());
                // Reading the values queues no people counter event.
                Assert.Null(pdevice.popPeopleCounterItem());

                values.setDetector1Counter1(0);
                Assert.Equal(ErrorCode.Ok, counter.setCounterValues(values));
                // Rewriting the field with a changed count is what queues an event, one item per
                // change.
                FieldFile.Write("reader usb=00F00102 type=0x0105 serial=PD-2", "pdevice people-counter bus=1 counts=13/2/7/1");
                Assert.Equal(1UL, pdevice.peopleCounterQueueCount());
                PeopleCounterEventItem item = pdevice.popPeopleCounterItem();
                Assert.Equal(3u, item.detector1Counter1());
                Assert.Equal(7u, item.detector2Counter1());
                Assert.Equal(1, item.address().busAddress());
                Assert.True(item.dateTime().isValidDate());
                Assert.Null(pdevice.popPeopleCounterItem());
                // A count of 14 queues one more item, and clearPeopleCounterQueue then drops it
                // without popping it.
                FieldFile.Write("reader usb=00F00102 type=0x0105 serial=PD-2", "pdevice people-counter bus=1 counts=14/2/7/1");
                Assert.Equal(1UL, pdevice.peopleCounterQueueCount());
                pdevice.clearPeopleCounterQueue();
                Assert.Equal(0UL, pdevice.peopleCounterQueueCount());

                // With a queue maximum of 0, the change to 15 keeps no event, yet the counter
                // value itself still moves.
                pdevice.setPeopleCounterQueueMaxCount(0);
                Assert.Equal(0UL, pdevice.maxPeopleCounterQueueCount());
                FieldFile.Write("reader usb=00F00102 type=0x0105 serial=PD-2", "pdevice people-counter bus=1 counts=15/2/7/1");
                Assert.Equal(0UL, pdevice.peopleCounterQueueCount());
                counter.getCounterValues(values);
                Assert.Equal(5u, values.detector1Counter1());
            }
        }

        [Fact]
        public void LedShowsItsOutputUntilReset()
        {
            FieldFile.Write("reader usb=00F00103 type=0x0105 serial=PD-3", "pdevice led bus=2 temp=31");
            using (ReaderModule reader = FieldFile.Connect(0x00F00103))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                ext.pdevice().createAllDevices();
                PdeviceLed led = (PdeviceLed)ext.pdevice().firstDevice();
                // The diagnostic's ledState reports the colour the output was set to.
                Assert.Equal(ErrorCode.Ok, led.setOutput(new PdeviceLedOutput(PdeviceLedOutput.Mode2Hz, PdeviceLedOutput.ColorGreen)));
                PdeviceLedDiag diag = new PdeviceLedDiag();
                Assert.Equal(ErrorCode.Ok, led.readDiagnostic(diag));
                Assert.Equal(PdeviceLedOutput.ColorGreen, diag.ledState());
                Assert.Equal(31, diag.temperature());
                // A default-constructed output is refused. The refusal comes back as the reader
                // status ExtDeviceErr, not as an ErrorCode.
                Assert.Equal(ReaderStatus.ExtDeviceErr, led.setOutput(new PdeviceLedOutput()));
                // resetCpu turns the LED off, so ledState reads 0 afterwards.
                Assert.Equal(ErrorCode.Ok, led.resetCpu());
                led.readDiagnostic(diag);
                Assert.Equal(0, diag.ledState());

                // Rewriting the field with the reader alone takes the LED away. The object created
                // earlier still exists, so its next request gets no answer, and the extension
                // keeps the text of that last error.
                FieldFile.Write("reader usb=00F00103 type=0x0105 serial=PD-3");
                Assert.Equal(ReaderStatus.ExtDeviceErr, led.readInfo(new PdeviceInfo()));
                Assert.Equal("External device error: no answer", ext.lastErrorStatusText());
            }
        }
    }
}
