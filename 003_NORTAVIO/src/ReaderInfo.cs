/*
 * Presents what a reader reports about itself. The data sits in one record inside
 * readerInfoWithReport, and the code reaches it through ReaderInfo and one small wrapper class per
 * topic. The constructor creates every wrapper once and gives each a back-reference. Each getter
 * reaches its part of the record through internalReaderInfo(), which returns by ref, so values are
 * read live and clear() writes land in the stored record itself. Text comes either whole from the
 * stored report or per topic from getPartialReport, where a mode number asks the native library to
 * format one section. Most byte-array getters copy the stored bytes into a fresh array sized by a
 * stored length field.
 */
using NORTAVIO.Internal;
using System.Collections.Generic;

namespace NORTAVIO {
  /// <summary>
  /// Class for reader information.
  /// </summary>
  public class ReaderInfo {

    /// <summary>
    /// Collects all information of the reader.
    /// </summary>
    internal Native_NORTAVIO_ReaderInfoWithReport readerInfoWithReport;

    /// <summary>
    /// Returns the reader information text report.
    /// </summary>
    /// <returns>The reader information text report.</returns>
    public string getReport() {
      // Returns the report text already held in the record and makes no native call. Unlike
      // getPartialReport, it reflects whatever report the record holds at this moment.
      return readerInfoWithReport.report;
    }

