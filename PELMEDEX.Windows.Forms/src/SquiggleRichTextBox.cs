namespace PELMEDEX.Windows.Forms
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Class to support the RichTextBox control with Squiggle.
    /// </summary>
    public class SquiggleRichTextBox : RichTextBox
    {
        #region Event Handlers

        /// <summary>
        /// Event to handle click a link.
        /// </summary>
        public event EventHandler<EventArgs> LinkClicked;

        #endregion

        #region Fields

        /// <summary>
        /// These constants match the Win32 message IDs for paint and paste.
        /// </summary>
        private const short WM_PAINT = 15;
        private const int WM_PASTE = 0x302;
        private const int ERASE_RECT_OFFSET = 7;
        /// <summary>
        /// The wave size is fixed in this control, unlike the plain text box.
        /// </summary>
        private const int _SquiggleHalfSize = 2;
        private Color _SquiggleColor = Color.Red;
        private Color _LinkColor = Color.Blue;
        private int _LastSquiggleLeft;
        private int _LastSquiggleRight;
        private SolidBrush _EraseBrush;
        private bool _ShowSquiggle;
        private bool _ShowLink;
        private Color _NormalColor;
        private Font _NormalFont;
        private Font _LinkFont;
        private Cursor _OriginalCursor;
        private static StringFormat _MeasureOneCharStringFormat;
        private static readonly RectangleF _MeasureRectangle;
        /// <summary>
        /// The text is cached so reading Text does not query the rich-text window each time;
        /// OnTextChanged and the Text setter keep it in step.
        /// </summary>
        private string _text = string.Empty;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Initializers

        /// <summary>
        /// Initializes the static members used to measure characters.
        /// </summary>
        static SquiggleRichTextBox()
        {
            SquiggleRichTextBox._MeasureRectangle = new RectangleF(0.0f, 0.0f, 100f, 100f);

            CharacterRange[] characterRanges = { new CharacterRange(0, 1) };
            SquiggleRichTextBox._MeasureOneCharStringFormat = new StringFormat();
            SquiggleRichTextBox._MeasureOneCharStringFormat.SetMeasurableCharacterRanges(characterRanges);
            SquiggleRichTextBox._MeasureOneCharStringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap |
                                                                      StringFormatFlags.NoClip;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SquiggleRichTextBox" /> class.
        /// </summary>
        public SquiggleRichTextBox()
        {
            // The designer container is created before the fonts and brush are captured.
            InitializeComponent();

            _EraseBrush = new SolidBrush(BackColor);
            _OriginalCursor = Cursor;
            _NormalColor = ForeColor;
            // The fonts are captured once at construction, so a Font set later is lost when
            // ShowLink is turned off, which restores this one.
            _NormalFont = Font;
            // The link font underlines the construction font and always measures in points.
            _LinkFont = new Font(Font.FontFamily, Font.Size, Font.Style | FontStyle.Underline, GraphicsUnit.Point, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SquiggleRichTextBox" /> class.
        /// </summary>
        /// <param name="squiggleColor">Color of the squiggle.</param>
        public SquiggleRichTextBox(Color squiggleColor)
            : this()
        {
            _SquiggleColor = squiggleColor;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether [show squiggle].
        /// </summary>
        /// <value><c>true</c> if [show squiggle]; otherwise, <c>false</c>.</value>
        public bool ShowSquiggle
        {
            get { return _ShowSquiggle; }
            set
            {
                _ShowSquiggle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show link].
        /// </summary>
        /// <value><c>true</c> if [show link]; otherwise, <c>false</c>.</value>
        public bool ShowLink
        {
            get { return _ShowLink; }
            set
            {
                var originalValue = _ShowLink;
                _ShowLink = value;

                if (value)
                {
                    // Unlike the plain text box, the link font is prebuilt, so setting ShowLink
                    // never disposes or rebuilds a font.
                    if (!originalValue)
                    {
                        _NormalColor = ForeColor;
                    }
                    Font = _LinkFont;
                    ForeColor = LinkColor;

                    if (!string.IsNullOrEmpty(Text))
                    {
                        // The caret is moved past the end so typing continues after the link text.
                        SelectionStart = Text.Length;
                    }
                }
                else
                {
                    Font = _NormalFont;
                    ForeColor = _NormalColor;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the squiggle.
        /// </summary>
        /// <value>The color of the squiggle.</value>
        public Color SquiggleColor
        {
            get { return _SquiggleColor; }
            set
            {
                _SquiggleColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the chat link.
        /// </summary>
        /// <value>The color of the chat link.</value>
        public Color LinkColor
        {
            get { return _LinkColor; }
            set
            {
                _LinkColor = value;
                Invalidate();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Paints the squiggle.
        /// </summary>
        private void PaintSquiggle()
        {
            // Painting goes straight onto the window after the base paint, so anything the base
            // control redraws later hides the squiggle until the next WM_PAINT.
            var graph = CreateGraphics();
            graph.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;

            var leftEdge = 0;
            var rightEdge = 0;
            if (string.IsNullOrEmpty(Text))
            {
                graph.Dispose();
                return;
            }
            var padding = 1;
            Point nextPointForSquiggle = new Point(padding, 0);
            int len = Text.Length;
            // This finds the first visible character; a position above Int16.MaxValue is treated
            // as scrolled off to the left, so the search moves right until a usable X is found or
            // the text ends.
            int idx = GetCharIndexFromPosition(nextPointForSquiggle);
            Point textLocation;
            do
            {
                textLocation = GetPositionFromCharIndex(idx++);
            } while (idx < len && textLocation.X > Int16.MaxValue);
            leftEdge = textLocation.X;

            int squiggleRightEdge = Width - 1 - padding;
            nextPointForSquiggle.X = squiggleRightEdge;
            // Starting at the character under the right edge, the loop walks left until a
            // character's left X plus its measured width fits inside the limit. Past the end of
            // the text Mono answers the text length, so the index is kept on the last character.
            int charIdx = Math.Min(GetCharIndexFromPosition(nextPointForSquiggle), len - 1);

            do
            {
                textLocation = GetPositionFromCharIndex(charIdx);
                Region[] regs = graph.MeasureCharacterRanges(Text[charIdx].ToString(), Font, _MeasureRectangle,
                                                             _MeasureOneCharStringFormat);
                if (regs.Length > 0)
                {
                    RectangleF rect = regs[0].GetBounds(graph);
                    rightEdge = (int)rect.Width;
                }
                else
                {
                    rightEdge = 0;
                }
                charIdx--;
            } while (charIdx >= 0 && textLocation.X + rightEdge > squiggleRightEdge);

            // The squiggle ends at the right side of the last character that fits, for example 90
            // + 7 = 97.
            rightEdge = textLocation.X + rightEdge;

            Rectangle r = new Rectangle(new Point(0, 0), Size);

            // Only a strip that grows on the left or right is erased; a narrower new squiggle
            // leaves old pixels until the base control repaints.
            if (_LastSquiggleLeft < leftEdge)
            {
                graph.FillRectangle(_EraseBrush,
                    new Rectangle(new Point(_LastSquiggleLeft, r.Bottom - ERASE_RECT_OFFSET), new Size(leftEdge - _LastSquiggleLeft, ERASE_RECT_OFFSET)));
            }
            if (_LastSquiggleRight < rightEdge)
            {
                graph.FillRectangle(_EraseBrush,
                    new Rectangle(new Point(_LastSquiggleRight, r.Bottom - ERASE_RECT_OFFSET),
                                  new Size(rightEdge - _LastSquiggleRight, ERASE_RECT_OFFSET)));
            }
            _LastSquiggleLeft = leftEdge;
            _LastSquiggleRight = rightEdge;

            GraphicsPath path = new GraphicsPath();
            Point loc = new Point(leftEdge, r.Bottom - ERASE_RECT_OFFSET);
            bool okToGo = true;
            // okToGo forces at least one full wave; with the fixed half size of 2, each wave
            // covers 4 pixels.
            while (okToGo ||
                   loc.X + (_SquiggleHalfSize + _SquiggleHalfSize) <= rightEdge)
            {
                okToGo = false;
                Point prevLoc = loc;
                loc = new Point(loc.X + _SquiggleHalfSize, loc.Y + _SquiggleHalfSize);
                path.AddLine(prevLoc, loc);
                prevLoc = loc;
                loc = new Point(loc.X + _SquiggleHalfSize, loc.Y - _SquiggleHalfSize);
                path.AddLine(prevLoc, loc);
            }
            // A half wave is added when a downstroke still fits before the right edge.
            if (!okToGo && loc.X + _SquiggleHalfSize <= rightEdge)
            {
                Point prevLoc = loc;
                loc = new Point(loc.X + _SquiggleHalfSize, loc.Y + _SquiggleHalfSize);
                path.AddLine(prevLoc, loc);
            }
            using (var pen = new Pen(_SquiggleColor))
            {
                graph.DrawPath(pen, path);
            }
            path.Dispose();
            graph.Dispose();
        }

        /// <summary>
        /// Determines whether [is mouse is over text] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        /// <returns>
        ///     <c>true</c> if [is mouse is over text] [the specified e]; otherwise, <c>false</c>.
        /// </returns>
        private bool MouseIsOverText(MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
            {
                // Only the left X of the last character is compared, so the link hit area ends
                // where the last character begins.
                Point endOfTextPoint = GetPositionFromCharIndex(Text.Length - 1);
                if (e.X <= endOfTextPoint.X)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calls event to notify client application if link was clicked.
        /// </summary>
        /// <param name="args">The <see cref="System.Windows.Forms.MouseEventArgs" /> instance containing the event data.</param>
        private void OnLinkClicked(MouseEventArgs args)
        {
            EventsHelper.Raise(LinkClicked, this, args);
        }

        #endregion

        #region Events


        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        /// <returns>
        /// The text associated with this control.
        /// </returns>
        public override string Text
        {
            get
            {
                // The cached copy is returned; it may be behind base.Text between a native edit
                // and the TextChanged that updates it.
                return this._text;
            }
            set
            {
                // The base is set first; its TextChanged handler stores base.Text, then the value
                // itself is stored.
                base.Text = value;
                this._text = value;
            }
        }

        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="m">The m.</param>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT)
            {
                base.WndProc(ref m);
                if (_ShowSquiggle)
                {
                    PaintSquiggle();
                }
            }
            else if (m.Msg == WM_PASTE)
            {
                this.SetPlainTextOnPaste();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Processes the command key.
        /// </summary>
        /// <param name="m">The <see cref="T:System.Windows.Forms.Message"/>, passed by reference, that represents the Win32 message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key to process.</param>
        /// <returns>
        /// true if the character was processed by the control; otherwise, false.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            // Ctrl+V is handled before the control's own shortcut handling, so only plain text is
            // pasted; returning true stops the default rich paste.
            if (keyData == (Keys.V | Keys.Control))
            {
                this.SetPlainTextOnPaste();
                return true;
            }

            return base.ProcessCmdKey(ref m, keyData);
        }

        private void SetPlainTextOnPaste()
        {
            IDataObject iData = null;
            DataFormats.Format fmt = null;

            try
            {
                // Reading the clipboard can throw when another process holds it open; the paste is
                // then dropped and traced.
                iData = Clipboard.GetDataObject();
                fmt = DataFormats.GetFormat(DataFormats.Text);
            }
            catch (Exception ex)
            {
                TraceTopics.HTMLEditor.exception(ex);
                return;
            }

            // When the clipboard has no text format, nothing is pasted, so images or files on the
            // clipboard are ignored.
            if (iData == null || fmt == null || !iData.GetDataPresent(DataFormats.Text))
            {
                return;
            }

            if (this.CanPaste(fmt))
            {
                // Pasting in the text format inserts characters only, with no fonts or colors from
                // the source.
                this.Paste(fmt);
            }
        }

        /// <summary>
        /// Raises the BackColorChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            _EraseBrush = new SolidBrush(BackColor);
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">A KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Unlike the plain text box, every key repaints, even while the text is empty.
            Invalidate();
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the KeyPress event.
        /// </summary>
        /// <param name="e">A KeyPressEventArgs that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
            {
                Invalidate();
            }
            base.OnKeyPress(e);
        }


        /// <summary>
        /// Raises the TextChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // The cache is refreshed before handlers run, so a TextChanged subscriber reading Text
            // sees the new value.
            this._text = base.Text;
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Event to be raised when mouse moves over this text box.
        /// This event should determine if mouse pointer is over a link.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (ShowLink)
            {
                if (MouseIsOverText(e))
                {
                    Cursor = Cursors.Hand;
                }
                else
                {
                    Cursor = Cursors.IBeam;
                }
            }
            else
            {
                Cursor = Cursors.IBeam;
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Event to be rasied when mouse enters the control.  Used to set _OriginalCursor.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            _OriginalCursor = Cursor;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Event to be raised when mouse leaves control.  Used to set cursor to the original control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor = _OriginalCursor;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Event to be raised when the mouse is pressed down on this text box.
        /// If a left click and the mouse is over the text (link), raise the OnLinkClicked event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ShowLink && MouseIsOverText(e))
                {
                    // A link click moves the caret to the end and does not pass the mouse-down to
                    // the base, so no selection starts.
                    SelectionStart = Text.Length;

                    OnLinkClicked(e);
                }
                else
                {
                    base.OnMouseDown(e);
                }
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }

}
