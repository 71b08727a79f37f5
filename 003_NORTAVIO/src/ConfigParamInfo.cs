/*
 * Describes where a named configuration parameter lives (page, start byte, byte length, start bit
 * and bit length) by wrapping the native parameter-info struct that Config.hasConfigPara fills
 * through a ref argument. The getters widen each native-size field to ulong, and the predicates
 * classify the parameter from its two lengths: a bit length of 1 means a bool and more than 1 a
 * multi-bit field, with the same rule for byte lengths. A new or cleared object has every field at
 * zero and reports itself invalid.
 */
using System;


// ======================================================================
//
//    F E D M   C o n f i g P a r a m I n f o
//
// ======================================================================

namespace NORTAVIO {
  public class ConfigParamInfo {

    // ----------------------------------------------------------------------
    //     Member Functions
    // ----------------------------------------------------------------------

    public ulong page() {
      return (ulong)internalConfigParamInfo.m_page;
    }

    public ulong startByte() {
      return (ulong)internalConfigParamInfo.m_startByte;
    }

    public ulong byteLength() {
      return (ulong)internalConfigParamInfo.m_byteLength;
    }

    public ulong startBit() {
      return (ulong)internalConfigParamInfo.m_startBit;
    }

    public ulong bitLength() {
      return (ulong)internalConfigParamInfo.m_bitLength;
    }


    // ----------------------------------------------------------------------
    //     Constructor / Destructor
    // ----------------------------------------------------------------------

    public ConfigParamInfo() {
      clear();
    }


    // ----------------------------------------------------------------------
    //     Member Functions
    // ----------------------------------------------------------------------

    public void clear() {
      internalConfigParamInfo.m_page = UIntPtr.Zero;
      internalConfigParamInfo.m_startByte = UIntPtr.Zero;
      internalConfigParamInfo.m_byteLength = UIntPtr.Zero;
      internalConfigParamInfo.m_startBit = UIntPtr.Zero;
      internalConfigParamInfo.m_bitLength = UIntPtr.Zero;
    }

    /// <summary>
    /// A parameter is valid as soon as either length is non-zero; for example, byteLength 0 and
    /// bitLength 3 is valid and also isMultiBit.
    /// </summary>
    public bool isValid() {
      if( (internalConfigParamInfo.m_byteLength.ToUInt64() == 0) &&
          (internalConfigParamInfo.m_bitLength.ToUInt64() == 0) )
        return false;
      else
        return true;
    }

    /// <summary>
    /// The bit and byte predicates are independent: bitLength 1 together with byteLength 1 makes
    /// both isBool and isByte true, so a caller choosing a value type has to decide which predicate
    /// wins.
    /// </summary>
    public bool isBool() {
      if( internalConfigParamInfo.m_bitLength.ToUInt64() == 1 )
        return true;
      else
        return false;
    }

    public bool isMultiBit() {
      if( internalConfigParamInfo.m_bitLength.ToUInt64() > 1 )
        return true;
      else
        return false;
    }

    public bool isByte() {
      if( internalConfigParamInfo.m_byteLength.ToUInt64() == 1 )
        return true;
      else
        return false;
    }

    public bool isMultiByte() {
      if( internalConfigParamInfo.m_byteLength.ToUInt64() > 1 )
        return true;
      else
        return false;
    }

    // ----------------------------------------------------------------------
    //     Class Members
    // ----------------------------------------------------------------------

    internal Native_NORTAVIO_ConfigParamInfo internalConfigParamInfo;

  }  // End of class ConfigParamInfo

}  // End of namespace NORTAVIO
