namespace PELMEDEX.Windows.Forms.TextEditor
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Text;

	/// <summary>
	/// Used to create the RTF header for the editor control.
	/// </summary>
	public class RtfHeaderBuilder
	{
		/// <summary>
		/// A new line control word for the RTF language.  This includes
		/// a new line.
		/// </summary>
		public const string NewLineControlWord = @"\par" + "\n";

		/// <summary>
		/// A font size control word for the RTF language.  Followed by
		/// number as half-point size value to use.
		/// </summary>
		public const string FontSizeControlWord = @"\fs";

		/// <summary>
		/// A font family control word for the RTF language.  Followed by
		/// number to map to font in the font table.
		/// </summary>
		public const string FontFamilyControlWord = @"\f";

		/// <summary>
		/// A foreground color control word for the RTF language.  Followed by
		/// number to map to color in the color table.
		/// </summary>
		public const string ForeColorControlWord = @"\cf";

		/// <summary>
		/// A background color control word for the RTF language.  Followed by
		/// number to map to color in the color table.
		/// </summary>
		public const string BackColorControlWord = @"\cb";

		/// <summary>
		/// A start bold control word for the RTF language.
		/// </summary>
		public const string StartBoldControlWord = @"\b";

		/// <summary>
		/// A end bold control word for the RTF language.
		/// </summary>
		public const string EndBoldControlWord = StartBoldControlWord + "0";

		/// <summary>
		/// A start italic control word for the RTF language.
		/// </summary>
		public const string StartItalicControlWord = @"\i";

		/// <summary>
		/// A end italic control word for the RTF language.
		/// </summary>
		public const string EndItalicControlWord = StartItalicControlWord + "0";

		/// <summary>
		/// A start underline control word for the RTF language.
		/// </summary>
		public const string StartUnderlineControlWord = @"\ul";

		/// <summary>
		/// A end underline control word for the RTF language.
		/// </summary>
		public const string EndUnderlineControlWord = StartUnderlineControlWord + "0";

		/// <summary>
		/// A start strikethrough control word for the RTF language.
		/// </summary>
		public const string StartStrikeThroughControlWord = @"\strike";

		/// <summary>
		/// A end strikethrough control word for the RTF language.
		/// </summary>
		public const string EndStrikeThroughControlWord = StartStrikeThroughControlWord + "0";

		/// <summary>
		/// A start wave underline control word for the RTF language.
		/// </summary>
		public const string StartWaveUnderlineControlWord = @"\ulwave";

		/// <summary>
		/// A end wave underline control word for the RTF language.
		/// </summary>
		public const string EndWaveUnderlineControlWord = StartWaveUnderlineControlWord + "0";

		private readonly List<string> _Fonts = new List<string>();
		private readonly List<Color> _Colors = new List<Color>();

		private readonly string _HeaderText = string.Empty;

		/// <summary>
		/// Gets the header text.
		/// </summary>
		public string HeaderText
		{
			get
			{
				return _HeaderText;
			}
		}

		/// <summary>
		/// Intializes a new instance of the <see cref="RtfHeaderBuilder"/> class.
		/// </summary>
		public RtfHeaderBuilder(IEnumerable<ElementFont> elementFonts)
		{
			StringBuilder builder = new StringBuilder();
			// The header declares code page 1255 and default language 1037.
			builder.Append(@"{\rtf1\fbidis\ansi\ansicpg1255\deff0\deflang1037{");

			// Font table entries are numbered from 0 in order of first appearance, and duplicate
			// family names are skipped.
			builder.Append(@"\fonttbl");
			foreach (ElementFont elementFont in elementFonts)
			{
				if (elementFont != null &&
					!_Fonts.Contains(elementFont.FontFamilyName))
				{
					builder.Append("{");
					builder.AppendFormat(@"{0}{1}\fnil\fcharset0{2}", FontFamilyControlWord, _Fonts.Count, elementFont.FontFamilyName).Append(";}");
					_Fonts.Add(elementFont.FontFamilyName);
				}
			}
			builder.Append("}\n");

			// The leading ";" creates an empty entry 0, so real colors start at index 1. This is
			// why the getters below add 1.
			builder.Append(@"{\colortbl ;");
			foreach (ElementFont elementFont in elementFonts)
			{
				if (elementFont != null)
				{
					if (!_Colors.Contains(elementFont.ForeColor))
					{
						builder.AppendFormat(@"\red{0}\green{1}\blue{2};", elementFont.ForeColor.R, elementFont.ForeColor.G, elementFont.ForeColor.B);
						_Colors.Add(elementFont.ForeColor);
					}

					// The background color goes into the same table as the foreground colors, so
					// one color appears once whatever its role.
					if (!_Colors.Contains(elementFont.BackColor))
					{
						builder.AppendFormat(@"\red{0}\green{1}\blue{2};", elementFont.BackColor.R, elementFont.BackColor.G, elementFont.BackColor.B);
						_Colors.Add(elementFont.BackColor);
					}
				}
			}
			builder.Append("}\n");

			builder.Append(@"\viewkind4\uc1\pard\ltrpar");

			_HeaderText = builder.ToString();
		}

		/// <summary>
		/// Generates the text to set the color.
		/// </summary>
		public string GetColorSetText(Color color)
		{
			// A color missing from the table gives IndexOf -1 + 1 = 0, which is the empty default
			// entry.
			return string.Format("{0}{1}", ForeColorControlWord, _Colors.IndexOf(color) + 1);
		}

		/// <summary>
		/// Generates the text to set the back color.
		/// </summary>
		public string GetBackColorSetText(Color color)
		{
			return string.Format("{0}{1}", BackColorControlWord, _Colors.IndexOf(color) + 1);
		}

		/// <summary>
		/// Generates the text to set the font.
		/// </summary>
		public string GetFontSetText(string fontFamilyName)
		{
			if (string.IsNullOrEmpty(fontFamilyName))
			{
				return string.Empty;
			}

			// The font table is numbered from 0, so the index is used as it is.
			return string.Format("{0}{1}", FontFamilyControlWord, _Fonts.IndexOf(fontFamilyName));
		}

		/// <summary>
		/// Generates the text to set the font size.
		/// </summary>
		public string GetFontSizeSetText(float size)
		{
			// The cast truncates, so 10.5 points becomes 10, which is written as \fs20.
			return GetFontSizeSetText((int)size);
		}

		/// <summary>
		/// Generates the text to set the font size.
		/// </summary>
		public string GetFontSizeSetText(int size)
		{
			// RTF sizes are in half-points, so 12 points gives \fs24.
			return string.Format("{0}{1}", FontSizeControlWord, size * 2);
		}
	}
}