    /// <summary>
    /// Returns the reader information text report for individual topics.
    /// </summary>
    /// <param name="mode">Report topic</param>
    /// <returns>The reader information text report for a individual topic.</returns>
    public string getPartialReport(int mode) {
      // A fresh 2048-character buffer is made per call, so separate calls never share output. Its
      // capacity is handed to the native side on the next line as the number of characters it may
      // write.
      System.Text.StringBuilder sb = new System.Text.StringBuilder(2048);
      // The record is passed by ref, so the native function works on the live data. The mode picks
      // the topic; the section classes below use 0–11, 16–18, 21, 22, 32, 64/65, 80/84, 88, 96, 97
      // and 128.
      int ret = NativeMethods.nortavio_readerInfo_getPartialReport(ref this.readerInfoWithReport, sb, (System.UIntPtr)sb.Capacity, mode);
      // Only a negative return counts as failure. It is raised with the code and the native
      // function's name, while zero or any positive value lets the buffer text be returned.
      if (ret < 0)
        throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_readerInfo_getPartialReport");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the reader type as number.
    /// </summary>
    /// <returns>See enumerations ReaderAssemblyType.* or SwType.*</returns>
    public uint readerType() {
      // Delegates to the RF controller section, so the value is (readerAssembly << 8) | swType
      // taken from that section. When that section is cleared, both bytes are 0 and so is the
      // result.
      return rfcFw().readerType();
    }

    /// <summary>
    /// Returns the reader type as text.
    /// </summary>
    /// <returns>Reader type as text.</returns>
    public string readerTypeToString() {
      // Turning the number into text is left entirely to ReaderType.toString; this method only
      // supplies the current reader type.
      return NORTAVIO.ReaderType.toString(readerType());
    }

    /// <summary>
    /// Returns the device ID for all readers that support it. For readers that doesn't support this
    /// feature 0 is returned.
    /// </summary>
    /// <returns>Device ID.</returns>
    public uint deviceId() {
      // deviceInfo() always returns the same wrapper made in the constructor, so the check and the
      // read look at the same record. An invalid section yields 0 no matter what m_deviceId holds.
      if(deviceInfo().isValid()) {
        return deviceInfo().deviceId();
      } else {
        return 0u;
      }
    }

    /// <summary>
    /// Returns the device ID as hex string for all readers that support it. For readers that
    /// doesn't support this feature 0 is returned.
    /// </summary>
    /// <returns>Device ID as hex string.</returns>
    public string deviceIdToHexString() {
      // "X8" gives eight upper-case hexadecimal digits padded with zeros. For example, 0x1A2B
      // becomes "00001A2B" and the invalid-section result 0 becomes "00000000".
      return deviceId().ToString("X8");
    }

    /// <summary>
    /// Builds reader type from reader assembly type and software type.
    /// See enumerations ReaderAssemblyType.* or SwType.*
    /// </summary>
    /// <param name="readerAssembly">Reader assembly type</param>
    /// <param name="swType">Software type</param>
    /// <returns>Reader type</returns>
    internal static uint buildReaderType(byte readerAssembly, byte swType) {
      // The assembly byte fills bits 8–15 and the software type fills bits 0–7, so they never
      // overlap and the upper 16 bits are always 0. For example, assembly 0x02 with software type
      // 0x80 gives 0x0280.
      return (((uint)readerAssembly) << 8) | (uint)swType;
    }

    /// <summary>
    /// Returns Native_NORTAVIO_ReaderInfo.
    /// </summary>
    /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
    /// <returns>Native_NORTAVIO_ReaderInfo</returns>
    internal ref Native_NORTAVIO_ReaderInfo internalReaderInfo() {
      // Returns a reference to the record field itself, not its value. Reads and writes that the
      // section wrappers make through it therefore act on the stored record.
      return ref readerInfoWithReport.readerInfo;
    }

    /// <summary>
    /// Returns the firmware of the RF controller.
    /// </summary>
    /// <returns>Firmware of the RF controller</returns>
    public RfcFw rfcFw() {
      // Every section accessor returns the wrapper built once in the constructor, so the same
      // object comes back on every call. That object reads live data, not a snapshot taken when it
      // was handed out.
      return m_rfcFw;
    }
    RfcFw m_rfcFw;

    /// <summary>
    /// Returns the firmware of the application controller.
    /// </summary>
    /// <returns>Firmware of the application controller</returns>
    public AccFw accFw() {
      return m_accFw;
    }
    AccFw m_accFw;

    /// <summary>
    /// Returns the firmware of the USB module.
    /// </summary>
    /// <returns>Firmware of the USB module</returns>
    public UsbFw usbFw() {
      return m_usbFw;
    }
    UsbFw m_usbFw;

    /// <summary>
    /// Returns the RF decoder.
    /// </summary>
    /// <returns>RF decoder</returns>
    public RfDecoder rfDecoder() {
      return m_rfDecoder;
    }
    RfDecoder m_rfDecoder;

    /// <summary>
    /// Returns the functionality of the firmware (Bitmask).
    /// </summary>
    /// <returns>Functionality of the firmware</returns>
    public FwFunction fwFunction() {
      return m_fwFunction;
    }
    FwFunction m_fwFunction;

    /// <summary>
    /// Returns the boot loader of the firmware.
    /// </summary>
    /// <returns>Boot loader of the firmware</returns>
    public BootFw bootFw() {
      return m_bootFw;
    }
    BootFw m_bootFw;

    /// <summary>
    /// Returns the keyboard firmware.
    /// </summary>
    /// <returns>Keyboard firmware</returns>
    public KeyboardFw keyboardFw() {
      return m_keyboardFw;
    }
    KeyboardFw m_keyboardFw;

    /// <summary>
    /// Returns the CPRIO firmware.
    /// </summary>
    /// <returns>CPRIO firmware</returns>
    public CprioFw cprioFw() {
      return m_cprioFw;
    }
    CprioFw m_cprioFw;

    /// <summary>
    /// Returns the CPR TR Driver.
    /// </summary>
    /// <returns>CPR TR Driver</returns>
    public CprTrDriver cprTrDriver() {
      return m_cprTrDriver;
    }
    CprTrDriver m_cprTrDriver;

    /// <summary>
    /// Returns the WiFi firmware.
    /// </summary>
    /// <returns>WiFi firmware</returns>
    public WifiFw wifiFw() {
      return m_wifiFw;
    }
    WifiFw m_wifiFw;

    /// <summary>
    /// Returns the Bluetooth firmware.
    /// </summary>
    /// <returns>Bluetooth firmware</returns>
    public Bluetooth bluetooth() {
      return m_bluetooth;
    }
    Bluetooth m_bluetooth;

    /// <summary>
    /// Returns the barcode scanner firmware.
    /// </summary>
    /// <returns>Barcode scanner firmware</returns>
    public BarcodeFw barcodeFw() {
      return m_barcodeFw;
    }
    BarcodeFw m_barcodeFw;

    /// <summary>
    /// Returns the hardware information.
    /// </summary>
    /// <returns>Hardware information</returns>
    public HwInfo hwInfo() {
      return m_hwInfo;
    }
    HwInfo m_hwInfo;

    /// <summary>
    /// Returns the SAM information.
    /// </summary>
    /// <returns>SAM information</returns>
    public SamInfo samInfo() {
      return m_samInfo;
    }
    SamInfo m_samInfo;

    /// <summary>
    /// Returns the CPU information.
    /// </summary>
    /// <returns>CPU information</returns>
    public CpuInfo cpuInfo() {
      return m_cpuInfo;
    }
    CpuInfo m_cpuInfo;

    /// <summary>
    /// Returns the RF-Stack firmware.
    /// </summary>
    /// <returns>RF-Stack firmware</returns>
    public RfStackFw rfStackFw() {
      return m_rfStackFw;
    }
    RfStackFw m_rfStackFw;

    /// <summary>
    /// Returns the IDT firmware.
    /// </summary>
    /// <returns>IDT firmware</returns>
    public IdtFw idtFw() {
      return m_idtFw;
    }
    IdtFw m_idtFw;

    /// <summary>
    /// Returns the operation system firmware.
    /// </summary>
    /// <returns>Operation system firmware</returns>
    public OsFw osFw() {
      return m_osFw;
    }
    OsFw m_osFw;

    /// <summary>
    /// Returns the configuration information for read access.
    /// </summary>
    /// <returns>Configuration information for read access</returns>
    public CfgInfo rdCfgInfo() {
      return m_rdCfgInfo;
    }
    /// <summary>
    /// Read-access configuration. It shares the CfgInfo class with m_wrCfgInfo and differs only by
    /// the flag passed in the constructor.
    /// </summary>
    CfgInfo m_rdCfgInfo;

    /// <summary>
    /// Returns the configuration information for write access.
    /// </summary>
    /// <returns>Configuration information for write access</returns>
    public CfgInfo wrCfgInfo() {
      return m_wrCfgInfo;
    }
    CfgInfo m_wrCfgInfo;

    /// <summary>
    /// Returns the LAN parameters.
    /// </summary>
    /// <returns>LAN parameters</returns>
    public LanParam lanInfo() {
      return m_lanInfo;
    }
    /// <summary>
    /// LAN parameters. It shares the LanParam class with m_wlanInfo, and the constructor flag alone
    /// decides which stored record it reads.
    /// </summary>
    LanParam m_lanInfo;

    /// <summary>
    /// Returns the WLAN parameters.
    /// </summary>
    /// <returns>WLAN parameters</returns>
    public LanParam wlanInfo() {
      return m_wlanInfo;
    }
    LanParam m_wlanInfo;

    /// <summary>
    /// Returns the Bluetooth connection information.
    /// </summary>
    /// <returns>Bluetooth connection information</returns>
    public BluetoothConnection bluetoothConnection() {
      return m_bluetoothConnection;
    }
    BluetoothConnection m_bluetoothConnection;

    /// <summary>
    /// Returns the input/output information.
    /// </summary>
    /// <returns>Input/output information</returns>
    public IOCap ioCap() {
      return m_ioCap;
    }
    IOCap m_ioCap;

    /// <summary>
    /// Returns the peripheral devices.
    /// </summary>
    /// <returns>Peripheral devices</returns>
    public PeriphDev periphDev() {
      return m_periphDev;
    }
    /// <summary>
    /// Holds the only PeriphDev wrapper, and so the only cached list of peripheral addresses.
    /// </summary>
    PeriphDev m_periphDev;

    /// <summary>
    /// Returns the device information.
    /// </summary>
    /// <returns>Device information</returns>
    public DeviceInfo deviceInfo() {
      return m_deviceInfo;
    }
    DeviceInfo m_deviceInfo;

    /// <summary>
    /// Creates a reader information object.
    /// </summary>
    public ReaderInfo() {
      // Every wrapper is created here and never replaced, so references taken from the accessors
      // stay valid for the life of this object. Each one only stores this instance as its parent,
      // so the order of creation carries no dependency.
      m_rfcFw = new RfcFw(this);
      m_accFw = new AccFw(this);
      m_usbFw = new UsbFw(this);
      m_rfDecoder = new RfDecoder(this);
      m_fwFunction = new FwFunction(this);
      m_bootFw = new BootFw(this);
      m_keyboardFw = new KeyboardFw(this);
      m_cprioFw = new CprioFw(this);
      m_cprTrDriver = new CprTrDriver(this);
      m_wifiFw = new WifiFw(this);
      m_bluetooth = new Bluetooth(this);
      m_barcodeFw = new BarcodeFw(this);
      m_hwInfo = new HwInfo(this);
      m_samInfo = new SamInfo(this);
      m_cpuInfo = new CpuInfo(this);
      m_rfStackFw = new RfStackFw(this);
      m_idtFw = new IdtFw(this);
      m_osFw = new OsFw(this);
      // true selects m_rdCfgInfo and report mode 64; false, on the next line, selects m_wrCfgInfo
      // and mode 65.
      m_rdCfgInfo = new CfgInfo(this, true);
      m_wrCfgInfo = new CfgInfo(this, false);
      // true selects m_lanInfo and report mode 80; false, on the next line, selects m_wlanInfo and
      // mode 84.
      m_lanInfo = new LanParam(this, true);
      m_wlanInfo = new LanParam(this, false);
      m_bluetoothConnection = new BluetoothConnection(this);
      m_ioCap = new IOCap(this);
      m_periphDev = new PeriphDev(this);
      m_deviceInfo = new DeviceInfo(this);
    }

    /// <summary>
    /// Reader firmware for RF controller.
    /// </summary>
    public class RfcFw {

      /// <summary>
      /// Back-reference used for every read and write. The class stores no firmware values of its
      /// own.
      /// </summary>
      private ReaderInfo parent;

      internal RfcFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_RfcFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_RfcFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_RfcFw internalRfcFw() {
        // Reaches m_rfcFw through the parent's ref return, so assignments made through this method
        // in clear() change the stored record.
        return ref parent.internalReaderInfo().m_rfcFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        // None of the getters in this class consult this flag. They return the stored numbers
        // (zeros after clear()) even when it is false, so callers must check it themselves.
        return internalRfcFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the RF controller’s firmware version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalRfcFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the RF controller’s firmware version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalRfcFw().m_minVer;
      }

      /// <summary>
      /// Returns the development number of the RF controller’s firmware version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte devVer() {
        return internalRfcFw().m_devVer;
      }

      /// <summary>
      /// Returns the reader series.
      /// </summary>
      /// <returns>See enumeration ReaderHwInfo.* for possible entries.</returns>
      public byte hwType() {
        return internalRfcFw().m_hwType;
      }

      /// <summary>
      /// Returns the software type.
      /// </summary>
      /// <returns>See enumeration ReaderSwType.* for possible entries.</returns>
      public byte swType() {
        return internalRfcFw().m_swType;
      }

      /// <summary>
      /// Returns the transponder type.
      /// </summary>
      /// <returns>See enumeration TrType.* for possible entries.</returns>
      public ushort trType() {
        return internalRfcFw().m_trType;
      }

      /// <summary>
      /// Returns the size of the receive buffer in bytes.
      /// </summary>
      /// <returns>Buffer size in bytes</returns>
      /// <remarks>This values is only available for HfReader's.</remarks>
      public ulong rxBufferSize() {
        // The stored size is a pointer-sized unsigned value (clear() writes a UIntPtr) widened to
        // ulong, so no bits are lost in the conversion.
        return (ulong)internalRfcFw().m_rxBufferSize;
      }

      /// <summary>
      /// Returns the size of the transmit buffer in bytes.
      /// </summary>
      /// <returns>Buffer size in bytes</returns>
      /// <remarks>This values is only available for HfReader's.</remarks>
      public ulong txBufferSize() {
        return (ulong)internalRfcFw().m_txBufferSize;
      }

      /// <summary>
      /// Returns the UHF transponder type.
      /// </summary>
      /// <returns>See enumeration TrType.* for possible entries.</returns>
      public ushort uhfTrType() {
        return internalRfcFw().m_uhfTrType;
      }

      /// <summary>
      /// Returns the reader revision.
      /// </summary>
      /// <returns>Reader revision</returns>
      public byte readerRevision() {
        return internalRfcFw().m_readerRevision;
      }

      /// <summary>
      /// Returns the assembly (only for CPR.M13.ISOC2).
      /// </summary>
      /// <returns>See enumeration ReaderAssemblyType.* for possible entries.</returns>
      public byte readerAssembly() {
        return internalRfcFw().m_readerAssembly;
      }

      /// <summary>
      /// Returns the supported frames.
      /// </summary>
      /// <returns>See enumeration FrameSupport.* for possible entries.</returns>
      public byte frameSupport() {
        return internalRfcFw().m_frameSupport;
      }

      /// <summary>
      /// Returns the reader type of the RF controller.
      ///
      /// The reader type is built from assembly and software type. Example:
      /// 1. CPR30 ISO1: CPR30 (reader assembly type 0x11) + ISO15693 (software type 0x05)
      ///                -> reader type = 0x1105
      /// 2. CPR60 Iiug: CPR60 (reader assembly type 0x0F) + Industrie user group ISO18000 (software type 0x41)
      ///                -> reader type = 0x0F41
      /// </summary>
      /// <returns>Reader type</returns>
      public uint readerType() {
        // Puts readerAssembly in the high byte and swType in the low byte via buildReaderType. The
        // HF, UHF and ISO checks below all classify this one number.
        return ReaderInfo.buildReaderType(readerAssembly(), swType());
      }

      /// <summary>
      /// Check if it is an HF reader.
      /// </summary>
      /// <returns>true = HF reader / false = no HF reader</returns>
      public bool isHfReader() {
        // Each is* check recomputes readerType() from the current record and leaves the
        // classification to ReaderType. The answers therefore change as soon as the record is
        // refilled or cleared.
        return ReaderType.isHfReader(readerType());
      }

      /// <summary>
      /// Check if this is a UHF reader.
      /// </summary>
      /// <returns>true = UHF reader / false = no UHF reader</returns>
      public bool isUhfReader() {
        return ReaderType.isUhfReader(readerType());
      }

      /// <summary>
      /// Check if this is an ISO14443 reader.
      /// </summary>
      /// <returns>true = ISO14443 reader / false = no ISO14443 reader</returns>
      public bool isISO14443Reader() {
        return ReaderType.isISO14443Reader(readerType());
      }

      /// <summary>
      /// Check if this is an ISO15693 reader.
      /// </summary>
      /// <returns>true = ISO15693 reader / false = no ISO15693 reader</returns>
      public bool isISO15693Reader() {
        return ReaderType.isISO15693Reader(readerType());
      }

      /// <summary>
      /// Check if this is an ISO18000-3M3 reader.
      /// </summary>
      /// <returns>true = ISO18000-3M3 reader / false = no ISO18000-3M3 reader</returns>
      public bool isISO180003m3Reader() {
        return ReaderType.isISO180003m3Reader(readerType());
      }

      /// <summary>
      /// Check if this is an EPC C1G2 reader.
      /// </summary>
      /// <returns>true = EPC C1G2 reader / false = no EPC C1G2 reader</returns>
      public bool isEPCC1G2Reader() {
        return ReaderType.isEPCC1G2Reader(readerType());
      }

      /// <summary>
      /// Returns the firmware version as text.
      /// </summary>
      /// <returns>Firmware version</returns>
      public string versionToString() {
        // Major, minor and development numbers are passed in that order; how they are laid out as
        // text, first argument included, is decided by FeLibVersion.buildString.
        return FeLibVersion.buildString(2, majVer(), minVer(), devVer());
      }

      /// <summary>
      /// Returns the RF controller firmware information text report.
      /// </summary>
      /// <returns>The RF controller firmware information text report.</returns>
      public string toReport() {
        // Mode 0 selects the RF controller topic. The call goes through the parent, so it can
        // throw the same native-failure exception as getPartialReport.
        return parent.getPartialReport(0);
      }

      /// <summary>
      /// Check if frame support of reader is unknown.
      /// </summary>
      /// <returns>true = unknown / false = known</returns>
      public bool isFrameSupportUnknown() {
        // A zero byte means no frame-support bits were reported at all, which is also the state
        // right after clear().
        return (frameSupport() == 0);
      }

      /// <summary>
      /// Check if advanced frame format is supported.
      /// </summary>
      /// <returns>true = supported / false = not supported</returns>
      public bool isAdvancedFrameSupported() {
        // Bit value 2 marks advanced frames and bit value 4 marks enhanced frames. For example,
        // frameSupport 6 makes both checks true, 2 makes only this one true, and 0 makes neither
        // true. Bit value 1 is not tested here.
        return (frameSupport() & 2) != 0;
      }

      /// <summary>
      /// Check if enhanced frame format is supported.
      /// </summary>
      /// <returns>true = supported / false = not supported</returns>
      public bool isEnhancedFrameSupported() {
        return (frameSupport() & 4) != 0;
      }

      /// <summary>
      /// Returns hardware and software ID.
      /// </summary>
      /// <returns>Hardware and software ID</returns>
      public ConfigId configId() {
        // Hands ConfigId a reference to the stored m_configId instead of reading its fields here.
        return new ConfigId(ref internalRfcFw().m_configId);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Each line fetches the ref again and zeroes one stored field. Afterwards readerType()
        // yields 0, isFrameSupportUnknown() yields true, and the buffer sizes read 0.
        internalRfcFw().m_isValid = false;
        internalRfcFw().m_majVer = 0;
        internalRfcFw().m_minVer = 0;
        internalRfcFw().m_devVer = 0;
        internalRfcFw().m_hwType = 0;
        internalRfcFw().m_swType = 0;
        internalRfcFw().m_trType = 0;
        internalRfcFw().m_rxBufferSize = (System.UIntPtr)0;
        internalRfcFw().m_txBufferSize = (System.UIntPtr)0;
        internalRfcFw().m_uhfTrType = 0;
        internalRfcFw().m_readerRevision = 0;
        internalRfcFw().m_readerAssembly = 0;
        internalRfcFw().m_frameSupport = 0;
        internalRfcFw().m_configId.m_id = 0;
      }
    }

