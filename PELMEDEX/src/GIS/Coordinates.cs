/*
 * Holds one latitude and longitude pair in decimal degrees, with settable parts and an invariant
 * text form.
 */
using System;
using System.Globalization;

namespace PELMEDEX.GIS
{
    /// <summary>
    /// A place on the Earth as latitude and longitude in decimal degrees.
    /// </summary>
    [Serializable]
    public class Coordinates
    {
        private double m_Latitude;
        private double m_Longitude;

        public Coordinates()
        {
        }

        public Coordinates(double latitude, double longitude)
        {
            m_Latitude = latitude;
            m_Longitude = longitude;
        }

        public double Latitude
        {
            get { return m_Latitude; }
            set { m_Latitude = value; }
        }

        public double Longitude
        {
            get { return m_Longitude; }
            set { m_Longitude = value; }
        }

        public override string ToString()
        {
            // The invariant culture keeps the decimal point a dot, so 45.5 and -122.25 print as
            // "45.5, -122.25" in any locale, and the comma only separates the two parts.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", m_Latitude, m_Longitude);
        }
    }
}
