/*
 * Tests of the function units through the extension's classes against the nortavio-funit-c-api
 * stand-in: building and querying the unit tree, detecting, firmware, antenna selection, tuning,
 * multiplexer configuration, DC power, and the module's error codes and texts.
 */
using System;
using System.Collections.Generic;
using NORTAVIO.Tests;
using Xunit;

namespace NORTAVIO.FunctionUnit.Tests
{
    /// <summary>
    /// xUnit runs the test classes that share the collection name "Native" one after another, never
    /// in parallel with each other.
    /// </summary>
    [Collection("Native")]
    public class FunitTests
    {
        [Fact]
        public void TreeIsBuiltOnChannelsAndParentsAndQueried()
        {
            FieldFile.Write("reader usb=00F00001 type=0x0105 serial=FU-1 channels=2");
            using (ReaderModule reader = FieldFile.Connect(0x00F00001))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Funit funit = ext.funit();
                // A create call without a parent puts the unit directly on that reader RF channel.
                // With a parent, the number is the parent's output: the splitter sits on mux
                // output 3, the static antenna on splitter output 2, and the dynamic antenna on
                // mux output 5.
                FunitHfMuxSingle mux = funit.createHfMuxSingle_1to8(1);
                FunitHfPwrSplitter splitter = funit.createHfPwrSplitter(3, mux);
                FunitHfAntStatic ant = funit.createHfAntStatic(2, splitter);
                FunitHfAntDynamic tuner = funit.createHfAntDynamic(5, mux);
                FunitHfMuxDual dual = funit.createHfMuxDual_1to4(2);
                FunitHfMuxSingle mux5 = funit.createHfMuxSingle_1to5(1, dual);

                Assert.Equal(2, funit.readerRfChannelCount());
                // firstParent(1) is the unit on RF channel 1. allFirstParents lists the top unit
                // of each channel in channel order. allAntennas holds only antenna units, so the
                // multiplexers and the splitter are left out.
                Assert.Equal(mux, funit.firstParent(1));
                Assert.Equal(new List<FunitElement> { mux, dual }, funit.allFirstParents());
                Assert.Equal(new List<FunitElement> { ant, tuner }, funit.allAntennas());
                Assert.Equal(splitter, mux.child(3));
                // Nothing was created on mux output 4, so child returns null rather than throwing.
                Assert.Null(mux.child(4));
                Assert.Equal(ant, splitter.child(2));
                Assert.Equal(mux5, dual.child(1));
                // elementPath runs from the top unit on the reader channel down to the element
                // itself, and includes that element.
                Assert.Equal(new List<FunitElement> { mux, splitter, ant }, ant.elementPath());
                Assert.Equal(splitter, ant.parentElement());
                Assert.Null(mux.parentElement());
                Assert.Equal(2UL, ant.parentChannel());
                Assert.Equal(5UL, mux5.outChannelCount());
                Assert.Equal(4UL, dual.outChannelPairCount());
                Assert.Equal(FunitElement.TypeHfAntDynamic, tuner.type());
                Assert.Equal("HF multiplexer 1:5", mux5.typeToString());

                // The address of ant, 1.3.2, is walked in order: readerOutput gives RF channel 1,
                // then each nextFunitOutput call gives the next output down the path, 3 on the mux
                // and 2 on the splitter. Once the path is used up, the call returns
                // UnknownChannel.
                FunitAddress address = ant.address();
                Assert.Equal(1UL, address.readerOutput());
                Assert.Equal(3UL, address.nextFunitOutput());
                Assert.Equal(2UL, address.nextFunitOutput());
                Assert.Equal(FunitAddress.UnknownChannel, address.nextFunitOutput());
                Assert.Equal("1.3.2", address.toString());
                Assert.Equal("HF antenna on RF channel 1, output 3, output 2", address.description());

                // removeAllUnits empties the tree, and summary then returns only the one line with
                // its trailing newline.
                funit.removeAllUnits();
                Assert.Empty(funit.allFirstParents());
                Assert.Equal("No function units\n", funit.summary());
            }
        }

