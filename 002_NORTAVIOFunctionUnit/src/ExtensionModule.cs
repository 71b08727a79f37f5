/*
 * Creates and owns the native extension-module instance attached to a ReaderModule, and is where
 * the rest of this API starts. The constructor gets a handle from the reader's handle and
 * registers itself with the reader. It then builds one Funit and one Pdevice, which both use that
 * same handle. Status text and the last error, reader and unit codes are read back from the native
 * side after other calls. Dispose unregisters from the reader and destroys the native instance.
 */
using System;
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    public class ExtensionModule : IDisposable
    {
        private ReaderModule m_readerModule = null;
        /// <summary>
        /// Zero means there is no native instance, and any positive value is a live handle. Dispose
        /// resets it to zero, so later Dispose calls do nothing.
        /// </summary>
        public int m_extModuleHandle = 0;
        private Funit m_funit = null;
        private Pdevice m_pdevice = null;

        public ExtensionModule(ReaderModule readerModule)
        {
            m_readerModule = readerModule;

            m_extModuleHandle = NativeMethods.nortavio_FunctionUnit_createExtensionModule(readerModule.getHandle());
            // A zero or negative handle counts as failure. The exception is thrown before pairing,
            // so the reader never holds a module whose creation failed.
            if (m_extModuleHandle <= 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(
                    m_extModuleHandle,
                    "Unable to create native firmware update module instance"
                );
            }

            readerModule.pairModule(this);
            // Funit and Pdevice copy the handle value, and Dispose does not clear their copies.
            m_funit = new Funit(m_extModuleHandle);
            m_pdevice = new Pdevice(m_extModuleHandle);
        }

        public static String libVersion() {
            using (NortavioStringBuffer s = new NortavioStringBuffer()) {
                int status = NativeMethods.nortavio_FunctionUnit_libVersion(s.Ptr);
                if (status != FunitErrorCode.Ok) {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_libVersion"
                    );
                }

                return s.getString();
            }
        }
        public String lastErrorStatusText() {
            using (NortavioStringBuffer s = new NortavioStringBuffer()) {
                int status = NativeMethods.nortavio_FunctionUnit_lastErrorStatusText(m_extModuleHandle, s.Ptr);
                if (status != FunitErrorCode.Ok) {
                    throw new UnexpectedReturnValueFromNativeMethodException(
                        status,
                        "nortavio_FunctionUnit_lastErrorStatusText"
                    );
                }

                return s.getString();
            }
        }
        public Funit funit() {
            return m_funit;
        }
        public Pdevice pdevice() {
            return m_pdevice;
        }

        /// <summary>
        /// These three return the native codes straight through, with no checking.
        /// </summary>
        public int lastError() {
            return NativeMethods.nortavio_FunctionUnit_lastError(m_extModuleHandle);
        }
        public int lastReaderStatus() {
            return NativeMethods.nortavio_FunctionUnit_lastReaderStatus(m_extModuleHandle);
        }
        public int lastFunctionUnitStatus() {
            return NativeMethods.nortavio_FunctionUnit_lastFunctionUnitStatus(m_extModuleHandle);
        }




        ~ExtensionModule()
        {
            if (m_extModuleHandle != 0)
            {
                m_readerModule.unpairModule(this);
                Dispose();
            }
        }
        public void Dispose()
        {
        	if (m_extModuleHandle != 0)
            {
                m_readerModule.unpairModule(this);
                NativeMethods.nortavio_FunctionUnit_destroyExtensionModule(m_extModuleHandle);
                m_extModuleHandle = 0;
            }
        }







    }
}
