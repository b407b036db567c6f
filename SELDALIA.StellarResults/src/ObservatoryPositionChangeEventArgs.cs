using System;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Delegate that handles when an observatory finishes moving.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void ObservatoryPositionChangeEventHandler( object sender, ObservatoryPositionChangeEventArgs e );
	/// <summary>
	/// EventArgs for the event that an observatory changed positions.
	/// </summary>
    public class ObservatoryPositionChangeEventArgs : EventArgs
    {
		/// <summary>
		/// Values are copied at construction, so later moves do not change an args object already
		/// handed out.
		/// </summary>
		private decimal m_Azimuth;
		private decimal m_Altitude;

		/// <summary>
		/// Gets or sets the azimuth.
		/// </summary>
		public decimal Azimuth
		{
			get { return m_Azimuth; }
			set { m_Azimuth = value; }
		}
		/// <summary>
		/// Gets or sets the altitude.
		/// </summary>
		public decimal Altitude
		{
			get { return m_Altitude; }
			set { m_Altitude = value; }
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ObservatoryPositionChangeEventArgs() { }
		/// <summary>
		/// Constructor which takes an azimuth and altitude.
		/// </summary>
		/// <param name="azimuth"></param>
		/// <param name="altitude"></param>
		public ObservatoryPositionChangeEventArgs(decimal azimuth, decimal altitude)
		{
			// The constructor takes azimuth first, then altitude, the order
			// OnObservatoryPositionChanged passes them.
			m_Azimuth = azimuth;
			m_Altitude = altitude;
		}
    }
}