        [Fact]
        public void CreateChecksParentTypeChannelAndOccupation()
        {
            FieldFile.Write("reader usb=00F00002 type=0x0105 serial=FU-2");
            using (ReaderModule reader = FieldFile.Connect(0x00F00002))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Funit funit = ext.funit();
                FunitHfAntStatic ant = funit.createHfAntStatic(1);
                // Each failed create returns null and leaves its reason in ext.lastError. An
                // antenna cannot carry children, and on this reader type a UHF unit gets the same
                // InvalidParentUnitType code.
                Assert.Null(funit.createHfAntStatic(1, ant));
                Assert.Equal(FunitErrorCode.InvalidParentUnitType, ext.lastError());
                Assert.Null(funit.createUhfMuxSingle_1to8(1));
                Assert.Equal(FunitErrorCode.InvalidParentUnitType, ext.lastError());
                Assert.Null(funit.createHfMuxSingle_1to8(2));
                Assert.Equal(FunitErrorCode.InvalidParentUnitChannel, ext.lastError());
                // Channel 1 already holds ant, so a second unit there fails with
                // ParentUnitChannelOccupied, and lastErrorStatusText gives the matching text.
                Assert.Null(funit.createHfMuxSingle_1to8(1));
                Assert.Equal(FunitErrorCode.ParentUnitChannelOccupied, ext.lastError());
                Assert.Equal("Parent unit channel occupied", ext.lastErrorStatusText());
            }
        }

        [Fact]
        public void DetectComparesTheTreeWithTheAttachedUnits()
        {
            FieldFile.Write("reader usb=00F00003 type=0x0105 serial=FU-3 channels=3",
                "unit hf-mux-single-1to8 path=1 fw=2.3 hw=4 dip=0x12", "unit hf-mux-dual-1to4 path=2");
            using (ReaderModule reader = FieldFile.Connect(0x00F00003))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                FunitHfMuxSingle mux = ext.funit().createHfMuxSingle_1to8(1);
                FunitHfMuxSingle other = ext.funit().createHfMuxSingle_1to8(2);
                FunitHfMuxDual absent = ext.funit().createHfMuxDual_1to4(3);
                // The three results differ. The matching mux gives Ok. Where a dual mux is
                // attached, a single mux gives UnexpectedUnitType. Where no unit answers, the
                // reader status ExtDeviceErr is returned, with function unit status 1.
                Assert.Equal(FunitErrorCode.Ok, mux.detect());
                Assert.Equal(FunitErrorCode.UnexpectedUnitType, other.detect());
                Assert.Equal(ReaderStatus.ExtDeviceErr, absent.detect());
                Assert.Equal(ReaderStatus.ExtDeviceErr, ext.lastReaderStatus());
                Assert.Equal(1, ext.lastFunctionUnitStatus());
                Assert.Equal("External device error: no answer", ext.lastErrorStatusText());

                FunitFirmwareVersion fw = mux.firmwareVersion();
                Assert.Equal(FunitFirmwareVersion.SwTypeHfMux, fw.swType());
                Assert.Equal("HF multiplexer firmware 2.3, hardware revision 4, DIP switches 0x12", fw.toString());
                // firmwareVersion on a unit that does not answer throws instead of returning an
                // error code.
                Assert.ThrowsAny<Exception>(() => absent.firmwareVersion());
            }
        }

        [Fact]
        public void SelectingAnAntennaSwitchesTheMultiplexersOnItsWay()
        {
            // The attached chain is a mux on channel 1, a dual mux on its output 6, and a dynamic
            // antenna on output 3 of the dual mux, whose tuner has address 2.
            FieldFile.Write("reader usb=00F00004 type=0x0105 serial=FU-4 channels=2", "unit hf-mux-single-1to8 path=1",
                "unit hf-mux-dual-1to4 path=1.6", "unit hf-ant-dynamic path=1.6.3 tuner=2");
            using (ReaderModule reader = FieldFile.Connect(0x00F00004))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Funit funit = ext.funit();
                FunitHfMuxSingle mux = funit.createHfMuxSingle_1to8(1);
                FunitHfMuxDual dual = funit.createHfMuxDual_1to4(6, mux);
                FunitHfAntDynamic ant = funit.createHfAntDynamic(3, dual);
                FunitHfAntStatic other = funit.createHfAntStatic(2);
                // Selection fails with ExtDeviceErr until useTunerAddress(2) makes the object's
                // tuner address match the attached tuner.
                Assert.Equal(ReaderStatus.ExtDeviceErr, ant.selectAntenna());
                ant.useTunerAddress(2);
                Assert.Equal(FunitErrorCode.Ok, ant.selectAntenna());
                // Selecting the antenna switched every multiplexer on its path: the mux to output
                // 6, and the dual mux's first output to 3 with 4 on its second.
                Assert.Equal(6UL, mux.currentOutChannel());
                Assert.Equal(3UL, dual.currentOutChannel1());
                Assert.Equal(4UL, dual.currentOutChannel2());
                // summary indents two spaces per tree level, shows each unit's dotted address and
                // marks the selected antenna.
                Assert.Equal("1: HF multiplexer 1:8\n  1.6: HF multiplexer dual 1:4\n" +
                    "    1.6.3: HF antenna with dynamic tuner, tuner address 2 (selected)\n2: HF antenna\n", funit.summary());
                // resetCpu returns the mux to output 0, so the earlier selection is lost.
                Assert.Equal(FunitErrorCode.Ok, mux.resetCpu());
                Assert.Equal(0UL, mux.currentOutChannel());

                // With DC power off on channel 1, the antenna behind it no longer answers. The
                // static antenna on channel 2 still selects, and channel 3 does not exist on this
                // two-channel reader, which gives CommandParameter.
                Assert.Equal(FunitErrorCode.Ok, funit.setReaderRfChannelDcPowerSupply(1, false));
                Assert.Equal(ReaderStatus.ExtDeviceErr, ant.selectAntenna());
                Assert.Equal(FunitErrorCode.Ok, other.selectAntenna());
                Assert.Equal(FunitErrorCode.CommandParameter, funit.setReaderRfChannelDcPowerSupply(3, true));
            }
        }

        [Fact]
        public void TunerTunesItsAntennaAndKeepsItsSettings()
        {
            // The tuner starts with C1 at 100 while its ideal is 120, so the values report
            // StateCxNeedTune and areCapacitiesOk is false.
            FieldFile.Write("reader usb=00F00005 type=0x0105 serial=FU-5", "unit hf-ant-dynamic path=1 ideal=120/90 cap=100/90");
            using (ReaderModule reader = FieldFile.Connect(0x00F00005))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                FunitHfAntDynamic ant = ext.funit().createHfAntDynamic(1);
                FunitHfAntValues values = new FunitHfAntValues();
                Assert.Equal(FunitErrorCode.Ok, ant.getAntennaValues(values));
                Assert.Equal(100u, values.c1());
                Assert.Equal(FunitHfAntValues.StateCxNeedTune, values.c1TuningState());
                Assert.False(values.areCapacitiesOk());
                // retune fails before any full tuning has run, with function unit status 3.
                Assert.Equal(ReaderStatus.ExtDeviceErr, ant.retune());
                Assert.Equal(3, ext.lastFunctionUnitStatus());
                // startTuning brings C1 to its ideal of 120, after which the capacities count as
                // OK.
                Assert.Equal(FunitErrorCode.Ok, ant.startTuning());
                ant.getAntennaValues(values);
                Assert.Equal(120u, values.c1());
                Assert.True(values.areCapacitiesOk());

                // C1 at 125 is 5 from the ideal of 120, which gives StateCxWarn rather than
                // NeedTune.
                Assert.Equal(FunitErrorCode.Ok, ant.setCapacities(125, 90));
                ant.getAntennaValues(values);
                Assert.Equal(FunitHfAntValues.StateCxWarn, values.c1TuningState());
                Assert.Equal(FunitErrorCode.Ok, ant.retune());
                // A capacity of 300 is refused by the unit, with ExtDeviceErr and function unit
                // status 2.
                Assert.Equal(ReaderStatus.ExtDeviceErr, ant.setCapacities(300, 90));
                Assert.Equal(2, ext.lastFunctionUnitStatus());
                Assert.Equal(FunitErrorCode.InvalidUnitAddress, ant.changeTunerAddress(0));
                Assert.Equal((0, 0), (ext.lastReaderStatus(), ext.lastFunctionUnitStatus()));

                Assert.Equal(FunitErrorCode.Ok, ant.setMode(1));
                Assert.Equal(FunitErrorCode.Ok, ant.setOutputs(0x03));
                // resetCpu drops the unstored 100/100 and the unit comes back with the settings
                // stored here, so C1 reads 120 again.
                Assert.Equal(FunitErrorCode.Ok, ant.storeSettings());
                Assert.Equal(FunitErrorCode.Ok, ant.setCapacities(100, 100));
                Assert.Equal(FunitErrorCode.Ok, ant.resetCpu());
                ant.getAntennaValues(values);
                Assert.Equal(120u, values.c1());

                // After changeTunerAddress the object uses the new address 5, so detect still
                // finds the tuner.
                Assert.Equal(FunitErrorCode.Ok, ant.changeTunerAddress(5));
                Assert.Equal(5UL, ant.tunerAddress());
                Assert.Equal(FunitErrorCode.Ok, ant.detect());
            }
        }

        [Fact]
        public void MultiplexerConfigurationPagesAreReadAndWritten()
        {
            FieldFile.Write("reader usb=00F00006 type=0x0105 serial=FU-6", "unit hf-mux-single-1to8 path=1 config=0102");
            using (ReaderModule reader = FieldFile.Connect(0x00F00006))
            using (ExtensionModule ext = new ExtensionModule(reader))
            using (DataBuffer data = new DataBuffer())
            using (DataBuffer page = new DataBuffer(new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 1, 2, 3, 4, 5, 6 }))
            using (DataBuffer shortPage = new DataBuffer(new byte[] { 1, 2, 3 }))
            {
                FunitHfMuxSingle mux = ext.funit().createHfMuxSingle_1to8(1);
                Assert.Equal(FunitErrorCode.Ok, mux.readConfig(0, data));
                Assert.Equal("01020000000000000000000000000000", data.toHexString());
                Assert.Equal(FunitErrorCode.Ok, mux.writeConfig(3, page));
                mux.readConfig(3, data);
                Assert.Equal(page.data(), data.data());
                Assert.Equal(FunitErrorCode.PayloadLength, mux.writeConfig(1, shortPage));
                // Page 4 is refused with ExtDeviceErr, although pages 0 and 3 are accepted.
                Assert.Equal(ReaderStatus.ExtDeviceErr, mux.readConfig(4, data));
            }
        }

        [Fact]
        public void UhfMultiplexerSwitchesDcPowerAndMeasuresPower()
        {
            // The reader type here differs from the HF tests. The mux measures 800 forward, the
            // antenna on its output 2 reflects 40, and a second mux hangs on output 5.
            FieldFile.Write("reader usb=00F00007 type=0x0341 serial=FU-7", "unit uhf-mux-single-1to8 path=1 forward=800",
                "unit uhf-ant-static path=1.2 reflected=40", "unit uhf-mux-single-1to8 path=1.5");
            using (ReaderModule reader = FieldFile.Connect(0x00F00007))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Funit funit = ext.funit();
                FunitUhfMuxSingle mux = funit.createUhfMuxSingle_1to8(1);
                FunitUhfAntStatic ant = funit.createUhfAntStatic(2, mux);
                FunitUhfAntStatic loose = funit.createUhfAntStatic(3, mux);
                FunitUhfMuxSingle cascaded = funit.createUhfMuxSingle_1to8(5, mux);
                // An HF antenna cannot hang on a UHF multiplexer.
                Assert.Null(funit.createHfAntStatic(4, mux));
                Assert.Equal(FunitErrorCode.InvalidParentUnitType, ext.lastError());

                Assert.Equal(ant, mux.child(2));
                Assert.Equal(8UL, mux.outChannelCount());
                Assert.Equal("UHF multiplexer", mux.firmwareVersion().swTypeToString());

                FunitUhfPower power = new FunitUhfPower();
                // getPower measures the output selected last. For ant it gives 800 forward, 40
                // reflected and no error flags. For loose on output 3, with nothing attached, the
                // whole 800 comes back as reflected and error flag 1 is set.
                Assert.Equal(FunitErrorCode.Ok, ant.selectAntenna());
                Assert.Equal(FunitErrorCode.Ok, mux.getPower(power));
                Assert.Equal(800u, power.powerForward());
                Assert.Equal(40u, power.powerReflected());
                Assert.Equal(0, power.errorFlags());
                loose.selectAntenna();
                mux.getPower(power);
                Assert.Equal(800u, power.powerReflected());
                Assert.Equal(1, power.errorFlags());
                Assert.Equal(FunitErrorCode.Ok, mux.resetCpu());
                Assert.Equal(0UL, mux.currentOutChannel());

                // The cascaded mux answers while output 5 of its parent supplies DC power. After
                // setDcPowerSupply(5, false), reading its channel throws.
                Assert.Equal(0UL, cascaded.currentOutChannel());
                Assert.Equal(FunitErrorCode.Ok, mux.setDcPowerSupply(5, false));
                Assert.ThrowsAny<Exception>(() => cascaded.currentOutChannel());
            }
        }

        [Fact]
        public void ModuleNeedsAReaderAndNamesItsErrors()
        {
            // The reader is never connected. Creates then return null with WrpInvalidReaderHandle,
            // and readerRfChannelCount throws instead of returning a code.
            using (ReaderModule reader = new ReaderModule(RequestMode.Iso15693Mode))
            using (ExtensionModule ext = new ExtensionModule(reader))
            {
                Assert.Null(ext.funit().createHfAntStatic(1));
                Assert.Equal(ErrorCode.WrpInvalidReaderHandle, ext.lastError());
                Assert.ThrowsAny<Exception>(() => ext.funit().readerRfChannelCount());
            }
            // Dispose sets the reader handle to 0, so building an ExtensionModule on a disposed
            // reader throws.
            ReaderModule gone = new ReaderModule(RequestMode.Iso15693Mode);
            gone.Dispose();
            Assert.ThrowsAny<Exception>(() => new ExtensionModule(gone));
            Assert.Equal("Unexpected unit type", FunitErrorCode.toString(FunitErrorCode.UnexpectedUnitType));
            // libVersion must start with three dot-separated numbers, and text may follow them.
            Assert.Matches(@"^\d+\.\d+\.\d+", ExtensionModule.libVersion());
        }
    }
}
