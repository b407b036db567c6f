/*
 * Decides, keystroke by keystroke, whether a numeric text box should accept a typed character, for
 * signed, non-negative and non-positive 32-bit, 64-bit and single-precision values. Each validator
 * filters the character through IsLegalChar, and the float validators also through
 * IsLegalDecimalChar. Backspace, escape and, where allowed, a minus sign pass without further
 * checks. Any other accepted character is inserted into the current text at the given position,
 * and IsLegalValue decides whether the result still parses and meets the sign rule. The 64-bit
 * classes inherit the keystroke logic of their 32-bit parents and replace only the parse.
 */
using System;
using System.Linq;
using System.Globalization;

namespace PELMEDEX.Windows.Forms
{    
    public abstract class NumericTextBoxValidator
    {
        /// <summary>
        /// Backspace and escape are control characters, so Char.IsControl already admits them; the
        /// named constants let each Validate switch on them.
        /// </summary>
        protected const char BACKSPACE_KEY = '\b';
        protected const char ESCAPE_KEY = '\x1B';
        protected const char MINUS_KEY = '-';

        /// <summary>
        /// Both bounds default to "0", so a subclass that overrides only one side reports 0 for the
        /// other, as PositiveIntegerValidator does for MinValue.
        /// </summary>
        public virtual string MaxValue
        {
            get { return "0"; }
        }
        public virtual string MinValue
        {
            get { return "0"; }
        }


        /// <summary>
        /// Base character filter. Letters, spaces, '+' and the decimal separator return false here,
        /// and position is ignored; only overrides that admit a minus at index 0 use it.
        /// </summary>
        protected virtual bool IsLegalChar(char c, int position)
        {
            if (Char.IsDigit(c)
                || Char.IsControl(c)
                || c == BACKSPACE_KEY
                || c == ESCAPE_KEY)
                return true;
            return false;
        }
        /// <summary>
        /// Checks a whole candidate string after a keystroke has been applied, including the sign
        /// rule of the subclass.
        /// </summary>
        protected abstract bool IsLegalValue(string s);
        /// <summary>
        /// Keystroke check: c is the typed character, pos the index where it would be inserted into
        /// the current text s, and the result says whether to let the key through.
        /// </summary>
        public abstract bool Validate(char c, int pos, string s);
        /// <summary>
        /// Checks a complete string as it stands, with no insertion, unlike the keystroke overload.
        /// </summary>
        public virtual bool Validate(string s)
        {
            return IsLegalValue(s);
        }

    }

    public class IntegerValidator : NumericTextBoxValidator
    {
        public override string MaxValue
        {
            get
            {
                return Int32.MaxValue.ToString();
            }
        }
        public override string MinValue
        {
            get
            {
                return Int32.MinValue.ToString();
            }
        }
        /// <summary>
        /// A minus is legal only as the first character; at any other index it falls to the base
        /// filter, which rejects it.
        /// </summary>
        protected override bool IsLegalChar(char c, int position)
        {
            if (c == MINUS_KEY && position == 0)
                return true;
            return base.IsLegalChar(c, position);
        }

        protected override bool IsLegalValue(string s)
        {
            int val;
            // NumberStyles.Integer permits surrounding white space and a leading sign, and a null
            // provider means the current culture. Out-of-range text fails: inserting '0' at the
            // end of "2147483647" exceeds Int32.MaxValue, so the key is refused.
            bool parseOK = Int32.TryParse(s, NumberStyles.Integer, null, out val);
            return parseOK;
        }
        public override bool Validate(char c, int pos, string s)
        {
            if (!IsLegalChar(c, pos))
                return false;
            // Backspace, escape and minus skip the parse, so a lone "-", which would not parse,
            // can be typed to start a negative number.
            switch (c)
            {
                case BACKSPACE_KEY:
                case MINUS_KEY:
                case ESCAPE_KEY:
                    return true;
                default:
                    // Example: s = "12", pos = 1, c = '5' gives "152", which parses, so the key is
                    // allowed.
                    string newString = s.Insert(pos, c.ToString());
                    return IsLegalValue(newString);
            }
        }
    }

    /// <summary>
    /// Without an IsLegalChar override, a minus is refused by the base filter before any parsing
    /// happens.
    /// </summary>
    public class PositiveIntegerValidator : NumericTextBoxValidator
    {
        public override string MaxValue
        {
            get
            {
                return Int32.MaxValue.ToString();
            }
        }
        protected override bool IsLegalValue(string s)
        {
            int val;
            // AllowLeadingSign alone permits no surrounding white space; zero passes the val >= 0
            // test, so "0" is accepted.
            bool parseOK = Int32.TryParse(s, NumberStyles.AllowLeadingSign, null, out val);
            return parseOK && val >= 0;
        }
        public override bool Validate(char c, int pos, string s)
        {
            if (!IsLegalChar(c, pos))
                return false;
            switch (c)
            {
                case BACKSPACE_KEY:
                case ESCAPE_KEY:
                    return true;
                default:
                    return IsLegalValue(s.Insert(pos, c.ToString()));
            }
        }
    }

