using System;
using System.Text;

namespace PELMEDEX
{
    /// <summary>
    /// This static class allows consumers to generate different kinds of features.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The methods exposed in this class allow consumers to perform common random generating
    /// operations. Methods are overloaded to allow for certain used parameters.
    /// </para>
    /// </remarks>
    public static class Randomizer
    {
        // Static member variables
        private static Random m_Random = new Random();
        
        /// <summary>
        /// Generates a random positive Int32 value between 0 and <see cref="Int32.MaxValue"/>.
        /// </summary>
        /// <returns>An <see cref="Int32"/> object representing a random positive Int32 value.</returns>
        public static int GenerateRandomNumber()
        {
            // Next's upper bound is exclusive, so Int32.MaxValue itself is never returned.
            return GenerateRandomNumber(0, Int32.MaxValue);
        }

        /// <summary>
        /// Generates a random positive Int32 value between 0 and the <paramref name="max"/>.
        /// </summary>
        /// <param name="max">The maximum value for which to generate a random number.</param>
        /// <returns>An <see cref="Int32"/> object representing a random positive Int32 value.</returns>
        public static int GenerateRandomNumber(int max)
        {
            // The result ranges from 0 up to max - 1. A negative max throws
            // ArgumentOutOfRangeException.
            return GenerateRandomNumber(0, max);
        }

        /// <summary>
        /// Generates a random positive Int32 value between the <paramref name="min"/> and the <paramref name="max"/>.
        /// </summary>
        /// <param name="min">The minimum value for which to generate a random number.</param>
        /// <param name="max">The maximum value for which to generate a random number.</param>
        /// <returns>An <see cref="Int32"/> object representing a random positive Int32 value.</returns>
        public static int GenerateRandomNumber(int min, int max)
        {
            // The result falls between min and max - 1, and equals min when min == max. The shared
            // Random is not locked for use from many threads.
            return m_Random.Next(min, max);
        }

        /// <summary>
        /// Generates a random string of characters specifying a specific size..
        /// </summary>
        /// <param name="size">The size of the random string to generate.</param>
        /// <returns>A <see cref="string" /> object representing a random
        /// mixture of letters, symbols, and numbers.</returns>
        public static string GenerateRandomString(int size)
        {
            // The defaults are symbols allowed, fixed length and spaces allowed.
            return GenerateRandomString(size, false, false, true);
        }

        /// <summary>
        /// Generates a random string of characters specifying lettersOnly parameter.
        /// </summary>
        /// <param name="size">The maximum size of the random string to generate.</param>
        /// <param name="lettersOnly">Whether the random string should consist solely of letters.</param>
        /// <returns>A <see cref="string" /> object representing a random
        /// mixture of letters, symbols, and numbers.</returns>
        public static string GenerateRandomString(int size, bool lettersOnly)
        {
            return GenerateRandomString(size, lettersOnly, false, true);
        }

        /// <summary>
        /// Generates a random string of characters specifying lettersOnly and randomLength parameter.
        /// </summary>
        /// <param name="size">The maximum size of the random string to generate.</param>
        /// <param name="lettersOnly">Whether the random string should consist solely of letters.</param>
        /// <param name="randomLength">Whether the length of the string should be a random number between 1 and the max length.</param>
        /// <returns>A <see cref="string" /> object representing a random
        /// mixture of letters, symbols, and numbers.</returns>
        public static string GenerateRandomString(int size, bool lettersOnly, bool randomLength)
        {
            return GenerateRandomString(size, lettersOnly, randomLength, true);
        }

        /// <summary>
        /// Generates a random string of characters specifying lettersOnly, randomLength, and allowSpaces parameters.
        /// </summary>
        /// <param name="size">The maximum size of the random string to generate.</param>
        /// <param name="lettersOnly">Whether the random string should consist solely of letters.</param>
        /// <param name="randomLength">Whether the length of the string should be a random number between 1 and the max length.</param>
        /// <param name="allowSpaces">Whether the string should contain spaces.</param>
        /// <returns>A <see cref="string" /> object representing a random
        /// mixture of letters, symbols, and numbers.</returns>
        public static string GenerateRandomString(int size, bool lettersOnly, bool randomLength, bool allowSpaces)
        {
            StringBuilder builder = new StringBuilder();
            Int32 randChar = 32;
            bool bAdd = true;

            if (randomLength)
            {
                // Next(1, size) gives 1 to size - 1, or 1 when size is 1. A size below 1 throws
                // here.
                size = m_Random.Next(1, size);
            }

            for (int i = 0; i < size; i++)
            {
                bAdd = true;
                if (!lettersOnly)
                {
                    // Codes 44 to 124 are drawn.
                    randChar = m_Random.Next(44, 125);
                }
                else
                {
                    // Codes 65 to 121 are drawn.
                    randChar = m_Random.Next(65, 122);
                }

                // Codes 91-96 and 59-63 fall outside the wanted sets and are rejected. The > 126
                // and < 44 tests can never be true for the ranges drawn above.
                if (randChar > 126 || randChar < 44 || (randChar > 90 && randChar < 97) || (randChar > 58 && randChar < 64))
                {
                    if (allowSpaces)
                    {
                        // With spaces allowed, a rejected code becomes a space, so the length
                        // stays at size.
                        randChar = 32;
                    }
                    else
                    {
                        // Without spaces, the step is repeated, so the result still has exactly
                        // size characters.
                        i--;
                        bAdd = false;
                    }
                }

                if (bAdd)
                {
                    builder.Append(Convert.ToChar(randChar));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Generates a random <see cref="System.DateTime" /> object..
        /// </summary>
        /// <returns>A <see cref="System.DateTime" /> object representing a random date and time.</returns>
        public static DateTime GenerateRandomDateTime()
        {
            // The full DateTime range is used here.
            return GenerateRandomDateTime(DateTime.MinValue, DateTime.MaxValue);
        }

        /// <summary>
        /// Generates a random <see cref="DateTime" /> object..
        /// </summary>
        /// <param name="min">The minimum date for which to randomly generate a date.</param>
        /// <returns>A <see cref="DateTime" /> object representing a random date and time.</returns>
        public static DateTime GenerateRandomDateTime(DateTime min)
        {
            // The upper bound is the current local time, so it is taken at each call.
            return GenerateRandomDateTime(min, DateTime.Now);
        }

        /// <summary>
        /// Generates a random <see cref="DateTime" /> object..
        /// </summary>
        /// <param name="min">The minimum date for which to randomly generate a date.</param>
        /// <param name="max">The maximum date for which to randomly generate a date.</param>
        /// <returns>A <see cref="DateTime" /> object representing a random date and time.</returns>
        public static DateTime GenerateRandomDateTime(DateTime min, DateTime max)
        {
            // The time is drawn evenly between min and max, so it never falls outside them.
            return min.AddTicks((long)(m_Random.NextDouble() * (max - min).Ticks));
        }

        /// <summary>
        /// Generates a random <see cref="Boolean" /> value..
        /// </summary>
        /// <returns>A <see cref="Boolean" /> value indicating the randomized state of a Boolean.</returns>
        public static bool GenerateRandomBoolean()
        {
            // Next(0, 2) gives 0 or 1, which become false or true.
            return Convert.ToBoolean(m_Random.Next(0, 2));
        }
    }
}
