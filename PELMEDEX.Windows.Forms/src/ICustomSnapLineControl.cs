using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// A control whose designer snap lines are taken from one of its child controls rather than
    /// from the control itself.
    /// </summary>
    public interface ICustomSnapLineControl
    {
        /// <summary>
        /// Gets the child control that the snap lines align to.
        /// </summary>
        Control SnapLineControl { get; }
    }
}
