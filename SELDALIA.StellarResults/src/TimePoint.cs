using System;
using System.ComponentModel;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Encapsulates an observation of an astronomical object at a point in time.
	/// </summary>
	public class TimePoint
	{
		#region - Protected Class Members -

		/// <summary>
		/// An ID of an AstronomicalObject, kept as a string, not a reference.
		/// </summary>
		private string m_AstronomicalObjectID;
		/// <summary>
		/// An ID of an Observatory, kept as a string, not a reference.
		/// </summary>
		private string m_ObservatoryID;
		private DateTime m_DateTime;
		/// <summary>
		/// Never null on a default instance; the four-argument constructor can set null.
		/// </summary>
		private Position m_Position = new Position();

		#endregion

		#region - Public Properties -

		/// <summary>
		/// Gets or sets the ID of the astronomical object.
		/// </summary>
		[CategoryAttribute("TimePoint")]
		[DescriptionAttribute("Gets or sets the ID of the astronomical object.")]
		public string AstronomicalObjectID
		{
			// No check is made; null and empty are accepted here, unlike the ID constructors.
			get { return this.m_AstronomicalObjectID; }
			set { m_AstronomicalObjectID = value; }
		}
		/// <summary>
		/// Gets or sets the ID of the observatory.
		/// </summary>
		[CategoryAttribute("TimePoint")]
		[DescriptionAttribute("Gets or sets the ID of the observatory.")]
		public string ObservatoryID
		{
			get { return this.m_ObservatoryID; }
			set { this.m_ObservatoryID = value; }
		}

		/// <summary>
		/// Gets or sets the date time that the observation took place.
		/// </summary>
		[CategoryAttribute("TimePoint")]
		[DescriptionAttribute("Gets or sets the date time that the observation took place.")]
		public DateTime DateTime
		{
			get { return this.m_DateTime; }
			set { this.m_DateTime = value; }
		}
		/// <summary>
		/// Gets or sets the position where the observation took place.
		/// </summary>
		[CategoryAttribute("TimePoint")]
		[DescriptionAttribute("Gets or sets the position where the observation took place.")]
		public Position Position
		{
			get { return this.m_Position; }
			set { this.m_Position = value; }
		}

		#endregion

		#region - Constructors -

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TimePoint()
		{}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="astronomicalObjectID"></param>
		/// <param name="observatoryID"></param>
		public TimePoint( string astronomicalObjectID, string observatoryID )
			: this()
		{
			this.m_AstronomicalObjectID = astronomicalObjectID;
			this.m_ObservatoryID = observatoryID;
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="astronomicalObjectID"></param>
		/// <param name="observatoryID"></param>
		/// <param name="dateTime"></param>
		/// <param name="position"></param>
		public TimePoint(string astronomicalObjectID, string observatoryID, DateTime dateTime, Position position)
			: this(astronomicalObjectID, observatoryID)
		{
			this.m_DateTime = dateTime;
			// Stores the caller's Position instance, so later changes to it show here.
			this.m_Position = position;
		}
		#endregion
	}
}
