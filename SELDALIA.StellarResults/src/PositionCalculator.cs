using System;

using PELMEDEX;
using PELMEDEX.Collections;
using PELMEDEX.GIS;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Calculates a position.
	/// </summary>
	public class PositionCalculator
	{
		#region - Public Properties -

		/// <summary>
		/// Gets the time points for this position calculator.
		/// </summary>
		public NotifyingList<TimePoint> TimePoints
		{
			get { return this.m_TimePoints; }
		}
		
		#endregion

		#region - Protected Class Members -

		/// <summary>
		/// Built before the constructors run so the default constructor can subscribe to it.
		/// </summary>
		private NotifyingList<TimePoint> m_TimePoints = new NotifyingList<TimePoint>();

		#endregion

		#region - Constructors -

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PositionCalculator()
		{
			// Subscribes to the list created above.
			m_TimePoints.Modified += new EventHandler(m_TimePoints_Modified);
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="timePoints"></param>
		public PositionCalculator(NotifyingList<TimePoint> timePoints) : this()
		{
			// The Modified handler stays on the list created in the default constructor, not on
			// the one passed in, which replaces it.
			this.m_TimePoints = timePoints;
		}

		#endregion

		#region - Methods -

		/// <summary>
		/// Calculates the position given criteria.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="observationType"></param>
		/// <returns></returns>
		public Coordinates CalculatePostion(DateTime dateTime, ObservationType observationType)
		{
			Coordinates coordinates = new Coordinates();
			// The declination (latitude) and right ascension (longitude) move linearly between the
			// time points around dateTime, and stay at the first or the last one beyond them.
			// Astronomic keeps the object where it was first seen.
			if (observationType == ObservationType.Astronomic)
				dateTime = DateTime.MinValue;
			TimePoint before = null, after = null;
			foreach (TimePoint timePoint in this.m_TimePoints)
			{
				if (timePoint.DateTime <= dateTime && (before == null || timePoint.DateTime > before.DateTime))
					before = timePoint;
				if (timePoint.DateTime >= dateTime && (after == null || timePoint.DateTime < after.DateTime))
					after = timePoint;
			}
			before = before ?? after;
			after = after ?? before;
			if (before != null)
			{
				double fraction = after.DateTime > before.DateTime ? (double)(dateTime - before.DateTime).Ticks / (after.DateTime - before.DateTime).Ticks : 0;
				coordinates.Latitude = before.Position.Declination + (after.Position.Declination - before.Position.Declination) * fraction;
				coordinates.Longitude = before.Position.RightAscension + (after.Position.RightAscension - before.Position.RightAscension) * fraction;
			}

			return coordinates;
		}

		/// <summary>
		/// Called when any notifying objects are modified.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_TimePoints_Modified(object sender, EventArgs e)
		{

		}

		#endregion
	}
}
