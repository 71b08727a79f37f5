/*
 * Moves whole data files between a reader's tags and the host and deletes such files. The data
 * goes either through a DataBuffer's native handle or through a file on local disk. Every call
 * forwards the reader handle captured at construction and a file ID to one native function. It
 * returns that function's status code unchanged, so no native error becomes an exception here and
 * the caller must check the returned int.
 */
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Represents the file IO that allow to transfer
    /// complete data files to and from RFID systems.
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// Handle of the native reader that every call is routed to. Only the internal constructor
        /// sets it, so only library code can create this object.
        /// </summary>
        private int readerHandle;

        internal FileIO(int readerHandle)
        {
            this.readerHandle = readerHandle;
        }

        /// <summary>
        /// Reads data from a data file.
        /// </summary>
        /// <param name="fileId">File ID of data file in which the data will be read into the buffer.</param>
        /// <param name="fileData">Data byte array into which the file data will be stored</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int readFile(uint fileId, DataBuffer fileData)
        {
            // The native side works on the buffer through its handle, so fileData must be
            // non-null; a null argument throws NullReferenceException before any native call.
            return NativeMethods.nortavio_fileIO_readFileToByteArray(readerHandle, fileId, fileData.handle);
        }

        /// <summary>
        /// Reads data from a  data file and writes them to a local file.
        /// </summary>
        /// <param name="fileId">File ID of data file in which the data will be read into the buffer.</param>
        /// <param name="dirName">Directory name (e.g. "C:\SELRETEC" or "\SELRETEC") in which the file will be created.
        /// Use an empty string or just nullptr only to write the file data to the current directory.</param>
        /// <param name="fileName">File name in which the data is written.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int readFile(uint fileId, string dirName, out string fileName)
        {
            // The native call fills this fixed 1024-character buffer with the name of the file it
            // created; the capacity is passed alongside so the native side knows the limit.
            var nativeFileName = new System.Text.StringBuilder(1024);
            int rc = NativeMethods.nortavio_fileIO_readFileToLocalFile(readerHandle, fileId, dirName, nativeFileName, (UIntPtr)nativeFileName.Capacity);
            // fileName is always assigned, even when rc reports a failure, so callers should read
            // it only after checking rc.
            fileName = nativeFileName.ToString();
            return rc;
        }

        /// <summary>
        /// Writes data to a data file of an ID-multiplex tag.
        /// </summary>
        /// <param name="fileId">File ID of data file in which the data will be written.</param>
        /// <param name="fileData">Data byte array from where the data will be written into the file.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int writeFile(uint fileId, DataBuffer fileData)
        {
            // The buffer is read through its native handle, so fileData must be non-null; the
            // status is returned, not thrown.
            return NativeMethods.nortavio_fileIO_writeFileFromByteArray(readerHandle, fileId, fileData.handle);
        }

        /// <summary>
        /// Writes data of a local file to a data file.
        /// </summary>
        /// <param name="fileId">File ID of data file in which the data will be written.</param>
        /// <param name="fileName">File name from where the data will be read.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int writeFile(uint fileId, string fileName)
        {
            // The local file name is handed to the native side as given; this method does no path
            // checking of its own.
            return NativeMethods.nortavio_fileIO_writeFileFromLocalFile(readerHandle, fileId, fileName);
        }

        /// <summary>
        /// Deletes a data file of a multiplex tag.
        /// </summary>
        /// <param name="fileId">File ID of data file that will be deleted.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int deleteFile(uint fileId)
        {
            return NativeMethods.nortavio_fileIO_deleteFile(readerHandle, fileId);
        }
    }
}
