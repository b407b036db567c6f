using System;
using System.ComponentModel;

using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults
{
    /// <summary>Represents a reading taken at a single moment in time.</summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Reading : XmlSerializationBase
    {
		// private
		private DateTime m_DateTime;
		private Altazimuth m_CurrentAltazimuth;
		private Altazimuth m_NeededAltazimuth;
		private AstronomicalObject m_AstronomicalObject;
		private Position m_Position;
		private bool m_Visible;

        /// <summary>Gets or sets the date time.</summary>
        public DateTime DateTime
        {
            get
            {
                return m_DateTime;
            }
            set
            {
                m_DateTime = value;
            }
        }

        /// <summary>Gets or sets the current altazimuth.</summary>
        public Altazimuth CurrentAltazimuth
        {
            get
            {
                return m_CurrentAltazimuth;
            }
            set
            {
                m_CurrentAltazimuth = value;
            }
        }

        /// <summary>Gets or sets the needed altazimuth.</summary>
        public Altazimuth NeededAltazimuth
        {
            get
            {
                return m_NeededAltazimuth;
            }
            set
            {
                m_NeededAltazimuth = value;
            }
        }

        /// <summary>Gets or sets the astronomical object.</summary>
        public AstronomicalObject AstronomicalObject
        {
            get
            {
                return m_AstronomicalObject;
            }
            set
            {
                m_AstronomicalObject = value;
            }
        }

        /// <summary>Gets or sets the position.</summary>
        public Position Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }

        /// <summary>Gets or sets a value indicating whether the target position is visible.</summary>
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="Reading"/> class.</summary>
        public Reading()
        {
        }

		/// <summary>Initializes a new instance of the <see cref="Reading"/> class.</summary>
		/// <param name="dateTime">The date time.</param>
		/// <param name="neededAltazimuth">The needed altazimuth.</param>
		/// <param name="astronomicalObject">The astronomical object.</param>
		/// <param name="position">The position.</param>
		/// <param name="visible">if set to <c>true</c> [visible].</param>
        public Reading(DateTime dateTime, Altazimuth neededAltazimuth, AstronomicalObject astronomicalObject, Position position, bool visible) : this()
        {
			m_DateTime = dateTime;
			m_NeededAltazimuth = neededAltazimuth;
			m_AstronomicalObject = astronomicalObject;
			m_Position = position;
			m_Visible = visible;
        }

		/// <summary>Initializes a new instance of the <see cref="Reading"/> class.</summary>
		/// <param name="dateTime">The date time.</param>
		/// <param name="currentAltazimuth">The current altazimuth.</param>
		/// <param name="neededAltazimuth">The needed altazimuth.</param>
		/// <param name="astronomicalObject">The astronomical object.</param>
		/// <param name="position">The position.</param>
		/// <param name="visible">if set to <c>true</c> [visible].</param>
        public Reading(DateTime dateTime, Altazimuth currentAltazimuth, Altazimuth neededAltazimuth, AstronomicalObject astronomicalObject, Position position, bool visible) :
			this(dateTime, neededAltazimuth, astronomicalObject, position, visible)
        {
			m_CurrentAltazimuth = currentAltazimuth;
        }        
    }
}
