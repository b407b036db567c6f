using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using PELMEDEX.Logging;
using PELMEDEX.Configuration.Provider;

namespace PELMEDEX.Windows.Forms.Providers.Persistence
{
    /// <summary>
    /// Abstract class defining the persistence provider contract.
    /// </summary>
    public abstract class PersistenceProviderBase : ProviderBase,IPersistenceProvider
    {
        /// <summary>
        /// This field is static and shared by every provider, so all providers trace under this one
        /// topic.
        /// </summary>
        protected static String m_TraceTopic = "PersistenceProvider";
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceProviderBase"/> class.
        /// </summary>
        public PersistenceProviderBase()
        {
        }
        #endregion

        #region IPersistenceProvider Implementation

        /// <summary>
        /// Initializes the provider.
        /// </summary>
        /// <param name="name">The friendly name of the provider.</param>
        /// <param name="config">A collection of the name/value pairs representing the provider-specific attributes specified in the configuration for this provider.</param>
        /// <remarks>
        /// The Initialize method is called immediately after the provider is instantiated using the <see cref="System.Activator"/>.
        /// It is intended to allow the provider to initialize any state in the provider instance that a constructor would ordinarily do, 
        /// such as private data fields.
        /// </remarks>
        public override void Initialize(string name, NameValueCollection config)
        {
            using (MethodTrace trace = new MethodTrace(m_TraceTopic, "PersistenceProviderBase.Initialize"))
            {
                // A missing name or description gets a fallback before base.Initialize, which
                // receives the adjusted values.
                if (string.IsNullOrEmpty(name))
                {
                    name = "UnknownPersistanceProvider";
                }
                // config must not be null. A configured, non-empty description is kept.
                if (string.IsNullOrEmpty(config["description"]))
                {
                    config.Add("description", "Unknown persistence provider");
                }
                // An empty or missing "path" keeps the default that the subclass constructor set.
                string sPath = config["path"];
                if (!String.IsNullOrEmpty(sPath))
                {
                    m_Path = sPath;
                }
                trace.TraceNote("Using persistance provider: name = '{0}', description = '{1}', path = '{2}'.", name, config["description"], m_Path);

                base.Initialize(name, config);
            }

        }
        #endregion

        #region IPersistenceProvider Implementation
        /// <summary>
        /// The initializer runs before any constructor body, so derived constructors always see an
        /// empty string here and put their default in place.
        /// </summary>
        protected string m_Path = String.Empty;
        public abstract bool LoadState(String parentName,ref StatePersistenceData data);
        public abstract void SaveState(String parentName ,StatePersistenceData data);
        #endregion
    }
}
