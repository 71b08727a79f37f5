/*
 * Wraps one diagnostic event record: its time stamp, an error, an alert and a warning sector, and
 * a list of antenna states. The constructor builds the time stamp and sector wrappers once from
 * the stored record, while the antenna list is rebuilt from that record on every request. Each
 * sector copies out its flag bytes and supported bytes by their recorded sizes and answers single
 * named flags through native calls that fill a FlagState. It also gets its validity from the
 * native side and tests whether any flag byte is set. Every text report follows one pattern: the
 * native side writes into a NortavioStringBuffer, and any non-zero result throws.
 */
namespace NORTAVIO
{
    using NORTAVIO.Internal;

    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Instances come only from the internal constructor; Diagnostic.popItem calls it with a record
    /// filled from the native event queue.
    /// </summary>
    public class DiagEventItem
    {
        // Hinweis: the following member variables need to be stored in the managed world not the native one
        // since they are results of "Set"-functions
        // and not "Get"-functions as one would normally expect
        internal Native_NORTAVIO_DiagEventItem internalDiagEventItem;
        /// <summary>
        /// These wrappers are created once in the constructor, so each getter returns the same
        /// object every time. A caller that changes dateTime() through its setters changes what
        /// later callers of dateTime() see.
        /// </summary>
        private DateTime m_dateTime;
        private SectorError m_error;
        private SectorAlert m_alert;
        private SectorWarning m_warning;

        /// <summary>
        /// Returns the date and time.
        /// </summary>

        public DateTime dateTime()
        {
            return m_dateTime;
        }

        /// <summary>
        /// Returns the software error sector.
        /// </summary>
        /// <returns></returns>
        public SectorError error()
        {
            return m_error;
        }

        /// <summary>
        /// Returns the hardware alert sector.
        /// </summary>
        /// <returns></returns>
        public SectorAlert alert()
        {
            return m_alert;
        }

        /// <summary>
        /// Returns the hardware warning sector.
        /// </summary>
        /// <returns></returns>
        public SectorWarning warning()
        {
            return m_warning;
        }

        /// <summary>
        /// Returns the HF state.
        /// </summary>
        /// <returns></returns>
        public List<AntennaState> hfState()
        {
            // Unlike the sectors, the antenna list is rebuilt on every call, so each call returns
            // a new list of new AntennaState objects.
            return internalHfState(ref this.internalDiagEventItem);
        }

        /// <summary>
        /// Returns a multi-line string with all data.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public System.String toReport()
        {
            using (NortavioStringBuffer buffer = new NortavioStringBuffer())
            {
                // The native side formats the whole event from the record, passed by reference,
                // into the buffer behind buffer.Ptr.
                int retVal = NativeMethods.nortavio_DiagEventItem_toReport(ref this.internalDiagEventItem, buffer.Ptr);
                // Any non-zero result counts as failure here, not just negative ones.
                if (retVal != ErrorCode.Ok)
                {
                    throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_DiagEventItem_toReport");
                }

                // The string is read inside the using block, before the buffer is disposed at the
                // end of it.
                return buffer.getString();
            }
        }

        /// <summary>
        /// Returns a multi-line string with all HF states.
        /// </summary>
        /// <returns></returns>
        public System.String allHfStatesToReport()
        {
            // The header is always written, so an event without valid antennas yields just
            // HF-STATE: and a newline.
            System.String report = "HF-STATE:\n";
            foreach (AntennaState state in hfState())
            {
                // Entries with address 0 are left out of the report.
                if (state.isValid())
                {
                    // If any antenna's native report fails, its exception ends the whole method,
                    // and no partial report is returned.
                    report += state.toReport();
                }
            }

            return report;
        }

