/*
 * Gives access to three command sets that all drive the same native tag handle, plus the driver's
 * last error source and code. Each command-set object is created on first request and stored in a
 * private field. Later calls return that stored object, so every caller of one handler gets the
 * same instance.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_4_NXP_MifareDesfire : ThIso14443_4
    {
        public ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto flexSoftCrypto()
        {
            // Created lazily with this handler as its parent, so the helper's commands use this
            // handler's native handle.
            if(null == m_flexSoftCrypto)
            {
                m_flexSoftCrypto = new ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto(this);
            }
            return m_flexSoftCrypto;
        }
    
        public ThIso14443_4_NXP_MifareDesfire_SamCrypto samCrypto()
        {
            if(null == m_samCrypto)
            {
                m_samCrypto = new ThIso14443_4_NXP_MifareDesfire_SamCrypto(this);
            }
            return m_samCrypto;
        }
    
        public ThIso14443_4_NXP_MifareDesfire_SoftCrypto softCrypto()
        {
            if(null == m_softCrypto)
            {
                m_softCrypto = new ThIso14443_4_NXP_MifareDesfire_SoftCrypto(this);
            }
            return m_softCrypto;
        }
    
        public int lastErrorSource()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_lastErrorSource(internalTagHandlerSafeHandle.Ptr);
        }
    
        public int lastErrorCode()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_NXP_MifareDesfire_lastErrorCode(internalTagHandlerSafeHandle.Ptr);
        }
    
    
        private ThIso14443_4_NXP_MifareDesfire_FlexSoftCrypto m_flexSoftCrypto = null;
        private ThIso14443_4_NXP_MifareDesfire_SamCrypto m_samCrypto = null;
        private ThIso14443_4_NXP_MifareDesfire_SoftCrypto m_softCrypto = null;
    }

}
