/*
 * Inserts a hyperlink. The button opens a link dialog filled in with the current selection. The
 * anchor HTML the dialog builds is then inserted into the editor.
 */
using System.Windows.Forms;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
	internal class HTMLInsertAnchorButton : HTMLCommandToolStripButton
	{
        /// <summary>
        /// The editor is used to read the selection and to insert the anchor.
        /// </summary>
        private HtmlEditor _HtmlEditor;

        public HTMLInsertAnchorButton(HtmlEditor htmlEditor, ToolStripButton toolStripButton)
            : base(htmlEditor, toolStripButton, Resources.Hyperlink, "CreateLink", false, null)
		{
            _HtmlEditor = htmlEditor;
		}

		public override void SafeExecCommand()
		{
			// Without a document, no dialog is shown.
			if (Document == null)
			{
				return;
			}

            InsertAnchor insertAnchor = new InsertAnchor();

            // The selection in the top-level document, as text, pre-fills the link dialog.
            string htmlSelection = _HtmlEditor.GetSelectedText(true /* bTopLevel */, false);
            
            // Nothing is inserted unless the dialog returns OK and the anchor text is non-empty.
            if (insertAnchor.ShowInsertAnchorDialog(_HtmlEditor, htmlSelection) == DialogResult.OK && 
                !string.IsNullOrEmpty(insertAnchor.AnchorText))
            {
                _HtmlEditor.InsertText(insertAnchor.AnchorHtml, true);
            }
		}
	}
}
