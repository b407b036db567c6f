using System.Configuration.Provider;

namespace PELMEDEX.Configuration.Provider
{
    /// <summary>
    /// The providers of one kind, by name.
    /// </summary>
    public class ProviderCollection<T> : ProviderCollection where T : ProviderBase
    {
        /// <summary>
        /// Gets the provider of that name, or null.
        /// </summary>
        public new T this[string name]
        {
            get { return (T) base[name]; }
        }
    }
}
