using System;
using System.ComponentModel;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults
{
	/// <summary>Base class for objects that have an identity.</summary>
    [Serializable]
    public abstract class Identifiable : XmlSerializationBase
    {
        /// <summary>The unique identifier.</summary>
        protected string m_ID = string.Empty;

        /// <summary>The name.</summary>
        protected string m_Name = string.Empty;

        /// <summary>The description.</summary>
        protected string m_Description = string.Empty;

		/// <summary>Initializes a new instance of the <see cref="Identifiable"/> class.</summary>
        protected Identifiable()
        {
        }

		/// <summary>Gets or sets the unique identifier.</summary>
        [Category("Identification")]
        [Description("Gets or sets the unique identifier.")]
        public string ID 
		{ 
			get
			{
				return m_ID;
			}
			set
			{
				m_ID = value;
			}
		}

		/// <summary>Gets or sets the name.</summary>
        [Description("Gets or sets the name.")]
        [Category("Identification")]
        public string Name 
		{ 
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

        /// <summary>Gets or sets the description.</summary>
        [Description("Gets or sets the description.")]
        [Category("Identification")]
        public string Description 
		{ 
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}
    }
}
