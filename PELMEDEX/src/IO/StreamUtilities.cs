using System;
using System.IO;
using System.Text;

namespace PELMEDEX.IO
{
    /// <summary>
    /// This static class provides utility methods to work with stream objects.
    /// </summary>
    public static class StreamUtilities
    {
        /// <summary>
        /// Converts a <see cref="Stream"/> into a string.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> to convert into a <see cref="string"/>.</param>
        /// <returns>A <see cref="string"/> object representing the values found in the <see cref="Stream"/> object.</returns>
        public static string ConvertStreamToString(Stream stream)
        {
            if (stream != null)
            {
                // The buffer size comes from Length, so the stream must support seeking.
                Byte[] buffer = new Byte[stream.Length];
                // Reading starts at the beginning of the stream, whatever its current position.
                stream.Position = 0;
                stream.Read(buffer, 0, (int)stream.Length);
                // Encoding.Default is the system's ANSI code page, so the result depends on the
                // machine's settings.
                return Encoding.Default.GetString(buffer);
            }
            // A null stream gives an empty string instead of throwing.
            return String.Empty;
        }
    }
}
