/*
 * Reversibly scrambles text: each character is XORed with a one-byte key, then the result is UTF-8
 * encoded and wrapped in Base64. Decode undoes these steps in reverse order.
 */
using System;
using System.Text;


namespace sessioninterfaces
{
    public static class XorStringEncoder
    {
        private static readonly byte KEY = 0x2D;

        public static string Encode(string str)
        {
            // Null and empty both map to empty, so Decode(Encode(null)) returns an empty string,
            // not null.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            char[] encodedString = Xor(str.ToCharArray());

            byte[] bytes = Encoding.UTF8.GetBytes(encodedString);

            return Convert.ToBase64String(bytes);
        }

        public static string Decode(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            byte[] bytes = Convert.FromBase64String(str);
            char[] decodedString = Xor(Encoding.UTF8.GetChars(bytes));
            string result = new string(decodedString);

            return result;
        }

        /// <summary>
        /// XOR with the same key is its own inverse, so this one method serves both directions; it
        /// changes the array in place. Example: 'A' (0x41) becomes 0x6C, 'l', and back again.
        /// </summary>
        private static char[] Xor(char[] val)
        {
            for (int i = 0; i < val.Length; i++)
                val[i] = Convert.ToChar(val[i] ^ KEY);

            return val;
        }
    }
}
