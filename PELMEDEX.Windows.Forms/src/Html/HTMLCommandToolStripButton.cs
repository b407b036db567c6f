/*
 * Binds a ToolStripButton to an editing command: the button is drawn from an icon, and each state
 * update sets its checked look from the document's queryCommandState for that command.
 */
using System.Drawing;
using System.Windows.Forms;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
    internal class HTMLCommandToolStripButton : HTMLCommandToolStripControl
    {
        private ToolStripButton _toolStripButton;
        /// <summary>
        /// The source icon is kept so that SetIconSize can draw the button again at another size.
        /// </summary>
        private Icon _icon;

        public HTMLCommandToolStripButton(HtmlEditor htmlEditor, ToolStripButton toolStripButton, Icon icon, string command, bool commandShowUI, object commandValue)
            : base(htmlEditor, toolStripButton, command, commandShowUI, commandValue)
        {
            _icon = icon;
            _toolStripButton = toolStripButton;
            // The button starts with the 16x16 image taken from the icon.
            _toolStripButton.Image = new Icon(icon, 16, 16).ToBitmap();

        }

        public override void UpdateState()
        {
            base.UpdateState();

            IHTMLDocument2 doc = Document;
            // With no document there is nothing to query, so the button is shown unchecked.
            if (doc == null)
            {
                _toolStripButton.Checked = false;
                return;
            }

            _toolStripButton.Checked = doc.queryCommandState(Command);
        }

        public ToolStripButton Button
        {
            get { return _toolStripButton; }
        }

        internal void SetIconSize(Size size)
        {
            // The image is made from the stored icon each time, so a resize always starts from the
            // source icon.
            _toolStripButton.Image = new Icon(_icon, size).ToBitmap();
            _toolStripButton.Size = size;
        }
    }
}
