// ======================================================================
//
//    F E D M   C o n f i g I d
//
// ======================================================================

namespace NORTAVIO {
  public class ConfigId {

    // ----------------------------------------------------------------------
    //    Constructor / Destructor
    // ----------------------------------------------------------------------

    public ConfigId() {
      internalConfigId = new Native_NORTAVIO_ConfigId();
    }

    internal ConfigId ( ref Native_NORTAVIO_ConfigId nativeConfigId ) {
      internalConfigId = nativeConfigId;
    }


    // ----------------------------------------------------------------------
    //    Member Functions
    // ----------------------------------------------------------------------

    public uint id() {
      // Returns the raw id without the validity check, so a zero id gives 0 here but -1 from the
      // other accessors.
      return internalConfigId.m_id;
    }

    /// <summary>
    /// Zero means no id, and it is the only value that makes the layout, custom and version
    /// accessors return -1.
    /// </summary>
    private bool isValid() {
      return internalConfigId.m_id != 0;
    }

    public int layoutId() {
      if (isValid()) {
        return (int)(internalConfigId.m_id >> 24) & 0xFF;
      }
      // Any masked result lies between 0 and 255, so the -1 sentinel can never be confused with a
      // real value.
      return -1;
    }

    public int customId() {
      if (isValid()) {
        return (int)(internalConfigId.m_id >> 16) & 0xFF;
      }
      return -1;
    }

    public int versionHigh() {
      if (isValid()) {
        return (int)(internalConfigId.m_id >> 8) & 0xFF;
      }
      return -1;
    }

    public int versionLow() {
      if (isValid()) {
        return (int)internalConfigId.m_id & 0xFF;
      }
      return -1;
    }


    // ----------------------------------------------------------------------
    //    Class Members
    // ----------------------------------------------------------------------

    internal Native_NORTAVIO_ConfigId internalConfigId;

  }  // End of class ConfigId

}  // End of namespace NORTAVIO
