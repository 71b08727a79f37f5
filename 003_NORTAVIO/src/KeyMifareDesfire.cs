/*
 * Holds a Mifare DESFire key of up to 24 bytes with its used length and an authentication mode, in
 * the native struct that KeyManagement.writeTagAuthentKeyIso14443 passes by ref. setKey copies the
 * key and zero-pads the buffer. A null key clears the bytes but keeps the mode, while the public
 * clear() also resets the mode to DESFireNativeTDES.
 */
namespace NORTAVIO
{
    /// <summary>
    /// Represents an authentication key for Mifare DESFire transponders.
    /// </summary>
    public class KeyMifareDesfire
    {
        /// <summary>
        /// Specifies different authentication modes/algorithms that differ in key value length and type of encryption calculation.
        /// </summary>
        public enum AuthenticationMode
        {
            /// <summary>
            /// TDES 2k3D (112/168 bit key, 112/168 bit permuted session key, 112/-168 bit permuted session key, 8/16 byte data block size, CBC mode).
            /// </summary>
            DESFireNativeTDES = 0x00,
            /// <summary>
            /// TDES 2k3D (112/168 bit key, 56/112 bit session key, 8/16 byte data block size, CBC mode).
            /// </summary>
            StandardTDES = 0x01,
            /// <summary>
            /// DES (64 bit key, 64 bit session key, 8 byte data block size, CBC mode).
            /// </summary>
            DESFireNativeDES = 0x02,
            /// <summary>
            /// DES (56 bit key, 56 bit session key, 8 byte data block size, CBC mode).
            /// </summary>
            StandardDES = 0x03,
            /// <summary>
            /// TDES 3K (192 bit key, 192 bit permuted session key, 16 byte data block size, CBC mode).
            /// </summary>
            _3KTDES = 0x04,
            /// <summary>
            /// AES128 (128 bit key, 128 bit session key, 16 byte data block size, CBC mode with new IV).
            /// </summary>
            AES = 0x05
         }

        /// <summary>
        /// Native struct holding the 24-byte key buffer, the used length and the authentication
        /// mode.
        /// </summary>
        internal Native_NORTAVIO_KeyMifareDesfire internalKeyMifareDesfire;

        /// <summary>
        /// Constructs a new Mifare DESFire authentication key empty.
        /// </summary>
        public KeyMifareDesfire()
        {
            // Sized for the longest accepted key. clear(true) then zeroes it, sets the length to 0
            // and the mode to DESFireNativeTDES.
            internalKeyMifareDesfire.m_key = new byte[NativeRecordSizes.NORTAVIO_KEY_MIFARE_DESFIRE_LEN];
            clear(true);
        }

        /// <summary>
        /// Gets the key length.
        /// </summary>
        /// <returns></returns>
        public uint keyLen()
        {
            // Returns the byte count from the last setKey, such as 16 or 24, and 0 after clearing.
            return (uint)internalKeyMifareDesfire.m_keyLen.ToUInt64();
        }

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <param name="key">The key as a byte array containing 16 or 24 bytes. Can be null if the key value should be cleared.</param>
        public void setKey(byte[] key)
        {
            if (key != null)
            {
                // Only the upper bound is checked: any length from 0 to 24 is taken, and it is not
                // matched against the authentication mode.
                if (key.Length > NativeRecordSizes.NORTAVIO_KEY_MIFARE_DESFIRE_LEN)
                    throw new System.ArgumentException("The maximum key length is limited to 24 bytes");

                // A 16-byte key stores a length of 16, copies bytes 0 to 15 and zeroes bytes 16 to
                // 23, so no tail from an earlier 24-byte key remains.
                internalKeyMifareDesfire.m_keyLen = (System.UIntPtr) key.Length;
                int k;
                for (k = 0; k < key.Length; ++k)
                    internalKeyMifareDesfire.m_key[k] = key[k];
                for (; k < internalKeyMifareDesfire.m_key.Length; ++k)
                    internalKeyMifareDesfire.m_key[k] = 0;
            }
            else
                clear(false);
        }

        /// <summary>
        /// Gets the authentication mode.
        /// </summary>
        /// <returns></returns>
        public AuthenticationMode authMode()
        {
            return internalKeyMifareDesfire.m_authMode;
        }

        /// <summary>
        /// Sets the authentication mode.
        /// </summary>
        /// <param name="authMode">The authentication mode.</param>
        /// <remarks>The default mode is DESFireNativeTDES because it was the only supported mode up to now.</remarks>
        public void setAuthMode(AuthenticationMode authMode)
        {
            // The mode is independent of the key bytes; setting it neither changes nor checks the
            // stored length.
            internalKeyMifareDesfire.m_authMode = authMode;
        }

        /// <summary>
        /// Clears the complete object.
        /// </summary>
        public void clear()
        {
            clear(true);
        }

        /// <summary>
        /// Clears the object. 
        /// </summary>
        /// <param name="all">If true the authentication mode is also set to default value (DESFireNativeTDES), else only the key will be cleared.</param>
        private void clear(bool all)
        {
            // Private, so outside code can only clear everything; setKey(null) is the only caller
            // that keeps the mode.
            for (int k = 0; k < internalKeyMifareDesfire.m_key.Length; ++k)
                internalKeyMifareDesfire.m_key[k] = 0;
            internalKeyMifareDesfire.m_keyLen = (System.UIntPtr)0;
            if (all)
                internalKeyMifareDesfire.m_authMode = AuthenticationMode.DESFireNativeTDES;
        }
    }
}
