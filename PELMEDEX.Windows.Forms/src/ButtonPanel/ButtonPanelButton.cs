using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
    /// <summary>
    /// A button of a ButtonPanel. The panel places it at its left or right edge, as Alignment says,
    /// in the order of AbsolutePosition.
    /// </summary>
    [Designer(typeof(ButtonPanelButtonDesigner))]
    public class ButtonPanelButton : Button
    {
        #region Nested Types
        /// <summary>
        /// The edge of the ButtonPanel a button stands at.
        /// </summary>
        public enum ButtonAlignment
        {
            /// <summary>
            /// Buttons stand in a line from the panel's left edge.
            /// </summary>
            Left,
            /// <summary>
            /// Buttons stand in a line ending at the panel's right edge.
            /// </summary>
            Right
        }
        #endregion Nested Types

        #region Private Members
        private ButtonAlignment m_Alignment = ButtonAlignment.Right;
        private int m_AbsolutePosition;
        #endregion Private Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonPanelButton"/> class.
        /// </summary>
        public ButtonPanelButton()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonPanelButton"/> class, owned by the
        /// given container.
        /// </summary>
        public ButtonPanelButton(IContainer container)
            : this()
        {
            container.Add(this);
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The edge of the panel this button stands at.
        /// </summary>
        [Category("Layout")]
        [Description("The edge of the button panel this button stands at.")]
        [DefaultValue(ButtonAlignment.Right)]
        public ButtonAlignment Alignment
        {
            get { return m_Alignment; }
            set
            {
                m_Alignment = value;
                PerformParentLayout();
            }
        }

        /// <summary>
        /// The order of this button among the buttons at the same edge, lowest first; equal
        /// positions keep the order of the panel's Buttons.
        /// </summary>
        [Category("Layout")]
        [Description("The order of this button among the buttons at the same edge, lowest first.")]
        [DefaultValue(0)]
        public int AbsolutePosition
        {
            get { return m_AbsolutePosition; }
            set
            {
                m_AbsolutePosition = value;
                PerformParentLayout();
            }
        }
        #endregion Public Properties

        #region Private Methods
        private void PerformParentLayout()
        {
            if (Parent != null)
            {
                Parent.PerformLayout();
            }
        }
        #endregion Private Methods
    }
}
