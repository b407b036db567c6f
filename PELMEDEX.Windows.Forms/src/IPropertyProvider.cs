using System.Collections.Generic;
using System.Drawing;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// One node of the settings tree in a ConfigurationForm: the page it shows and the nodes
    /// below it.
    /// </summary>
    public interface IPropertyProvider
    {
        /// <summary>
        /// Gets the text shown for the node.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the node's image, or null for none.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Gets the providers shown below this one.
        /// </summary>
        IEnumerable<IPropertyProvider> Children { get; }

        /// <summary>
        /// Gets the page shown when the node is selected.
        /// </summary>
        PropertyPage Page { get; }

        /// <summary>
        /// Stores the settings edited on the page; called when the user accepts the form.
        /// </summary>
        void CommitChanges();
    }
}
