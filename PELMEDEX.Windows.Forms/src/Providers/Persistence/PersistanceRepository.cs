/*
 * Exposes one static entry point to the persistence providers, forwarding Provider and Providers
 * to a single ProviderRepository created with the name "persistenceConfiguration".
 */
using PELMEDEX.Configuration.Provider;
using PELMEDEX.Logging;
using System.Windows.Forms;


namespace PELMEDEX.Windows.Forms.Providers.Persistence
{
    /// <summary>
    /// Manages access to the various data access providers and their configuration.
    /// </summary>
    public static class PersistanceRepository
    {
        #region Fields
        /// <summary>
        /// Created once when the class is first used; StatePersistenceProperties reaches the active
        /// provider through Provider on every load and save.
        /// </summary>
        private static ProviderRepository<PersistenceProviderBase> m_ProviderRepository = new ProviderRepository<PersistenceProviderBase>("persistenceConfiguration");
        #endregion

        #region Properties

        public static PersistenceProviderBase Provider
        {
            get { return m_ProviderRepository.Provider; }
        }

        public static ProviderCollection<PersistenceProviderBase> Providers
        {

            get { return m_ProviderRepository.Providers; }
        }
        #endregion
    }
}