        /// <summary>
        /// Being static and taking the record by reference, this helper needs no DiagEventItem
        /// instance; hfState applies it to this instance's stored record.
        /// </summary>
        internal static List<AntennaState> internalHfState(ref Native_NORTAVIO_DiagEventItem nativeDiagEventItem)
        {
            // The recorded size is trusted as the number of entries in m_hfState, so it must not
            // exceed the entries actually present. A size of 0 gives an empty list.
            int count = (int)nativeDiagEventItem.m_hfStateSize.ToUInt64();
            // The capacity is set to the final count, so the list is never regrown while it is
            // filled.
            List<AntennaState> returnList = new List<AntennaState>(count);

            for (int i = 0; i < count; ++i)
            {
                // Each entry goes by reference to the AntennaState constructor, which keeps it in
                // its own field.
                returnList.Add(new AntennaState(ref nativeDiagEventItem.m_hfState[i]));
            }

            return returnList;
        }

        internal DiagEventItem(ref Native_NORTAVIO_DiagEventItem nativeDiagEventItem)
        {
            // The record is stored first, and the wrappers below are built from this field's
            // members rather than from the parameter.
            this.internalDiagEventItem = nativeDiagEventItem;

            m_dateTime = new DateTime(ref this.internalDiagEventItem.m_dateTime);

            m_error = new SectorError(ref this.internalDiagEventItem.m_error);

            m_alert = new SectorAlert(ref this.internalDiagEventItem.m_alert);

            m_warning = new SectorWarning(ref this.internalDiagEventItem.m_warning);
        }

        // ---------------
        // error sector
        // ---------------

        public class SectorError
        {
            internal Native_NORTAVIO_DiagEventItem_SectorError internalSectorError;

            internal SectorError(ref Native_NORTAVIO_DiagEventItem_SectorError sectorError)
            {
                // Every accessor of this sector reads this field, either directly or by passing it
                // by reference to a native function.
                internalSectorError = sectorError;
            }

            public System.Byte[]/*std::vector<uint8_t>*/ errors()
            {
                // Copies the first m_errorsSize bytes of m_errors: with a size of 2 and eight
                // stored bytes, the result holds the first two. Array.Copy throws
                // ArgumentException if the size exceeds the stored array's length, and a size of 0
                // gives an empty array.
                int count = (int)this.internalSectorError.m_errorsSize.ToUInt64();
                byte[] array = new byte[count];
                Array.Copy(this.internalSectorError.m_errors, 0, array, 0, count);
                return array;
            }

            public System.Byte[]/*std::vector<uint8_t>*/ supports()
            {
                // Same copy as errors, but driven by m_supportsSize, which is independent of
                // m_errorsSize.
                int count = (int)this.internalSectorError.m_supportsSize.ToUInt64();
                byte[] array = new byte[count];
                Array.Copy(this.internalSectorError.m_supports, 0, array, 0, count);
                return array;
            }

