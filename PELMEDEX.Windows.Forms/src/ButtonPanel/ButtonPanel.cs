using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
    /// <summary>
    /// A dialog's button strip. Each of its Buttons stands at the left or right edge, as the
    /// button's Alignment says, ordered by AbsolutePosition; the Message shows between the two
    /// groups, and an optional divider line runs along the top.
    /// </summary>
    [Designer(typeof(ButtonPanelDesigner))]
    public class ButtonPanel : UserControl
    {
        #region Private Members
        /// <summary>
        /// The gap between two buttons and between a button and the panel's edge.
        /// </summary>
        private const int c_Spacing = 6;
        private ObservableCollection<ButtonPanelButton> m_Buttons = new ObservableCollection<ButtonPanelButton>();
        private Label m_MessageLabel = new Label();
        private bool m_ShowDivider;
        #endregion Private Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonPanel"/> class.
        /// </summary>
        public ButtonPanel()
        {
            m_MessageLabel.AutoEllipsis = true;
            m_MessageLabel.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(m_MessageLabel);
            m_Buttons.CollectionChanged += new NotifyCollectionChangedEventHandler(m_Buttons_CollectionChanged);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonPanel"/> class, owned by the given
        /// container.
        /// </summary>
        public ButtonPanel(IContainer container)
            : this()
        {
            container.Add(this);
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The buttons of the panel; adding one puts it on the panel.
        /// </summary>
        [Category("Behavior")]
        [Description("The buttons of the panel.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<ButtonPanelButton> Buttons
        {
            get { return m_Buttons; }
        }

        /// <summary>
        /// The text shown between the left and the right buttons.
        /// </summary>
        [Category("Appearance")]
        [Description("The text shown between the left and the right buttons.")]
        public string Message
        {
            get { return m_MessageLabel.Text; }
            set { m_MessageLabel.Text = value; }
        }

        /// <summary>
        /// Whether a divider line runs along the top of the panel.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether a divider line runs along the top of the panel.")]
        public bool ShowDivider
        {
            get { return m_ShowDivider; }
            set
            {
                m_ShowDivider = value;
                PerformLayout();
                Invalidate();
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Whether one of the Buttons has the given name.
        /// </summary>
        public bool ButtonNameExists(string name)
        {
            foreach (ButtonPanelButton button in m_Buttons)
            {
                if (button.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Public Methods

        #region Protected Methods
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            int top = m_ShowDivider ? 2 : 0;
            int height = ClientSize.Height - top;
            ButtonPanelButton[] buttons = m_Buttons.Where(b => b.Visible).OrderBy(b => b.AbsolutePosition).ToArray();

            // Left buttons run from the left edge, right buttons end at the right edge, both in
            // their order.
            int left = c_Spacing;
            foreach (ButtonPanelButton button in buttons.Where(b => b.Alignment == ButtonPanelButton.ButtonAlignment.Left))
            {
                button.Location = new Point(left, top + (height - button.Height) / 2);
                left += button.Width + c_Spacing;
            }
            int right = ClientSize.Width - c_Spacing;
            foreach (ButtonPanelButton button in buttons.Where(b => b.Alignment == ButtonPanelButton.ButtonAlignment.Right).Reverse())
            {
                right -= button.Width;
                button.Location = new Point(right, top + (height - button.Height) / 2);
                right -= c_Spacing;
            }
            m_MessageLabel.Bounds = new Rectangle(left, top, Math.Max(0, right - left), height);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // A button counts as visible only while the panel is, so the layout is made again
            // when the panel shows.
            PerformLayout();
            base.OnVisibleChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_ShowDivider)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width, 1);
            }
        }
        #endregion Protected Methods

        #region Private Methods
        private void m_Buttons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ButtonPanelButton button in e.OldItems)
                {
                    Controls.Remove(button);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (Control control in Controls.OfType<ButtonPanelButton>().ToArray())
                {
                    Controls.Remove(control);
                }
            }
            if (e.NewItems != null)
            {
                foreach (ButtonPanelButton button in e.NewItems)
                {
                    Controls.Add(button);
                }
            }
            PerformLayout();
        }
        #endregion Private Methods
    }
}
