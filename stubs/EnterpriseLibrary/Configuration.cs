// Stand-in for the Enterprise Library configuration block (outside code that can't be had here):
// the configuration source reads the sections of the program's .config through
// System.Configuration, and the base classes give named elements and their collections.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Gives the configuration sections by name.
    /// </summary>
    public interface IConfigurationSource
    {
        ConfigurationSection GetSection(string sectionName);
    }

    /// <summary>
    /// The configuration source of the program's own .config file.
    /// </summary>
    internal class SystemConfigurationSource : IConfigurationSource
    {
        /// <summary>
        /// Returns the section, or null when the .config declares none of that name.
        /// </summary>
        public ConfigurationSection GetSection(string sectionName)
        {
            return ConfigurationManager.GetSection(sectionName) as ConfigurationSection;
        }
    }

    /// <summary>
    /// Creates the configuration source the program uses.
    /// </summary>
    public static class ConfigurationSourceFactory
    {
        public static IConfigurationSource Create()
        {
            return new SystemConfigurationSource();
        }
    }

    /// <summary>
    /// Base of the configuration sections.
    /// </summary>
    public class SerializableConfigurationSection : ConfigurationSection
    {
    }

    /// <summary>
    /// A configuration element keyed by its "name" attribute.
    /// </summary>
    public class NamedConfigurationElement : ConfigurationElement
    {
        private const string nameProperty = "name";

        [ConfigurationProperty(nameProperty, IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string) this[nameProperty]; }
            set { this[nameProperty] = value; }
        }
    }

    /// <summary>
    /// The add/remove/clear collection of named elements.
    /// </summary>
    public class NamedElementCollection<T> : ConfigurationElementCollection, IEnumerable<T>
        where T : NamedConfigurationElement, new()
    {
        /// <summary>
        /// Returns the element of that name, or null.
        /// </summary>
        public T Get(string name)
        {
            return (T) BaseGet(name);
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (T element in (System.Collections.IEnumerable) this)
            {
                yield return element;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((T) element).Name;
        }
    }

    /// <summary>
    /// Names the configuration element class that describes the class it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        private Type m_ConfigurationType;

        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            m_ConfigurationType = configurationType;
        }

        public Type ConfigurationType
        {
            get { return m_ConfigurationType; }
        }
    }
}
