/*
 * Exposes Innovatron card commands on top of the ThIso14443 handler. Each method hands the
 * inherited native handle, plus any caller-owned DataBuffer handles, to one native entry point and
 * returns its integer status. getCardInfo, getVerlog and getConfig take no buffer, so their status
 * code is the only result they return. apdu sends requestData and fills responseData in one call,
 * and discard closes the session on the current tag.
 */
#pragma warning disable 1591

namespace NORTAVIO.TagHandler
{
/// <summary>
/// Provider class of ISO 14443-4 Innovatron
/// </summary>
public class ThIso14443_Innovatron : ThIso14443
{
    /// <summary>
    /// Gets card info.
    /// </summary>
    public int getCardInfo()
    {
        return NativeMethods.nortavio_TagHandler_ThIso14443_Innovatron_getCardInfo(internalTagHandlerSafeHandle.Ptr);
    }

    /// <summary>
    /// Gets verlog.
    /// </summary>
    public int getVerlog()
    {
        return NativeMethods.nortavio_TagHandler_ThIso14443_Innovatron_getVerlog(internalTagHandlerSafeHandle.Ptr);
    }

    /// <summary>
    /// Gets config.
    /// </summary>
    public int getConfig()
    {
        return NativeMethods.nortavio_TagHandler_ThIso14443_Innovatron_getConfig(internalTagHandlerSafeHandle.Ptr);
    }

    /// <summary>
    /// Reads the atr.
    /// </summary>
    /// <param name="atr">[OUT] the atr</param>
    public int getAtr(DataBuffer atr)
    {
        return NativeMethods.nortavio_TagHandler_ThIso14443_Innovatron_getAtr(internalTagHandlerSafeHandle.Ptr, atr.handle);
    }

    /// <summary>
    /// Wrap the specified APDU as a valid Innovatron command.
    /// </summary>
    public int apdu(DataBuffer requestData, DataBuffer responseData)
    {
        // Nothing here alters the request, so callers pass the bare APDU in requestData and any
        // Innovatron wrapping is done on the native side.
        return NativeMethods.nortavio_TagHandler_ThIso14443_Innovatron_apdu(internalTagHandlerSafeHandle.Ptr, requestData.handle, responseData.handle);
    }

    /// <summary>
    /// Discards the session on the actual tag.
    /// </summary>
    public int discard()
    {
        // No managed state is reset here, so the object itself gives no sign that its session was
        // discarded.
        return NativeMethods.nortavio_TagHandler_ThIso14443_Innovatron_discard(internalTagHandlerSafeHandle.Ptr);
    }
}
}

#pragma warning restore 1591
