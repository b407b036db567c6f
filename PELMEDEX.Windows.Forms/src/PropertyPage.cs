using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Contains user settings.
    /// </summary>
    public partial class PropertyPage : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the PELMEDEX.Windows.Forms.PropertyPage class.
        /// </summary>
        public PropertyPage()
        {
            // ConfigurationForm calls OnHelp on the page last shown by ChangePage when help is
            // requested. By default nothing happens.
            InitializeComponent();
        }

        /// <summary>
        /// Called when the user clicks the help button and this propety 
        /// page is current.  The default implementation has no result but
        /// child classes could provide help information in someway.
        /// </summary>
        public virtual void OnHelp()
        {
        }
    }
}
