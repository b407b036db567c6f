// Stand-in for the third-party HtmlWriter control, which wraps an HTML rendering engine that
// Mono lacks (outside code that can't be had here): it shows the loaded document's text and
// prints and previews that text with the framework's PrintDocument and PrintPreviewDialog.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PELMEDEX.ThirdParty.HtmlWriter
{
    /// <summary>
    /// Shows an HTML document as plain text.
    /// </summary>
    public class HtmlControl : TextBox
    {
        #region Private Members
        private PrintDocument m_PrintDocument = new PrintDocument();
        private int m_PrintOffset;
        private bool m_IsReady;
        #endregion Private Members

        #region Constructors
        public HtmlControl()
        {
            Multiline = true;
            ReadOnly = true;
            BackColor = SystemColors.Window;
            ScrollBars = ScrollBars.Vertical;
            m_PrintDocument.BeginPrint += new PrintEventHandler(m_PrintDocument_BeginPrint);
            m_PrintDocument.PrintPage += new PrintPageEventHandler(m_PrintDocument_PrintPage);
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// Raised when a document has been loaded.
        /// </summary>
        public event EventHandler ReadyStateComplete;
        #endregion Events

        #region Public Properties
        /// <summary>
        /// Whether a document has been loaded.
        /// </summary>
        public bool IsReady
        {
            get { return m_IsReady; }
        }

        public bool AbsolutePositioningEnabled { get; set; }
        public bool IgnoreCtrlF { get; set; }
        public bool IgnoreCtrlV { get; set; }
        public bool IsDesignMode { get; set; }
        public bool IsDirty { get; set; }
        public bool MultipleSelectionEnabled { get; set; }
        public bool ScriptEnabled { get; set; }
        public object ScriptObject { get; set; }
        public bool SingleSpacedOnEnter { get; set; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Shows the document's text: lines and paragraphs break, table cells are tab separated,
        /// scripts, styles and tags are dropped and entities decoded. Raises ReadyStateComplete.
        /// </summary>
        public void LoadHtml(string html)
        {
            m_IsReady = false;
            string text = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<(br|/p|/div|/h\d|/tr|/li|/table|/title)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</t[dh]\s*>|<t[dh]\b[^>]*/>", "\t", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, @"<[^>]*>", string.Empty));
            // The selection is dropped first: Mono's TextBox fails when the text under one is replaced.
            Select(0, 0);
            Text = Regex.Replace(text, @"\s*\r\n\s*(\r\n\s*)+", "\r\n\r\n").Replace("\r\n ", "\r\n").Trim();
            m_IsReady = true;
            if (ReadyStateComplete != null)
            {
                ReadyStateComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Asks for a printer and prints the text.
        /// </summary>
        public void Print()
        {
            // Mono's print dialog leaves its own print controller on the document; without the
            // document's controller back, a later Print Preview would print again.
            PrintController printController = m_PrintDocument.PrintController;
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = m_PrintDocument;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_PrintDocument.Print();
                }
            }
            m_PrintDocument.PrintController = printController;
        }

        /// <summary>
        /// Shows the printed pages in a preview window.
        /// </summary>
        public void PrintPreview()
        {
            // Mono's preview leaves its own print controller on the document; without the
            // printer's controller back, a later Print would draw into a preview again.
            PrintController printController = m_PrintDocument.PrintController;
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = m_PrintDocument;
                dialog.ShowDialog(this);
            }
            m_PrintDocument.PrintController = printController;
        }
        #endregion Public Methods

        #region Private Methods
        private void m_PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_PrintOffset = 0;
        }

        private void m_PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Each page takes as much of the remaining text as fits in its margins.
            string rest = Text.Substring(m_PrintOffset);
            int characters, lines;
            e.Graphics.MeasureString(rest, Font, e.MarginBounds.Size, StringFormat.GenericDefault, out characters, out lines);
            e.Graphics.DrawString(rest.Substring(0, characters), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericDefault);
            m_PrintOffset += characters;
            e.HasMorePages = characters > 0 && m_PrintOffset < Text.Length;
        }
        #endregion Private Methods
    }
}
