using System;

namespace PELMEDEX.ComponentModel.RecentItems
{
    /// <summary>
    /// One recently used item: the full name of its type, its identifier (e.g. a file path) and
    /// the name shown for it.
    /// </summary>
    [Serializable]
    public class RecentItem
    {
        #region Fields

        private string m_TypeName = string.Empty;

        private string m_ID = string.Empty;

        private string m_Name = string.Empty;

        #endregion

        #region Constructors

        public RecentItem()
        {
        }

        public RecentItem(string typeName, string id, string name)
        {
            m_TypeName = typeName;
            m_ID = id;
            m_Name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the full name of the item's type.
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        /// <summary>
        /// Gets or sets the identifier the item is opened by.
        /// </summary>
        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Gets or sets the name shown for the item.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #endregion

        public override string ToString()
        {
            return m_Name;
        }
    }
}
