/*
 * Print toolbar button. It is enabled while the editor has a DOM document. When clicked, it prints
 * through PrintSupport with the print dialog shown and no preview.
 */
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Html
{
	internal class PrintCommandButton : HTMLCommandToolStripButton
	{
        private readonly HtmlEditor _HtmlEditor;
        private readonly ToolStripButton _ToolStripButton;

        public PrintCommandButton(HtmlEditor htmlEditor, ToolStripButton toolStripButton)
            : base(htmlEditor, toolStripButton, Resources.printer, "Print", true, null)
		{
            Guard.ArgumentNotNull(htmlEditor, "htmlEditor");
            Guard.ArgumentNotNull(toolStripButton, "toolStripButton");

            _HtmlEditor = htmlEditor;
            _ToolStripButton = toolStripButton;
        }

        /// <summary>
        /// Base.UpdateState is not called, so only Enabled changes here and the checked state is
        /// left alone.
        /// </summary>
        public override void UpdateState()
        {
            _ToolStripButton.Enabled = (_HtmlEditor.DomDocument != null);
        }

        public override void SafeExecCommand()
		{
            if (_HtmlEditor.DomDocument != null)
            {
                // Passing true and false picks prompt option 1 and command 27 in
                // PrintSupport.IssuePrintCommand.
                PrintSupport.Print(_HtmlEditor.DomDocument, true, false);
            }
		}
	}
}
