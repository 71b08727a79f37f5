/*
 * Gives managed code access to one reader's configuration by forwarding every call, together with
 * the integer reader handle received at construction, to a native function. Named parameters come
 * in five value shapes (bool, byte, uint, byte buffer and string), and each shape has get, set and
 * change calls. The page and whole-configuration calls read, write, reset and apply blocks, and
 * the XML calls move configuration between the reader and files. Overloads without a persistent
 * flag forward true. Native status codes come back unchanged for the caller to check, and only
 * hasConfigPara throws instead. No state is kept besides the handle, and no call order is enforced
 * here.
 */
using System;
using System.Text;


// ======================================================================
//
//    F E D M   C o n f i g
//
// ======================================================================

namespace NORTAVIO {
  public class Config {

    // ----------------------------------------------------------------------
    //    Constructor / Destructor
    // ----------------------------------------------------------------------

    // internal only
    internal Config( int readerHandle ) {
      // The handle is assigned only here and is the first argument of every native call below, so
      // one Config always addresses the same reader.
      this.readerHandle = readerHandle;
    }


    // ----------------------------------------------------------------------
    //    Member Functions
    // ----------------------------------------------------------------------

    // Get configuration parameter

    public int getConfigPara( string param, out bool data, bool persistent )  {
      // The status is returned as is and the persistent flag is forwarded untouched; use the value
      // in data only when the status is ErrorCode.Ok (0), since after a failure it holds whatever
      // the native call left.
      return NativeMethods.nortavio_config_getBooleanConfigPara(readerHandle, param, out data, persistent);
    }

    public int getConfigPara( string param, out bool data ) {
      // Same as the three-argument call with persistent set to true; every two-argument get, set
      // and change overload follows this pattern, and so do the shorter page and
      // whole-configuration calls.
      return getConfigPara( param, out data, true);
    }

    public int getConfigPara( string param, out byte data, bool persistent ) {
      return NativeMethods.nortavio_config_getUint8ConfigPara(readerHandle, param, out data, persistent);
    }

    public int getConfigPara( string param, out byte data ) {
      return getConfigPara( param, out data, true);
    }

    public int getConfigPara( string param, out uint data, bool persistent ) {
      // The native call writes into a local that starts at 0, and the local is then copied to
      // data, so data reads 0 if the native side writes nothing.
      uint val = 0;
      int ret = NativeMethods.nortavio_config_getUint32ConfigPara(readerHandle, param, out val, persistent);
      data = val;
      return ret;
    }

    public int getConfigPara( string param, out uint data ) {
      return getConfigPara( param, out data, true );
    }

    public int getConfigPara( string param, DataBuffer data, bool persistent ) {
      // The native side works on the buffer behind data.handle; a null data throws
      // NullReferenceException here, before the native call is made.
      return NativeMethods.nortavio_config_getByteArrayConfigPara(readerHandle, param, data.handle, persistent);
    }

    public int getConfigPara( string param, DataBuffer data ) {
      return getConfigPara( param, data, true );
    }

    public int getConfigPara( string param, out string data, bool persistent ) {
      // The text is received into a StringBuilder of capacity 1024, and that capacity is passed as
      // the buffer size; data is taken from the builder whatever the returned status.
      StringBuilder val = new StringBuilder(1024);
      int ret = NativeMethods.nortavio_config_getStringConfigPara(readerHandle, param, val, (UIntPtr)val.Capacity, persistent);
      data = val.ToString();
      return ret;
    }

    public int getConfigPara( string param, out string data ) {
      return getConfigPara( param, out data, true );
    }


    // Set configuration parameter

    public int setConfigPara( string param, bool data, bool persistent ) {
      // Set and change use separate native entry points for each value type; this wrapper only
      // picks the entry point, so any difference between setting and changing lies in the native
      // function.
      return NativeMethods.nortavio_config_setBooleanConfigPara( readerHandle, param, data, persistent );
    }

    public int setConfigPara( string param, bool data ) {
      return setConfigPara( param, data, true );
    }

