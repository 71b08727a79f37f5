/*
 * Numbers the files a reader holds, as constants grouped by area: configuration data and metadata
 * (0x0001 to 0x0005), diagnostic logging, the profile list, WLAN certificates and keys in the
 * 0x01xx range and TLS material in the 0x02xx range, with 0x0000 meaning invalid. Two static
 * helpers ask the native library for a file's name and for a default local file name built from
 * the file id, the reader type and the device id. Both helpers throw when the native call returns
 * a negative status.
 */
using System;
using System.Text;


// ======================================================================
//
//    F E D M   F i l e I d
//
// ======================================================================

namespace NORTAVIO {
  public class FileId {

    // ----------------------------------------------------------------------
    //    File Id:  same code numbers like on Reader-Side
    // ----------------------------------------------------------------------

    public const int Invalid = 0x0000;

    public const int ConfigMetaData = 0x0001;
    public const int ConfigMetaDataError = 0x0002;
    public const int ConfigData = 0x0003;
    public const int ConfigDataError = 0x0004;
    public const int ConfigActionOnEpc = 0x0005;

    public const int DiagnosticLogging = 0x0006;

    public const int ProfileList = 0x00FF;

    public const int WlanClientCert = 0x0101;
    public const int WlanPrivKey    = 0x0102;
    public const int WlanPubKey     = 0x0103;
    public const int WlanCaCert     = 0x0104;

    public const int TlsSrvPrivKey        = 0x0200;
    public const int TlsSrvCertChain      = 0x0201;
    public const int TlsCliCaCertChain    = 0x0202;
    public const int TlsCertInfo          = 0x0203;
    public const int TlsCliPrivKey        = 0x0204;
    public const int TlsCliCertChain      = 0x0205;
    public const int TlsPsk               = 0x0210;
    public const int TlsPsk2              = 0x0211;


    // ----------------------------------------------------------------------
    //    Static member Functions
    // ----------------------------------------------------------------------

    static public string toString(uint fileId) {
      // The parameter is uint while the constants are int; a constant such as FileId.ConfigData
      // converts implicitly because its value is in range, but an int variable needs an explicit
      // cast.
      StringBuilder str = new StringBuilder(256);
      int ret = NativeMethods.nortavio_FileId_toString(fileId, str, (UIntPtr)str.Capacity);
      if (ret < 0) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_FileId_toString" );
      }
      return str.ToString();
    }

    static public string defaultLocalFilename(uint fileId, string readerType, int deviceId) {
      StringBuilder str = new StringBuilder(256);
      // deviceId is cast to uint, so in an unchecked context -1 becomes 4294967295, and readerType
      // is passed as given; the name is written into a 256-character buffer whose capacity is
      // passed as its size.
      int ret = NativeMethods.nortavio_FileId_defaultLocalFilename(fileId,
                                                               readerType,
                                                               (uint)deviceId,
                                                               str,
                                                               (UIntPtr)str.Capacity);
      if (ret < 0) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_FileId_defaultLocalFilename" );
      }
      return str.ToString();
    }


    // ----------------------------------------------------------------------
    //    Private Constructor / Destructor
    // ----------------------------------------------------------------------

    private FileId() {
    }

  }  // End of class FileId

}  // End of namespace NORTAVIO
