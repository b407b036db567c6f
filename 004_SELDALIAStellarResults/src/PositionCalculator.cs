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
			// The result depends on neither argument; both values come from Randomizer over 0 to
			// 300.
			coordinates.Latitude = Randomizer.GenerateRandomNumber(0, 300);
			coordinates.Longitude = Randomizer.GenerateRandomNumber(0, 300);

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
