/*
 * The diagnostic data of a reader and its text report, held in the native record that
 * Diagnostic.data fills in place.
 */

namespace NORTAVIO
{
    /// <summary>
    /// Class for reader diagnostic data.
    /// </summary>
    public class ReaderDiag
    {
        internal Native_NORTAVIO_ReaderDiagWithReport readerDiagWithReport;

        /// <summary>
        /// Returns the diagnostic text report.
        /// </summary>
        /// <returns>The diagnostic text report.</returns>
        public string getReport()
        {
            return readerDiagWithReport.report;
        }
    }
}
