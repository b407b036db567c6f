using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;

using PELMEDEX.Properties;

namespace PELMEDEX.Configuration.Provider
{
    /// <summary>
    /// Creates the providers that a <see cref="ProviderConfigurationSection"/> of the program's
    /// configuration names, on first use, and gives the default one.
    /// </summary>
    public class ProviderRepository<T> where T : ProviderBase
    {
        #region Fields

        private readonly object m_Lock = new object();

        private string m_SectionName;

        private T m_Provider;

        private ProviderCollection<T> m_Providers;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderRepository{T}"/> class.
        /// </summary>
        /// <param name="sectionName">The name of the configuration section holding the providers.</param>
        public ProviderRepository(string sectionName)
        {
            m_SectionName = sectionName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the default provider.
        /// </summary>
        public T Provider
        {
            get
            {
                LoadProviders();
                return m_Provider;
            }
        }

        /// <summary>
        /// Gets every configured provider.
        /// </summary>
        public ProviderCollection<T> Providers
        {
            get
            {
                LoadProviders();
                return m_Providers;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates each configured provider and initializes it with its name and attributes. A
        /// failure leaves nothing loaded, so the next use tries again.
        /// </summary>
        private void LoadProviders()
        {
            lock (m_Lock)
            {
                if (m_Provider != null)
                {
                    return;
                }

                ProviderConfigurationSection section = ConfigurationManager.GetSection(m_SectionName) as ProviderConfigurationSection;
                if (section == null)
                {
                    throw new ConfigurationErrorsException(Resources.UnableToLoadSection);
                }

                ProviderCollection<T> providers = new ProviderCollection<T>();
                foreach (ProviderSettings settings in section.Providers)
                {
                    Type type = Type.GetType(settings.Type, true);
                    if (!typeof(T).IsAssignableFrom(type))
                    {
                        throw new ConfigurationErrorsException(string.Format(Resources.InvalidProviderType, typeof(T)));
                    }
                    T provider = (T) Activator.CreateInstance(type);
                    provider.Initialize(settings.Name, new NameValueCollection(settings.Parameters));
                    providers.Add(provider);
                }
                providers.SetReadOnly();

                T defaultProvider = providers[section.DefaultProvider];
                if (defaultProvider == null)
                {
                    throw new ConfigurationErrorsException(string.Format(Resources.UnableToLoadDefaultProvider, section.DefaultProvider, m_SectionName));
                }

                m_Providers = providers;
                m_Provider = defaultProvider;
            }
        }

        #endregion
    }
}
