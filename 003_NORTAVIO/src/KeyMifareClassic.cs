/*
 * Holds a six-byte Mifare Classic key and its A or B type in a native struct, which
 * KeyManagement.writeTagAuthentKeyMifare passes by ref. setKey takes exactly six bytes or null.
 */
namespace NORTAVIO
{
    /// <summary>
    /// Represents an authentication key for Mifare Classic transponders.
    /// </summary>
    public class KeyMifareClassic
    {
        /// <summary>
        /// Specifies the different key types.
        /// </summary>
        public enum KeyType
        {
            KeyA = 0,
            KeyB = 1
        }

        internal Native_NORTAVIO_KeyMifareClassic internalKeyMifareClassic;

        /// <summary>
        /// Constructs a new Mifare Classic authentication key.
        /// </summary>
        public KeyMifareClassic()
        {
            // Allocated before clear(), which loops over the array and would throw on null.
            internalKeyMifareClassic.m_key = new byte[NativeRecordSizes.NORTAVIO_KEY_MIFARE_CLASSIC_LEN];
            clear();
        }

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <param name="key">The key as a byte array containing 6 bytes. Can be null if the key value should be cleared.</param>
        public void setKey(byte[] key)
        {
            // A null key calls clear(), which also resets the type to KeyA. The AES and DESFire
            // keys, by contrast, keep their type on a null key.
            if (key != null)
            {
                // Only exactly six bytes are accepted; anything else throws ArgumentException and
                // leaves the key unchanged.
                if (key.Length != NativeRecordSizes.NORTAVIO_KEY_MIFARE_CLASSIC_LEN)
                    throw new System.ArgumentException("Key length must be 6 bytes");

                for (int k = 0; k < key.Length; ++k)
                    internalKeyMifareClassic.m_key[k] = key[k];
            }
            else
                clear();
        }

        /// <summary>
        /// Gets the key type.
        /// </summary>
        /// <returns></returns>
        public KeyType type()
        {
            return internalKeyMifareClassic.m_type;
        }

        /// <summary>
        /// Sets the key type.
        /// </summary>
        /// <param name="type">The key type.</param>
        public void setType(KeyType type)
        {
            internalKeyMifareClassic.m_type = type;
        }

        /// <summary>
        /// Clears the key object. The key value will be 00:00:00:00:00:00 and the key type "KeyA".
        /// </summary>
        public void clear()
        {
            for (int k = 0; k < internalKeyMifareClassic.m_key.Length; ++k)
                internalKeyMifareClassic.m_key[k] = 0;
            internalKeyMifareClassic.m_type = KeyType.KeyA;
        }
    }
}