    /// <summary>
    /// Firmware of the application controller.
    /// </summary>
    public class AccFw {

      /// <summary>
      /// Parent whose record this wrapper reads; the class holds no version values itself.
      /// </summary>
      private ReaderInfo parent;

      internal AccFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_AccFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_AccFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_AccFw internalAccFw() {
        // Returns a ref into the parent's record, so clear() below writes the stored values
        // directly.
        return ref parent.internalReaderInfo().m_accFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalAccFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the application controller’s firmware version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalAccFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the application controller’s firmware version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalAccFw().m_minVer;
      }

      /// <summary>
      /// Returns the development number of the application controller’s firmware version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte devVer() {
        return internalAccFw().m_devVer;
      }

      /// <summary>
      /// Returns the reader series.
      /// </summary>
      /// <returns>See enumeration ReaderHwInfo.* for possible entries.</returns>
      public byte hwType() {
        return internalAccFw().m_hwType;
      }

      /// <summary>
      /// Returns the major number of the embedded application’s firmware version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte embAppMajVer() {
        return internalAccFw().m_embAppMajVer;
      }

      /// <summary>
      /// Returns the minor number of the embedded application’s firmware version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte embAppMinVer() {
        return internalAccFw().m_embAppMinVer;
      }

      /// <summary>
      /// Returns the development number of the embedded application’s firmware version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte embAppDevVer() {
        return internalAccFw().m_embAppDevVer;
      }

      /// <summary>
      /// Returns the information as text.
      /// </summary>
      /// <param name="embApp">Selects version type.<para></para>
      /// 'false' for version of application controller's firmware and<para></para>
      /// 'true' for embedded application firmware</param>
      /// <returns>Firmware version</returns>
      public string versionToString(bool embApp) {
        // embApp picks one of two independent version triples stored side by side; both are
        // formatted by the same FeLibVersion.buildString call.
        if(embApp) {
          return FeLibVersion.buildString(2, embAppMajVer(), embAppMinVer(), embAppDevVer());
        } else {
          return FeLibVersion.buildString(2, majVer(), minVer(), devVer());
        }
      }

      /// <summary>
      /// Returns the application controller firmware information text report.
      /// </summary>
      /// <returns>The application controller firmware information text report.</returns>
      public string toReport() {
        // Mode 1 selects the application controller topic.
        return parent.getPartialReport(1);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Resets both the controller triple and the embedded-application triple, so
        // versionToString yields the all-zero version for either argument.
        internalAccFw().m_isValid = false;
        internalAccFw().m_majVer = 0;
        internalAccFw().m_minVer = 0;
        internalAccFw().m_devVer = 0;
        internalAccFw().m_hwType = 0;
        internalAccFw().m_embAppMajVer = 0;
        internalAccFw().m_embAppMinVer = 0;
        internalAccFw().m_embAppDevVer = 0;
      }
    }

    /// <summary>
    /// Firmware of the USB module.
    /// </summary>
    public class UsbFw {

      private ReaderInfo parent;

      internal UsbFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_UsbFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_UsbFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_UsbFw internalUsbFw() {
        // Ref into the parent's m_usbFw, so reads are live and clear() edits the stored record.
        return ref parent.internalReaderInfo().m_usbFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalUsbFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the USB module’s firmware version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalUsbFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the USB module’s firmware version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalUsbFw().m_minVer;
      }

      /// <summary>
      /// Returns the development number of the USB module’s firmware version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte devVer() {
        return internalUsbFw().m_devVer;
      }

      /// <summary>
      /// Returns the reader series.
      /// </summary>
      /// <returns>See enumeration ReaderHwInfo.* for possible entries.</returns>
      public byte hwType() {
        return internalUsbFw().m_hwType;
      }

      /// <summary>
      /// Returns the firmware version as text.
      /// </summary>
      /// <returns>Firmware version</returns>
      public string versionToString() {
        // Formats major, minor and development numbers through FeLibVersion.buildString, in the
        // same way as the RF controller.
        return FeLibVersion.buildString(2, majVer(), minVer(), devVer());
      }

      /// <summary>
      /// Returns the USB module firmware information text report.
      /// </summary>
      /// <returns>The USB module firmware information text report.</returns>
      public string toReport() {
        // Mode 2 selects the USB module topic.
        return parent.getPartialReport(2);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes all stored USB fields along with the validity flag.
        internalUsbFw().m_isValid = false;
        internalUsbFw().m_majVer = 0;
        internalUsbFw().m_minVer = 0;
        internalUsbFw().m_devVer = 0;
        internalUsbFw().m_hwType = 0;
      }
    }

    /// <summary>
    /// See firmware RF decoder.
    /// </summary>
    public class RfDecoder {

      private ReaderInfo parent;

      internal RfDecoder(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_RfDecoder.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_RfDecoder</returns>
      internal ref Native_NORTAVIO_ReaderInfo_RfDecoder internalRfDecoder() {
        // Ref into the parent's m_rfDecoder; data() below reads both the buffer and its length
        // through it.
        return ref parent.internalReaderInfo().m_rfDecoder;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalRfDecoder().m_isValid;
      }

      /// <summary>
      /// Returns the RF decoder data.
      /// </summary>
      /// <returns>RF decoder data</returns>
      public byte[] data() {
        // m_dataSize decides how many bytes are copied, and a new array is made on every call, so
        // changing the result leaves the stored data untouched. A size of 0 gives an empty array.
        // A size larger than the stored buffer makes Array.Copy throw ArgumentException.
        uint dataSize = (uint)internalRfDecoder().m_dataSize;
        byte[] data = new byte[dataSize];
        System.Array.Copy(internalRfDecoder().m_data, 0, data, 0, (int)dataSize);
        return data;
      }

      /// <summary>
      /// Returns the RF decoder information text report.
      /// </summary>
      /// <returns>The RF decoder information text report.</returns>
      public string toReport() {
        // Mode 3 selects the RF decoder topic.
        return parent.getPartialReport(3);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Only the validity flag is reset. m_data and m_dataSize keep their contents, so data()
        // still returns the old bytes and isValid() is the only sign that they are stale.
        internalRfDecoder().m_isValid = false;
      }
    }

    /// <summary>
    /// Functionality of the firmware.
    /// </summary>
    public class FwFunction {

      private ReaderInfo parent;

      internal FwFunction(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_FwFunction.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_FwFunction</returns>
      internal ref Native_NORTAVIO_ReaderInfo_FwFunction internalFwFunction() {
        // Ref into the parent's m_fwFunction, the source for the bitmask bytes copied by data().
        return ref parent.internalReaderInfo().m_fwFunction;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalFwFunction().m_isValid;
      }

      /// <summary>
      /// Returns the functionality of the firmware (Bitmask).
      /// </summary>
      /// <returns>Functionality of the firmware</returns>
      public byte[] data() {
        // Copies the first m_dataSize bytes into a fresh array, so the caller gets its own copy of
        // the bitmask. A zero size yields an empty array.
        uint dataSize = (uint)internalFwFunction().m_dataSize;
        byte[] data = new byte[dataSize];
        System.Array.Copy(internalFwFunction().m_data, 0, data, 0, (int)dataSize);
        return data;
      }

      /// <summary>
      /// Returns the functionality of the firmware information text report.
      /// </summary>
      /// <returns>The functionality of the firmware information text report.</returns>
      public string toReport() {
        // Mode 4 selects the firmware-functionality topic.
        return parent.getPartialReport(4);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Clears only the flag; the bitmask bytes and their length stay in the record.
        internalFwFunction().m_isValid = false;
      }
    }

    /// <summary>
    /// Firmware boot loader.
    /// </summary>
    public class BootFw {

      private ReaderInfo parent;

      internal BootFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_BootFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_BootFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_BootFw internalBootFw() {
        // Ref into the parent's m_bootFw.
        return ref parent.internalReaderInfo().m_bootFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalBootFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the firmware boot loader’s version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalBootFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the firmware boot loader’s version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalBootFw().m_minVer;
      }

      /// <summary>
      /// Returns the development number of the firmware boot loader’s version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte devVer() {
        return internalBootFw().m_devVer;
      }

      /// <summary>
      /// Returns the firmware version as text.
      /// </summary>
      /// <returns>Firmware version</returns>
      public string versionToString() {
        // Formats the boot loader's major, minor and development numbers through
        // FeLibVersion.buildString.
        return FeLibVersion.buildString(2, majVer(), minVer(), devVer());
      }

      /// <summary>
      /// Returns the information text report.
      /// </summary>
      /// <returns>The information text report.</returns>
      public string toReport() {
        // Mode 5 selects the boot loader topic.
        return parent.getPartialReport(5);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes the three version bytes along with the flag.
        internalBootFw().m_isValid = false;
        internalBootFw().m_majVer = 0;
        internalBootFw().m_minVer = 0;
        internalBootFw().m_devVer = 0;
      }
    }

    /// <summary>
    /// Wraps the keyboard part of the record: a status word, a major/minor firmware version and a
    /// 32-bit hardware version. Like the other sections, it reads them live from the parent, and
    /// toReport uses mode 6.
    /// </summary>
    public class KeyboardFw {

      private ReaderInfo parent;

      internal KeyboardFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_KeyboardFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_KeyboardFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_KeyboardFw internalKeyboardFw() {
        // Ref into the parent's m_keyboardFw.
        return ref parent.internalReaderInfo().m_keyboardFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalKeyboardFw().m_isValid;
      }

      /// <summary>
      /// Returns the status of the keyboard firmware.
      /// </summary>
      /// <returns>Status</returns>
      public ushort status() {
        // Status is returned as stored; this class gives no meaning to its bits.
        return internalKeyboardFw().m_status;
      }

      /// <summary>
      /// Returns the major number of the keyboard firmware’s version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalKeyboardFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the keyboard firmware’s version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalKeyboardFw().m_minVer;
      }

      /// <summary>
      /// Returns the hardware version.
      /// </summary>
      /// <returns>Hardware version</returns>
      public uint hwVer() {
        return internalKeyboardFw().m_hwVer;
      }

      /// <summary>
      /// Returns the firmware version as text.
      /// </summary>
      /// <returns>Firmware version</returns>
      public string versionToString() {
        // The third part of the version text is the hardware version, not a development number,
        // because this section stores no development number.
        return FeLibVersion.buildString(2, majVer(), minVer(), hwVer());
      }

      /// <summary>
      /// Returns the keyboard firmware information text report.
      /// </summary>
      /// <returns>The keyboard firmware information text report.</returns>
      public string toReport() {
        return parent.getPartialReport(6);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes status, both version bytes and the hardware version together with the flag.
        internalKeyboardFw().m_isValid = false;
        internalKeyboardFw().m_status = 0;
        internalKeyboardFw().m_majVer = 0;
        internalKeyboardFw().m_minVer = 0;
        internalKeyboardFw().m_hwVer = 0;
      }
    }

    /// <summary>
    /// Firmware of CPRIO module.
    /// </summary>
    public class CprioFw {

      private ReaderInfo parent;

      internal CprioFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_CprioFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_CprioFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_CprioFw internalCprioFw() {
        // Ref into the parent's m_cprioFw.
        return ref parent.internalReaderInfo().m_cprioFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalCprioFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the CPRIO firmware’s version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalCprioFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the CPRIO firmware’s version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalCprioFw().m_minVer;
      }

      /// <summary>
      /// Returns the hardware version.
      /// </summary>
      /// <returns>Hardware version</returns>
      public byte hwVer() {
        return internalCprioFw().m_hwVer;
      }

      /// <summary>
      /// Returns the number of input.
      /// </summary>
      /// <returns>Number of input</returns>
      public byte noOfInputs() {
        // The next four getters return counts of inputs, outputs, relays and signalers as single
        // bytes, so each count is in the range 0–255.
        return internalCprioFw().m_noOfInputs;
      }

      /// <summary>
      /// Returns the number of output.
      /// </summary>
      /// <returns>Number of output</returns>
      public byte noOfOutputs() {
        return internalCprioFw().m_noOfOutputs;
      }

      /// <summary>
      /// Returns the number of relays.
      /// </summary>
      /// <returns>Number of relays</returns>
      public byte noOfRelays() {
        return internalCprioFw().m_noOfRelays;
      }

      /// <summary>
      /// Returns the number of alarm devices.
      /// </summary>
      /// <returns>Number of alarm devices</returns>
      public byte noOfSignalers() {
        return internalCprioFw().m_noOfSignalers;
      }

      /// <summary>
      /// Returns the firmware version as text.
      /// </summary>
      /// <returns>Firmware version</returns>
      public string versionToString() {
        // As in the keyboard section, the hardware version stands in the third place of the
        // version text.
        return FeLibVersion.buildString(2, majVer(), minVer(), hwVer());
      }

      /// <summary>
      /// Returns the CPRIO firmware information text report.
      /// </summary>
      /// <returns>The CPRIO firmware information text report.</returns>
      public string toReport() {
        // Mode 7 selects the CPRIO topic.
        return parent.getPartialReport(7);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes the version, hardware version and all four counts along with the flag.
        internalCprioFw().m_isValid = false;
        internalCprioFw().m_majVer = 0;
        internalCprioFw().m_minVer = 0;
        internalCprioFw().m_hwVer = 0;
        internalCprioFw().m_noOfInputs = 0;
        internalCprioFw().m_noOfOutputs = 0;
        internalCprioFw().m_noOfRelays = 0;
        internalCprioFw().m_noOfSignalers = 0;
      }
    }

    /// <summary>
    /// CprTrDriver.
    /// </summary>
    public class CprTrDriver {

      private ReaderInfo parent;

      internal CprTrDriver(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_CprTrDriver.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_CprTrDriver</returns>
      internal ref Native_NORTAVIO_ReaderInfo_CprTrDriver internalCprTrDriver() {
        // Ref into the parent's m_cprTrDriver.
        return ref parent.internalReaderInfo().m_cprTrDriver;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalCprTrDriver().m_isValid;
      }

      /// <summary>
      /// Returns the supported transponder driver.
      /// </summary>
      /// <returns>supported transponder driver</returns>
      public byte[] supportedTagDriver() {
        // m_supportedTagDriverSize gives the number of bytes to copy; each call builds a new
        // array, so callers cannot change the stored list. A size larger than the stored array
        // makes Array.Copy throw ArgumentException.
        uint supportedTagDriverSize = (uint)internalCprTrDriver().m_supportedTagDriverSize;
        byte[] supportedTagDriver = new byte[supportedTagDriverSize];
        System.Array.Copy(internalCprTrDriver().m_supportedTagDriver, 0, supportedTagDriver, 0, (int)supportedTagDriverSize);
        return supportedTagDriver;
      }

      /// <summary>
      /// Returns the CPR TR Driver report.
      /// </summary>
      /// <returns>The CPR TR Driver report.</returns>
      public string toReport() {
        // Mode 8 selects the CPR TR driver topic.
        return parent.getPartialReport(8);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Only the flag is reset; the stored driver bytes and their count stay as they are.
        internalCprTrDriver().m_isValid = false;
      }
    }

    /// <summary>
    /// WiFI firmware.
    /// </summary>
    public class WifiFw {

      private ReaderInfo parent;

      internal WifiFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_WifiFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_WifiFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_WifiFw internalWifiFw() {
        // Ref into the parent's m_wifiFw.
        return ref parent.internalReaderInfo().m_wifiFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalWifiFw().m_isValid;
      }

      /// <summary>
      /// Returns the WiFi firmware.
      /// </summary>
      /// <returns>WiFi firmware</returns>
      public byte[] data() {
        // Copies m_dataSize bytes into a fresh array; a zero size yields an empty array.
        uint dataSize = (uint)internalWifiFw().m_dataSize;
        byte[] data = new byte[dataSize];
        System.Array.Copy(internalWifiFw().m_data, 0, data, 0, (int)dataSize);
        return data;
      }

      /// <summary>
      /// Returns the WiFi firmware information text report.
      /// </summary>
      /// <returns>The WiFi firmware information text report.</returns>
      public string toReport() {
        // Mode 9 selects the WiFi firmware topic.
        return parent.getPartialReport(9);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Leaves the stored bytes in place and clears only the flag.
        internalWifiFw().m_isValid = false;
      }
    }

    /// <summary>
    /// Bluetooth firmware.
    /// </summary>
    public class Bluetooth {

      private ReaderInfo parent;

      internal Bluetooth(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_Bluetooth.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_Bluetooth</returns>
      internal ref Native_NORTAVIO_ReaderInfo_Bluetooth internalBluetooth() {
        // Ref into the parent's m_bluetooth.
        return ref parent.internalReaderInfo().m_bluetooth;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalBluetooth().m_isValid;
      }

      /// <summary>
      /// Returns the Bluetooth firmware.
      /// </summary>
      /// <returns>Bluetooth firmware</returns>
      public byte[] data() {
        // Like the other data() getters, it returns a new array holding the first m_dataSize
        // stored bytes.
        uint dataSize = (uint)internalBluetooth().m_dataSize;
        byte[] data = new byte[dataSize];
        System.Array.Copy(internalBluetooth().m_data, 0, data, 0, (int)dataSize);
        return data;
      }

      /// <summary>
      /// Returns the Bluetooth firmware information text report.
      /// </summary>
      /// <returns>The Bluetooth firmware information text report.</returns>
      public string toReport() {
        // Mode 10 selects the Bluetooth firmware topic.
        return parent.getPartialReport(10);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Only the flag changes; data() keeps returning the stored bytes.
        internalBluetooth().m_isValid = false;
      }
    }

    /// <summary>
    /// Barcode scanner firmware.
    /// </summary>
    public class BarcodeFw {

      private ReaderInfo parent;

      internal BarcodeFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_BarcodeFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_BarcodeFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_BarcodeFw internalBarcodeFw() {
        // Ref into the parent's m_barcodeFw.
        return ref parent.internalReaderInfo().m_barcodeFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalBarcodeFw().m_isValid;
      }

      /// <summary>
      /// Returns the barcode scanner firmware.
      /// </summary>
      /// <returns>Barcode scanner firmware</returns>
      public byte[] data() {
        // Returns a fresh copy of the first m_dataSize bytes, so callers may modify it freely.
        uint dataSize = (uint)internalBarcodeFw().m_dataSize;
        byte[] data = new byte[dataSize];
        System.Array.Copy(internalBarcodeFw().m_data, 0, data, 0, (int)dataSize);
        return data;
      }

      /// <summary>
      /// Returns the barcode scanner firmware information text report.
      /// </summary>
      /// <returns>The barcode scanner firmware information text report.</returns>
      public string toReport() {
        // Mode 11 selects the barcode scanner topic.
        return parent.getPartialReport(11);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Resets the flag only.
        internalBarcodeFw().m_isValid = false;
      }
    }

    /// <summary>
    /// Hardware information.
    /// </summary>
    public class HwInfo {

      private ReaderInfo parent;

      internal HwInfo(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_HwInfo.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_HwInfo</returns>
      internal ref Native_NORTAVIO_ReaderInfo_HwInfo internalHwInfo() {
        // Ref into the parent's m_hwInfo.
        return ref parent.internalReaderInfo().m_hwInfo;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalHwInfo().m_isValid;
      }

      /// <summary>
      /// Returns the hardware version.
      /// </summary>
      /// <returns>Hardware version</returns>
      public ushort hwInfo() {
        // hwInfo, dHw and aHw are three separate 16-bit values returned as stored, with no
        // decoding here.
        return internalHwInfo().m_hwInfo;
      }

      /// <summary>
      /// Returns the digital hardware version.
      /// </summary>
      /// <returns>Digital hardware version</returns>
      public ushort dHw() {
        return internalHwInfo().m_dHw;
      }

      /// <summary>
      /// Returns the analog hardware version.
      /// </summary>
      /// <returns>Analog hardware version</returns>
      public ushort aHw() {
        return internalHwInfo().m_aHw;
      }

      /// <summary>
      /// Returns the reader’s frequency.
      /// </summary>
      /// <returns>Reader’s frequency</returns>
      public byte frequency() {
        return internalHwInfo().m_frequency;
      }

      /// <summary>
      /// Returns the available ports.
      /// </summary>
      /// <returns>Available ports</returns>
      public byte portTypes() {
        // Returned as the raw stored byte; this class does not split it into individual ports.
        return internalHwInfo().m_portTypes;
      }

      /// <summary>
      /// Returns the reserved.
      /// </summary>
      /// <returns>Reserved.</returns>
      public byte reserved() {
        return internalHwInfo().m_reserved;
      }

      /// <summary>
      /// Returns the information of the embedded RF controller.
      /// </summary>
      /// <returns>Information of the embedded RF controller</returns>
      public byte rfcInfo() {
        return internalHwInfo().m_rfcInfo;
      }

      /// <summary>
      /// Returns the hardware information text report.
      /// </summary>
      /// <returns>The hardware information text report.</returns>
      public string toReport() {
        // Mode 16 selects the hardware topic; the numbering skips from 11 to 16 here.
        return parent.getPartialReport(16);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes every stored hardware field, the reserved byte included, along with the flag.
        internalHwInfo().m_isValid = false;
        internalHwInfo().m_hwInfo = 0;
        internalHwInfo().m_dHw = 0;
        internalHwInfo().m_aHw = 0;
        internalHwInfo().m_frequency = 0;
        internalHwInfo().m_portTypes = 0;
        internalHwInfo().m_reserved = 0;
        internalHwInfo().m_rfcInfo = 0;
      }
    }

    /// <summary>
    /// See firmware SamInfo.
    /// </summary>
    public class SamInfo {

      private ReaderInfo parent;

      internal SamInfo(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_SamInfo.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_SamInfo</returns>
      internal ref Native_NORTAVIO_ReaderInfo_SamInfo internalSamInfo() {
        // Ref into the parent's m_samInfo.
        return ref parent.internalReaderInfo().m_samInfo;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalSamInfo().m_isValid;
      }

      /// <summary>
      /// Returns info about the individual ISAM slots, one per byte.
      /// </summary>
      /// <returns>Slot information.</returns>
      public byte[] slotInfo() {
        // The returned array has one byte per slot and is a new copy on every call.
        uint slotInfoSize = (uint)internalSamInfo().m_slotInfoSize;
        byte[] slotInfo = new byte[slotInfoSize];
        System.Array.Copy(internalSamInfo().m_slotInfo, 0, slotInfo, 0, (int)slotInfoSize);
        return slotInfo;
      }

      /// <summary>
      /// Returns the SAM information text report.
      /// </summary>
      /// <returns>The SAM information text report.</returns>
      public string toReport() {
        // Mode 17 selects the SAM topic.
        return parent.getPartialReport(17);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Clears only the flag; the slot bytes remain in the record.
        internalSamInfo().m_isValid = false;
      }
    }

    /// <summary>
    /// CPU information.
    /// </summary>
    public class CpuInfo {

      private ReaderInfo parent;

      internal CpuInfo(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_CpuInfo.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_CpuInfo</returns>
      internal ref Native_NORTAVIO_ReaderInfo_CpuInfo internalCpuInfo() {
        // Ref into the parent's m_cpuInfo.
        return ref parent.internalReaderInfo().m_cpuInfo;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalCpuInfo().m_isValid;
      }

      /// <summary>
      /// Returns the manufacturer identifier.
      /// </summary>
      /// <returns>Manufacturer identifier</returns>
      public byte manufacturerId() {
        return internalCpuInfo().m_manufacturerId;
      }

      /// <summary>
      /// Returns the CPU type.
      /// </summary>
      /// <returns>CPU type</returns>
      public ushort cpuTypeId() {
        return internalCpuInfo().m_cpuTypeId;
      }

      /// <summary>
      /// Returns the revision of CPU.
      /// </summary>
      /// <returns>Revision of CPU</returns>
      public byte revision() {
        return internalCpuInfo().m_revision;
      }

      /// <summary>
      /// Returns the flash memory size.
      /// </summary>
      /// <returns>Flash memory size</returns>
      public ulong flashSize() {
        // The stored size is pointer-sized (clear() writes a UIntPtr), and widening it to ulong
        // keeps its full value.
        return (ulong)internalCpuInfo().m_flashSize;
      }

      /// <summary>
      /// Returns the CPU information text report.
      /// </summary>
      /// <returns>The CPU information text report.</returns>
      public string toReport() {
        // Mode 18 selects the CPU topic.
        return parent.getPartialReport(18);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes manufacturer, type, revision and flash size together with the flag.
        internalCpuInfo().m_isValid = false;
        internalCpuInfo().m_manufacturerId = 0;
        internalCpuInfo().m_cpuTypeId = 0;
        internalCpuInfo().m_revision = 0;
        internalCpuInfo().m_flashSize = (System.UIntPtr)0;
      }
    }

    /// <summary>
    /// RF-Stack firmware.
    /// </summary>
    public class RfStackFw {

      private ReaderInfo parent;

      internal RfStackFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_RfStackFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_RfStackFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_RfStackFw internalRfStackFw() {
        // Ref into the parent's m_rfStackFw.
        return ref parent.internalReaderInfo().m_rfStackFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalRfStackFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the RF-SW stack’s firmware version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte rfStackMajVer() {
        // This section holds two independent major/minor pairs, one for the RF stack and one for
        // the ISO7816 stack.
        return internalRfStackFw().m_rfStackMajVer;
      }

      /// <summary>
      /// Returns the minor number of the RF-SW stack’s firmware version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte rfStackMinVer() {
        return internalRfStackFw().m_rfStackMinVer;
      }

      /// <summary>
      /// Returns the major number of the ISO7816 stack’s firmware version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte iso7816StackMajVer() {
        return internalRfStackFw().m_iso7816StackMajVer;
      }

      /// <summary>
      /// Returns the minor number of the ISO7816 stack’s firmware version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte iso7816StackMinVer() {
        return internalRfStackFw().m_iso7816StackMinVer;
      }

      /// <summary>
      /// Returns the RF-Stack firmware information text report.
      /// </summary>
      /// <returns>The RF-Stack firmware information text report.</returns>
      public string toReport() {
        // Mode 21 selects the RF-stack topic.
        return parent.getPartialReport(21);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes both version pairs along with the flag.
        internalRfStackFw().m_isValid = false;
        internalRfStackFw().m_rfStackMajVer = 0;
        internalRfStackFw().m_rfStackMinVer = 0;
        internalRfStackFw().m_iso7816StackMajVer = 0;
        internalRfStackFw().m_iso7816StackMinVer = 0;
      }
    }

    /// <summary>
    /// IDT firmware assembled into the PICC.
    /// </summary>
    public class IdtFw {

      private ReaderInfo parent;

      internal IdtFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_IdtFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_IdtFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_IdtFw internalIdtFw() {
        // Ref into the parent's m_idtFw.
        return ref parent.internalReaderInfo().m_idtFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalIdtFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the IDT firmware’s version assembled into the PICC.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majVer() {
        return internalIdtFw().m_majVer;
      }

      /// <summary>
      /// Returns the minor number of the IDT firmware’s version assembled into the PICC.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minVer() {
        return internalIdtFw().m_minVer;
      }

      /// <summary>
      /// Returns the IDT firmware information text report.
      /// </summary>
      /// <returns>The IDT firmware information text report.</returns>
      public string toReport() {
        // Mode 22 selects the IDT firmware topic.
        return parent.getPartialReport(22);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes the major and minor version along with the flag.
        internalIdtFw().m_isValid = false;
        internalIdtFw().m_majVer = 0;
        internalIdtFw().m_minVer = 0;
      }
    }

    /// <summary>
    /// Wraps the operating-system part of the record, which holds two version triples: one for the
    /// OS firmware and one for the application firmware. Values are read live from the parent, and
    /// toReport uses mode 32.
    /// </summary>
    public class OsFw {

      private ReaderInfo parent;

      internal OsFw(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_OsFw.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_OsFw</returns>
      internal ref Native_NORTAVIO_ReaderInfo_OsFw internalOsFw() {
        // Ref into the parent's m_osFw.
        return ref parent.internalReaderInfo().m_osFw;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalOsFw().m_isValid;
      }

      /// <summary>
      /// Returns the major number of the operating system firmware's version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majFwOsVer() {
        // The first three getters return the OS triple and the next three the application triple;
        // each part is a separate byte.
        return internalOsFw().m_majFwOsVer;
      }

      /// <summary>
      /// Returns the minor number of the operating system firmware's version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minFwOsVer() {
        return internalOsFw().m_minFwOsVer;
      }

      /// <summary>
      /// Returns the development number of the operating system firmware's version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte devFwOsVer() {
        return internalOsFw().m_devFwOsVer;
      }

      /// <summary>
      /// Returns the major number of the application firmware's version.
      /// </summary>
      /// <returns>Major version</returns>
      public byte majFwAppVer() {
        return internalOsFw().m_majFwAppVer;
      }

      /// <summary>
      /// Returns the minor number of the application firmware's version.
      /// </summary>
      /// <returns>Minor version</returns>
      public byte minFwAppVer() {
        return internalOsFw().m_minFwAppVer;
      }

      /// <summary>
      /// Returns the development number of the application firmware's version.
      /// </summary>
      /// <returns>Development version</returns>
      public byte devFwAppVer() {
        return internalOsFw().m_devFwAppVer;
      }

      /// <summary>
      /// Returns the OS firmware information text report.
      /// </summary>
      /// <returns>The OS firmware information text report.</returns>
      public string toReport() {
        // Mode 32 selects the OS firmware topic.
        return parent.getPartialReport(32);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes both version triples along with the flag.
        internalOsFw().m_isValid = false;
        internalOsFw().m_majFwOsVer = 0;
        internalOsFw().m_minFwOsVer = 0;
        internalOsFw().m_devFwOsVer = 0;
        internalOsFw().m_majFwAppVer = 0;
        internalOsFw().m_minFwAppVer = 0;
        internalOsFw().m_devFwAppVer = 0;
      }
    }

    /// <summary>
    /// Configuration information for read or write access.
    /// </summary>
    public class CfgInfo {

      /// <summary>
      /// Fixed at construction. It picks both the stored record (read or write) and the report
      /// mode, so one instance never mixes the two.
      /// </summary>
      private bool isRead;
      private ReaderInfo parent;

      internal CfgInfo(ReaderInfo parent, bool isRead) {
        this.parent = parent;
        this.isRead = isRead;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_CfgInfo.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_CfgInfo</returns>
      internal ref Native_NORTAVIO_ReaderInfo_CfgInfo internalCfgInfo() {
        // Two branches are needed because a ref return must name one concrete field; each branch
        // returns a reference to a different stored record.
        if(isRead) {
          return ref parent.internalReaderInfo().m_rdCfgInfo;
        } else {
          return ref parent.internalReaderInfo().m_wrCfgInfo;
        }
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalCfgInfo().m_isValid;
      }

      /// <summary>
      /// Returns the number of configuration pages.
      /// </summary>
      /// <returns>Number of configuration pages</returns>
      public ulong noOfCfgPages() {
        // Pointer-sized stored count (clear() writes a UIntPtr) widened to ulong.
        return (ulong)internalCfgInfo().m_noOfCfgPages;
      }

      /// <summary>
      /// Returns the access rights.
      /// </summary>
      /// <returns>Access rights</returns>
      public byte[] permissions() {
        // Copies m_permissionsSize bytes into a new array, so every call, including each one made
        // inside isPagePermitted, allocates a fresh copy.
        uint permissionsSize = (uint)internalCfgInfo().m_permissionsSize;
        byte[] permissions = new byte[permissionsSize];
        System.Array.Copy(internalCfgInfo().m_permissions, 0, permissions, 0, (int)permissionsSize);
        return permissions;
      }

      /// <summary>
      /// Check if access on config page is permitted.
      /// </summary>
      /// <returns>true = permitted / false = not permitted</returns>
      public bool isPagePermitted(int cfgPage) {
        // Eight pages share one byte. For example, page 10 gives index 1 and bit 2, so it is
        // tested against byte 1 with mask 0x20.
        int index = cfgPage / 8;
        int bit = cfgPage % 8;

        // Pages past the last stored byte count as not permitted, so an empty permissions array
        // makes every page return false.
        if(index >= permissions().Length)
          return false;

        // Bits are counted from the most significant end: page 0 of each byte uses 0x80 and page 7
        // uses 0x01.
        byte mask = 0x80;
        mask >>= bit;

        // With the page-10 example, a permissions array of {0x00, 0x20} returns true, and {0x00,
        // 0xDF} returns false.
        return (permissions()[index] & mask) != 0;
      }

      /// <summary>
      /// Returns the configuration information  text report.
      /// </summary>
      /// <returns>The configuration information  text report.</returns>
      public string toReport() {
        // Mode 64 is used for read access and 65 for write access, matching the record picked in
        // internalCfgInfo.
        return parent.getPartialReport(isRead ? 64 : 65);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Resets the flag and page count; the permissions bytes and their size are left as stored.
        internalCfgInfo().m_isValid = false;
        internalCfgInfo().m_noOfCfgPages = (System.UIntPtr)0;
      }
    }

    /// <summary>
    /// LAN or WLAN parameters.
    /// </summary>
    public class LanParam {

      /// <summary>
      /// Fixed at construction. It picks the LAN or WLAN record and report mode 80 or 84,
      /// independently of the stored m_isWifi flag.
      /// </summary>
      private bool isLan;
      private ReaderInfo parent;

      internal LanParam(ReaderInfo parent, bool isLan) {
        this.parent = parent;
        this.isLan = isLan;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_LanParam.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_LanParam</returns>
      internal ref Native_NORTAVIO_ReaderInfo_LanParam internalLanParam() {
        // As in CfgInfo, each branch returns a reference to its own stored record, so writes made
        // in clear() reach the selected one.
        if(isLan) {
          return ref parent.internalReaderInfo().m_lanInfo;
        } else {
          return ref parent.internalReaderInfo().m_wlanInfo;
        }
      }

      /// <summary>
      /// Returns the Ethernet flags.
      /// </summary>
      /// <returns>See enumeration EthFlags.* for possible entries.</returns>
      public byte ethFlags() {
        // Returned as the raw stored byte.
        return internalLanParam().m_ethFlags;
      }

      /// <summary>
      /// Check if LAN or WLAN.
      /// </summary>
      /// <returns>false = LAN or true = WLAN</returns>
      public bool isWifi() {
        // Reads the stored flag and does not look at isLan, so it reports what the record says,
        // not which record was selected.
        return internalLanParam().m_isWifi;
      }

      /// <summary>
      /// Check if MAC address is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isMacValid() {
        // There is no overall isValid() here; each address has its own validity flag, which should
        // be checked before reading that address.
        return internalLanParam().m_isMacValid;
      }

      /// <summary>
      /// Returns the Ethernet information.
      /// </summary>
      /// <returns>See enumeration EthInfo.* for possible entries.</returns>
      public byte ethInfo() {
        return internalLanParam().m_ethInfo;
      }

      /// <summary>
      /// Check if IP address is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isIpAddressValid() {
        return internalLanParam().m_isIpAddressValid;
      }

      /// <summary>
      /// Check if network mask is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isNetMaskValid() {
        return internalLanParam().m_isNetMaskValid;
      }

      /// <summary>
      /// Check if gateway address is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isGatewayValid() {
        return internalLanParam().m_isGatewayValid;
      }

      /// <summary>
      /// Returns the MAC address.
      /// </summary>
      /// <returns>MAC address</returns>
      public MacAddress mac() {
        // Hands a reference to the stored MAC bytes to MacAddress; the IP, mask and gateway
        // getters below do the same with their own stored fields.
        return new MacAddress(ref internalLanParam().m_mac);
      }

      /// <summary>
      /// Returns the IPv4 address.
      /// </summary>
      /// <returns>IPv4 address</returns>
      public IpV4Address ipAddressV4() {
        return new IpV4Address(ref internalLanParam().m_ipAddressV4);
      }

      /// <summary>
      /// Returns the IPv6 address.
      /// </summary>
      /// <returns>IPv6 address</returns>
      public IpV6Address ipAddressV6() {
        return new IpV6Address(ref internalLanParam().m_ipAddressV6);
      }

      /// <summary>
      /// Returns the IPv4 network mask.
      /// </summary>
      /// <returns>IPv4 network mask</returns>
      public IpV4Address netMaskV4() {
        return new IpV4Address(ref internalLanParam().m_netMaskV4);
      }

      /// <summary>
      /// Returns the IPv6 network mask.
      /// </summary>
      /// <returns>IPv6 network mask</returns>
      public IpV6Address netMaskV6() {
        return new IpV6Address(ref internalLanParam().m_netMaskV6);
      }

      /// <summary>
      /// Returns the IPv4 gateway address.
      /// </summary>
      /// <returns>IPv4 gateway address</returns>
      public IpV4Address gatewayV4() {
        return new IpV4Address(ref internalLanParam().m_gatewayV4);
      }

      /// <summary>
      /// Returns the IPv6 gateway address.
      /// </summary>
      /// <returns>IPv6 gateway address</returns>
      public IpV6Address gatewayV6() {
        return new IpV6Address(ref internalLanParam().m_gatewayV6);
      }

      /// <summary>
      /// Returns the LAN or WLAN parameters information text report.
      /// </summary>
      /// <returns>The LAN or WLAN parameters information text report.</returns>
      public string toReport() {
        // Mode 80 is used for LAN and 84 for WLAN.
        return parent.getPartialReport(isLan ? 80 : 84);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Resets flags, info and the three validity flags, and passes each address array to
        // ArrayHelper.Fill with 0. m_isWifi is not touched.
        internalLanParam().m_ethFlags = 0;
        internalLanParam().m_ethInfo = 0;
        internalLanParam().m_isMacValid = false;
        ArrayHelper.Fill<byte>(internalLanParam().m_mac.m_array, 0);
        internalLanParam().m_isIpAddressValid = false;
        ArrayHelper.Fill<byte>(internalLanParam().m_ipAddressV4.m_array, 0);
        ArrayHelper.Fill<byte>(internalLanParam().m_ipAddressV6.m_array, 0);
        internalLanParam().m_isNetMaskValid = false;
        ArrayHelper.Fill<byte>(internalLanParam().m_netMaskV4.m_array, 0);
        ArrayHelper.Fill<byte>(internalLanParam().m_netMaskV6.m_array, 0);
        internalLanParam().m_isGatewayValid = false;
        ArrayHelper.Fill<byte>(internalLanParam().m_gatewayV4.m_array, 0);
        ArrayHelper.Fill<byte>(internalLanParam().m_gatewayV6.m_array, 0);
      }
    }

    /// <summary>
    /// Bluetooth connection information.
    /// </summary>
    public class BluetoothConnection {

      private ReaderInfo parent;

      internal BluetoothConnection(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_BluetoothConnection.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_BluetoothConnection</returns>
      internal ref Native_NORTAVIO_ReaderInfo_BluetoothConnection internalBluetoothConnection() {
        // Ref into the parent's m_bluetoothConnection.
        return ref parent.internalReaderInfo().m_bluetoothConnection;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalBluetoothConnection().m_isValid;
      }

      /// <summary>
      /// Returns the Bluetooth connection flags (Bitmask).
      /// </summary>
      /// <returns>See enumeration BtFlags.* for possible entries.</returns>
      public byte flags() {
        // Returned as the raw stored bitmask.
        return internalBluetoothConnection().m_flags;
      }

      /// <summary>
      /// Returns the MAC address.
      /// </summary>
      /// <returns>MAC address</returns>
      public byte[] mac() {
        // Unlike the data() getters, this returns the stored array itself, so writes to the result
        // change the record and later calls see them.
        return internalBluetoothConnection().m_mac;
      }

      /// <summary>
      /// Returns the Bluetooth connection information text report.
      /// </summary>
      /// <returns>The Bluetooth connection information text report.</returns>
      public string toReport() {
        // Mode 88 selects the Bluetooth connection topic.
        return parent.getPartialReport(88);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Resets the flag and flags byte, then passes the stored MAC array to ArrayHelper.Fill
        // with 0. Arrays already handed out by mac() are the same object.
        internalBluetoothConnection().m_isValid = false;
        internalBluetoothConnection().m_flags = 0;
        ArrayHelper.Fill<byte>(internalBluetoothConnection().m_mac, 0);
      }
    }

    /// <summary>
    /// Input/output information.
    /// </summary>
    public class IOCap {

      private ReaderInfo parent;

      internal IOCap(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_IOCap.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_IOCap</returns>
      internal ref Native_NORTAVIO_ReaderInfo_IOCap internalIOCap() {
        // Ref into the parent's m_ioCap.
        return ref parent.internalReaderInfo().m_ioCap;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalIOCap().m_isValid;
      }

      /// <summary>
      /// Returns the number of available inputs.
      /// </summary>
      /// <returns>Number of inputs</returns>
      public byte noOfInputs() {
        // Counts are single bytes, so each is in the range 0–255.
        return internalIOCap().m_noOfInputs;
      }

      /// <summary>
      /// Returns the number of available outputs.
      /// </summary>
      /// <returns>Number of outputs</returns>
      public byte noOfOutputs() {
        return internalIOCap().m_noOfOutputs;
      }

      /// <summary>
      /// Returns the number of available relays.
      /// </summary>
      /// <returns>Number of relays</returns>
      public byte noOfRelays() {
        return internalIOCap().m_noOfRelays;
      }

      /// <summary>
      /// Returns the input/output information text report.
      /// </summary>
      /// <returns>The input/output information text report.</returns>
      public string toReport() {
        // Mode 96 selects the input/output topic.
        return parent.getPartialReport(96);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Zeroes all three counts along with the flag.
        internalIOCap().m_isValid = false;
        internalIOCap().m_noOfInputs = 0;
        internalIOCap().m_noOfOutputs = 0;
        internalIOCap().m_noOfRelays = 0;
      }
    }

    /// <summary>
    /// Peripheral devices.
    /// </summary>
    public class PeriphDev {

      /// <summary>
      /// Cache filled on the first call to addresses(); it is null until then and is never rebuilt
      /// afterwards.
      /// </summary>
      private List<PeriphAddr> m_periphAddr;
      private ReaderInfo parent;

      internal PeriphDev(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_PeriphDev.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_PeriphDev</returns>
      internal ref Native_NORTAVIO_ReaderInfo_PeriphDev internalPeriphDev() {
        // Ref into the parent's m_periphDev.
        return ref parent.internalReaderInfo().m_periphDev;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalPeriphDev().m_isValid;
      }

      /// <summary>
      /// Return peripheral addresses.
      /// </summary>
      /// <returns>Peripheral addresses</returns>
      public List<PeriphAddr> addresses() {
        // The list is built only once. A later change to the stored address count is not
        // reflected, though each entry still reads its slot live.
        if(m_periphAddr == null) {
          m_periphAddr = new List<PeriphAddr>();
          // Reads the count through the parent directly and narrows it from a 64-bit value to
          // uint; a count of 0 leaves the list empty.
          uint size = (uint)parent.internalReaderInfo().m_periphDev.m_addressesSize.ToUInt64();
          for(uint i = 0; i < size; i++) {
            // Each entry stores only its position, not a copy of the address, so its getters
            // always index the current stored array.
            m_periphAddr.Add(new PeriphAddr(parent, i));
          }
        }
        // Returns the cached List itself, so items added or removed by a caller persist for later
        // calls.
        return m_periphAddr;
      }

      /// <summary>
      /// Returns the peripheral devices information text report.
      /// </summary>
      /// <returns>The peripheral devices information text report.</returns>
      public string toReport() {
        // Mode 97 selects the peripheral devices topic.
        return parent.getPartialReport(97);
      }

      /// <summary>
      /// Resets information.
      /// </summary>
      public void clear() {
        // Resets only the flag; the cached list and stored addresses are kept.
        internalPeriphDev().m_isValid = false;
      }
    }

    /// <summary>
    /// Peripheral address.
    /// </summary>
    public class PeriphAddr {

      private ReaderInfo parent;
      /// <summary>
      /// Position of this entry in the parent's m_addresses array, set by PeriphDev.addresses()
      /// from 0 up to the stored count.
      /// </summary>
      private uint index;

      /// <summary>
      /// Address type None
      /// </summary>
      public const byte TypeNone = 0;

      /// <summary>
      /// Address type HF people counter
      /// </summary>
      public const byte TypeHfPeopleCounter = 1;

      /// <summary>
      /// Address type external IO
      /// </summary>
      public const byte TypeExternalIO = 2;

      /// <summary>
      /// Address type LED
      /// </summary>
      public const byte TypeLed = 3;

      /// <summary>
      /// Address type UHF people counter
      /// </summary>
      public const byte TypeUhfPeopleCounter = 4;

      /// <summary>
      /// Port type None
      /// </summary>
      public const byte PortTypeNone = 0;

      /// <summary>
      /// Port type RS232
      /// </summary>
      public const byte PortTypeRs232 = 1;

      /// <summary>
      /// Port type RS423/485/422
      /// </summary>
      public const byte PortTypeRs4xx = 2;

      /// <summary>
      /// Built only by PeriphDev.addresses(), one instance per stored address.
      /// </summary>
      internal PeriphAddr(ReaderInfo parent, uint index) {
        this.parent = parent;
        this.index = index;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_PeriphAddr.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_PeriphAddr</returns>
      internal ref Native_NORTAVIO_ReaderInfo_PeriphAddr internalPeriphAddr() {
        // Indexes the stored array on every call. If the array is shorter than index+1, this
        // throws IndexOutOfRangeException.
        return ref parent.internalReaderInfo().m_periphDev.m_addresses[(int)index];
      }

      /// <summary>
      /// Returns address type.
      /// </summary>
      /// <returns>Peripheral type</returns>
      public byte type() {
        return internalPeriphAddr().m_type;
      }

      /// <summary>
      /// Returns address bus internal.
      /// </summary>
      /// <returns>Bus address</returns>
      public byte busAddr() {
        return internalPeriphAddr().m_busAddr;
      }

      /// <summary>
      /// Returns port type.
      /// </summary>
      /// <returns>PeriphAddr.PortType*</returns>
      public byte portType() {
        // The port type is derived from the address type, not stored. For example, type 4 (UHF
        // people counter) maps to PortTypeRs232 (1), while types 1–3 map to PortTypeRs4xx (2).
        switch(internalPeriphAddr().m_type) {
          case TypeHfPeopleCounter:
          case TypeExternalIO:
          case TypeLed:
            return PortTypeRs4xx;
          case TypeUhfPeopleCounter:
            return PortTypeRs232;
        }
        // TypeNone and every unlisted type value fall through to PortTypeNone.
        return PortTypeNone;
      }
    }

    /// <summary>
    /// Wraps the device part of the record: device ID, licence words, production mode, features and
    /// an optional barcode-scanner ID. Values are read live from the parent, and toReport uses mode
    /// 128. Unlike the other sections, it has no clear().
    /// </summary>
    public class DeviceInfo {

      private ReaderInfo parent;

      internal DeviceInfo(ReaderInfo parent) {
        this.parent = parent;
      }

      /// <summary>
      /// Returns Native_NORTAVIO_ReaderInfo_DeviceInfo.
      /// </summary>
      /// <remarks>Usable to get complex types (structures/interfaces) by reference.</remarks>
      /// <returns>Native_NORTAVIO_ReaderInfo_DeviceInfo</returns>
      internal ref Native_NORTAVIO_ReaderInfo_DeviceInfo internalDeviceInfo() {
        // Ref into the parent's m_deviceInfo. ReaderInfo.deviceId() also reads through this
        // wrapper.
        return ref parent.internalReaderInfo().m_deviceInfo;
      }

      /// <summary>
      /// Check if information object is valid.
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValid() {
        return internalDeviceInfo().m_isValid;
      }

      /// <summary>
      /// Returns the device ID.
      /// </summary>
      /// <returns>Device ID</returns>
      public uint deviceId() {
        // Returned whether or not isValid() is true; only ReaderInfo.deviceId() substitutes 0 for
        // an invalid section.
        return internalDeviceInfo().m_deviceId;
      }

      /// <summary>
      /// Returns the license for customization.
      /// </summary>
      /// <returns>License for customization</returns>
      public uint licenseCustom() {
        return internalDeviceInfo().m_licenseCustom;
      }

      /// <summary>
      /// Returns the license for firmware.
      /// </summary>
      /// <returns>License for firmware</returns>
      public ushort licenseFw() {
        return internalDeviceInfo().m_licenseFw;
      }

      /// <summary>
      /// Returns the license for HF transponder.
      /// </summary>
      /// <returns>License for HF transponder</returns>
      public ushort licenseTrType() {
        return internalDeviceInfo().m_licenseTrType;
      }

      /// <summary>
      /// Returns the license for HF function.
      /// </summary>
      /// <returns>License for HF function</returns>
      public ushort licenseFct() {
        return internalDeviceInfo().m_licenseFct;
      }

      /// <summary>
      /// Returns the license for UHF transponder.
      /// </summary>
      /// <returns>License for UHF transponder</returns>
      public ushort licenseUhfTrType() {
        return internalDeviceInfo().m_licenseUhfTrType;
      }

      /// <summary>
      /// Returns the license for UHF function.
      /// </summary>
      /// <returns>License for UHF function</returns>
      public ushort licenseUhfFct() {
        return internalDeviceInfo().m_licenseUhfFct;
      }

      /// <summary>
      /// Returns the production mode.
      /// </summary>
      /// <returns>Production mode</returns>
      public byte productionMode() {
        return internalDeviceInfo().m_productionMode;
      }

      /// <summary>
      /// Returns the features.
      /// </summary>
      /// <returns>See enumeration Features.* for possible entries.</returns>
      public byte features() {
        return internalDeviceInfo().m_features;
      }

      /// <summary>
      /// Check if barcode scanner ID is valid and is returned by scannerId().
      /// </summary>
      /// <returns>true = valid / false = invalid</returns>
      public bool isValidScannerId() {
        // scannerId() does not check this flag, so this flag is what tells a caller whether the
        // string has meaning.
        return internalDeviceInfo().m_isValidScannerId;
      }

      /// <summary>
      /// Get barcode scanner ID as string.
      /// </summary>
      /// <returns>Barcode scanner ID as string</returns>
      public string scannerId() {
        // Returns the stored string reference as it is.
        return internalDeviceInfo().m_scannerId;
      }

      /// <summary>
      /// Returns the device information text report.
      /// </summary>
      /// <returns>The device information text report.</returns>
      public string toReport() {
        // Mode 128 selects the device topic, the highest mode used in this document.
        return parent.getPartialReport(128);
      }
    }
  }
}
