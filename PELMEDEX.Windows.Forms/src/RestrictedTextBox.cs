using System.Collections.Generic;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// A text box that refuses typed characters: those in <see cref="RestrictedCharacters"/>, and,
    /// when <see cref="RestrictToCharacters"/> is not empty, every character not in it. Control keys
    /// such as Backspace always pass.
    /// </summary>
    public class RestrictedTextBox : TextBox
    {
        #region Private Variables

        private List<char> m_RestrictedCharacters = new List<char>();
        private List<char> m_RestrictToCharacters = new List<char>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the characters that cannot be typed.
        /// </summary>
        public List<char> RestrictedCharacters
        {
            get { return m_RestrictedCharacters; }
            set { m_RestrictedCharacters = value; }
        }

        /// <summary>
        /// Gets or sets the only characters that can be typed; empty allows all.
        /// </summary>
        public List<char> RestrictToCharacters
        {
            get { return m_RestrictToCharacters; }
            set { m_RestrictToCharacters = value; }
        }

        #endregion

        #region Protected Methods

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!char.IsControl(c) &&
                (m_RestrictedCharacters.Contains(c) ||
                 (m_RestrictToCharacters.Count > 0 && !m_RestrictToCharacters.Contains(c))))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        #endregion
    }
}
