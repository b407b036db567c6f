namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// A property provider whose settings are checked before they are committed.
    /// </summary>
    public interface IPropertyPageValidator
    {
        /// <summary>
        /// Returns true when the page's settings may be committed.
        /// </summary>
        bool PropertySettingsValid();
    }
}
