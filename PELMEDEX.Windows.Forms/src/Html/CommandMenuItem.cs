/*
 * Binds a menu item to the FontName editing command. The item's own text is passed as the command
 * value, so clicking it applies that font, and UpdateState ticks the item when the current font
 * matches its text.
 */
using System;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Html
{
	class CommandMenuItem : HTMLCommandToolStripControl
	{
		public CommandMenuItem(HtmlEditor htmlEditor, ToolStripMenuItem toolStripMenuItem)
			: base (htmlEditor, toolStripMenuItem, "FontName", false, toolStripMenuItem != null ? toolStripMenuItem.Text : null)
		{
			_toolStripMenuItem = toolStripMenuItem;
		}

		public override void UpdateState()
		{
			base.UpdateState();
			mshtml.IHTMLDocument2 iHTMLDocument = Document;

			if (iHTMLDocument == null)
			{
				_toolStripMenuItem.Checked = false;
				return;
			}

			object obj = iHTMLDocument.queryCommandValue(this.Command);
			if (obj != null)
			{
				// Invariant-culture comparison is case-sensitive, so a reported "arial" leaves an
				// "Arial" item unticked.
				_toolStripMenuItem.Checked = string.Equals(obj.ToString(), _toolStripMenuItem.Text, StringComparison.InvariantCulture);
			}
			else
			{
				_toolStripMenuItem.Checked = false;
			}
		}

		private ToolStripMenuItem _toolStripMenuItem;
	}
}
