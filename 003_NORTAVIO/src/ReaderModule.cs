/*
 * The hub of the library: owns one native reader instance, connects it through a Connector and
 * hands out the command classes (Hm, Brm, Async, ...), each created once over the reader handle.
 * Extension modules pair themselves with the reader; Dispose disposes the modules still paired,
 * then destroys the native reader.
 */
using System;
using System.Collections.Generic;

namespace NORTAVIO
{
    /// <summary>
    /// Represents one reader.
    /// </summary>
    public class ReaderModule : IDisposable
    {
        /// <summary>
        /// Native reader handle; zero after Dispose.
        /// </summary>
        private Int32 readerHandle;
        private List<IDisposable> pairedModules = new List<IDisposable>();
        private Hm m_hm;
        private Brm m_brm;
        private Async m_async;
        private Clock m_clock;
        private Config m_config;
        private Diagnostic m_diagnostic;
        private FileIO m_fileIO;
        private IO m_io;
        private KeyManagement m_keyManagement;
        private Log m_log;
        private UserManagement m_userManagement;

        /// <summary>
        /// Creates the native reader instance.
        /// </summary>
        /// <param name="mode">Request mode.</param>
        public ReaderModule(RequestMode mode)
        {
            readerHandle = NativeMethods.nortavio_createReaderModule(mode);
            if (readerHandle <= 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(readerHandle, "nortavio_createReaderModule");
            }
            m_hm = new Hm(readerHandle);
            m_brm = new Brm(readerHandle);
            m_async = new Async(readerHandle);
            m_clock = new Clock(readerHandle);
            m_config = new Config(readerHandle);
            m_diagnostic = new Diagnostic(readerHandle);
            m_fileIO = new FileIO(readerHandle);
            m_io = new IO(readerHandle);
            m_keyManagement = new KeyManagement(readerHandle);
            m_log = new Log(readerHandle);
            m_userManagement = new UserManagement(readerHandle);
        }

        /// <summary>
        /// Connects the reader.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>ErrorCode.Ok or an error code.</returns>
        public Int32 connect(Connector connector)
        {
            return NativeMethods.nortavio_readerModule_connect(readerHandle, ref connector.internalConnector);
        }

        /// <summary>
        /// Returns the last error.
        /// </summary>
        /// <returns>ErrorCode.Ok or an error code.</returns>
        public Int32 lastError()
        {
            return NativeMethods.nortavio_readerModule_lastError(readerHandle);
        }

        /// <summary>
        /// Returns the text of the last error or status.
        /// </summary>
        /// <returns>The text.</returns>
        public String lastErrorStatusText()
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(1024);
            Int32 ret = NativeMethods.nortavio_readerModule_lastErrorStatusText(readerHandle, buffer, (UIntPtr)buffer.Capacity);
            if (ret < 0)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_readerModule_lastErrorStatusText");
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the information the connected reader reports about itself.
        /// </summary>
        /// <returns>A filled ReaderInfo.</returns>
        public ReaderInfo info()
        {
            ReaderInfo readerInfo = new ReaderInfo();
            Int32 ret = NativeMethods.nortavio_readerModule_info(readerHandle, ref readerInfo.readerInfoWithReport);
            if (ret != ErrorCode.Ok)
            {
                throw new UnexpectedReturnValueFromNativeMethodException(ret, "nortavio_readerModule_info");
            }
            return readerInfo;
        }

        /// <summary>
        /// Returns the native reader handle.
        /// </summary>
        public Int32 getHandle()
        {
            return readerHandle;
        }

        /// <summary>
        /// Registers a module that Dispose must dispose before the reader.
        /// </summary>
        public void pairModule(IDisposable module)
        {
            pairedModules.Add(module);
        }

        /// <summary>
        /// Removes a module registered by pairModule.
        /// </summary>
        public void unpairModule(IDisposable module)
        {
            pairedModules.Remove(module);
        }

        // The command classes of this reader, each created once by the constructor.
        public Hm hm()
        {
            return m_hm;
        }

        public Brm brm()
        {
            return m_brm;
        }

        public Async async()
        {
            return m_async;
        }

        public Clock clock()
        {
            return m_clock;
        }

        public Config config()
        {
            return m_config;
        }

        public Diagnostic diagnostic()
        {
            return m_diagnostic;
        }

        public FileIO fileIO()
        {
            return m_fileIO;
        }

        public IO io()
        {
            return m_io;
        }

        public KeyManagement keyManagement()
        {
            return m_keyManagement;
        }

        public Log log()
        {
            return m_log;
        }

        public UserManagement userManagement()
        {
            return m_userManagement;
        }

        /// <summary>
        /// Disposes the paired modules and destroys the native reader.
        /// </summary>
        public void Dispose()
        {
            if (readerHandle > 0)
            {
                // A module unpairs itself while disposing, so a copy is walked.
                foreach (IDisposable module in pairedModules.ToArray())
                {
                    module.Dispose();
                }
                pairedModules.Clear();
                NativeMethods.nortavio_destroyReaderModule(readerHandle);
                readerHandle = 0;
            }
        }
    }
}
