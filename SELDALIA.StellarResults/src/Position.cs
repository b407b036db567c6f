using System;
using System.ComponentModel;

using PELMEDEX;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Encapsulates the position.
	/// </summary>
	[SerializableAttribute()]
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Position : XmlSerializationBase
	{
		#region - Private Class Members -

		/// <summary>
		/// In degrees, as AstronomicalCalculations uses them with sidereal time and latitude.
		/// </summary>
		private double m_Declination;
		private double m_RightAscension;

		#endregion

		#region - Public Properties -

		/// <summary>
		/// Gets or sets the declination.
		/// </summary>
		[DescriptionAttribute("Gets or sets the declination.")]
		[CategoryAttribute("Position")]
		public double Declination
		{
			get { return this.m_Declination; }
			set { this.m_Declination = value; }
		}
		/// <summary>
		/// Gets or sets the right ascension.
		/// </summary>
		[DescriptionAttribute("Gets or sets the right ascension.")]
		[CategoryAttribute("Coordinates")]
		public double RightAscension
		{
			get { return this.m_RightAscension; }
			set { this.m_RightAscension = value; }
		}

		#endregion

		#region - Constructors -

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Position()
		{
		}
		/// <summary>
		/// A constructor which takes the right ascension and declination.
		/// </summary>
		/// <param name="rightAscension"></param>
		/// <param name="declination"></param>
		public Position(double rightAscension, double declination)
		{
			this.m_Declination = declination;
			this.m_RightAscension = rightAscension;
		}

		#endregion

		#region - Public Methods -

		/// <summary>
		/// Gets a string representation.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Right ascension is written first, in the order the two-argument constructor takes.
			return string.Format("{0}, {1}", this.m_RightAscension, this.m_Declination);
		}

		#endregion

	}
}
