/*
 * Builds a comma-separated compose-settings string once, from a font size and name given at
 * construction. SetDefaultSettings then sends two MSHTML exec commands in order: the edit-mode
 * command with true, then the compose-settings command with the stored string. The string never
 * changes, so one instance always applies the same settings.
 */
using System;
using System.Globalization;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Integration;

using SM = System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Html
{
	/// <summary>
	/// Provides default settings for an <see href="System.Windows.Forms.HtmlDocument"/>.
	/// </summary>
	class DefaultComposeSettings
	{
		private const uint IDM_HTMLEDITMODE = 2316;
		private const uint IDM_COMPOSESETTINGS = 2318;

		private readonly string _CommandString;

		public string CommandString
		{
			get { return _CommandString; }
		}

		public void SetDefaultSettings(SM.HtmlDocument htmlDocument)
		{
		    Guard.ArgumentNotNull(htmlDocument, "htmlDocument");
			// Boxed once, because Execute takes the command value as object.
			object value = _CommandString;

			InternalExecCommand.Execute(htmlDocument.DomDocument,
				IDM_HTMLEDITMODE,
				Convert.ToUInt32(false),
				true,
				null);

			InternalExecCommand.Execute(htmlDocument.DomDocument,
				IDM_COMPOSESETTINGS,
				Convert.ToUInt32(false),
				value,
				null);
		}

		private Font _DefaultFont = new Font(Resources.FONT_NAME_ARIAL, 10.0f);
		private readonly Color _DefaultForeColor = Color.Black;
		private readonly Color _DefaultBackColor = Color.White;

		public DefaultComposeSettings(int fontSizeInPoints, string fontName)
		{
			Guard.ArgumentNotNull(fontName, "fontName");
            
            StringBuilder sb = new StringBuilder();
			sb.Append("0,");
            sb.Append("0,");
            sb.Append("0,");

			// Maps point sizes onto the 1–7 HTML font-size scale by upper bounds. For example, 11
			// pt passes 10 and fits 12, giving 3; any size of 8 or less, including zero or
			// negative, gives 1; anything above 24 gives 7.
			if(fontSizeInPoints <= 8)
				sb.Append("1,");
			else if(fontSizeInPoints <= 10)
				sb.Append("2,");
			else if(fontSizeInPoints <= 12)
				sb.Append("3,");
			else if(fontSizeInPoints <= 14)
				sb.Append("4,");
			else if(fontSizeInPoints <= 18)
				sb.Append("5,");
			else if(fontSizeInPoints <= 24)
				sb.Append("6,");
			else
				sb.Append("7,");

			// Colour channels are joined with dots so that commas stay field separators; black
			// becomes 0.0.0 and white 255.255.255.
			sb.Append(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2},", _DefaultForeColor.R, _DefaultForeColor.G, _DefaultForeColor.B));
			sb.Append(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2},", _DefaultBackColor.R, _DefaultBackColor.G, _DefaultBackColor.B));
			// The font name goes last and is not escaped. Size 10 with Arial yields
			// "0,0,0,2,0.0.0,255.255.255,Arial".
			sb.Append(fontName);

			_CommandString = sb.ToString();
		}
	}
}
