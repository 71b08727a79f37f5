/*
 * Adds a protocol layer on top of ThIso14443_3: setting and enabling the cid and nad values, raw
 * APDU exchange, ping, deselect and reading transponder parameters. Setters and enable calls go
 * straight to the driver. cid(), nad(), isCidEnabled() and isNadEnabled() throw on a nonzero
 * status instead of returning a placeholder. getTransponderInfo fills a nested wrapper whose
 * getters then read the stored fields.
 */
namespace NORTAVIO.TagHandler
{
    public class ThIso14443_4 : ThIso14443_3
    {
        /// <summary>
        /// Returns nothing, unlike enableCid, so no status comes back; cid() reads the value the
        /// driver holds.
        /// </summary>
        public void setCid(byte cid)
        {
            NativeMethods.nortavio_TagHandler_ThIso14443_4_setCid(internalTagHandlerSafeHandle.Ptr, cid);
        }
    
        public int enableCid(bool enable)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_enableCid(internalTagHandlerSafeHandle.Ptr, enable);
        }
    
        public byte cid()
        {
            byte cid = 0;

            // The driver writes the out byte; any status other than zero throws, so the 0
            // initialiser is never returned on failure.
            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_4_cid(internalTagHandlerSafeHandle.Ptr, out cid);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_4_cid");
            }

            return cid;
        }
    
        public bool isCidEnabled()
        {
            bool isCidEnabled = false;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_4_isCidEnabled(internalTagHandlerSafeHandle.Ptr, out isCidEnabled);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_4_isCidEnabled");
            }

            return isCidEnabled;
        }
    
        /// <summary>
        /// Like setCid, gives no status back; nad() reads the stored value.
        /// </summary>
        public void setNad(byte nad)
        {
            NativeMethods.nortavio_TagHandler_ThIso14443_4_setNad(internalTagHandlerSafeHandle.Ptr, nad);
        }
    
        public int enableNad(bool enable)
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_enableNad(internalTagHandlerSafeHandle.Ptr, enable);
        }
    
        public byte nad()
        {
            byte nad = 0;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_4_nad(internalTagHandlerSafeHandle.Ptr, out nad);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_4_nad");
            }

            return nad;
        }
    
        public bool isNadEnabled()
        {
            bool isNadEnabled = false;

            int nativeMethodRetVal = NativeMethods.nortavio_TagHandler_ThIso14443_4_isNadEnabled(internalTagHandlerSafeHandle.Ptr, out isNadEnabled);
            if(nativeMethodRetVal != ErrorCode.Ok)
            {
                throw new NORTAVIO.UnexpectedReturnValueFromNativeMethodException(nativeMethodRetVal, "nortavio_TagHandler_ThIso14443_4_isNadEnabled");
            }

            return isNadEnabled;
        }
    
        public int apdu(NORTAVIO.DataBuffer requestData, NORTAVIO.DataBuffer responseData)
        {
            // requestData carries the command bytes and responseData receives the reply; neither
            // may be null, because each handle is read before the driver is called.
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_apdu(internalTagHandlerSafeHandle.Ptr, requestData.handle, responseData.handle);
        }
    
        public int ping()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_ping(internalTagHandlerSafeHandle.Ptr);
        }
    
        public int deselect()
        {
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_deselect(internalTagHandlerSafeHandle.Ptr);
        }
    
        public int getTransponderInfo(NORTAVIO.TagHandler.ThIso14443_4.Iso14443_4_TransponderInfo transponderInfo)
        {
            // Passing the wrapper's field by ref lets the driver write directly into the caller's
            // object, so its getters report the result of this call; a null transponderInfo throws
            // NullReferenceException.
            return NativeMethods.nortavio_TagHandler_ThIso14443_4_getTransponderInfo(internalTagHandlerSafeHandle.Ptr, ref transponderInfo.internalIso14443_4_TransponderInfo);
        }
    
    
        /// <summary>
        /// Its field is internal, so code outside this assembly can fill it only through
        /// getTransponderInfo.
        /// </summary>
        public class Iso14443_4_TransponderInfo
        {
            internal Native_NORTAVIO_TagHandler_ThIso14443_4_Iso14443_4_TransponderInfo internalIso14443_4_TransponderInfo;


            /// <summary>
            /// Each getter returns one byte of the record last written by getTransponderInfo,
            /// without calling the driver again.
            /// </summary>
            public byte fsci()
            {
                return internalIso14443_4_TransponderInfo.m_fsci;
            }
        
            public byte fwi()
            {
                return internalIso14443_4_TransponderInfo.m_fwi;
            }
        
            public byte dsi()
            {
                return internalIso14443_4_TransponderInfo.m_dsi;
            }
        
            public byte dri()
            {
                return internalIso14443_4_TransponderInfo.m_dri;
            }
        
            public byte nadSupport()
            {
                return internalIso14443_4_TransponderInfo.m_nadSupport;
            }
        
            public byte cidSupport()
            {
                return internalIso14443_4_TransponderInfo.m_cidSupport;
            }

        }

    }

}
