/*
 * Example of the NORTAVIO.FunctionUnit extension: connects to the USB reader 0001E241, builds a
 * small unit tree (an HF multiplexer on RF channel 1 with a tuned and a static antenna), checks the
 * multiplexer is there, selects the tuned antenna, prints the tree and the values of the people
 * counter at RS485 bus address 1.
 */
using System;
using NORTAVIO;
using NORTAVIO.FunctionUnit;

using ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode);
if (reader.connect(Connector.createUsbConnector(0x0001E241)) != ErrorCode.Ok)
{
    Console.WriteLine("Connect failed: " + reader.lastErrorStatusText());
    return 1;
}
using ExtensionModule ext = new ExtensionModule(reader);

Funit funit = ext.funit();
FunitHfMuxSingle mux = funit.createHfMuxSingle_1to8(1);
FunitHfAntDynamic antenna = funit.createHfAntDynamic(2, mux);
funit.createHfAntStatic(4, mux);
if (mux.detect() != ErrorCode.Ok || antenna.selectAntenna() != ErrorCode.Ok)
{
    Console.WriteLine("Function units: " + ext.lastErrorStatusText());
    return 1;
}
Console.WriteLine("Multiplexer: " + mux.firmwareVersion().toString() + ", output " + mux.currentOutChannel());
Console.Write(funit.summary());

ext.pdevice().createAllDevices();
PdeviceHfPeopleCounter counter = ext.pdevice().deviceByAddress(PdeviceAddress.createRs485Address(1)) as PdeviceHfPeopleCounter;
PdevicePeopleCounterValues values = new PdevicePeopleCounterValues();
if (counter == null || counter.getCounterValues(values) != ErrorCode.Ok)
{
    Console.WriteLine("People counter: " + ext.lastErrorStatusText());
    return 1;
}
Console.WriteLine($"People counter at {values.address().toString()}: detector 1: {values.detector1Counter1()} / " +
    $"{values.detector1Counter2()}, detector 2: {values.detector2Counter1()} / {values.detector2Counter2()}");
return 0;
