using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// Shows the playback speed; clicking it opens a menu of the speeds on offer.
    /// </summary>
    public class SpeedSelector : Control
    {
        #region Private Fields

        /// <summary>
        /// The levels offered only while AdvancedSpeedLevels is set.
        /// </summary>
        private static readonly SpeedLevel[] s_AdvancedLevels =
        {
            SpeedLevel.Advanced_1_1, SpeedLevel.Advanced_1_2, SpeedLevel.Advanced_1_3,
            SpeedLevel.Advanced_1_4, SpeedLevel.ExFastest
        };

        /// <summary>
        /// The rate shown for each level, in SpeedLevel order.
        /// </summary>
        private static readonly string[] s_Rates = { "0.5x", "1.0x", "1.1x", "1.2x", "1.3x", "1.4x", "1.5x", "2.0x", "3.0x" };

        private SpeedLevel m_Value = SpeedLevel.Normal;
        private IEnumerable<SpeedLevel> m_AvailableSpeedLevels = (SpeedLevel[])Enum.GetValues(typeof(SpeedLevel));
        private bool m_AdvancedSpeedLevels;
        private ContextMenuStrip m_Menu = new ContextMenuStrip();

        #endregion

        #region Events

        /// <summary>
        /// Occurs when Value changes, from code or from the menu.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Constructors

        public SpeedSelector()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current speed. ValueChanged is raised only when it really changes.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(SpeedLevel.Normal)]
        public SpeedLevel Value
        {
            get { return m_Value; }
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    Invalidate();
                    EventsHelper.Raise(ValueChanged, this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the speeds the menu may offer; all levels unless set.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<SpeedLevel> AvailableSpeedLevels
        {
            get { return m_AvailableSpeedLevels; }
            set { m_AvailableSpeedLevels = value; }
        }

        /// <summary>
        /// Gets or sets whether the menu offers the advanced levels (Advanced_1_1 to
        /// Advanced_1_4 and ExFastest) among the available ones.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AdvancedSpeedLevels
        {
            get { return m_AdvancedSpeedLevels; }
            set { m_AdvancedSpeedLevels = value; }
        }

        #endregion

        #region Overrides

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                m_Menu.Items.Clear();
                foreach (SpeedLevel level in m_AvailableSpeedLevels.Where(l => m_AdvancedSpeedLevels || !s_AdvancedLevels.Contains(l)))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(s_Rates[(int)level]);
                    item.Checked = level == m_Value;
                    item.Tag = level;
                    item.Click += delegate(object sender, EventArgs args) { Value = (SpeedLevel)((ToolStripItem)sender).Tag; };
                    m_Menu.Items.Add(item);
                }
                m_Menu.Show(this, 0, Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle border = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, border);
            TextRenderer.DrawText(e.Graphics, s_Rates[(int)m_Value], Font, ClientRectangle,
                Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Menu.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
