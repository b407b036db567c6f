using System;
using System.ComponentModel;

using PELMEDEX;
using PELMEDEX.Measurement;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Encapsulates a star or asteroid.
	/// </summary>
	[SerializableAttribute()]
	public class AstronomicalObject : XmlSerializationBase
	{
		#region - Protected Class Members -

		private string m_ID = string.Empty;
		private string m_Name = string.Empty;
		private string m_Description = string.Empty;
		private PositionType m_PositionType;
		private AstronomicalObjectType m_AstronomicalObjectType;
		private string m_Constellation = string.Empty;
		private double m_Magnitude;
		private double m_Distance;
		private MetricLengthUnit m_DistanceUnit;
		private double m_Speed;
		/// <summary>
		/// Created here so Position is never null unless a caller sets it so.
		/// </summary>
		private Position m_Position = new Position();
		/// <summary>
		/// Kept as a string; nothing here parses or checks it.
		/// </summary>
		private string m_RepresentationColor;
		/// <summary>
		/// New objects are drawn 4 pixels across unless changed.
		/// </summary>
		private int m_DiameterInPixels = 4;

		#endregion

		#region - Public Properties -

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the ID.")]
		public string ID
		{
			get { return this.m_ID; }
			set { this.m_ID = value; }
		}
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		[DescriptionAttribute("Gets or sets the name.")]
		[CategoryAttribute("AstronomicalObject")]
		public string Name
		{
			get { return this.m_Name; }
			set { this.m_Name = value; }
		}
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the description.")]
		public string Description
		{
			get { return this.m_Description; }
			set { this.m_Description = value; }
		}
		/// <summary>
		/// Gets or sets the type of the position.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the type of the position.")]
		public PositionType PositionType
		{
			get { return this.m_PositionType; }
			set { this.m_PositionType = value; }
		}
		/// <summary>
		/// Gets or sets the type of the object.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the type of the object.")]
		public AstronomicalObjectType AstronomicalObjectType
		{
			get { return this.m_AstronomicalObjectType; }
			set { this.m_AstronomicalObjectType = value; }
		}
		/// <summary>
		/// Gets or sets the abbreviation of the constellation the object is in.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the abbreviation of the constellation the object is in.")]
		public string Constellation
		{
			get { return this.m_Constellation; }
			set { this.m_Constellation = value; }
		}
		/// <summary>
		/// Gets or sets the apparent magnitude.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the apparent magnitude.")]
		public double Magnitude
		{
			get { return this.m_Magnitude; }
			set { this.m_Magnitude = value; }
		}
		/// <summary>
		/// Gets or sets the distance, in DistanceUnit.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the distance, in DistanceUnit.")]
		public double Distance
		{
			get { return this.m_Distance; }
			set { this.m_Distance = value; }
		}
		/// <summary>
		/// Gets or sets the unit of the distance.
		/// </summary>
		[CategoryAttribute("AstronomicalObject")]
		[DescriptionAttribute("Gets or sets the unit of the distance.")]
		public MetricLengthUnit DistanceUnit
		{
			get { return this.m_DistanceUnit; }
			set { this.m_DistanceUnit = value; }
		}
		/// <summary>
		/// Gets or sets the speed of an orbiting object, in degrees of right ascension an hour.
		/// </summary>
		[DescriptionAttribute("Gets or sets the speed of an orbiting object, in degrees of right ascension an hour.")]
		[CategoryAttribute("AstronomicalObject")]
		public double Speed
		{
			get { return this.m_Speed; }
			set { this.m_Speed = value; }
		}
		/// <summary>
		/// Gets or sets the current position of the location of the object.
		/// </summary>
		[DescriptionAttribute("Gets or sets the current position of the location of the object.")]
		[CategoryAttribute("AstronomicalObject")]
		public Position Position
		{
			get { return this.m_Position; }
			set { this.m_Position = value; }
		}

		/// <summary>
		/// Gets or sets the color that represents this <see cref="AstronomicalObject"/>.
		/// </summary>
		[DescriptionAttribute("Gets or sets the color that represents this " + nameof(AstronomicalObject) + ".")]
		[CategoryAttribute(nameof(AstronomicalObject))]
		public string RepresentationColor
		{
			get { return this.m_RepresentationColor; }
			set { this.m_RepresentationColor = value; }
		}

		/// <summary>
		/// Gets or sets the diameter, in pixels, used to draw this object.
		/// </summary>
		public int DiameterInPixels
		{
			get { return this.m_DiameterInPixels; }
			set { this.m_DiameterInPixels = value; }
		}
		#endregion

		#region - Constructors -

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AstronomicalObject()
		{}
		/// <summary>
		/// Constructor which takes an ID.
		/// </summary>
		/// <param name="ID"></param>
		public AstronomicalObject( string ID )
		{
			// Throws for a null or empty ID; the default constructor and the ID setter make no
			// such check.
			Guard.ArgumentNotNullOrEmptyString(ID, "ID");

			this.m_ID = ID;
		}

		/// <summary>
		/// Constructor which takes an ID and a name.
		/// </summary>
		/// <param name="ID">ID to set.</param>
		/// <param name="name">Name to set.</param>
		public AstronomicalObject( string ID, string name ) : this(ID)
		{
			this.m_Name = name;
		}
		/// <summary>
		/// Constructor which takes an ID, a name and a representation color.
		/// </summary>
		/// <param name="ID"></param>
		/// <param name="name"></param>
		/// <param name="representationColor"></param>
		public AstronomicalObject(string ID, string name, string representationColor)
			: this(ID, name)
		{
			// Stored as given without checking.
			this.m_RepresentationColor = representationColor;
		}
		#endregion
	}
}
