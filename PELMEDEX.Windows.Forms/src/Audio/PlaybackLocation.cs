using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Drawing.Drawing2D;
using PELMEDEX.Collections;

namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// Represents the current location of a media player in relation to its definitive or defined range.
    /// </summary>
    /// <remarks>This control improves upon <see cref="PELMEDEX.Windows.Forms.Gauge"/> by providing tooltip/annotation support.</remarks>
    public class PlaybackLocation : Control
    {
        /// <summary>
        /// Event data for a tooltip that should be shown at a location on the control.
        /// </summary>
        public class ToolTipEventArgs : EventArgs
        {
            public int x { get; private set; }
            public int y { get; private set; }
            public string tooltip { get; private set; }

            public ToolTipEventArgs(int x, int y, string tooltip)
            {
                this.x = x;
                this.y = y;
                this.tooltip = tooltip;
            }
        }

        /// <summary>
        /// Define Member Variables/Properties
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The width of the grabber on the control.
        /// </summary>
        public static readonly int GrabberWidth = 6;

        /// <summary>
        /// The minimum value that can be represented on the control.  This follows the basic model of 
        /// needing a val that can advance to or retreat from a _min val, but also has a hi val that
        /// represents the _max that can be reached.
        /// </summary>
        private long _min;

        /// <summary>
        /// The maximum value that can be represented on the control.
        /// </summary>
        private long _max;

        /// <summary>
        /// The current value of the control.
        /// </summary>
        private long _value;

        /// <summary>
        /// The actual drawing point on the control.
        /// </summary>
        private int _drawWidth;

        /// <summary>
        /// The start color of the control.
        /// </summary>
        private System.Drawing.Color _startColor;

        /// <summary>
        /// The end color of the control.
        /// </summary>
        private System.Drawing.Color _endColor;

        /// <summary>
        /// The gradient direction of the control.
        /// </summary>
        private System.Drawing.Drawing2D.LinearGradientMode _mode;

        /// <summary>
        /// The backing gradient brush for the control.
        /// </summary>
        private System.Drawing.Drawing2D.LinearGradientBrush _brush;

        /// <summary>
        /// The backing pen to use for the control's border.
        /// </summary>
        private Pen _borderPen;

        /// <summary>
        /// The color of the grabber's border on the outer edge.  Should be
        /// dark-ish.
        /// </summary>
        private Pen _darkEdgePen;

        /// <summary>
        /// The color of the grabber's border on Med edge.  Should be
        /// more medium-ish.
        /// </summary>
        private Pen _medEdgePen;

        /// <summary>
        /// The color of the grabber's border.
        /// </summary>
        private Brush _handleBorderBrush;

        /// <summary>
        /// The drawable list of annotations.
        /// </summary>
        private NotifyingList<Annotation> _annotations = new NotifyingList<Annotation>();

        /// <summary>
        /// Indicates that the mouse button is pressed.
        /// </summary>
        private bool _mousePressed;

        /// <summary>
        /// Indicates that the border should be shown.
        /// </summary>
        private bool _showBorder;

        /// <summary>
        /// The start color of the annotation.
        /// </summary>
        private System.Drawing.Color _annotStartColor;

        /// <summary>
        /// The end color of the annotation.
        /// </summary>
        private System.Drawing.Color _annotEndColor;

        /// <summary>
        /// The backing gradient brush for the annotation.
        /// </summary>
        private System.Drawing.Drawing2D.LinearGradientBrush _annotBrush;

        /// <summary>
        /// The timer to use for checking when to display the annotation popup.
        /// </summary>
        private System.Windows.Forms.Timer _hoverTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Stores the hovered annotation.
        /// </summary>
        private Annotation _hoverAnnotation;

        /// <summary>
        /// Tooltip to show while hovering over an annotation on the PlaybackLocation control.
        /// </summary>
        private System.Windows.Forms.ToolTip _tooltip = new System.Windows.Forms.ToolTip();


        /// <summary>
        /// Flag that determines whether to show annotation tooltips while playback is happening
        /// or only while the user is hovering over the control (with the mouse button up).
        /// </summary>
        private bool _popAnnotationsWhilePlaying = true;

        /// <summary>
        /// Use a separate tooltip for "while playing" mode so that it doesn't mess with the
        /// "while not playing" tooltip
        /// </summary>
        private System.Windows.Forms.ToolTip _tooltipWhilePlaying = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// GrabberWidth / 2 is integer division, so this is 3 pixels.
        /// </summary>
        private readonly long SnapToAnnotPixelThreshold = GrabberWidth / 2;

        #region Window.Handle-independent properties

        // ToolTip.Create (called via ToolTip.SetToolTip) will fail if the Window
        // handle for its owner hasn't been created yet.  So, it can't be called
        // inside control constructor.
        private bool? _toolTipsAvailable = null;
        private bool ToolTipsAvailable
        {
            get
            {
                // The permission check runs once and the result is cached for the life of the
                // control. A SecurityException routes every later tooltip through the ShowAlt*
                // events instead of ToolTip.
                if (_toolTipsAvailable == null)
                {
                    // ToolTip.Create (via ToolTip.SetToolTip) will also fail if UIPermission fails
                    try
                    {
                        UIPermission uiPerm = new UIPermission(UIPermissionWindow.AllWindows);
                        uiPerm.Demand();
                        _toolTipsAvailable = true;
                    }
                    catch (SecurityException)
                    {
                        _toolTipsAvailable = false;
                    }
                }
                return _toolTipsAvailable.Value;
            }
        }
        #endregion

        /// <summary>
        /// Define ctors / dtor
        /// </summary>
        public PlaybackLocation()
        {
            // User painting with double buffering is what lets OnPaint repaint everything from an
            // offscreen buffer without flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // This call is required by the Windows.Forms designer.
            InitializeComponent();

            // There appear to be issues with this gauge being drawn with black.  If we draw 
            // with the offscreen buffer, Graphics.Clear seems to apply the styles correctly.
            this._showBorder = true;
            this._borderPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1);

            // Use a standard cursor until we have a stylized/good-looking cursor
            this.Cursor = Cursors.Hand;

            this._min = 0;
            this._max = 100;
            this._value = 0;
            this._startColor = System.Drawing.SystemColors.ControlLight;
            this._endColor = System.Drawing.SystemColors.ControlDark;
            this._mode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;

            // Pens / brushes for drawing the dragger
            _darkEdgePen = new Pen(Color.FromArgb(57, 65, 74));
            _medEdgePen = new Pen(Color.FromArgb(93, 107, 122));
            _handleBorderBrush = new SolidBrush(_medEdgePen.Color);

            // Set up the annotation (or i.e. the multi-colored bar)
            _annotStartColor = Color.FromArgb(0xff, 0xe0, 0x86);
            _annotEndColor = Color.FromArgb(0xff, 0xcd, 0x33);

            // AutomaticDelay 0 makes the hover balloon appear without the default initial delay.
            _tooltip.IsBalloon = true;
            _tooltip.ShowAlways = true;
            _tooltip.AutomaticDelay = 0;

            _tooltipWhilePlaying.IsBalloon = true;
            _tooltipWhilePlaying.ShowAlways = true;

            // Suppress popup on the "while playing" tooltip if the timeout has elapsed
            _tooltipWhilePlaying.Popup += _tooltipWhilePlaying_Popup;

            // Tooltip will appear after 1 second hovering over annotation
            _hoverTimer.Interval = 1000;
            _hoverTimer.Tick += _hoverTimer_Tick;

            this.Recalculate();

            this._annotations.Modified += new EventHandler(_annotations_Modified);
        }

        /// <summary>
        /// Performs the basic dispose functionality.
        /// </summary>
        /// <param name="disposing">If is disposing or not.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Handlers are detached so that the annotation list, which may outlive the
                // control, does not keep it alive or invalidate a disposed control.
                this._annotations.Modified -= new EventHandler(_annotations_Modified);

                _tooltipWhilePlaying.Popup -= _tooltipWhilePlaying_Popup;
                _tooltipWhilePlaying.Dispose();

                _tooltip.Dispose();

                if (_annotBrush != null)
                {
                    _annotBrush.Dispose();
                }

                // The timer is stopped before its handler is removed, so no tick arrives during
                // teardown.
                _hoverTimer.Stop();
                _hoverTimer.Tick -= _hoverTimer_Tick;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the border's color.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "93, 107, 122")]
        public Color BorderColor
        {
            get
            {
                return this._borderPen.Color;
            }
            set
            {
                this._borderPen.Color = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether or not to show the border.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowBorder
        {
            get
            {
                return _showBorder;
            }
            set
            {
                _showBorder = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the minimum val that can be represented on the control.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(0L)]
        public long Minimum
        {
            get
            {
                return this._min;
            }
            set
            {
                if (value > this._max)
                {
                    throw new ArgumentOutOfRangeException("Minimum", "Minimum cannot exceed Maximum");
                }
                // Only Minimum > Maximum is rejected. Equal bounds are allowed and leave the bar
                // where it was.
                this._min = value;
                this.Recalculate();
            }
        }

        /// <summary>
        /// Gets or sets the maximum val that can be represented on the control.
        /// </summary>
        [Category("Behavior")]
        public long Maximum
        {
            get
            {
                return this._max;
            }
            set
            {
                if (value < this._min)
                {
                    throw new ArgumentOutOfRangeException("Maximum", "Maximum cannot be less than Minimum");
                }

                this._max = value;
                this.Recalculate();
            }
        }

        /// <summary>
        /// The value has changed.
        /// </summary>
        [Category("Action")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// A tooltip event that occurs when a tooltip should be displayed.
        /// </summary>
        [Category("Action")]
        public event EventHandler<ToolTipEventArgs> ShowAltToolTip;

        /// <summary>
        /// A tooltip event that occurs when a "while playing" tooltip should be displayed.
        /// </summary>
        [Category("Action")]
        public event EventHandler<ToolTipEventArgs> ShowAltPlayingToolTip;

        /// <summary>
        /// Gets or sets the current val of the control.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(0L)]
        public long Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // The previous value is captured before assignment, because
                // UpdateWhilePlayingTooltip needs the step from the old value to the new value.
                long lastValue = _value;
                this._value = value;
                this.Recalculate();

                // Tooltips pop only for forward playback changes, not while the user drags or
                // clicks.
                if (_popAnnotationsWhilePlaying && !_mousePressed)
                {
                    UpdateWhilePlayingTooltip(lastValue);
                }

                this.OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the start color of the gradient brush.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "ControlLight")]
        public Color StartColor
        {
            get
            {
                return this._startColor;
            }
            set
            {
                this._startColor = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the end color of the linear gradient brush drawn as the background
        /// of this control.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "ControlDark")]
        public Color EndColor
        {
            get
            {
                return this._endColor;
            }
            set
            {
                this._endColor = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the direction of the gradient drawn.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Drawing2D.LinearGradientMode), "Vertical")]
        public LinearGradientMode GradientDirection
        {
            get
            {
                return this._mode;
            }
            set
            {
                this._mode = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the start color of the annotation linear gradient brush drawn as the background
        /// of regions on this control.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "255,224,134")]
        public Color AnnotationStartColor
        {
            get
            {
                return this._annotStartColor;
            }
            set
            {
                this._annotStartColor = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the end color of the annotation linear gradient brush drawn as the background
        /// of regions on this control.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "225,205,51")]
        public Color AnnotationEndColor
        {
            get
            {
                return this._annotEndColor;
            }
            set
            {
                this._annotEndColor = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set/get flag that determines whether to show annotation tooltips while playback is happening (true)
        /// or only while the user is hovering over the control (with the mouse button up, false).  The default
        /// is true, so that if this flag is not modified, you are using a backwards-compatible
        /// annotation-popping-tooltip experience.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool PopAnnotationsWhilePlaying
        {
            get
            {
                return _popAnnotationsWhilePlaying;
            }
            set
            {
                _popAnnotationsWhilePlaying = value;
            }
        }

        /// <summary>
        /// Gets the notifying list of annotations.  This can be dynamically updated so the
        /// control paints annotations.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NotifyingList<Annotation> Annotations
        {
            get
            {
                return _annotations;
            }
        }
        #endregion

        #region Gauge-like functionality
        /// <summary>
        /// OnSizeChanged override.
        /// </summary>
        /// <param name="e">EventArgs event.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            this.Recalculate();

            Rectangle clientRect = this.ClientRectangle;
            // LinearGradientBrush cannot be built on an empty rectangle, so the brushes are
            // rebuilt only when the client area has size. Until then, _brush may stay null, and
            // OnPaint checks for that.
            if (clientRect.Width > 0 && this.ClientRectangle.Height > 0)
            {
                if (_brush != null)
                    _brush.Dispose();

                if (_annotBrush != null)
                    _annotBrush.Dispose();

                // The gradient spans the whole client rectangle, not only the filled part, so the
                // colours stay fixed in place as the bar grows.
                this._brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    this.ClientRectangle,
                    this._startColor,
                    this._endColor,
                    this._mode
                    );
                this._annotBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    this.ClientRectangle,
                    this._annotStartColor,
                    this._annotEndColor,
                    this._mode
                    );
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// OnLocationChanged override.
        /// </summary>
        /// <param name="e">EventArgs event.</param>
        protected override void OnLocationChanged(EventArgs e)
        {
            this.Recalculate();
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// Recalculates the drawable region.
        /// </summary>
        private void Recalculate()
        {
            // With an empty range the previous _drawWidth is kept rather than dividing by zero.
            // The clamp below then keeps it within 0..Width.
            if (this._max - this._min != 0)
            {
                this._drawWidth = this.CalcXPosFromValue(this._value);
            }

            // The clamp keeps the filled bar and the grabber inside the control when Value lies
            // outside Minimum..Maximum.
            if (this._drawWidth < 0)
            {
                this._drawWidth = 0;
            }
            else if (this._drawWidth > this.Width)
            {
                this._drawWidth = this.Width;
            }

            this.Invalidate();
        }

        // Determine if an annotation has "popped up" by playback; occurs when its start value is
        // less than current playback value, but greater than the previous playback value
        private bool HasAnnotationPopped(Annotation annot, long lastValue)
        {
            // An annotation starting at 0 would never satisfy StartValue > lastValue, so it is
            // treated as reached when playback is still at 0. Otherwise it counts only when its
            // start lies in the half-open step (lastValue, _value]. For example, with lastValue 40
            // and _value 55, starts of 41 through 55 pop, but 40 does not.
            return (annot.StartValue == 0 && lastValue == 0) ||
                   (annot.StartValue > lastValue &&
                    annot.StartValue <= _value);
        }

        // Shows tooltip that appears while playing.  (If the flag to do so is set.)
        void UpdateWhilePlayingTooltip(long lastValue)
        {
            try
            {
                // If scanning backwards, don't try and do anything
                if (lastValue > _value)
                {
                    return;
                }

                // To preserve behavior for scenario where annotation start value equals value, need to iterate
                // in order opposite
                for (int i = _annotations.Count - 1; i >= 0; i--)
                {
                    if (this.HasAnnotationPopped(_annotations[i], lastValue) &&
                        !string.IsNullOrEmpty(_annotations[i].Text))
                    {
                        // The timestamp is stamped before Show, because the Popup handler cancels
                        // any popup that is not within 500 ms of this stamp.
                        _tooltipWhilePlaying.Tag = DateTime.Now;
                        int x = CalcXPosFromValue(_annotations[i].StartValue);
                        int y = ClientSize.Height / 2;
                        if (ToolTipsAvailable)  // ToolTip.Create may fail if owner has no visible Window handle
                        {
                            // Hiding first makes Show restart for a new annotation even when the
                            // balloon is already visible.
                            _tooltipWhilePlaying.Hide(this);
                            _tooltipWhilePlaying.SetToolTip(this, _annotations[i].Text);
                            _tooltipWhilePlaying.Show(
                                _annotations[i].Text,
                                this,
                                x,
                                y,
                                _tooltipWhilePlaying.AutoPopDelay);
                        }
                        else
                        {
                            OnShowAltPlayingToolTip(new ToolTipEventArgs(x, y, _annotations[i].Text));
                        }
                        break;
                    }
                }
            }
            catch { } // suppress silly "Control is not visible" exceptions
        }

        // Handles Popup event to suppress tooltip after AutoPopDelay has expired.  This is
        // necessary because you can't set AutoPopDelay = 0 without nasty side effects.
        void _tooltipWhilePlaying_Popup(object sender, PopupEventArgs e)
        {
            // Only a popup that comes within 500 ms of the stamp set in UpdateWhilePlayingTooltip
            // is let through. Any later one is cancelled, including one with no stamp, such as a
            // hover-triggered popup from SetToolTip. This keeps a stale playing note from
            // reappearing.
            if (_tooltipWhilePlaying.Tag is DateTime)
            {
                DateTime tagDateTime = (DateTime)_tooltipWhilePlaying.Tag;

                if (DateTime.Now.Subtract(tagDateTime).TotalMilliseconds < 500)
                {
                    return;
                }
            }

            e.Cancel = true;
        }

        /// <summary>
        /// Calculates the val width based on the passed in value.
        /// </summary>
        /// <param name="value">The actual val.</param>
        /// <returns>The width.</returns>
        private int CalcXPosFromValue(long value)
        {
            // This maps value onto 0..Width in proportion to the range. For example, with min 0,
            // max 200, value 50 and Width 400, it gives 100. Convert.ToInt32 rounds to nearest,
            // with halves going to even. Callers must not pass an empty range, because the divisor
            // would then be zero.
            return System.Convert.ToInt32((((double)value - this._min) / ((double)this._max - this._min)) * this.Width);
        }

        /// <summary>
        /// Paints the background.  This control needs to paint with the graphics buffer in order to
        /// support transparency (i.e. if we paint onto the control directly, controls behind this one, etc will
        /// appear opaque).
        /// </summary>
        /// <param name="e">The graphics objects.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing; just keep the base from doing anything
        }

        /// <summary>
        /// Paints the control.
        /// </summary>
        /// <param name="e">The paint args.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // A zero-size clip or client area would give nothing to draw, and could give empty
            // rectangles below.
            if (e.ClipRectangle.Height == 0 || e.ClipRectangle.Width == 0 || this.ClientRectangle.Height == 0 || this.ClientRectangle.Width == 0)
            {
                // Empty clip window -- don't repaint anything
                return;
            }

            try
            {
                // OnPaintBackground does nothing, so the clip area must be filled here. Otherwise
                // old pixels would remain with double buffering.
                using (var backgroundBrush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);
                }

                // The played portion runs from the left edge to _drawWidth.
                Rectangle r1 = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this._drawWidth, this.ClientRectangle.Height);
                if (Enabled && this._brush != null)
                {
                    e.Graphics.FillRectangle(this._brush, r1);
                }

                // Annotations are painted over the played bar but under the border and the
                // grabber, so that both stay visible.
                this.PaintAnnotations(e);

                if (_showBorder)
                {
                    Rectangle borderRect = this.ClientRectangle;
                    // DrawRectangle covers Width+1 by Height+1 pixels, so the size is shrunk by
                    // one to keep the right and bottom edges inside the control.
                    borderRect.Width -= 1;
                    borderRect.Height -= 1;
                    e.Graphics.DrawRectangle(this._borderPen, borderRect);
                }

                if (Enabled)
                {
                    // The grabber is centred on _drawWidth. For example, at _drawWidth 100 it
                    // spans x 97 to 103.
                    e.Graphics.FillRectangle(this._handleBorderBrush, _drawWidth - GrabberWidth / 2, 0, GrabberWidth, ClientRectangle.Height - 1);
                    e.Graphics.DrawRectangle(_darkEdgePen, _drawWidth - GrabberWidth / 2, 0, GrabberWidth, ClientRectangle.Height - 1);
                }
            }
            catch (Exception)
            {
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the annotations.
        /// </summary>
        /// <param name="e">Paint args.</param>
        private void PaintAnnotations(PaintEventArgs e)
        {
            using (var annotFadedBrush = new SolidBrush(_annotStartColor))  // gradient equiv. to rgb(255,225,121), or b3e1
            {
                foreach (var annot in _annotations)
                {
                    if (annot != null)
                    {
                        int startx = CalcXPosFromValue(annot.StartValue);
                        int endx = CalcXPosFromValue(annot.EndValue);

                        // Zero-length or reversed spans get no bar, though their image is still
                        // drawn.
                        if (annot.EndValue > annot.StartValue)
                        {
                            // When playback lies inside the span, the part before _drawWidth uses
                            // the full gradient and the rest uses the faded colour. The +1 makes
                            // each rectangle include its end column.
                            if (_drawWidth >= startx && _drawWidth <= endx)
                            {
                                // Bar is "erased" up to value
                                e.Graphics.FillRectangle(this._annotBrush, new Rectangle(startx, 0, _drawWidth - startx + 1, ClientSize.Height));

                                // Draw a (mostly) transparent gradient on top of regular background before value
                                e.Graphics.FillRectangle(annotFadedBrush, new Rectangle(_drawWidth, 0, endx - _drawWidth + 1, ClientSize.Height));
                            }
                            else
                            {
                                // A span wholly ahead of playback is faded, and one wholly behind
                                // it is fully coloured.
                                Brush brush = _drawWidth <= endx ? annotFadedBrush : _annotBrush;

                                e.Graphics.FillRectangle(brush, new Rectangle(startx, 0, endx - startx + 1, ClientSize.Height));
                            }
                        }

                        if (annot.Image != null)
                        {
                            // The image is centred horizontally on the annotation start.
                            int x = startx - annot.Image.Width / 2;
                            int y = Math.Max(0, (annot.Image.Height - this.Height) / 2);
                            e.Graphics.DrawImageUnscaled(annot.Image, x, y);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// OnMouseDown override.
        /// </summary>
        /// <param name="e">Mouse event.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mousePressed = true;
        }

        /// <summary>
        /// OnMouseUp override.  This sets the val to the point clicked.
        /// </summary>
        /// <param name="e">Mouse event.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (e.X >= this.ClientRectangle.X)
                {
                    // This clamps the pressed position to the client area, so that dragging past
                    // either edge pins the grabber to that edge.
                    _drawWidth = Math.Min(e.X, this.ClientRectangle.X + this.ClientRectangle.Width);
                }
                else
                {
                    _drawWidth = this.ClientRectangle.X;
                }

                long val = GetValueAt(_drawWidth);
                long minSnapDistance = long.MaxValue;
                long snapToValue = 0;

                foreach (var annot in _annotations)
                {
                    if (annot != null)
                    {
                        // The nearest start wins. On a tie, the earlier annotation in the list is
                        // kept, because the comparison is strict.
                        long snappableDistance = Math.Abs(val - annot.StartValue);
                        if (snappableDistance < minSnapDistance)
                        {
                            minSnapDistance = snappableDistance;
                            snapToValue = annot.StartValue;
                        }
                    }
                }

                // The value gap to the nearest start is turned into pixels and compared against
                // half the grabber width, so the snap happens only when the click lands about 3
                // pixels or less from a mark. The long.MaxValue check skips snapping when no
                // non-null annotation exists. CalcXPosFromValue measures from Minimum, so the gap
                // is added to it.
                if (minSnapDistance != long.MaxValue &&
                    CalcXPosFromValue(this._min + minSnapDistance) <= SnapToAnnotPixelThreshold)
                {
                    val = snapToValue;
                }

                // _mousePressed is still true here, so the Value setter does not pop the
                // while-playing tooltip for a user click. It is cleared only afterward.
                this.Value = val;
                _mousePressed = false;
                base.OnMouseUp(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the result of a screen position to a value.
        /// </summary>
        /// <param name="xpos">The screen position</param>
        /// <returns>Returns the value.</returns>
        public long GetValueAt(int xpos)
        {
            return this._min + System.Convert.ToInt64(xpos * ((this._max - this._min) / (double)this.Width));
        }

        /// <summary>
        /// OnMouseMove override.
        /// </summary>
        /// <param name="e">Mouse event.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);

                if (this._mousePressed)
                {
                    if (e.X >= this.ClientRectangle.X)
                    {
                        _drawWidth = Math.Min(e.X, this.ClientRectangle.X + this.ClientRectangle.Width);
                    }
                    else
                    {
                        _drawWidth = this.ClientRectangle.X;
                    }
                    this.Invalidate();
                }
                else
                {
                    var annot = this.GetAnnotationAtPoint(e.Location, false);

                    this.EnableAnnotationTooltip(annot);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is used to verify the mouse hasn't moved from an annotation after the 
        /// timer tick being hit.
        /// </summary>
        /// <param name="sender">The source control.</param>
        /// <param name="e">The event handler args.</param>
        private void _hoverTimer_Tick(object sender, System.EventArgs e)
        {
            // The timer can still tick after disposal, and PointToClient would then fail.
            if (this.IsDisposed)
            {
                return;
            }

            // While hovering with the button up, this polls once per second and clears the tooltip
            // once the mouse has left every annotation. Moves between annotations are handled by
            // OnMouseMove.
            if (!_mousePressed)
            {
                var screenPoint = System.Windows.Forms.Control.MousePosition;
                var point = this.PointToClient(screenPoint);
                var currAnnot = this.GetAnnotationAtPoint(point, false);
                if (currAnnot == null)
                {
                    this.EnableAnnotationTooltip(null);
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="Annotation"/> that exists at a given point.
        /// </summary>
        /// <param name="p">The point on the control to test.</param>
        /// <returns>The annotation that exists at a given location.</returns>
        public Annotation GetAnnotationAtPoint(Point p, bool includeDuration)
        {
            // 13x13 is the hit size used for annotations without an image.
            Size defaultTipSize = new Size(13, 13);

            // Walking from the end gives the latest annotation in the list priority where hit
            // areas overlap.
            for (int i = this._annotations.Count - 1; i >= 0; i--)
            {
                if (_annotations[i] != null)
                {
                    Size tipSize = _annotations[i].Image == null 
                        ? defaultTipSize 
                        : _annotations[i].Image.Size;

                    int startx = this.CalcXPosFromValue(_annotations[i].StartValue);
                    // The hit area runs from half the tip width left of the start to at least half
                    // the tip width right of it. For example, at startx 100 with the default size,
                    // it is 94..106. With includeDuration, it stretches to the end position when
                    // that is further.
                    int lower = startx;
                    lower -= tipSize.Width / 2;
                    int upper = startx;

                    if (includeDuration && this._annotations[i].EndValue >= this._annotations[i].StartValue)
                    {
                        upper = CalcXPosFromValue(_annotations[i].EndValue);
                    }

                    upper = Math.Max(upper, startx + tipSize.Width / 2);

                    if (p.X >= lower && p.X <= upper)
                    {
                        return _annotations[i];
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Hide or show the tooltip.
        /// </summary>
        /// <param name="annot">The annotation that was interapt, or null to clear.</param>
        private void EnableAnnotationTooltip(Annotation annot)
        {
            if (annot != null)
            {
                // Re-entering the same annotation does nothing, so the tooltip is not hidden and
                // re-shown on every mouse move.
                if (!object.ReferenceEquals(_hoverAnnotation, annot))
                {
                    int x = CalcXPosFromValue(annot.StartValue);
                    int y = this.ClientSize.Height / 2;
                    if (ToolTipsAvailable) // ToolTip.Create may fail if owner has no visible Window handle
                    {
                        // Hiding before Show makes the balloon move to the new annotation instead
                        // of staying at the old spot.
                        _tooltip.Hide(this);
                        _tooltip.SetToolTip(this, annot.Text);
                        _tooltip.Show(annot.Text, this, x, y);
                    }
                    else
                    {
                        OnShowAltToolTip(new ToolTipEventArgs(x, y, annot.Text));
                    }
                    this._hoverAnnotation = annot;
                    // The timer starts only once a tooltip is showing, and is stopped again when
                    // it is cleared.
                    _hoverTimer.Enabled = true;
                    return;
                }
            }
            else
            {
                _hoverTimer.Enabled = false;
                _hoverAnnotation = null;
                if (ToolTipsAvailable) // ToolTip.Create may fail if owner has no visible Window handle
                    _tooltip.Hide(this);
                else
                    OnShowAltToolTip(new ToolTipEventArgs(0, 0, ""));
            }
        }
        #endregion

        #region Custom Events
        /// <summary>
        /// A value has changed event.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (this.ValueChanged != null)
            {
                try
                {
                    // Subscriber exceptions are swallowed so that a faulty handler cannot break
                    // the Value setter or the mouse handling.
                    this.ValueChanged(this, e);
                }
                catch
                {
                    // suppress for now
                }
            }
        }

        /// <summary>
        /// Fires the show tooltip event for clients who cannot create their own
        /// ToolTips using the Windows.Forms widgets.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnShowAltToolTip(ToolTipEventArgs e)
        {
            EventsHelper.Raise<ToolTipEventArgs>(this.ShowAltToolTip, this, e);
        }

        /// <summary>
        /// Fires the show tooltip event for clients who cannot create their own
        /// ToolTips using the Windows.Forms widgets;  here, the event specifically
        /// represents a while playing tooltip.
        /// </summary>
        protected virtual void OnShowAltPlayingToolTip(ToolTipEventArgs e)
        {
            EventsHelper.Raise<ToolTipEventArgs>(this.ShowAltPlayingToolTip, this, e);
        }

        /// <summary>
        /// Repaints the control when the list of annotations changes.
        /// </summary>
        private void _annotations_Modified(object sender, EventArgs e)
        {
            // Any change to the list repaints, so added or removed marks appear without the client
            // calling Invalidate.
            this.Invalidate();
        }
        #endregion
    }
}
