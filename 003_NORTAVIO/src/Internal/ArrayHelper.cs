/*
 * Sets every element of an array to one value; a null array is left alone.
 */

namespace NORTAVIO.Internal
{
    /// <summary>
    /// Array helper.
    /// </summary>
    internal static class ArrayHelper
    {
        internal static void Fill<T>(T[] array, T value)
        {
            if (array != null)
            {
                System.Array.Fill(array, value);
            }
        }
    }
}
