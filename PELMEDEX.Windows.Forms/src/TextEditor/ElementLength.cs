namespace PELMEDEX.Windows.Forms.TextEditor
{
    /// <summary>
    /// Specifies the length of an element
    /// </summary>
    public enum ElementLength
    {
        /// <summary>
        /// Length used when an element of text is matched in the editor.
        /// </summary>
        Word,
        ToEndToken,
        ToEndOfLine
    }
}
