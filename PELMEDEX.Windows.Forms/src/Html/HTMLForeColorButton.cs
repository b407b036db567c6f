/*
 * Runs the foreground-colour command through a colour dialog. Custom colours are loaded and saved
 * through two delegates. The chosen colour is applied as an HTML colour string.
 */
using System;
using System.Windows.Forms;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
	internal class HTMLForeColorButton : HTMLCommandToolStripButton
	{
		public HTMLForeColorButton(HtmlEditor htmlEditor, ToolStripButton toolStripButton)
            : base(htmlEditor, toolStripButton, Resources.colorwheel, "ForeColor", false, null)
		{
		}

        public HTMLForeColorButton(HtmlEditor htmlEditor, ToolStripButton toolStripButton, Func<string> loadCustomColors, Action<string> persistCustomColors)
            : this(htmlEditor, toolStripButton)
        {
            LoadCustomColorsAction = loadCustomColors;
            PersistCustomColorsAction = persistCustomColors;
        }

        /// <summary>
        /// These stay null when the two-argument constructor is used; they are passed to
        /// PersistentColorDialog as they are.
        /// </summary>
        public Func<string> LoadCustomColorsAction { get; set; }
        public Action<string> PersistCustomColorsAction { get; set; }

		public override void SafeExecCommand()
		{
			// A disabled command returns before any dialog is shown.
			if (!IsCommandEnabled)
			{
				return;
			}

            PersistentColorDialog dialog = new PersistentColorDialog(LoadCustomColorsAction, PersistCustomColorsAction);

            // Cancelling the dialog leaves the document unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string colorValueForHtml;

                // Transparent cannot be written as RGB hex, so it is passed as a keyword.
                if (dialog.Color == System.Drawing.Color.Transparent)
                {
                    colorValueForHtml = "Transparent";
                }
                else
                {
                    // Masking drops the alpha byte and "X6" pads to six uppercase digits: pure red
                    // gives 0xFFFF0000 & 0x00FFFFFF = 0xFF0000, so "#FF0000"; RGB 0,0,10 gives
                    // "#00000A".
                    colorValueForHtml = "#" + (dialog.Color.ToArgb() & 0x00FFFFFF).ToString("X" + 6);
                }

                InternalExecCommand(Command, false, colorValueForHtml);
            }
		}
	}
}
