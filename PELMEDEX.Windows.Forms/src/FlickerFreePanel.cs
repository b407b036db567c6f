using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// A panel that paints double-buffered, so redrawing it while it resizes does not flicker.
    /// Subclasses build their content in <see cref="InitializePanel"/>, which the constructor calls.
    /// </summary>
    public class FlickerFreePanel : Panel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FlickerFreePanel class.
        /// </summary>
        public FlickerFreePanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor, true);
            InitializePanel();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds the panel's content. The base applies the styles set in the constructor.
        /// </summary>
        protected virtual void InitializePanel()
        {
            UpdateStyles();
        }

        #endregion
    }
}
