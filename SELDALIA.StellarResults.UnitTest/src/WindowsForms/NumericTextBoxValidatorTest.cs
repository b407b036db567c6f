/*
 * Checks the validators that NumericTextBoxValidatorFactory makes for each NumericTextBoxMode.
 * Each validator is given one key, a caret position and the current text. Setup switches the
 * thread to the invariant culture, so '.' is the decimal separator and '-' the minus, and teardown
 * puts the old culture back. The Type helper builds the text key by key and drops the refused
 * keys.
 */
using System.Globalization;
using System.Threading;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class NumericTextBoxValidatorTest
	{
		private CultureInfo m_Culture;

		[SetUp()]
		public void UseInvariantCulture()
		{
			// Saved so that teardown can restore it and other tests keep their own culture.
			m_Culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		[TearDown()]
		public void RestoreCulture()
		{
			Thread.CurrentThread.CurrentCulture = m_Culture;
		}

		/// <summary>
		/// Types the keys one by one at the end of the text, keeping those the validator accepts.
		/// </summary>
		private static string Type(NumericTextBoxValidator validator, string keys)
		{
			string text = string.Empty;
			foreach (char c in keys)
			{
				// The caret is always at the end of the text built so far.
				if (validator.Validate(c, text.Length, text))
				{
					text += c;
				}
			}
			return text;
		}

		[Test()]
		public void EachModeKeepsOnlyKeysOfItsNumbers()
		{
			// For "-1a2", '-' is taken at position 0, '1' follows, 'a' is refused and '2' is
			// appended, giving "-12".
			Assert.AreEqual("-12", Type(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.Integer), "-1a2"));
			Assert.AreEqual("12", Type(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.PositiveInteger), "-12"));
			// For "-2.5.-", the second '.' and the trailing '-' are refused, leaving "-2.5".
			Assert.AreEqual("-2.5", Type(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.Double), "-2.5.-"));
			Assert.AreEqual(".5", Type(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.PositiveFloat), ".5"));
			Assert.IsInstanceOf<NegativeLongIntegerValidator>(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.NegativeLong));
		}

		[Test()]
		public void KeysThatLeaveTheRangeAreRefused()
		{
			NumericTextBoxValidator integer = NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.Integer);
			// "2147483647" plus '8' would be 21474836478, past the Int32 maximum, whereas
			// "-214748364" plus '8' is -2147483648, exactly the Int32 minimum.
			Assert.IsFalse(integer.Validate('8', 10, "2147483647"));
			Assert.IsTrue(integer.Validate('8', 10, "-214748364"));
			Assert.IsTrue(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.Long).Validate('8', 10, "2147483647"));
			// NegativeInteger refuses a digit as the first key on empty text.
			Assert.IsFalse(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.NegativeInteger).Validate('5', 0, ""));
			// A minus anywhere but first is refused; the key is judged where the caret is.
			Assert.IsFalse(integer.Validate('-', 1, "5"));
			Assert.IsTrue(integer.Validate('1', 0, "5"));
			// A '3' in front of "214748364" would give 3214748364, above 2147483647.
			Assert.IsFalse(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.PositiveInteger).Validate('3', 0, "214748364"));
			// A '5' at position 0 would land ahead of the minus, making "5-3".
			Assert.IsFalse(NumericTextBoxValidatorFactory.CreateValidator(NumericTextBoxMode.NegativeInteger).Validate('5', 0, "-3"));
		}
	}
}
