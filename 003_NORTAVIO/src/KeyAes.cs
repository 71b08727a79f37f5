/*
 * Holds an AES key in a fixed 32-byte buffer, together with its used length and a key type, ready
 * to be passed by ref to KeyManagement.writeTagAuthentKeyUcodeDna. setKey copies the key and
 * zero-pads the rest of the buffer. Clearing can either keep or reset the type.
 */
namespace NORTAVIO
{
    /// <summary>
    /// Represents an AES key.
    /// </summary>
    public class KeyAes
    {
        /// <summary>
        /// Specifies different AES key sizes.
        /// </summary>
        public enum AesKeyType
        {
            Aes128Key,  //!< 128 bit AES key
            Aes192Key,  //!< 192 bit AES key
            Aes256Key   //!< 256 bit AES key
        }

        internal Native_NORTAVIO_KeyAes internalKeyAes;

        /// <summary>
        /// Constructs a new key object.
        /// </summary>
        public KeyAes()
        {
            // The buffer is sized for the largest key, 32 bytes. clear(true) then zeroes it, sets
            // the length to 0 and the type to Aes128Key.
            internalKeyAes.m_key = new byte[NativeRecordSizes.NORTAVIO_KEY_AES_LEN];
            clear(true);
        }

        /// <summary>
        /// Gets the key length.
        /// </summary>
        /// <returns></returns>
        public uint keyLen()
        {
            // The stored length is the byte count of the last key set, for example 16 for a
            // 128-bit key, and 0 after clearing.
            return (uint)internalKeyAes.m_keyLen.ToUInt64();
        }

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <param name="key">The key as a byte array containing 128 bit, 192 bit, or 256 bit of a valid AES key. Can be null if the key value should be cleared.</param>
        public void setKey(byte[] key)
        {
            if (key != null)
            {
                // Any length up to 32 is accepted. It is not checked against the key type, which
                // setType sets separately.
                if (key.Length > NativeRecordSizes.NORTAVIO_KEY_AES_LEN)
                    throw new System.ArgumentException("The maximum key length is limited to 32 bytes");

                // A 16-byte key gives a length of 16, copies bytes 0 to 15 and zeroes bytes 16 to
                // 31, so nothing from a longer earlier key remains.
                internalKeyAes.m_keyLen = (System.UIntPtr)key.Length;
                int k;
                for (k = 0; k < key.Length; ++k)
                    internalKeyAes.m_key[k] = key[k];
                for (; k < internalKeyAes.m_key.Length; ++k)
                    internalKeyAes.m_key[k] = 0;

            }
            else
                clear(false);
        }

        /// <summary>
        /// Gets the key type.
        /// </summary>
        /// <returns></returns>
        public AesKeyType type()
        {
            return internalKeyAes.m_type;
        }
        /// <summary>
        /// Sets the key type.
        /// </summary>
        /// <param name="type">The key type.</param>
        public void setType(AesKeyType type)
        {
            internalKeyAes.m_type = type;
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
        /// <param name="all">If true the key type is also set to default value (Aes128Key), else only the key will be cleared.</param>
        public void clear(bool all)
        {
            // The null check lets clear run even if the buffer was never allocated.
            if (internalKeyAes.m_key != null)
            {
                for (int k = 0; k < internalKeyAes.m_key.Length; ++k)
                    internalKeyAes.m_key[k] = 0;
            }
            internalKeyAes.m_keyLen = (System.UIntPtr)0;
            // With all set to false, as setKey(null) passes it, the key type survives and only the
            // key bytes and length are reset.
            if (all)
                internalKeyAes.m_type = AesKeyType.Aes128Key;
        }
    }
}
