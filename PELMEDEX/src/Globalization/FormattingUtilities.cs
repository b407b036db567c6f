using System.Text;

namespace PELMEDEX.Globalization
{
	/// <summary>
	/// Helpers for showing text in the user's language.
	/// </summary>
	public static class FormattingUtilities
	{
		/// <summary>
		/// The Unicode right-to-left mark, a strong right-to-left character that takes no space.
		/// </summary>
		private const char RIGHT_TO_LEFT_MARK = '\u200F';

		/// <summary>
		/// Keeps mirrorable glyphs, such as brackets and parentheses, pointing the right way in
		/// text that holds right-to-left letters (Hebrew, Arabic and the like): a right-to-left mark
		/// after each of them ties it to the right-to-left run, so "[" and "]" do not swap or move
		/// to the other end of the line. Text without right-to-left letters is returned as it is.
		/// </summary>
		public static string HandleRtlTextWithMirrorableGlyphs(string text)
		{
			if (string.IsNullOrEmpty(text) || !HasRightToLeftLetters(text))
			{
				return text;
			}

			StringBuilder builder = new StringBuilder(text.Length * 2);
			foreach (char c in text)
			{
				builder.Append(c);
				if ("()[]{}<>".IndexOf(c) >= 0)
				{
					builder.Append(RIGHT_TO_LEFT_MARK);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Returns whether the text holds letters of a right-to-left script.
		/// </summary>
		private static bool HasRightToLeftLetters(string text)
		{
			foreach (char c in text)
			{
				if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'))
				{
					return true;
				}
			}
			return false;
		}
	}
}
