using System;
using System.Linq;
using System.Text;

namespace PELMEDEX.Windows.Forms.Html
{
    internal class HtmlDocumentEncoding
    {
        /// <summary>
        /// Verifies whether a string contains a Unicode Byte Order Mark (BOM).  Only UTF8, Unicode, and BigEndianUnicode are tested.
        /// </summary>
        /// <param name="inputString">The string that will be tested for the presence of a BOM.</param>
        /// <returns>True if BOM is present, otherwise false.</returns>
        public static bool IsBomPresent(string inputString)
        {
            // Fewer than four characters returns false without testing, so a short string that
            // starts with a BOM is reported as having none.
            if (inputString.Length < 4)
            {
                return false;
            }

            // Test UTF8
            byte[] byteArray =
                Encoding.UTF8.GetBytes(inputString.ToCharArray(0, 4));
            // The first four characters are re-encoded with each encoding in turn, and the bytes
            // are compared with that encoding's preamble. A U+FEFF character encodes to EF BB BF
            // in UTF-8 and FF FE in UTF-16 little-endian.
            if (isStartOfArrayEqual(byteArray, Encoding.UTF8.GetPreamble()))
            {
                return true;
            }

            // Test Unicode
            byteArray =
                Encoding.Unicode.GetBytes(inputString.ToCharArray(0, 4));
            if (isStartOfArrayEqual(byteArray, Encoding.Unicode.GetPreamble()))
            {
                return true;
            }

            // Test BigEndian
            byteArray =
                Encoding.BigEndianUnicode.GetBytes(inputString.ToCharArray(0, 4));
            if (isStartOfArrayEqual(byteArray, Encoding.BigEndianUnicode.GetPreamble()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a string from the inputString using the passed in encoding.  
        /// This method forces encoding to a specified encoding scheme (ignores 
        /// weirdness related to transforming a string into a different encoding.)
        /// The resulting string will contain a BOM.
        /// </summary>
        /// <param name="inputString">The string containing the File-encoded data</param>
        /// <param name="encoding">The type of file encoding to use.</param>
        /// <returns>A string produced with the encoded data (and BOM).</returns>
        public static string CreatePreambledString(string inputString, Encoding encoding)
        {
            // If decoding the preamble fails, the input is returned unchanged, without a BOM.
            string newString = inputString;

            try
            {
                byte[] preambleArray = encoding.GetPreamble();
                // The preamble bytes are decoded with the same encoding so the BOM becomes a
                // leading character; for UTF-8 the three bytes EF BB BF become the single
                // character U+FEFF.
                string preamble = encoding.GetString(preambleArray, 0, preambleArray.Length);
                newString = preamble + inputString;
            }
            catch (DecoderFallbackException ex)
            {
                TraceTopics.HTMLEditor.exception(ex);
            }

            return newString;
        }

        #region Private Members

        /// <summary>
        /// True when arr1 begins with every byte of arr2; an empty arr2 always matches.
        /// </summary>
        private static bool isStartOfArrayEqual(byte[] arr1, byte[] arr2)
        {
            if (arr1.Length < arr2.Length)
            {
                return false;
            }

            for (int i = 0; i < arr2.Length; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
