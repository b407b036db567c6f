namespace PELMEDEX.Windows.Forms.TextEditor
{
    /// <summary>
    /// Indicates if and how recognition of elements is performed in text.
    /// </summary>
    public enum ElementRecognition
    {
        /// <summary>
        /// Text is recognized only if it is a whole word.
        /// </summary>
        WholeWord,
        /// <summary>
        /// Text is recognized if it is a whole word or if it begins a word.
        /// </summary>
        StartsWith,
        /// <summary>
        /// Text is recognized if it is a whole word, if it begins a word, 
        /// or if it is contained in a word.
        /// </summary>
        Contains
    }
}
