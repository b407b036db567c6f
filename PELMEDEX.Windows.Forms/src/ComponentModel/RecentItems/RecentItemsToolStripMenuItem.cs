using System;
using System.ComponentModel;
using System.Windows.Forms;

using PELMEDEX.Windows.Forms;

namespace PELMEDEX.ComponentModel.RecentItems
{
    /// <summary>
    /// A menu item whose sub-items are the RecentItemManager's items of one type, the most recent
    /// first; clicking one raises RecentItemSelected with its item.
    /// </summary>
    public class RecentItemsToolStripMenuItem : ToolStripMenuItem
    {
        #region Private Members
        private RecentItemManager m_RecentItemManager;
        private string m_RecentItemsTypeName = string.Empty;
        #endregion Private Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RecentItemsToolStripMenuItem"/> class,
        /// owned by the given container.
        /// </summary>
        public RecentItemsToolStripMenuItem(IContainer container, string text)
            : base(text)
        {
            container.Add(this);
            Enabled = false;
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// Raised when one of the recent items is clicked.
        /// </summary>
        public event EventHandler<EventArgs<RecentItem>> RecentItemSelected;
        #endregion Events

        #region Public Properties
        /// <summary>
        /// The full name of the type whose recent items are listed.
        /// </summary>
        public string RecentItemsTypeName
        {
            get { return m_RecentItemsTypeName; }
            set
            {
                m_RecentItemsTypeName = value;
                UpdateItems();
            }
        }

        /// <summary>
        /// The manager whose items are listed; the list follows its changes.
        /// </summary>
        public RecentItemManager RecentItemManager
        {
            get { return m_RecentItemManager; }
            set
            {
                if (m_RecentItemManager != null)
                {
                    m_RecentItemManager.Items.Modified -= new EventHandler(Items_Modified);
                }
                m_RecentItemManager = value;
                if (m_RecentItemManager != null)
                {
                    m_RecentItemManager.Items.Modified += new EventHandler(Items_Modified);
                }
                UpdateItems();
            }
        }
        #endregion Public Properties

        #region Private Methods
        private void UpdateItems()
        {
            DropDownItems.Clear();
            if (m_RecentItemManager != null)
            {
                foreach (RecentItem recentItem in m_RecentItemManager.Items)
                {
                    if (recentItem.TypeName == m_RecentItemsTypeName)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(recentItem.Name);
                        item.Tag = recentItem;
                        item.Click += new EventHandler(item_Click);
                        DropDownItems.Add(item);
                    }
                }
            }
            Enabled = DropDownItems.Count > 0;
        }

        private void Items_Modified(object sender, EventArgs e)
        {
            UpdateItems();
        }

        private void item_Click(object sender, EventArgs e)
        {
            EventsHelper.Raise(RecentItemSelected, this, new EventArgs<RecentItem>((RecentItem)((ToolStripItem)sender).Tag));
        }
        #endregion Private Methods
    }
}
