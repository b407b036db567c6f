using System;
using System.Text;
using System.Text.RegularExpressions;

namespace PELMEDEX {
   
   public static class StringUtilities
   {
      private static Regex m_IsNumeric = new Regex("^\\d+$", RegexOptions.Compiled);

      /// <summary>
      /// Returns true or false depending on if the text is numeric.
      /// </summary>
      /// <param name="text">Text to check</param>
      /// <returns>Whether the text is numeric</returns>
      public static bool IsNumeric(string text)
      {
         Guard.ArgumentNotNull(text, "text");

         return m_IsNumeric.IsMatch(text);
      }

      private static Regex m_IsBoolean = new Regex("^(true|false)$", RegexOptions.None);

      /// <summary>
      /// Returns true or false depending on if the text is a boolean value.
      /// </summary>
      /// <param name="text">Text to check</param>
      /// <returns>Whether the text is a boolean value</returns>
      public static bool IsBoolean(string text)
      {
         Guard.ArgumentNotNull(text, "text");

         return m_IsBoolean.IsMatch(text);
      }

      /// <summary>
      /// Unparses the formatted PascalCase string into a normalized sentence.
      /// </summary>
      /// <param name="text">Text to parse</param>
      /// <returns>Parsed text</returns>
      public static string ParsePascalCase(string text)
      {
         Guard.ArgumentNotNull(text, "text");

         return ParsePascalCase(text, " ");
      }

      /// <summary>
      /// Unparses the formatted PascalCase string into a normalized sentence.
      /// </summary>
      /// <param name="text">Text to parse</param>
      /// <param name="seperator">Seperator to use</param>
      /// <returns>Parsed text</returns>
      public static string ParsePascalCase(string text, string seperator)
      {
         Guard.ArgumentNotNull(text, "text");
         Guard.ArgumentNotNull(seperator, "seperator");

         return Regex.Replace(text, "(?<=[a-z])(?=[A-Z])", seperator, RegexOptions.Compiled).Trim();
      }

      /// <summary>
      /// Convert a single noun to plural form.
      /// </summary>
      /// <param name="text">Text to convert to plural</param>
      /// <returns>Plurified text</returns>
      public static string GetPlural(string text)
      {
         Guard.ArgumentNotNull(text, "text");

         string plural = text;

         // Convert words that end with 's' into ones that end with 'ses'
         if (plural.EndsWith("s"))
            plural += "es";
         // Convert words that end with a consonant and 'y' into ones that end with 'ies'
         else if (plural.EndsWith("y") && (plural.Length < 2 || "aeiou".IndexOf(plural[plural.Length - 2]) < 0))
            plural = plural.Substring(0, plural.Length - 1) + "ies";
         // Else assume regular plurality and just add a 's'
         else
            plural += "s";
         
         return plural;
      }

      /// <summary>
      /// Converts a UTF8-encoded byte array to a .NET-compatible string.
      /// </summary>
      /// <param name="characters">Array to convert</param>
      /// <returns>String representation</returns>
      public static string UTF8ByteArrayToString(byte[] characters)
      {
         Guard.ArgumentNotNull(characters, "characters");

         UTF8Encoding encoding = new UTF8Encoding();

         return encoding.GetString(characters);
      }

      /// <summary>
      /// Takes a unicode character and determines if it's in the single-byte set.
      /// </summary>
      /// <param name="character">Character to process</param>
      /// <returns>True if the character is single-byte; false for a multi-byte character</returns>
      public static bool IsSingleByte(char character)
      {
         Guard.ArgumentNotNull(character, "character");

         return (character >> 8) <= 0;
      }

      /// <summary>
      /// Takes a string and determines if its all in the single-byte Unicode set.
      /// </summary>
      /// <param name="text">Text to process</param>
      /// <returns>
      /// True if all of the characters in the string are single-byte; 
      /// false if at least one character is multi-byte
      /// </returns>
      public static bool IsSingleByte(string text)
      {
         Guard.ArgumentNotNull(text, "text");

         foreach (char character in text.ToCharArray()) {
            if (!IsSingleByte(character))
               return false;
         }

         return true;
      }
   }
}
