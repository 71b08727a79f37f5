/*
 * Lists transponder type numbers as integer constants and converts a type number into its name
 * through the native library; the private constructor leaves only the static members usable.
 */
using System;
using System.Text;


// ======================================================================
//
//    F E D M   T r a n s p o n d e r T y p e
//
// ======================================================================

namespace NORTAVIO {
  public class TransponderType {

    // ----------------------------------------------------------------------
    //    Usage

    public const int Icode1 = 0;
    /// <summary>
    /// The numbers are not contiguous (0, 3, 4, 5, 8 and on up to 194), so they cannot serve as
    /// array indexes or as a dense range.
    /// </summary>
    public const int Iso15693 = 3;
    public const int Iso14443A = 4;
    public const int Iso14443B = 5;
    public const int Jewel = 8;
    public const int Iso18000_3M3 = 9;
    public const int StmSR176 = 10;
    public const int StmSRIxx = 11;
    public const int Felica = 13;
    public const int Innovatron = 16;
    public const int AskCTx = 17;
    public const int Em4222 = 131;
    public const int EpcClass1Gen2 = 132;
    public const int Barcode = 194;


    // ----------------------------------------------------------------------
    //    Static member Functions
    // ----------------------------------------------------------------------

    static public string toString(int transponderType) {
      StringBuilder str = new StringBuilder(256);
      // In an unchecked context the int is cast to uint without a range check, so -1 reaches the
      // native side as 4294967295; the reply goes into a 256-character buffer, and a negative
      // status throws.
      int ret = NativeMethods.nortavio_TransponderType_toString((uint)transponderType, str, (UIntPtr)str.Capacity);
      if (ret < 0) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_TransponderType_toString" );
      }
      return str.ToString();
    }


    // ----------------------------------------------------------------------
    //    Private Constructor / Destructor
    // ----------------------------------------------------------------------

    private TransponderType() {
    }

  }  // End of class TransponderType

}  // End of namespace NORTAVIO
