using System;
using System.ComponentModel;

using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults
{
    /// <summary>Altitude, azimuth position.</summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Altazimuth : XmlSerializationBase, IComparable<Altazimuth>
    {
		// private
		private double m_Altitude;
        private double m_Azimuth;

		/// <summary>Gets or sets the altitude.</summary>
        [Description("Gets or sets the altitude.")]
        [Category("Altazimuth")]
        public double Altitude
        {
            get
            {
                return m_Altitude;
            }
            set
            {
                m_Altitude = value;
            }
        }

		/// <summary>Gets or sets the azimuth.</summary>
        [Description("Gets or sets the azimuth.")]
        [Category("Altazimuth")]
        public double Azimuth
        {
            get
            {
                return m_Azimuth;
            }
            set
            {
                m_Azimuth = value;
            }
        }

		/// <summary>Initializes a new instance of the <see cref="Altazimuth"/> class.</summary>
        public Altazimuth()
        {
        }

		/// <summary>Initializes a new instance of the <see cref="Altazimuth"/> class.</summary>
        /// <param name="altitude">The altitude.</param>
        /// <param name="azimuth">The azimuth.</param>
        public Altazimuth(double altitude, double azimuth)
        {
            m_Altitude = altitude;
            m_Azimuth = azimuth;
        }

		/// <summary>Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.</summary>
		/// <returns>A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.</returns>
        public override string ToString()
        {
            // The format uses the current culture, so the decimal separator in the text can change
            // between machines.
            return string.Format("{0}, {1}", m_Altitude, m_Azimuth);
        }

		/// <summary>Compares this position with another by azimuth.</summary>
		/// <param name="other">The other.</param>
		/// <returns>Zero if both altitude and azimuth are equal; otherwise the azimuth comparison.</returns>
        public int CompareTo(Altazimuth other)
        {
        	// Altitude only decides equality. Two positions with the same azimuth but different
        	// altitudes compare as 0, so sorting by this method orders positions by azimuth alone.
        	int altDif, azDif;
			
			// Other must be non-null, since it is dereferenced here.
			altDif = Altitude.CompareTo(other.Altitude);
			azDif = Azimuth.CompareTo(other.Azimuth);
        	
			if(altDif == 0 && azDif == 0)
				return 0;
			
			return azDif;
        }
    }
}
