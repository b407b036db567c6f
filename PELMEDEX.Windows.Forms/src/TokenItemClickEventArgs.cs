using System;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Token item event args
    /// </summary>
    public class TokenItemClickEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and never changed. A null token is stored as is.
        /// </summary>
        private readonly TokenItem _Token;

        /// <summary>
        /// Gets the Token item
        /// </summary>
        public TokenItem Token
        {
            get { return _Token; }
        }

        /// <summary>
        /// Initializes a new instance of the PELMEDEX.Windows.Forms.TokenItemClickEventArgs class.
        /// </summary>
        /// <param name="token"></param>
        public TokenItemClickEventArgs(TokenItem token)
        {
            _Token = token;
        }
    }
}
