/*
 * Holds a four-byte EPC authentication key in a native struct used by
 * KeyManagement.writeTagAuthentKeyEpc. setKey accepts exactly four bytes or null, and null clears
 * the key.
 */
namespace NORTAVIO
{
    /// <summary>
    /// Represents an authentication key for EPC transponders.
    /// </summary>
    public class KeyEpc
    {
        internal Native_NORTAVIO_KeyEpc internalKeyEpc;

        /// <summary>
        /// Constructs a new EPC authentication key.
        /// </summary>
        public KeyEpc()
        {
            // Allocated before clear(), which loops over the array and would throw on null.
            internalKeyEpc.m_key = new byte[NativeRecordSizes.NORTAVIO_KEY_EPC_LEN];
            clear();
        }

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <param name="key">The key as a byte array containing 4 bytes.</param>
        /// <remarks>
        /// Passing null as key data will lead to clearing the key value.
        /// So passing null has the same effect as calling clear().
        /// </remarks>
        public void setKey(byte[] key)
        {
            if (key != null)
            {
                // Any length other than 4, including an empty array, throws ArgumentException and
                // leaves the stored key unchanged.
                if (key.Length != NativeRecordSizes.NORTAVIO_KEY_EPC_LEN)
                    throw new System.ArgumentException("The key length must be 4 bytes");

                for (int k = 0; k < key.Length; ++k)
                    internalKeyEpc.m_key[k] = key[k];
            }
            else
                clear();
        }

        /// <summary>
        /// Clears the object.
        /// </summary>
        public void clear()
        {
            for (int k = 0; k < internalKeyEpc.m_key.Length; ++k)
                internalKeyEpc.m_key[k] = 0;
        }
    }
}