    public int setConfigPara( string param, byte data, bool persistent ) {
      return NativeMethods.nortavio_config_setUint8ConfigPara(readerHandle, param, data, persistent);
    }

    public int setConfigPara( string param, byte data ) {
      return setConfigPara( param, data, true );
    }

    public int setConfigPara( string param, uint data, bool persistent ) {
      return NativeMethods.nortavio_config_setUint32ConfigPara(readerHandle, param, data, persistent);
    }

    public int setConfigPara( string param, uint data ) {
      return setConfigPara( param, data, true );
    }

    public int setConfigPara( string param, DataBuffer data, bool persistent ) {
      return NativeMethods.nortavio_config_setByteArrayConfigPara( readerHandle, param, data.handle, persistent );
    }

    public int setConfigPara( string param, DataBuffer data ) {
      return setConfigPara( param, data, true );
    }

    public int setConfigPara( string param, string data, bool persistent ) {
      // A string value goes to the native hex-string setter, while getConfigPara(string, out
      // string) reads through the plain string getter, so text that is read and written back
      // passes through two different native entry points.
      return NativeMethods.nortavio_config_setHexStringConfigPara(readerHandle, param, data, persistent);
    }

    public int setConfigPara( string param, string data ) {
      return setConfigPara( param, data, true );
    }


    // Change configuration parameter

    public int changeConfigPara( string param, bool data, bool persistent ) {
      return NativeMethods.nortavio_config_changeBooleanConfigPara(readerHandle, param, data, persistent);
    }

    public int changeConfigPara( string param, bool data ) {
      return changeConfigPara( param, data, true );
    }

    public int changeConfigPara( string param, byte data, bool persistent ) {
      return NativeMethods.nortavio_config_changeUint8ConfigPara(readerHandle, param, data, persistent);
    }

    public int changeConfigPara( string param, byte data ) {
      return changeConfigPara( param, data, true );
    }

    public int changeConfigPara( string param, uint data, bool persistent ) {
      return NativeMethods.nortavio_config_changeUint32ConfigPara(readerHandle, param, data, persistent);
    }

    public int changeConfigPara( string param, uint data ) {
      return changeConfigPara( param, data, true );
    }

    public int changeConfigPara( string param, DataBuffer data, bool persistent ) {
      return NativeMethods.nortavio_config_changeByteArrayConfigPara(readerHandle, param, data.handle, persistent);
    }

    public int changeConfigPara( string param, DataBuffer data ) {
      return changeConfigPara( param, data, true );
    }

    public int changeConfigPara( string param, string data, bool persistent ) {
      // As in setConfigPara, string values use the hex-string entry point.
      return NativeMethods.nortavio_config_changeHexStringConfigPara(readerHandle, param, data, persistent);
    }

    public int changeConfigPara( string param, string data ) {
      return changeConfigPara( param, data, true );
    }


    // Configuration I/O

    public int readCompleteConfiguration( bool persistent ) {
      return NativeMethods.nortavio_config_readCompleteConfiguration(readerHandle, persistent);
    }

    public int readCompleteConfiguration() {
      return readCompleteConfiguration( true );
    }

    public int readConfigurationPage( ulong page, bool persistent ) {
      // The ulong page number is converted to UIntPtr to match the native size parameter; the
      // write and reset page calls use the same conversion.
      return NativeMethods.nortavio_config_readConfigurationPage(readerHandle, (UIntPtr)page, persistent);
    }

    public int readConfigurationPage( ulong page ) {
      return readConfigurationPage( page, true );
    }

    public int writeCompleteConfiguration( bool persistent ) {
      return NativeMethods.nortavio_config_writeCompleteConfiguration(readerHandle, persistent);
    }

    public int writeCompleteConfiguration() {
      return writeCompleteConfiguration( true );
    }

    public int writeConfigurationPage( ulong page, bool persistent ) {
      return NativeMethods.nortavio_config_writeConfigurationPage(readerHandle, (UIntPtr)page, persistent);
    }

    public int writeConfigurationPage( ulong page ) {
      return writeConfigurationPage( page, true );
    }

