namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Marks a window that holds property pages, such as the ConfigurationForm.
    /// </summary>
    public interface IPropertyContainer
    {
    }
}
