namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// One entry of a tokenized text box: its text, the object it stands for (Tag) and the
    /// inclusive character positions it spans in the box's text. Two tokens are equal when their
    /// texts are, so a cached token matches the same text wherever it stands.
    /// </summary>
    public class TokenItem
    {
        #region Fields

        private string _Text;
        private object _Tag;
        private int _StartPosition;
        private int _EndPosition;

        #endregion

        #region Initializers

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenItem"/> class that has no position yet.
        /// </summary>
        /// <param name="text">The token text.</param>
        /// <param name="tag">The object the token stands for.</param>
        public TokenItem(string text, object tag)
        {
            _Text = text;
            _Tag = tag;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenItem"/> class.
        /// </summary>
        /// <param name="startPosition">The index of the first character.</param>
        /// <param name="endPosition">The index of the last character.</param>
        /// <param name="text">The token text.</param>
        public TokenItem(int startPosition, int endPosition, string text)
            : this(startPosition, endPosition, text, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenItem"/> class.
        /// </summary>
        /// <param name="startPosition">The index of the first character.</param>
        /// <param name="endPosition">The index of the last character.</param>
        /// <param name="text">The token text.</param>
        /// <param name="tag">The object the token stands for.</param>
        public TokenItem(int startPosition, int endPosition, string text, object tag)
            : this(text, tag)
        {
            _StartPosition = startPosition;
            _EndPosition = endPosition;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the token text.
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Gets or sets the object the token stands for; null for plain text.
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        /// <summary>
        /// Gets or sets the index of the token's first character.
        /// </summary>
        public int StartPosition
        {
            get { return _StartPosition; }
            set { _StartPosition = value; }
        }

        /// <summary>
        /// Gets or sets the index of the token's last character.
        /// </summary>
        public int EndPosition
        {
            get { return _EndPosition; }
            set { _EndPosition = value; }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Tokens are equal when their texts are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TokenItem other = obj as TokenItem;
            return other != null && string.Equals(_Text, other._Text);
        }

        /// <summary>
        /// Returns the hash code of the text.
        /// </summary>
        public override int GetHashCode()
        {
            return _Text == null ? 0 : _Text.GetHashCode();
        }

        #endregion
    }
}