    public int applyConfiguration( bool persistent ) {
      return NativeMethods.nortavio_config_applyConfiguration(readerHandle, persistent);
    }

    public int applyConfiguration() {
      return applyConfiguration( true );
    }

    public int resetCompleteConfiguration( ReaderResetMode resetMode ) {
      // This overload selects a different native entry point, which takes a ReaderResetMode
      // instead of the persistent flag.
      return NativeMethods.nortavio_config_resetCompleteConfigurationWithMode(readerHandle, resetMode);
    }

    public int resetCompleteConfiguration( bool persistent ) {
      return NativeMethods.nortavio_config_resetCompleteConfiguration(readerHandle, persistent);
    }

    public int resetCompleteConfiguration() {
      // The overload without arguments goes through the bool overload with true, not through the
      // ReaderResetMode one.
      return resetCompleteConfiguration( true );
    }

    public int resetConfigurationPage( ulong page, bool persistent ) {
      return NativeMethods.nortavio_config_resetConfigurationPage(readerHandle, (UIntPtr)page, persistent);
    }

    public int resetConfigurationPage( ulong page ) {
      return resetConfigurationPage( page, true );
    }


    // UHF Reader: SRR 3.x and higher

    public int readerLogin( string password ) {
      return NativeMethods.nortavio_config_readerLoginA0(readerHandle, password);
    }


    // XML Serialisation / Deserialisation

    public int serializeToFile( string fileName, CustomXmlData customXmlData ) {
      // The internal struct of customXmlData is passed by ref so the native call can read and
      // update it in place; a null customXmlData throws NullReferenceException before the call,
      // and the other XML calls follow the same pattern.
      return NativeMethods.nortavio_config_serializeToFile(readerHandle, fileName, ref customXmlData.internalCustomXmlData);
    }

    public int deserializeFromFile( string fileName, CustomXmlData customXmlData ) {
      return NativeMethods.nortavio_config_deserializeFromFile(readerHandle, fileName, ref customXmlData.internalCustomXmlData);
    }

    public int transferXmlFileToReaderCfg( string fileName ) {
      return NativeMethods.nortavio_config_transferXmlFileToReaderCfg(readerHandle, fileName);
    }

    public int transferReaderCfgToXmlFile( string fileName, CustomXmlData customXmlData ) {
      return NativeMethods.nortavio_config_transferReaderCfgToXmlFile(readerHandle, fileName, ref customXmlData.internalCustomXmlData);
    }

    public int transferReaderCfgToXmlFile( string fileName ) {
      // Supplies a fresh CustomXmlData for callers without custom data; it lives only for this
      // call, so anything the native side writes into it is not returned.
      return transferReaderCfgToXmlFile(fileName, new CustomXmlData());
    }


    // Extended Configuration

    public int setConfigurationProfile( int profileId ) {
      return NativeMethods.nortavio_config_setConfigurationProfile(readerHandle, profileId);
    }


    // Config parameter info

    public bool hasConfigPara( string param, ConfigParamInfo paramInfo ) {
      int ret = 0;
      bool has = false;

      // The internal struct of paramInfo is passed by ref and filled by the native call, while the
      // presence flag comes back through has; a null paramInfo throws NullReferenceException
      // first.
      ret = NativeMethods.nortavio_config_hasConfigPara(readerHandle, param, ref paramInfo.internalConfigParamInfo, out has);

      // Unlike the other calls here, a nonzero status is not returned but raised as
      // UnexpectedReturnValueFromNativeMethodException naming the native function, so the bool
      // result only means present or absent.
      if (ret != ErrorCode.Ok) {
        throw new UnexpectedReturnValueFromNativeMethodException( ret, "nortavio_config_hasConfigPara" );
      }

      // When true, paramInfo holds what the native call wrote and can be read through its page,
      // length and predicate accessors.
      return has;
    }


    // ----------------------------------------------------------------------
    //    Class Members
    // ----------------------------------------------------------------------

    private int readerHandle;

  }  // End of class Config

}  // End of namespace NORTAVIO
