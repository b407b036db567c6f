using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// A volume control drawn as a wedge that grows to the right, with a grabber at the current
    /// value. Clicking or dragging sets the value.
    /// </summary>
    public class VolumeSlider : Control
    {
        #region Private Fields

        /// <summary>
        /// Width of the grabber in pixels; the track is the control's width less this.
        /// </summary>
        private const int GrabberWidth = 6;

        private int m_Minimum = 0;
        private int m_Maximum = 100;
        private int m_Value = 100;

        /// <summary>
        /// Left edge of the grabber, worked out from the value by Recalculate.
        /// </summary>
        private int m_GrabberX;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when Value changes, from code or from the mouse.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Constructors

        public VolumeSlider()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the lowest value, at the left end.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(0)]
        public int Minimum
        {
            get { return m_Minimum; }
            set
            {
                m_Minimum = value;
                Recalculate();
            }
        }

        /// <summary>
        /// Gets or sets the highest value, at the right end.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(100)]
        public int Maximum
        {
            get { return m_Maximum; }
            set
            {
                m_Maximum = value;
                Recalculate();
            }
        }

        /// <summary>
        /// Gets or sets the value, kept within Minimum..Maximum. ValueChanged is raised only when
        /// the value really changes.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(100)]
        public int Value
        {
            get { return m_Value; }
            set
            {
                int newValue = Math.Max(m_Minimum, Math.Min(m_Maximum, value));
                if (newValue != m_Value)
                {
                    m_Value = newValue;
                    Recalculate();
                    EventsHelper.Raise(ValueChanged, this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Places the grabber for the current value and size, and repaints.
        /// </summary>
        public void Recalculate()
        {
            int range = m_Maximum - m_Minimum;
            int track = Math.Max(0, Width - GrabberWidth);
            m_GrabberX = range > 0 ? (int)((long)(m_Value - m_Minimum) * track / range) : 0;
            Invalidate();
        }

        #endregion

        #region Overrides

        protected override void OnSizeChanged(EventArgs e)
        {
            Recalculate();
            base.OnSizeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                SetValueAt(e.X);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                SetValueAt(e.X);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int bottom = Height - 1;
            Point[] wedge = { new Point(GrabberWidth / 2, bottom), new Point(Width - GrabberWidth / 2, bottom), new Point(Width - GrabberWidth / 2, 0) };
            using (Brush track = new SolidBrush(SystemColors.ControlDark))
            using (Brush level = new SolidBrush(Enabled ? SystemColors.Highlight : SystemColors.GrayText))
            {
                e.Graphics.FillPolygon(track, wedge);
                // The part of the wedge left of the grabber shows the current level.
                e.Graphics.SetClip(new Rectangle(0, 0, m_GrabberX + GrabberWidth / 2, Height));
                e.Graphics.FillPolygon(level, wedge);
                e.Graphics.ResetClip();
            }
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, m_GrabberX, 0, GrabberWidth - 1, bottom);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, m_GrabberX, 0, GrabberWidth - 1, bottom);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the value for a mouse position, the grabber's centre following the pointer.
        /// </summary>
        private void SetValueAt(int x)
        {
            int track = Math.Max(1, Width - GrabberWidth);
            Value = m_Minimum + (int)Math.Round((x - GrabberWidth / 2) * (double)(m_Maximum - m_Minimum) / track);
        }

        #endregion
    }
}
