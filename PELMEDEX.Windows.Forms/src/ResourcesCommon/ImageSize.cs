namespace PELMEDEX.ResourcesCommon.Enumerated
{
    /// <summary>
    /// The four logical image sizes: 16, 24, 32 and 48 pixels square.
    /// </summary>
    public enum ImageSize
    {
        Small,
        Medium,
        Large,
        ExtraLarge
    }
}