    public class NegativeIntegerValidator : NumericTextBoxValidator
    {
        public override string MinValue
        {
            get
            {
                return Int32.MinValue.ToString();
            }
        }
        /// <summary>
        /// A minus at index 0 is the only way to make text negative here, since digits alone always
        /// parse to zero or more.
        /// </summary>
        protected override bool IsLegalChar(char c, int position)
        {
            if (c == MINUS_KEY && position == 0)
                return true;
            return base.IsLegalChar(c, position);
        }
        protected override bool IsLegalValue(string s)
        {
            int val;
            bool parseOK = Int32.TryParse(s, NumberStyles.AllowLeadingSign, null, out val);
            // Zero counts as non-positive, so "0" passes, but a first digit such as "5" typed into
            // empty text is refused; after '-' is typed, "-5" parses to -5 and passes.
            return parseOK && val <= 0;
        }
        public override bool Validate(char c, int pos, string s)
        {
            if (!IsLegalChar(c, pos))
                return false;
            switch (c)
            {
                case BACKSPACE_KEY:
                case MINUS_KEY:
                case ESCAPE_KEY:
                    return true;
                default:
                    // Like the positive validator, the digit is inserted at the caret rather than
                    // appended at the end.
                    return IsLegalValue(s.Insert(pos, c.ToString()));
            }
        }
    }

    /// <summary>
    /// Reuses IntegerValidator's character filter and Validate switch and widens only the parse, so
    /// "2147483648" is accepted here though IntegerValidator refuses it.
    /// </summary>
    public class LongIntegerValidator : IntegerValidator
    {
        public override string MaxValue
        {
            get
            {
                return Int64.MaxValue.ToString();
            }
        }
        public override string MinValue
        {
            get
            {
                return Int64.MinValue.ToString();
            }
        }

        protected override bool IsLegalValue(string s)
        {
            long val;
            bool parseOK = Int64.TryParse(s, NumberStyles.Integer, null, out val);
            return parseOK;
        }
    }

    /// <summary>
    /// Keeps the parent's minus handling and its at-most-zero rule, with the parse widened to
    /// Int64.
    /// </summary>
    public class NegativeLongIntegerValidator : NegativeIntegerValidator
    {
        public override string MinValue
        {
            get
            {
                return Int64.MinValue.ToString();
            }
        }
        protected override bool IsLegalValue(string s)
        {
            long val;
            bool parseOK = Int64.TryParse(s, NumberStyles.AllowLeadingSign, null, out val);
            return parseOK && val <= 0;
        }
    }

    /// <summary>
    /// Keeps the parent's refusal of a minus and its at-least-zero rule, with the parse widened to
    /// Int64.
    /// </summary>
    public class PositiveLongIntegerValidator : PositiveIntegerValidator
    {
        public override string MaxValue
        {
            get
            {
                return Int64.MaxValue.ToString();
            }
        }
        protected override bool IsLegalValue(string s)
        {
            long val;
            bool parseOK = Int64.TryParse(s, NumberStyles.AllowLeadingSign, null, out val);
            return parseOK && val >= 0;
        }
    }

