using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PELMEDEX.Windows.Forms.Providers.Persistence;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Remembers where its Parent form stood, how big it was and whether it was maximized, and
    /// puts it back there when the form loads again. The state is kept by the persistence
    /// provider that the "persistenceConfiguration" section names.
    /// </summary>
    public class RealPosition : Component
    {
        #region Private Members
        private Form m_Parent;
        private StatePersistenceProperties m_PersistenceProperties;
        #endregion Private Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RealPosition"/> class, owned by the given
        /// container.
        /// </summary>
        public RealPosition(IContainer container)
        {
            container.Add(this);
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The form whose position is kept.
        /// </summary>
        public Form Parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent != null)
                {
                    m_Parent.Load -= new EventHandler(m_Parent_Load);
                    m_Parent.FormClosed -= new FormClosedEventHandler(m_Parent_FormClosed);
                }
                m_Parent = value;
                if (m_Parent != null)
                {
                    m_Parent.Load += new EventHandler(m_Parent_Load);
                    m_Parent.FormClosed += new FormClosedEventHandler(m_Parent_FormClosed);
                }
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Sets whether the form's position is restored; the state is stored under the form's
        /// Name, so call this once the Name is set.
        /// </summary>
        public void SetRestoreLocation(Form form, bool restoreLocation)
        {
            m_PersistenceProperties = new StatePersistenceProperties(form);
            m_PersistenceProperties.ParentFormName = form.Name;
            m_PersistenceProperties.RestoreLocation = restoreLocation;
        }
        #endregion Public Methods

        #region Private Methods
        private void m_Parent_Load(object sender, EventArgs e)
        {
            if (m_PersistenceProperties != null && m_PersistenceProperties.RestoreLocation && m_PersistenceProperties.IsPersisted)
            {
                FormPersistenceData data = (FormPersistenceData)m_PersistenceProperties.StateData;
                m_Parent.StartPosition = FormStartPosition.Manual;
                m_Parent.Bounds = new Rectangle(data.PositionLeft, data.PositionTop, data.Width, data.Height);
                m_Parent.WindowState = (FormWindowState)data.FormWindowState;
            }
        }

        private void m_Parent_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_PersistenceProperties != null && m_PersistenceProperties.RestoreLocation)
            {
                // A maximized or minimized form keeps the bounds it had before; a minimized one
                // reopens in its normal state.
                FormPersistenceData data = (FormPersistenceData)m_PersistenceProperties.StateData;
                Rectangle bounds = m_Parent.WindowState == FormWindowState.Normal ? m_Parent.Bounds : m_Parent.RestoreBounds;
                data.PositionLeft = bounds.Left;
                data.PositionTop = bounds.Top;
                data.Width = bounds.Width;
                data.Height = bounds.Height;
                data.FormWindowState = (int)(m_Parent.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : m_Parent.WindowState);
                m_PersistenceProperties.SaveStateData();
            }
        }
        #endregion Private Methods
    }
}
