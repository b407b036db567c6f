using System;
using System.Globalization;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Numeric textbox validator for Negative double values
    /// </summary>
    public class NegativeDoubleValidator : NegativeFloatValidator
    {
        /// <summary>
        /// Minimum allowed value compatible with parsing and storing in a double
        /// </summary>
        public override string MinValue
        {
            get { return Double.MinValue.ToString(); }
        }

        /// <summary>
        /// Check if string value is valid double
        /// </summary>
        /// <param name="s">String to validate</param>
        /// <returns>Validation result</returns>
        protected override bool IsLegalValue(string s)
        {
            // A string containing only the decimal separator is rejected, while the negative sign followed by
            // the decimal separator is allowed as partial input depending on the next character input.
            if (string.Compare(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
            {
                // Unlike the signed validator, a bare separator is refused here, because every
                // value this mode accepts must begin with '-'.
                return false;
            }

            if (string.Compare(s, MINUS_KEY.ToString() + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
            {
                return true;
            }
            double val;
            if (!Double.TryParse(s, NumberStyles.Float, null, out val))
            {
                return false;
            }

            // Zero passes the check, so "0" is accepted even though it carries no minus sign.
            return val <= 0.0;
        }
    }
}
