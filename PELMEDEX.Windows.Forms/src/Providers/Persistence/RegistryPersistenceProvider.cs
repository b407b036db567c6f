using System;
using PELMEDEX.Configuration.Provider;
using PELMEDEX.Logging;

namespace PELMEDEX.Windows.Forms.Providers.Persistence
{
    /// <summary>
    /// Implementation of Persistence provider which stores data in Registry
    /// </summary>
    public class RegistryPersistenceProvider : PersistenceProviderBase 
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryPersistenceProvider"/> class.
        /// </summary>
        public RegistryPersistenceProvider()
        {
            // m_Path is always empty at this point because the base initializer has just run, so
            // this always sets the default.
            if(string.IsNullOrEmpty(m_Path))
            {
                m_Path = "StatePersistence";
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryPersistenceProvider"/> class.
        /// </summary>
        /// <param name="path">Path in registry where data will be stored.</param>
        public RegistryPersistenceProvider(string path) : this()
        {
            // This replaces the default from the parameterless constructor with whatever is
            // passed, null or empty included.
            m_Path = path;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Loads the state of the window from the state persistance manager. 
        /// The state may not be saved in components(controls). This method must be 
        /// called before the window has initialized.
        /// </summary>
        public override bool LoadState(string parentName,ref StatePersistenceData data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Saves the state.
        /// </summary>
        public override void SaveState(string parentName,StatePersistenceData data)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
