using System;

using PELMEDEX.Collections;
using PELMEDEX.Xml.Serialization;

namespace PELMEDEX.ComponentModel.RecentItems
{
    /// <summary>
    /// Keeps the recently used items of every type, the most recent first, and saves them as XML.
    /// </summary>
    [Serializable]
    public class RecentItemManager : XmlSerializationBase
    {
        #region Fields

        private NotifyingList<RecentItem> m_Items = new NotifyingList<RecentItem>();

        #endregion

        #region Constructors

        public RecentItemManager()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the recent items, the most recent first. Its Modified event tells when
        /// they change.
        /// </summary>
        public NotifyingList<RecentItem> Items
        {
            get { return m_Items; }
            set { m_Items = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Puts the item first, removing an earlier entry of the same type and identifier.
        /// </summary>
        /// <param name="type">The item's type.</param>
        /// <param name="id">The identifier the item is opened by.</param>
        /// <param name="name">The name shown for the item.</param>
        public void Add(Type type, string id, string name)
        {
            RecentItem existing = m_Items.Find(delegate(RecentItem item)
            {
                return item.TypeName == type.FullName && item.ID == id;
            });
            if (existing != null)
            {
                m_Items.Remove(existing);
            }
            m_Items.Insert(0, new RecentItem(type.FullName, id, name));
        }

        #endregion
    }
}