    public class FloatValidator : NumericTextBoxValidator
    {
        public override string MaxValue
        {
            get
            {
                return Single.MaxValue.ToString();
            }
        }
        public override string MinValue
        {
            get
            {
                return Single.MinValue.ToString();
            }
        }
        protected override bool IsLegalChar(char c, int position)
        {
            if (c == MINUS_KEY && position == 0)
                return true;
            return base.IsLegalChar(c, position);
        }
        protected override bool IsLegalValue(string s)
        {
            // A lone separator and a minus followed by the separator do not parse as numbers, so
            // they are accepted here to let the user start with the separator, e.g. ".5" typed
            // from empty text.
            if (String.Compare(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
                return true;
            if (String.Compare(s, MINUS_KEY.ToString() + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
                return true;
            float val;
            // NumberStyles.Float allows white space, a leading sign, a decimal point and an
            // exponent, read with the current culture.
            bool parseOK = Single.TryParse(s, NumberStyles.Float, null, out val);
            return parseOK;
        }
        public override bool Validate(char c, int pos, string s)
        {
            // A character passes if either filter accepts it: the decimal separator while the text
            // has none yet, or a digit, control key or leading minus.
            if (!IsLegalDecimalChar(c, pos, s) && !IsLegalChar(c, pos))
            {
                return false;
            }
            switch (c)
            {
                case BACKSPACE_KEY:
                case MINUS_KEY:
                case ESCAPE_KEY:
                    return true;
                default:
                    string newString = s.Insert(pos, c.ToString());
                    // Example with '.' as separator: s = "3", pos = 1, c = '.' gives "3.", which
                    // parses, so the key is allowed; a second '.' fails both filters.
                    return IsLegalValue(newString);
            }
        }

        /// <summary>
        /// Position is not used; the result depends only on c and whether s already holds the
        /// separator.
        /// </summary>
        protected bool IsLegalDecimalChar(char c, int position, string s)
        {
            // If we already have the decimal separator in the text, reject.
            if (s.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
            { return false; }

            bool legalDecimalChar = false;
            // Each character of the separator string is compared, so with a multi-character
            // separator any one of its characters is accepted.
            char[] decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray();
            foreach (char decimalSeparatorChar in decimalSeparator)
            {
                if (c == decimalSeparatorChar)
                {
                    legalDecimalChar = true;
                    break;
                }
            }

            return legalDecimalChar;
        }


    }

    /// <summary>
    /// With no IsLegalChar override the minus is refused by the base filter, so the MINUS_KEY case
    /// in Validate is reached only by characters that pass IsLegalDecimalChar.
    /// </summary>
    public class PositiveFloatValidator : NumericTextBoxValidator
    {
        public override string MaxValue
        {
            get
            {
                return Single.MaxValue.ToString();
            }
        }
        protected override bool IsLegalValue(string s)
        {
            // Only the lone separator is special-cased here, since a minus cannot be typed into
            // this box.
            if (String.Compare(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
                return true;
            float val;
            bool parseOK = Single.TryParse(s, NumberStyles.Float, null, out val);
            // Zero passes the val >= 0 test, so "0" and "0.0" are accepted.
            return parseOK && val >= 0;
        }

        public override bool Validate(char c, int pos, string s)
        {
            if (!IsLegalDecimalChar(c, pos, s) && !IsLegalChar(c, pos))
            {
                return false;
            }
            switch (c)
            {
                case BACKSPACE_KEY:
                case MINUS_KEY:
                case ESCAPE_KEY:
                    return true;
                default:
                    string newString = s.Insert(pos, c.ToString());
                    return IsLegalValue(newString);
            }
        }

        /// <summary>
        /// Same rule as FloatValidator.IsLegalDecimalChar: one separator per text.
        /// </summary>
        protected bool IsLegalDecimalChar(char c, int position, string s)
        {
            // If we already have the decimal separator in the text, reject.
            if (s.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
            { return false; }

            bool legalDecimalChar = false;
            char[] decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray();
            foreach (char decimalSeparatorChar in decimalSeparator)
            {
                if (c == decimalSeparatorChar)
                {
                    legalDecimalChar = true;
                    break;
                }
            }

            return legalDecimalChar;
        }

    }

    public class NegativeFloatValidator : NumericTextBoxValidator
    {
        public override string MinValue
        {
            get
            {
                return Single.MinValue.ToString();
            }
        }
        protected override bool IsLegalChar(char c, int position)
        {
            if (c == MINUS_KEY && position == 0)
                return true;
            return base.IsLegalChar(c, position);
        }

        protected override bool IsLegalValue(string s)
        {
            // The lone separator is allowed even though digits typed after it give a positive
            // value that the next keystroke check will refuse.
            if (String.Compare(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
                return true;
            if (String.Compare(s, MINUS_KEY.ToString() + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, true, CultureInfo.InvariantCulture) == 0)
                return true;
            float val;
            bool parseOK = Single.TryParse(s, NumberStyles.Float, null, out val);
            // Zero counts as non-positive; a first digit typed into empty text is refused until a
            // leading minus is present.
            return parseOK && val <= 0;
        }

        public override bool Validate(char c, int pos, string s)
        {
            if (!IsLegalDecimalChar(c, pos, s) && !IsLegalChar(c, pos))
            {
                return false;
            }
            switch (c)
            {
                case BACKSPACE_KEY:
                case MINUS_KEY:
                case ESCAPE_KEY:
                    return true;
                default:
                    string newString = s.Insert(pos, c.ToString());
                    return IsLegalValue(newString);
            }
        }

        /// <summary>
        /// Same rule as FloatValidator.IsLegalDecimalChar: one separator per text.
        /// </summary>
        protected bool IsLegalDecimalChar(char c, int position, string s)
        {
            // If we already have the decimal separator in the text, reject.
            if (s.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
            { return false; }

            bool legalDecimalChar = false;
            char[] decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray();
            foreach (char decimalSeparatorChar in decimalSeparator)
            {
                if (c == decimalSeparatorChar)
                {
                    legalDecimalChar = true;
                    break;
                }
            }

            return legalDecimalChar;
        }
    }
}
