namespace PELMEDEX.Windows.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// A borderless popup window that shows one control over the other windows, such as a list of
    /// suggestions under a text box. It stays out of the task bar and does not take the activation
    /// from the window that shows it; its owner sets its Bounds and Visible.
    /// </summary>
    public class ControlHost : Form
    {
        #region Fields

        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_NOACTIVATE = 0x08000000;

        #endregion

        #region Initializers

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlHost"/> class around a control,
        /// which fills the popup.
        /// </summary>
        /// <param name="control">The control to show.</param>
        public ControlHost(Control control)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;

            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets a value indicating that showing the popup does not activate it.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the window styles of a tool window that is never activated.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
                return createParams;
            }
        }

        #endregion
    }
}
