/*
 * Names the status values a reader reports as non-negative constants, from Ok (0) up to
 * InternalProcessCancelled (248), grouped by area: tag access, general, EEPROM, firmware and
 * crypto, SAM, data files, user login, protocol, data table, ISO and warnings. None of them
 * overlaps ErrorCode, whose named codes are all negative. toString asks the native library for the
 * text of a value, and the private constructor prevents instances.
 */
using System;
using System.Text;


// ======================================================================
//
//    F E D M   R e a d e r S t a t u s
//
// ======================================================================

namespace NORTAVIO {
  public class ReaderStatus {

    // ----------------------------------------------------------------------
    //    Reader Status
    // ----------------------------------------------------------------------

    public const int Ok = 0;

    /// <summary>
    /// The numbering has gaps, such as 13, 18 or 145, with no constant here; toString still passes
    /// such values to the native library.
    /// </summary>
    public const int NoTag = 1;
    public const int TagDataFalse = 2;
    public const int TagWriteError = 3;
    public const int TagAddrError = 4;
    public const int TagWrongTag = 5;
    public const int TagReadError = 6;
    public const int TagNoSelect = 7;
    public const int TagAuthentError = 8;
    public const int TagRangeError = 9;
    public const int TagChange = 10;
    public const int TagCollision = 11;
    public const int TagWeakCollision = 12;

    public const int GeneralError = 14;
    public const int Busy = 15;

    public const int EepromError = 16;
    public const int EepromRangeError = 17;
    public const int EepromLoginRequest = 19;
    public const int EepromLoginError = 20;
    public const int EepromReadProtection = 21;
    public const int EepromWriteProtection = 22;

    public const int FirmwareActivationRequired = 23;
    public const int FirmwareWrong = 24;
    /// <summary>
    /// CryptoProcessingErr (25) and CryptoProcessErr (151) are distinct codes despite their similar
    /// names.
    /// </summary>
    public const int CryptoProcessingErr = 25;

    public const int ExtDeviceErr = 32;

    public const int SamNo = 49;
    public const int SamNotActive = 50;
    public const int SamIsActive = 51;
    public const int SamProtNoSupport = 52;
    public const int SamComError = 53;
    public const int SamTimeout = 54;

    public const int DataFileNotOpen = 64;
    public const int DataFileIsOpen = 65;
    public const int DataFileIOError = 66;
    public const int DataFileLengthError = 67;
    public const int DataFileCertError = 68;

    public const int UserLoginBlocked = 76;
    public const int UserLoginRequired = 77;
    public const int UserLoginError = 78;
    public const int UserLogoutError = 79;

    public const int UnknownCmd = 128;
    public const int ProtLengthErr = 129;
    public const int CmdNotAvailable = 130;
    public const int RfCommErr = 131;
    public const int RfWarning = 132;
    public const int SynchError = 133;
    public const int UnsupportedCmdOption = 134;

    public const int DataTableOverrun = 144;
    public const int DataTableNoData = 146;
    public const int DataTableOverflow = 147;
    public const int MoreData = 148;

    public const int IsoError = 149;
    public const int IsoError14443 = 150;
    public const int CryptoProcessErr = 151;

    public const int HwWarning = 241;
    public const int InitWarning = 242;

    public const int InternalProcessCancelled = 248;

    // ----------------------------------------------------------------------
    //    Static member Functions
    // ----------------------------------------------------------------------

    static public string toString(int status) {
      // Uses a 256-character buffer whose capacity is passed as its size; a negative native return
      // throws UnexpectedReturnValueFromNativeMethodException, so toString(ReaderStatus.NoTag)
      // passes 1 and returns whatever text comes back.
      StringBuilder str = new StringBuilder(256);
      int ret = NativeMethods.nortavio_ReaderStatus_toString(status, str, (UIntPtr)str.Capacity);
      if (ret < 0) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_ReaderStatus_toString" );
      }
      return str.ToString();
    }


    // ----------------------------------------------------------------------
    //    Constructor / Destructor
    // ----------------------------------------------------------------------

    private ReaderStatus() {
    }

  }  // End of class ReaderStatus

}  // End of namespace NORTAVIO
