namespace PELMEDEX.Windows.Forms.TextEditor
{
    /// <summary>
    /// Defines behavior for objects that allow for undo/redo operations.
    /// </summary>
    public interface ICanUndoRedo
    {
        /// <summary>
        /// Gets or sets the maximum number of items allowed in the undo stack.
        /// </summary>
        int MaxUndoHistoryItems { get; set; }
        /// <summary>
        /// Gets a flag indicating if there are items on the undo stack.
        /// </summary>
        bool CanUndo { get; }
        /// <summary>
        /// Gets a flag indicating if there are items on the redo stack.
        /// </summary>
        bool CanRedo { get; }
        /// <summary>
        /// Performs the last undo operation.
        /// </summary>
        void Undo();
        /// <summary>
        /// Performs the last redo operation.
        /// </summary>
        void Redo();
    }
}
