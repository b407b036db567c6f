/*
 * Maps a NumericTextBoxMode to a new instance of its validator class. The integer, long, float and
 * double families each come in plain, positive-only and negative-only forms. Every call returns a
 * fresh validator, so no validator state is shared between callers.
 */
using System;
using System.Drawing.Design;


namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Numeric textbox validator factory that instantiates a validator based on the validaton mode
    /// </summary>
    public static class NumericTextBoxValidatorFactory
    {
        /// <summary>
        /// Create a validator using the validation mode
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static NumericTextBoxValidator CreateValidator(NumericTextBoxMode mode)
        {
            // Twelve modes are matched here, and any other mode value falls through to default.
            switch (mode)
            {
                case NumericTextBoxMode.Integer:
                    return new IntegerValidator();

                case NumericTextBoxMode.PositiveInteger:
                    return new PositiveIntegerValidator();

                case NumericTextBoxMode.NegativeInteger:
                    return new NegativeIntegerValidator();

                case NumericTextBoxMode.Long:
                    return new LongIntegerValidator();

                case NumericTextBoxMode.PositiveLong:
                    return new PositiveLongIntegerValidator();

                case NumericTextBoxMode.NegativeLong:
                    return new NegativeLongIntegerValidator();

                case NumericTextBoxMode.Float:
                    return new FloatValidator();

                case NumericTextBoxMode.PositiveFloat:
                    return new PositiveFloatValidator();

                case NumericTextBoxMode.NegativeFloat:
                    return new NegativeFloatValidator();

                // DoubleValidator reuses FloatValidator's checks but widens MaxValue and MinValue
                // to the double range.
                case NumericTextBoxMode.Double:
                    return new DoubleValidator();

                case NumericTextBoxMode.PositiveDouble:
                    return new PositiveDoubleValidator();

                case NumericTextBoxMode.NegativeDouble:
                    return new NegativeDoubleValidator();

                // An unlisted mode returns null, so callers must check the result before using it.
                default:
                    return null;
            }
        }
    }

}
