using System.Drawing;

namespace PELMEDEX.ResourcesCommon
{
    /// <summary>
    /// Holds one picture as an icon and an image, each also prepared at 16, 24, 32 and 48 pixels.
    /// </summary>
    public interface IImageContainer
    {
        Icon Icon { get; }
        Icon Icon16 { get; }
        Icon Icon24 { get; }
        Icon Icon32 { get; }
        Icon Icon48 { get; }
        Image Image { get; }
        Image Image16 { get; }
        Image Image24 { get; }
        Image Image32 { get; }
        Image Image48 { get; }
    }
}
