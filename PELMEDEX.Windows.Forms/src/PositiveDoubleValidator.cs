using System;
using System.Globalization;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Numeric textbox validator for Positive double values
    /// </summary>
    public class PositiveDoubleValidator : PositiveFloatValidator
    {
        /// <summary>
        /// Maximum allowed value compatible with parsing and storing in a double
        /// </summary>
        public override string MaxValue
        {
                get { return Double.MaxValue.ToString(); }
        }

        /// <summary>
        /// Check if string value is valid double
        /// </summary>
        /// <param name="s">String to validate</param>
        /// <returns>Validation result</returns>
        protected override bool IsLegalValue(string s)
        {
            // Partal input that is allowed: a string containing only the decimal separator.
            // The parser does not allow this yet it will be allowed depending on the next character input.
            if (string.Compare(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
            {
                // A lone separator is allowed so that values like ".5" can be entered. A leading
                // "-." is not matched here, so it goes to the parse below and fails.
                return true;
            }

            double val;
            if (!Double.TryParse(s, NumberStyles.Float, null, out val))
            {
                return false;
            }

            // Zero counts as positive here, so "0" and "0.0" are accepted.
            return val >= 0.0;
        }
    }
}
