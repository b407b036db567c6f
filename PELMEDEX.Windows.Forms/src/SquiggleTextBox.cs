namespace PELMEDEX.Windows.Forms
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Text box that can draw a squiggle under its text and act as a link.
    /// </summary>
    public class SquiggleTextBox : TextBox
    {
        #region Event Handlers

        /// <summary>
        /// Event to handle a link clicked
        /// </summary>
        public event EventHandler<EventArgs> LinkClicked;

        #endregion

        #region Fields

        private const short WM_PAINT = 15;
        private const int ERASE_RECT_OFFSET = 7;
        private Color _SquiggleColor = Color.Red;
        private Color _LinkColor = Color.Blue;
        private int _SquiggleHalfSize = 2;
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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Initializers

        /// <summary>
        /// Initializes the static members used to measure characters.
        /// </summary>
        static SquiggleTextBox()
        {
            // The measuring rectangle is far larger than one glyph, so with NoWrap and NoClip a
            // single character is never cut off or wrapped when it is measured.
            SquiggleTextBox._MeasureRectangle = new RectangleF(0.0f, 0.0f, 100f, 100f);

            // One range starting at 0 with length 1 asks MeasureCharacterRanges for the bounds of
            // exactly the first character of the string passed in, which PaintSquiggle always
            // makes one character long.
            CharacterRange[] characterRanges = { new CharacterRange(0, 1) };
            SquiggleTextBox._MeasureOneCharStringFormat = new StringFormat();
            SquiggleTextBox._MeasureOneCharStringFormat.SetMeasurableCharacterRanges(characterRanges);
            // MeasureTrailingSpaces keeps a space from measuring as zero width, so a squiggle
            // under trailing blanks still reaches their end.
            SquiggleTextBox._MeasureOneCharStringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap |
                                                                      StringFormatFlags.NoClip;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SquiggleTextBox"/> class.
        /// </summary>
        public SquiggleTextBox()
        {
            InitializeComponent();

            // The erase brush must match the background because stale squiggle pixels are painted
            // over with it rather than redrawn by the control.
            _EraseBrush = new SolidBrush(BackColor);
            // The cursor and color are captured here so that leaving the control or turning
            // ShowLink off can restore them.
            _OriginalCursor = Cursor;
            _NormalColor = ForeColor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SquiggleTextBox"/> class.
        /// </summary>
        /// <param name="squiggleColor">Color of the squiggle.</param>
        public SquiggleTextBox(Color squiggleColor)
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
        /// Gets or sets the height of the squiggle. Changes the size of the 'wave' in the squiggle.
        /// </summary>
        /// <value>The height of the squiggle.</value>
        public int SquiggleHeight
        {
            get { return _SquiggleHalfSize; }
            // No Invalidate here, so a new height only shows on the next repaint; each wave spans
            // twice this value horizontally and vertically.
            set { _SquiggleHalfSize = value; }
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
                // The previous value decides whether the fonts are captured again, so setting true
                // twice in a row keeps the same link font.
                var originalValue = _ShowLink;
                _ShowLink = value;

                if (value)
                {
                    // Capture the current font once in case the font has been changed, and only if the ShowLink value is toggling.
                    if (!originalValue && !Equals(_NormalFont, Font))
                    {
                        // The old link font is disposed only when it is about to be replaced; it
                        // is never assigned to _NormalFont, so disposing it cannot affect the
                        // restored font.
                        if (_LinkFont != null)
                        {
                            _LinkFont.Dispose();
                        }
                        _NormalFont = Font;
                        // The link font is the captured font plus italic, in the same unit, so
                        // toggling ShowLink off and on does not change the text size.
                        _LinkFont = new Font(_NormalFont.FontFamily,
                                             _NormalFont.Size,
                                             _NormalFont.Style | FontStyle.Italic,
                                             _NormalFont.Unit,
                                             0);
                    }

                    // If ShowLink is first set true while _NormalFont already equals Font,
                    // _LinkFont is still null here.
                    if (!originalValue)
                    {
                        _NormalColor = ForeColor;
                    }
                    Font = _LinkFont;
                    ForeColor = LinkColor;

                    if (!string.IsNullOrEmpty(Text))
                    {
                        // The caret is moved past the end of the text, so typing continues after
                        // the link text.
                        SelectionStart = Text.Length;
                    }
                }
                else
                {
                    // Setting false before any true leaves the current font in place.
                    if (_NormalFont != null)
                    {
                        Font = _NormalFont;
                    }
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
            // With no text there is nothing to underline and the last-squiggle bounds are left
            // unchanged.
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

            // The right limit keeps one pixel of padding inside the client width, for example 99
            // for a control 101 pixels wide.
            int squiggleRightEdge = Width - 1 - padding;
            nextPointForSquiggle.X = squiggleRightEdge;
            // Starting at the character under the right edge, the loop walks left until a
            // character's left X plus its measured width fits inside the limit.
            int charIdx = GetCharIndexFromPosition(nextPointForSquiggle);

            do
            {
                textLocation = GetPositionFromCharIndex(charIdx);
                Region[] regs = graph.MeasureCharacterRanges(Text[charIdx].ToString(), Font, _MeasureRectangle,
                                                             _MeasureOneCharStringFormat);
                if (regs.Length > 0)
                {
                    RectangleF rect = regs[0].GetBounds(graph);
                    // The width is truncated to whole pixels, so a character 7.8 pixels wide
                    // counts as 7.
                    rightEdge = (int) rect.Width;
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

            // Only a strip that grows on the left or right is erased with the background; when the
            // new squiggle is narrower than the last, nothing is erased on this side.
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
            // These bounds are remembered only so the next paint knows how far the old squiggle
            // reached.
            _LastSquiggleLeft = leftEdge;
            _LastSquiggleRight = rightEdge;

            GraphicsPath path = new GraphicsPath();
            // The wave starts 7 pixels above the bottom, the same band the erase strips cover.
            Point loc = new Point(leftEdge, r.Bottom - ERASE_RECT_OFFSET);
            bool okToGo = true;
            // okToGo forces at least one full wave, even when the text is narrower than a wave.
            while (okToGo ||
                   loc.X + (_SquiggleHalfSize + _SquiggleHalfSize) <= rightEdge)
            {
                okToGo = false;
                Point prevLoc = loc;
                // Each wave goes down half a size and back up, so with the default 2 one wave
                // covers 4 pixels and drops 2.
                loc = new Point(loc.X + _SquiggleHalfSize, loc.Y + _SquiggleHalfSize);
                path.AddLine(prevLoc, loc);
                prevLoc = loc;
                loc = new Point(loc.X + _SquiggleHalfSize, loc.Y - _SquiggleHalfSize);
                path.AddLine(prevLoc, loc);
            }
            // A half wave is added when there is room for one more downstroke but not a full wave,
            // so the line ends closer to the right edge.
            if (!okToGo && loc.X + _SquiggleHalfSize <= rightEdge)
            {
                Point prevLoc = loc;
                loc = new Point(loc.X + _SquiggleHalfSize, loc.Y + _SquiggleHalfSize);
                path.AddLine(prevLoc, loc);
            }
            // The Graphics, Pen and GraphicsPath created here are disposed once the path is drawn.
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
                // Only the X of the last character's left edge is compared, so a click on the last
                // character's right part, or on a second line, is not seen as over the text.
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
        /// Processes Windows messages.
        /// </summary>
        /// <param name="m">The m.</param>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            // The base paint must run first; the squiggle is drawn over the finished text, and
            // drawing it earlier would be painted over.
            if (m.Msg == WM_PAINT)
            {
                base.WndProc(ref m);
                if (_ShowSquiggle)
                {
                    PaintSquiggle();
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.BackColorChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // The previous brush is replaced without being disposed.
            _EraseBrush = new SolidBrush(BackColor);
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyDown" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs" /> that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
            {
                // Any key may move or change the text, so a repaint redraws the squiggle to the
                // new extent.
                Invalidate();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyPress" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyPressEventArgs" /> that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
            {
                Invalidate();
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.TextChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Invalidation runs after the base handlers, so a repaint triggered by a handler that
            // changes the text again still sees the final text.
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
                    // The hand cursor is shown only while the pointer lies left of the last
                    // character's position, matching the click test in OnMouseDown.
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
            // The cursor in effect on entry is saved so OnMouseLeave can restore it after
            // OnMouseMove has changed it.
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
                    // The link click moves the caret to the end and skips the base mouse-down, so
                    // no selection starts from the click.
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
