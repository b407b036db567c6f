using System;
using System.Globalization;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Numeric textbox validator for double values
    /// </summary>
    public class DoubleValidator : FloatValidator
    {
        /// <summary>
        /// Maximum allowed value compatible with parsing and storing in a double
        /// </summary>
        public override string MaxValue
        {
            // Formatted with the current culture, so the separator and digits match what the user
            // types in that locale.
            get { return Double.MaxValue.ToString(); }
        }

        /// <summary>
        /// Minimum value compatible with parsing and storing in a double
        /// </summary>
        public override string MinValue
        {
            get { return Double.MinValue.ToString(); }
        }

        /// <summary>
        /// Check if character is valid for double validation
        /// </summary>
        /// <param name="c">Character to validate</param>
        /// <param name="position">Position of the caret in the input string</param>
        /// <returns>Validaton result</returns>
        protected override bool IsLegalChar(char c, int position)
        {
            // A single '-' is legal only if it's the first character to enter the field,
            // Other characters must call the ILocale-specific IsLegalChar.
            if (c == MINUS_KEY)
            {
                // A '-' anywhere else falls through to the base check, which decides for itself
                // whether to accept it.
                if (position == 0) return true;
            }
            
            // check for ILocale-based correct inputs
            return base.IsLegalChar(c, position);
        }

        /// <summary>
        /// Check if string value is valid double
        /// </summary>
        /// <param name="s">String to validate</param>
        /// <returns>Validation result</returns>
        protected override bool IsLegalValue(string s)
        {
            // Partal input: strings of length zero, etc., cannot be parsed yet legality is checked.
            if (string.Compare(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
            {
                // A lone decimal separator cannot be parsed yet, but rejecting it would stop the
                // user from typing a value such as ".5".
                return true;
            }
            
            // Same reasoning for a negative start: "-." must pass so that "-.5" can be typed one
            // key at a time.
            if (string.Compare(s, MINUS_KEY.ToString() + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
            {
                return true;
            }

            double val;
            // A null provider means the current culture is used, matching the separator compared
            // above.
            return Double.TryParse(s, NumberStyles.Float, null, out val);
        }

        /// <summary>
        /// Validates edit box value.
        /// </summary>
        /// <param name="c">key character, which was input by used (thus causing current validation)</param>
        /// <param name="pos">position of the character in the string</param>
        /// <param name="s">current edit box value</param>
        /// <returns>true if the input sring is valid otherwise - false</returns>
        public override bool Validate(char c, int pos, string s)
        {
            // A character passes if either the decimal-specific check or the general check accepts
            // it; it is rejected only when both refuse.
            if (!IsLegalDecimalChar(c, pos, s) &&
                !IsLegalChar(c, pos))
            {
                return false;
            }

            // Backspace, '-' and escape skip the parse test, because the resulting text may be
            // empty or partial and still need to be allowed.
            switch (c)
            {
                case BACKSPACE_KEY:
                    break;
                case MINUS_KEY:
                    // allow setting the leading "-" at the beginning of the new string regardless of the current string length
                    // which may be zero at the time of the new input
                    break;

                default:
                    if (c == ESCAPE_KEY)
                    {
                        break;
                    }
                    // The key has not been inserted yet, so the candidate text is built at the
                    // caret position. For example, "12" with '5' at position 1 gives "152".
                    string newString = s.Insert(pos, c.ToString());
                    return IsLegalValue(newString);
            }

            // Only the skipped control and sign characters reach this point.
            return true;
        }
    }
}