            /// <summary>
            /// Returns the EEPROM 1 error.
            /// </summary>
            public FlagState eeprom1()
            {
                // Every flag accessor follows this pattern: a new FlagState whose record the
                // native function fills from this sector. The result reflects the sector as stored
                // when the event was created.
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_eeprom1(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the EEPROM 2 error.
            /// </summary>
            public FlagState eeprom2()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_eeprom2(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the filter error.
            /// </summary>
            public FlagState filter()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_filter(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the EEPROM RF decoder error.
            /// </summary>
            public FlagState rfDecoder()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_rfDecoder(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the ADC error.
            /// </summary>
            public FlagState adc()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_adc(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the DAC error.
            /// </summary>
            public FlagState dac()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_dac(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the RTC error.
            /// </summary>
            public FlagState rtc()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_rtc(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the LED controller error.
            /// </summary>
            public FlagState ledC()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_ledC(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the PC controller error.
            /// </summary>
            public FlagState pcC()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_pcC(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the IO expander error.
            /// </summary>
            public FlagState ioExp()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_ioExp(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the DC-DC converter error.
            /// </summary>
            public FlagState dcOut()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_dcOut(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the USB I-MAX error.
            /// </summary>
            public FlagState usbIMax()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_usbIMax(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the software init error.
            /// </summary>
            public FlagState init()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_init(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the hardware init error.
            /// </summary>
            public FlagState hardware()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorError_hardware(ref this.internalSectorError, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns a multi-line string with all errors.
            /// </summary>
            /// <returns></returns>
            /// <exception cref="System.Exception">
            /// </exception>
            public System.String toReport()
            {
                using (NortavioStringBuffer buffer = new NortavioStringBuffer())
                {
                    // The native side formats this sector only; the failure rule and the buffer
                    // lifetime are the same as in the event report.
                    int retVal = NativeMethods.nortavio_DiagEventItem_SectorError_toReport(ref internalSectorError, buffer.Ptr);
                    if (retVal != ErrorCode.Ok)
                    {
                        throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_DiagEventItem_SectorError_toReport");
                    }

                    return buffer.getString();
                }
            }

            public System.Boolean isValid()
            {
                // Validity is decided entirely on the native side from the sector record.
                return NativeMethods.nortavio_DiagEventItem_SectorError_isValid(ref this.internalSectorError);
            }

            public bool isAnyError()
            {
                // All error bytes are ORed together, so any set bit in any byte makes the result
                // true: bytes 0x00 and 0x04 give 0x04 and true. An empty array leaves 0 and gives
                // false. The supports bytes are not consulted.
                byte[] errorBits = this.errors();
                byte bitByte = 0;
                for (int i = 0; i < errorBits.Length; ++i)
                {
                    // The compound assignment lets the byte-typed OR compile without an explicit
                    // cast.
                    bitByte |= errorBits[i];
                }

                return bitByte != 0;
            }
        }

        // ---------------
        // alert sector
        // ---------------

        public class SectorAlert
        {
            internal Native_NORTAVIO_DiagEventItem_SectorAlert internalSectorAlert;

            internal SectorAlert(ref Native_NORTAVIO_DiagEventItem_SectorAlert sectorAlert)
            {
                // Every accessor of this sector reads this field, either directly or by passing it
                // by reference to a native function.
                internalSectorAlert = sectorAlert;
            }

            /// <summary>
            /// Returns the alerts.
            /// </summary>
            public System.Byte[]/*std::vector<uint8_t>*/ alerts()
            {
                // Copies the first m_alertsSize bytes, under the same size rules as the error
                // sector's copies.
                int count = (int)this.internalSectorAlert.m_alertsSize.ToUInt64();
                byte[] array = new byte[count];
                Array.Copy(this.internalSectorAlert.m_alerts, 0, array, 0, count);
                return array;
            }

            /// <summary>
            /// Returns the supported alerts.
            /// </summary>
            public System.Byte[]/*std::vector<uint8_t>*/ supports()
            {
                // Driven by m_supportsSize of the alert record, independent of m_alertsSize.
                int count = (int)this.internalSectorAlert.m_supportsSize.ToUInt64();
                byte[] array = new byte[count];
                Array.Copy(this.internalSectorAlert.m_supports, 0, array, 0, count);
                return array;
            }

            /// <summary>
            /// Returns a multi-line string with all alerts.
            /// </summary>
            /// <returns></returns>
            /// <exception cref="System.Exception">
            /// </exception>
            public System.String toReport()
            {
                using (NortavioStringBuffer buffer = new NortavioStringBuffer())
                {
                    int retVal = NativeMethods.nortavio_DiagEventItem_SectorAlert_toReport(ref internalSectorAlert, buffer.Ptr);
                    if (retVal != ErrorCode.Ok)
                    {
                        throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_DiagEventItem_SectorAlert_toReport");
                    }

                    return buffer.getString();
                }
            }

            public System.Boolean isValid()
            {
                // Decided natively, like the error sector's validity.
                return NativeMethods.nortavio_DiagEventItem_SectorAlert_isValid(ref this.internalSectorAlert);
            }

            public bool isAnyAlert()
            {
                // Same OR test as isAnyError, over the alert bytes only; alert bytes 0x00 and 0x01
                // give true.
                byte[] alertBits = this.alerts();
                byte bitByte = 0;
                for (int i = 0; i < alertBits.Length; ++i)
                {
                    bitByte |= alertBits[i];
                }

                return bitByte != 0;
            }

            /// <summary>
            /// Returns the temperature alert.
            /// </summary>
            public FlagState temperature()
            {

                // This is the alert-level temperature flag; the warning sector has its own
                // temperature flag, read by a different native call.
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorAlert_temperature(ref this.internalSectorAlert, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the battery empty alert.
            /// </summary>
            public FlagState batteryEmpty()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorAlert_batteryEmpty(ref this.internalSectorAlert, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the battery very low alert.
            /// </summary>
            public FlagState batteryVeryLow()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorAlert_batteryVeryLow(ref this.internalSectorAlert, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the battery low alert.
            /// </summary>
            public FlagState batteryLow()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorAlert_batteryLow(ref this.internalSectorAlert, ref bit.internalFlagState);
                return bit;
            }
        }

        // ---------------
        // warning sector
        // ---------------

        public class SectorWarning
        {
            internal Native_NORTAVIO_DiagEventItem_SectorWarning internalSectorWarning;

            internal SectorWarning(ref Native_NORTAVIO_DiagEventItem_SectorWarning sectorWarning)
            {
                // Every accessor of this sector reads this field, either directly or by passing it
                // by reference to a native function.
                internalSectorWarning = sectorWarning;
            }

            /// <summary>
            /// Returns the warnings.
            /// </summary>
            public System.Byte[]/*std::vector<uint8_t>*/ warnings()
            {
                int count = (int)this.internalSectorWarning.m_warningsSize.ToUInt64();
                byte[] array = new byte[count];
                // Copies the first m_warningsSize bytes, under the same size rules as the other
                // sectors.
                Array.Copy(this.internalSectorWarning.m_warnings, 0, array, 0, count);
                return array;
            }

            /// <summary>
            /// Returns the supported warnings.
            /// </summary>
            public System.Byte[]/*std::vector<uint8_t>*/ supports()
            {
                int count = (int)this.internalSectorWarning.m_supportsSize.ToUInt64();
                byte[] array = new byte[count];
                Array.Copy(this.internalSectorWarning.m_supports, 0, array, 0, count);
                return array;
            }

            /// <summary>
            /// Returns a multi-line string with all warnings.
            /// </summary>
            /// <returns></returns>
            /// <exception cref="System.Exception">
            /// </exception>
            public System.String toReport()
            {
                using (NortavioStringBuffer buffer = new NortavioStringBuffer())
                {
                    int retVal = NativeMethods.nortavio_DiagEventItem_SectorWarning_toReport(ref internalSectorWarning, buffer.Ptr);
                    if (retVal != ErrorCode.Ok)
                    {
                        throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_DiagEventItem_SectorWarning_toReport");
                    }

                    return buffer.getString();
                }
            }

            public System.Boolean isValid()
            {
                // Decided natively, like the validity of the other sectors.
                return NativeMethods.nortavio_DiagEventItem_SectorWarning_isValid(ref this.internalSectorWarning);
            }

            public bool isAnyWarning()
            {
                // Same OR test over the warning bytes only; warning bytes 0x10 and 0x00 give 0x10
                // and true.
                byte[] warningBits = this.warnings();
                byte bitByte = 0;
                for (int i = 0; i < warningBits.Length; ++i)
                {
                    bitByte |= warningBits[i];
                }

                return bitByte != 0;
            }

            /// <summary>
            /// Returns the HF hardware warning.
            /// </summary>
            public FlagState hfHardware()
            {
                FlagState bit = new FlagState();
                // Filled by its native call in the same way as every other flag accessor.
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfHardware(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the HF noise warning.
            /// </summary>
            public FlagState hfNoise()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfNoise(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the HF impedance warning.
            /// </summary>
            public FlagState hfImpedance()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfImpedance(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the HF power warning.
            /// </summary>
            public FlagState hfPower()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfPower(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the temperature warning.
            /// </summary>
            public FlagState temperature()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_temperature(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the HF sync warning.
            /// </summary>
            public FlagState hfSync()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfSync(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the HF MUX warning.
            /// </summary>
            public FlagState hfMux()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfMux(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }

            /// <summary>
            /// Returns the HF DAT warning.
            /// </summary>
            public FlagState hfDat()
            {
                FlagState bit = new FlagState();
                NativeMethods.nortavio_DiagEventItem_SectorWarning_hfDat(ref this.internalSectorWarning, ref bit.internalFlagState);
                return bit;
            }
        }

        // -----------------
        // AntennaState
        // -----------------

        public class AntennaState
        {
            /// <summary>
            /// The record holds an address and a state code. The constants below name the state
            /// codes, but state() returns the raw value, so codes not listed here pass through
            /// unchanged.
            /// </summary>
            internal Native_NORTAVIO_DiagEventItem_AntennaState internalAntennaState;

            /// <summary>
            /// OK.
            /// </summary>
            public const int StateOk = 0;
            /// <summary>
            /// General error..
            /// </summary>
            public const int StateGeneralError = 1;
            /// <summary>
            /// Antenna detuning low.
            /// </summary>
            public const int StateImpLow = 10;
            /// <summary>
            /// Antenna detuning high.
            /// </summary>
            public const int StateImpHigh = 11;
            /// <summary>
            /// Antenna current error.
            /// </summary>
            public const int StateImpError = 12;
            /// <summary>
            /// Antenna phase error.
            /// </summary>
            public const int StatePhaseError = 13;
            /// <summary>
            /// Antenna power error.
            /// </summary>
            public const int StatePowerError = 14;

            internal AntennaState(ref Native_NORTAVIO_DiagEventItem_AntennaState antennaState)
            {
                internalAntennaState = antennaState;
            }

            /// <summary>
            /// Returns the address.
            /// </summary>
            /// <returns></returns>
            public uint address()
            {
                return (internalAntennaState.m_address);
            }

            /// <summary>
            /// Returns the state.
            /// </summary>
            /// <returns></returns>
            public int state()
            {
                // The raw code from the record; compare it with the constants above, for example
                // StateOk for 0 or StateImpHigh for 11.
                return (internalAntennaState.m_state);
            }

            /// <summary>
            /// Returns a multi-line string with all ANT error sectors.
            /// </summary>
            /// <returns></returns>
            public string toReport()
            {
                using (NortavioStringBuffer buffer = new NortavioStringBuffer())
                {
                    // The native side formats this one antenna record; allHfStatesToReport calls
                    // this only for entries whose address is non-zero.
                    int retVal = NativeMethods.nortavio_DiagEventItem_AntennaState_toReport(ref this.internalAntennaState, buffer.Ptr);
                    if (retVal != ErrorCode.Ok)
                    {
                        throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_DiagEventItem_AntennaState_toReport");
                    }

                    return buffer.getString();
                }
            }

            public bool isValid()
            {
                // Address 0 marks an unused entry; allHfStatesToReport relies on this test to skip
                // such entries.
                return (internalAntennaState.m_address != 0);
            }
        }
    }

    /// <summary>
    /// Holds two flags filled by native sector calls: whether the reader supports the flag and
    /// whether it is set. The constructor is internal, so only the sector accessors create
    /// instances.
    /// </summary>
    public class FlagState
    {
        internal Native_NORTAVIO_FlagState internalFlagState;

        internal FlagState()
        {
            internalFlagState = new Native_NORTAVIO_FlagState();
        }

        /// <summary>
        /// Returns the supported flag.
        /// </summary>
        public bool isSupportedByReader()
        {
            return this.internalFlagState.m_isSupportedByReader;
        }

        /// <summary>
        /// Returns the on flag.
        /// </summary>
        public bool isOn()
        {
            return this.internalFlagState.m_isOn;
        }

        /// <summary>
        /// Returns the NOT supported flag.
        /// </summary>
        public bool isNotSupportedByReader()
        {
            // This is the plain negation of isSupportedByReader.
            return false == this.internalFlagState.m_isSupportedByReader;
        }

        /// <summary>
        /// Returns the off flag.
        /// </summary>
        public bool isOff()
        {
            // isOff is the negation of supported-and-on. A supported flag that is set gives false,
            // while an unsupported flag gives true whatever m_isOn holds.
            return (false == this.internalFlagState.m_isSupportedByReader) ||
                (false == this.internalFlagState.m_isOn);
        }
    }
}
