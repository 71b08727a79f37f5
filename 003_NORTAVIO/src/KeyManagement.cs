/*
 * Sends authentication keys and a WiFi network key to one reader. Each method passes the key
 * object's internal native struct by ref, or the strings as given, to one native function, using
 * the reader handle fixed at construction. Each returns the native status unchanged, so a reader
 * error is never turned into an exception here.
 */
using System;

namespace NORTAVIO
{
    /// <summary>
    /// Represents the key management.
    /// </summary>
    public class KeyManagement
    {
        /// <summary>
        /// Native reader handle; the internal constructor sets it once.
        /// </summary>
        private int readerHandle;
        internal KeyManagement(int readerHandle) { this.readerHandle = readerHandle; }

        /// <summary>
        /// Writes an authentication key in the RF reader to 
        /// perform mutual tag authentication for Mifare Classic. 
        /// The key is valid only until the end of the RF session. 
        /// After a RF reset, all keys in the RF reader are invalid.
        /// </summary>
        /// <param name="mifareClassicKey">Authentication key structure.</param>
        /// <param name="addr">Block address.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int writeTagAuthentKeyMifare(KeyMifareClassic mifareClassicKey, byte addr)
        {
            // The key struct is passed by ref, so a null key throws NullReferenceException before
            // the native call. addr is passed through untouched.
            return NativeMethods.nortavio_keyMng_writeTagAuthentKeyMifare(readerHandle, ref mifareClassicKey.internalKeyMifareClassic, addr);
        }

        /// <summary>
        /// Writes an authentication key in the RF reader to perform mutual tag authentication
        /// for Mifare DESFire transponders. The key is valid only until the end of the RF session.
        /// </summary>
        /// <param name="mifareDesfireKey">DESFire key object.</param>
        /// <param name="index">Key index, 0 is the default key index.</param>
        /// <param name="persistent">If true the key remains in the reader after a RF reset.
        /// Up to 16 keys can be written in the RF reader, writing a new key
        /// with an already used index overwrite the old key.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int writeTagAuthentKeyIso14443(KeyMifareDesfire mifareDesfireKey, byte index, bool persistent)
        {
            // The key bytes, the length and the authentication mode all travel in the struct set
            // up through KeyMifareDesfire.
            return NativeMethods.nortavio_keyMng_writeTagAuthentKeyIso14443(readerHandle, ref mifareDesfireKey.internalKeyMifareDesfire, index, persistent);
        }

        /// <summary>
        /// Writes an 16 byte AES key that is used by U-Code DNA for mutual authentication.
        /// </summary>
        /// <param name="key">AES key object.</param>
        /// <param name="index">Index.</param>
        /// <param name="persistent">If true the key remains in the reader after a RF reset.
        /// Up to 16 keys can be written in the RF reader, writing a new key
        /// with an already used index overwrite the old key.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int writeTagAuthentKeyUcodeDna(KeyAes key, byte index, bool persistent)
        {
            // The struct carries the length stored by KeyAes.setKey and the key type. This method
            // adds no length check of its own.
            return NativeMethods.nortavio_keyMng_writeTagAuthentKeyUcodeDna(readerHandle, ref key.internalKeyAes, index, persistent);
        }

        /// <summary>
        /// Writes an 4 byte authentication key that is used by EPC tags for mutual authentication. 
        /// </summary>
        /// <param name="epcKey">EPC key object.</param>
        /// <param name="persistent">If true the key remains in the reader after a RF reset.
        /// Up to 16 keys can be written in the RF reader, writing a new key
        /// with an already used index overwrite the old key.</param>
        /// <returns>Error number if failed, otherwise Reader::NoError.</returns>
        public int writeTagAuthentKeyEpc(KeyEpc epcKey, bool persistent)
        {
            // Unlike the other key methods, there is no index argument; only the four key bytes
            // and the persistent flag are sent.
            return NativeMethods.nortavio_keyMng_writeTagAuthentKeyEpc(readerHandle, ref epcKey.internalKeyEpc, persistent);
        }

        /// <summary>
        /// Writes the different keys or passwords that are used for wireless network connection
        /// in an RFID reader with integrated WiFi module/access point.
        /// </summary>
        /// <param name="wpa2Key">WPA2 key (8 to 63 ASCII chars).</param>
        /// <param name="username">User name that is used by PEAP authendication.</param>
        /// <param name="password">Password that is used by PEAP authendication.</param>
        /// <param name="persistent">If true the key will be stored persistently in the reader.</param>
        /// <returns></returns>
        public int writeWpa2NetworkKey(string wpa2Key, string username, string password, bool persistent)
        {
            // The strings go to the native function as they are. The 8 to 63 character range in
            // the summary is not checked here.
            return NativeMethods.nortavio_keyMng_writeWpa2NetworkKey(readerHandle, wpa2Key, username, password, persistent);
        }
    }
}
