/*
 * Converts between byte arrays and hexadecimal text. Parsing makes two passes over the characters.
 * The first pass checks every character and counts hex digits while ignoring spaces, so bad input
 * throws ArgumentException before any array is made; the second pass packs digit pairs into bytes.
 * Formatting writes each byte as two uppercase digits with an optional separator.
 */
namespace NORTAVIO.Utility
{
    using System;
    using System.Text;

    public class HexConvert
    {
        public static byte[] fromHexString(string hexStr)
        {
            return fromHexString(hexStr.ToCharArray());
        }

        private static (bool,byte) getValueOfHexChar(char c)
        {
            // Returns (skip, value), where skip is true only for a space. Digits of either case
            // give 0 to 15, for example 'b' gives 11, and any other character throws.
            if (c >= '0' && c <= '9')
            {
                return (false, (byte)(c - '0'));
            }
            else if (c >= 'A' && c <= 'F')
            {
                return (false, (byte)(c - 'A' + 10));
            }
            else if (c >= 'a' && c <= 'f')
            {
                return (false, (byte)(c - 'a' + 10));
            }
            else if (c == ' ')
            {
                return (true, 0);
            }
            else
            {
                throw new ArgumentException("Invalid HEX string");
            }
        }

        public static byte[] fromHexString(char[] hexString)
        {
            int numChars = 0;
            foreach (char c in hexString)
            {
                if (getValueOfHexChar(c).Item1 == false)
                {
                    numChars++;
                }
            }
            if (numChars % 2 == 1)
            {
                // HEX string with odd number of characters not allowed
                throw new ArgumentException("The number of characters in the HEX string is not even");
            }
            byte[] byteArray = new byte[numChars / 2];

            int byteArrIndex = 0;
            bool upperHalf = true;
            byte currentByte = 0;
            foreach (char c in hexString)
            {
                (bool, byte) hexCharVal = getValueOfHexChar(c);
                if (hexCharVal.Item1 == false)
                {
                    byte currentVal = hexCharVal.Item2;
                    // While upperHalf is true, the digit becomes the upper nibble of a new byte;
                    // the next digit is ORed in and the byte is stored. For example, "1A 2b" has
                    // four digits and gives {0x1A, 0x2B}. A space may even split a pair, so "1 A"
                    // also gives {0x1A}.
                    if (upperHalf)
                    {
                        currentByte = currentVal;
                        currentByte <<= 4;
                    }
                    else
                    {
                        byteArray[byteArrIndex++] = (byte)(currentByte | currentVal);
                    }
                    upperHalf = !upperHalf;
                }
            }
            return byteArray;
        }

        public static string toHexString(byte[] bytes, String byteSeparator = null)
        {
            return HexConvert.toHexStr(bytes, byteSeparator);
        }

        private static string toHexStr(byte[] bytes, String byteSeparator)
        {
            // Null and empty arrays both yield an empty string.
            if (bytes == null || bytes.Length == 0)
            {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // The separator goes only between bytes, so {0x0A, 0xFF} gives "0A:FF" with ":"
                // and "0AFF" with null.
                if (i != 0 && byteSeparator != null)
                {
                    builder.Append(byteSeparator);
                }
                builder.Append(bytes[i].ToString("X2"));
            }
            return builder.ToString();
        }
    }

}
