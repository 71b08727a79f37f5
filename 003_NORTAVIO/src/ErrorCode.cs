/*
 * Collects the library's own error codes as negative integer constants and converts any code into
 * text through the native library. Ok is zero, and the other named codes fall between CodeBase and
 * CodeLast in small groups per area, with the Wrp group running from -180 to -190. The class has
 * only a private constructor, so it cannot be instantiated and serves as a holder for static
 * members.
 */
using System;
using System.Text;


// ======================================================================
//
//    F E D M   E r r o r C o d e
//
// ======================================================================

namespace NORTAVIO {
  public class ErrorCode {

    // ----------------------------------------------------------------------
    //    Error Status
    // ----------------------------------------------------------------------

    public const int Ok = 0;

    /// <summary>
    /// All named codes below lie between these two values, from -101 down to -190, so the band
    /// leaves unused numbers at both ends.
    /// </summary>
    public const int CodeBase = -100;
    public const int CodeLast = -299;

    public const int UnknownReaderType = -101;

    public const int PayloadLength = -102;
    public const int PayloadBuilder = -103;
    public const int PayloadParser = -104;

    public const int UnsupportedAddressMode = -105;

    public const int ConnectReaderBusy = -106;

    public const int ConfigSizeMismatch = -110;
    public const int ConfigRead = -111;
    public const int ConfigWrite = -112;
    public const int ConfigParameter = -113;
    public const int ConfigMemNotAvailable = -114;

    public const int CommandParameter = -120;
    public const int CommandParameterWrongReader = -121;
    public const int FunctionNotSupported = -122;
    public const int OutOfMemory = -123;
    public const int NoData = -124;
    public const int ResponseProcessing = -125;
    public const int TagCommandFailed = -126;

    public const int FileRead = -130;
    public const int FileWrite = -131;
    public const int FileDelete = -132;
    public const int FileId = -133;


    public const int WrpCodeBase                 = -180;
    public const int WrpInsufficientBufferLength = -181;
    public const int WrpInvalidReaderHandle      = -182;
    public const int WrpCannotCreateTagHandler   = -183;
    public const int WrpCorruptedData            = -184;
    public const int WrpInvalidHexStr            = -185;
    public const int WrpInvalidPointer           = -186;
    public const int WrpIndexOutOfRange          = -187;
    public const int WrpJavaNullParameter        = -188;
    public const int WrpJavaInternalError        = -189;
    public const int WrpMemoryAllocationError    = -190;


    // ----------------------------------------------------------------------
    //    Static member Functions
    // ----------------------------------------------------------------------

    static public string toString(int errorCode) {
      // The text is read into a 512-character buffer whose capacity is passed as its size. A
      // negative native return raises UnexpectedReturnValueFromNativeMethodException naming the
      // native function, and zero or a positive return yields the text. The code does not have to
      // be one of the constants above and is passed through unchanged.
      StringBuilder str = new StringBuilder(512);
      int ret = NativeMethods.nortavio_ErrorCode_toString(errorCode, str, (UIntPtr)str.Capacity);
      if (ret < 0) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_ErrorCode_toString" );
      }
      return str.ToString();
    }


    // ----------------------------------------------------------------------
    //    Private Constructor / Destructor
    // ----------------------------------------------------------------------

    private ErrorCode() {
    }

  }  // End of class ErrorCode

}  // End of namespace NORTAVIO
