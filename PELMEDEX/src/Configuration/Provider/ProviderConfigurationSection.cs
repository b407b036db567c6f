using System.Configuration;

namespace PELMEDEX.Configuration.Provider
{
    /// <summary>
    /// A configuration section that names providers by name and type, each with its own
    /// attributes, and the default one, e.g.
    /// <code>
    /// &lt;persistenceConfiguration defaultProvider="Xml"&gt;
    ///   &lt;providers&gt;
    ///     &lt;add name="Xml" type="Namespace.XmlProvider, Assembly" path="state.xml" /&gt;
    ///   &lt;/providers&gt;
    /// &lt;/persistenceConfiguration&gt;
    /// </code>
    /// </summary>
    public class ProviderConfigurationSection : ConfigurationSection
    {
        private const string providersProperty = "providers";
        private const string defaultProviderProperty = "defaultProvider";

        [ConfigurationProperty(providersProperty)]
        public ProviderSettingsCollection Providers
        {
            get { return (ProviderSettingsCollection) base[providersProperty]; }
        }

        [ConfigurationProperty(defaultProviderProperty, IsRequired = true)]
        public string DefaultProvider
        {
            get { return (string) base[defaultProviderProperty]; }
            set { base[defaultProviderProperty] = value; }
        }
    }
}
