namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    /// <summary>
    /// An owner that can name a new child so that the name is not yet taken among its children;
    /// the collection editors ask it when they create an item or subitem.
    /// </summary>
    public interface ISupportUniqueName
    {
        /// <summary>
        /// Gets a name that no child of this owner carries yet.
        /// </summary>
        string GetUniqueName();
    }
}
