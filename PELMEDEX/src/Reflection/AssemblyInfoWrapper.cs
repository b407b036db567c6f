using System;
using System.Xml.Serialization;
using System.Reflection;

using PELMEDEX.Xml.Serialization;

namespace PELMEDEX.Reflection
{
    /// <summary>
    /// A wrapper for <see cref="Assembly"/> information.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use this class as an easy place to get <see cref="Assembly"/> reference information.
    /// </para>
    /// <para>
    /// This class inherits from <see cref="XmlSerializationBase"/>.
    /// </para>
    /// </remarks>
    public sealed class AssemblyInfoWrapper : XmlSerializationBase
    {
        // Member variables
        private string m_Name = String.Empty;
        /// <summary>
        /// The fields start as empty strings and an empty Version, so a wrapper with no assembly
        /// still serializes without nulls.
        /// </summary>
        private Version m_Version = new Version();
        private string m_Description = String.Empty;
        private string m_Copyright = String.Empty;
        private string m_Company = String.Empty;
        private string m_Product = String.Empty;
        private string m_Title = String.Empty;
        private string m_FileVersion = String.Empty;
        private string m_Configuration = String.Empty;
        private string m_Culture = String.Empty;
        private string m_Trademark = String.Empty;
        /// <summary>
        /// References stays null until an assembly is set.
        /// </summary>
        private AssemblyName[] m_References;

        private Assembly m_Assembly;

        /// <summary>
        /// Gets or sets the assembly <see cref="Name"/>.
        /// </summary>
        /// <value>The assembly <see cref="Name"/>.</value>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Version"/>.
        /// </summary>
        /// <value>The assembly <see cref="Version"/>.</value>
        public Version Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Description"/>.
        /// </summary>
        /// <value>The assembly <see cref="Description"/>.</value>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Copyright"/>.
        /// </summary>
        /// <value>The assembly <see cref="Copyright"/>.</value>
        public string Copyright
        {
            get { return m_Copyright; }
            set { m_Copyright = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Company"/>.
        /// </summary>
        /// <value>The assembly <see cref="Company"/>.</value>
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Product"/>.
        /// </summary>
        /// <value>The assembly <see cref="Product"/>.</value>
        public string Product
        {
            get { return m_Product; }
            set { m_Product = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Title"/>.
        /// </summary>
        /// <value>The assembly <see cref="Title"/>.</value>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="FileVersion"/>.
        /// </summary>
        /// <value>The assembly <see cref="FileVersion"/>.</value>
        public string FileVersion
        {
            get { return m_FileVersion; }
            set { m_FileVersion = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Configuration"/>.
        /// </summary>
        /// <value>The assembly <see cref="Configuration"/>.</value>
        public string Configuration
        {
            get { return m_Configuration; }
            set { m_Configuration = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Culture"/>.
        /// </summary>
        /// <value>The assembly <see cref="Culture"/>.</value>
        public string Culture
        {
            get { return m_Culture; }
            set { m_Culture = value; }
        }

        /// <summary>
        /// Gets or sets the assembly <see cref="Trademark"/>.
        /// </summary>
        /// <value>The assembly <see cref="Trademark"/>.</value>
        public string Trademark
        {
            get { return m_Trademark; }
            set { m_Trademark = value; }
        }

        /// <summary>
        /// Gets the assembly <see cref="References"/> list.
        /// </summary>
        /// <value>The assembly <see cref="References"/>.</value>
        public AssemblyName[] References
        {
            get { return m_References; }
            set { m_References = value; }
        }

        /// <summary>
        /// Gets or sets the system <see cref="Assembly"/> to wrap.
        /// </summary>
        /// <value>The system <see cref="Assembly"/>.</value>
        public Assembly Assembly
        {
            get { return m_Assembly; }
            set
            {
                // The data is reloaded only when a different Assembly is set; setting the same one
                // again keeps any values changed by hand.
                if (m_Assembly != value)
                {
                    m_Assembly = value;
                    GetAssemblyInfo();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyInfoWrapper"/> class.
        /// </summary>
        public AssemblyInfoWrapper() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyInfoWrapper"/> class.
        /// </summary>
        /// <param name="assemblyFile">The path of the assembly file to load into the wrapper.</param>
        public AssemblyInfoWrapper(string assemblyFile) :
            this(Assembly.LoadFrom(assemblyFile)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyInfoWrapper"/> class.
        /// </summary>
        /// <param name="assembly">The reflected assembly to load into the wrapper.</param>
        public AssemblyInfoWrapper(Assembly assembly)
        {
            // Going through the property setter fills the fields from the assembly's attributes.
            Assembly = assembly;
        }

        /// <summary>
        /// Loads wrapper information from the <see cref="Assembly"/> object.
        /// </summary>
        private void GetAssemblyInfo()
        {
            // Find the proper string for Title
            object[] Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), true);
            // When an attribute is missing, the field keeps its previous value, which can be one
            // read from an earlier assembly.
            if (Attributes.Length > 0)
            {
                m_Title = ((AssemblyTitleAttribute)Attributes[0]).Title;
            }

            // Find the proper string for Product
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Product = ((AssemblyProductAttribute)Attributes[0]).Product;
            }

            // Get Version
            // The version comes from the assembly name, not from a version attribute.
            m_Version = m_Assembly.GetName().Version;

            // Find the right String for Copyright
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Copyright = ((AssemblyCopyrightAttribute)Attributes[0]).Copyright;
            }

            // Find the right String for Company
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Company = ((AssemblyCompanyAttribute)Attributes[0]).Company;
            }

            // Find the right String for Description
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Description = ((AssemblyDescriptionAttribute)Attributes[0]).Description;
            }

            // Find the right string for the Culture
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyCultureAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Culture = ((AssemblyCultureAttribute)Attributes[0]).Culture;
            }

            // Find the right string for the Trademark
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Trademark = ((AssemblyTrademarkAttribute)Attributes[0]).Trademark;
            }

            // Find the right string for the FileVersion
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
            if (Attributes.Length > 0)
            {
                m_FileVersion = ((AssemblyFileVersionAttribute)Attributes[0]).Version;
            }

            // Find the right string for the Configuration
            Attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), true);
            if (Attributes.Length > 0)
            {
                m_Configuration = ((AssemblyConfigurationAttribute)Attributes[0]).Configuration;
            }

            // Get the references
            m_References = m_Assembly.GetReferencedAssemblies();
        }
    }
}
