/*
 * Gives integer constants for the mask designer ids of EPC Class 1 Gen 2 chips and converts such
 * an id into its name through the native library. The values run from 1 to 23 with gaps, since 10
 * and 17 to 22 have no constant. The private constructor keeps the class to static members only.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;


// ======================================================================
//
//    F E D M   E p c C 1 G 2 _ M a s k D e s i g n e r I d
//
// ======================================================================

namespace NORTAVIO {

  public class EpcC1G2_MaskDesignerId {

    public const int Impinj = 1;
    public const int Ti = 2;
    public const int Alien = 3;
    public const int Intelleflex = 4;
    public const int Microchip = 5;
    public const int Nxp = 6;
    public const int Stm = 7;
    public const int Ep_micro = 8;
    public const int Motorola = 9;
    public const int Em = 11;
    public const int Renesas = 12;
    public const int Mstar = 13;
    public const int Tyco = 14;
    public const int Quanray = 15;
    public const int Fujitsu = 16;
    public const int Tego = 23;


    // ----------------------------------------------------------------------
    //    Static member Functions
    // ----------------------------------------------------------------------

    static public string toString(int mdId) {
      StringBuilder str = new StringBuilder(256);
      // Unlike TransponderType, the id is passed as int without conversion; the text lands in a
      // 256-character buffer, and a negative native status throws
      // UnexpectedReturnValueFromNativeMethodException.
      int ret = NativeMethods.nortavio_EpcC1G2_MaskDesignerId_toString(mdId, str, (UIntPtr)str.Capacity);
      if (ret < 0) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_EpcC1G2_MaskDesignerId_toString" );
      }
      return str.ToString();
    }

    // ----------------------------------------------------------------------
    //    Private Constructor / Destructor
    // ----------------------------------------------------------------------

    private EpcC1G2_MaskDesignerId() {
    }

  }  // End of class EpcC1G2_MaskDesignerId

}  // End of namespace NORTAVIO
