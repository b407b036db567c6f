using System;
using System.ComponentModel;
using System.Timers;
using System.Xml.Serialization;

using PELMEDEX;
using PELMEDEX.Xml.Serialization;
using PELMEDEX.GIS;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Encapsulates the description of a telescope.
	/// </summary>
	[SerializableAttribute()]
	public class Observatory : XmlSerializationBase, ICoordinatesContainer, IAltazimuthContainer, IDisposable, INotifyPropertyChanged
	{
		#region - Protected Class Members -

		/// <summary>
		/// Drives step-by-step moves towards the target set by ChangePosition.
		/// </summary>
		private Timer m_ChangePositionTimer = new Timer();
		private string m_ID = string.Empty;
		private string m_Name = string.Empty;
		private string m_Description = string.Empty;
		private string m_Url = string.Empty;
		private Address m_Address = new Address();
		private Coordinates m_Coordinates = new Coordinates();
		private int m_CommunicationDelayToCentralComputer = 5;
		private int m_UTCOffset;

		/// <summary>
		/// A new observatory points at 90 degrees altitude.
		/// </summary>
		private Altazimuth m_Altazimuth = new Altazimuth(90, 0);
		private double m_ViewAngle;
		private decimal m_EarthAltitude;
		private string m_AstronomicalObjectBeingTracked = string.Empty;
		/// <summary>
		/// The simulated time that passes in one real second; moves run at MovePerSecond degrees
		/// per simulated second.
		/// </summary>
		private DateTimeInterval m_ChangePositionInterval = new DateTimeInterval(1, DateTimeUnit.Second);

		private bool m_IsPositionable = true;

		private MoveDirection m_AltitudeMoveDirection = MoveDirection.None;
		private MoveDirection m_AzimuthMoveDirection = MoveDirection.None;
		private int m_AltitudeMovePerSecond = 5;
		private int m_AzimuthMovePerSecond = 5;
		/// <summary>
		/// Milliseconds left before a move starts; each tick takes one Interval off it.
		/// </summary>
		private double m_TimerDelay = 0;

		private double m_AltitudeToMoveTo;
		private double m_AzimuthToMoveTo;

		private bool m_IsDisposed;

		#endregion

		#region - EventHandling -

		private ObservatoryPositionChangeEventHandler m_ObservatoryPositionChanged;

		/// <summary>
		/// Occurs when the position of an observatory has changed.
		/// </summary>
		public event ObservatoryPositionChangeEventHandler ObservatoryPositionChanged
		{
			add { this.m_ObservatoryPositionChanged += value; }
			remove { this.m_ObservatoryPositionChanged -= value; }
		}

		private EventHandler<EventArgs<Reading[]>> m_ReadingsTaken;

		/// <summary>
		/// Occurs when readings have been taken.
		/// </summary>
		public event EventHandler<EventArgs<Reading[]>> ReadingsTaken
		{
			add { this.m_ReadingsTaken += value; }
			remove { this.m_ReadingsTaken -= value; }
		}

		private EventHandler<EventArgs<string>> m_AstronomicalObjectBeingTrackedChanged;

		/// <summary>
		/// Occurs when the astronomical object being tracked has changed.
		/// </summary>
		public event EventHandler<EventArgs<string>> AstronomicalObjectBeingTrackedChanged
		{
			add { this.m_AstronomicalObjectBeingTrackedChanged += value; }
			remove { this.m_AstronomicalObjectBeingTrackedChanged -= value; }
		}

		private EventHandler<EventArgs<double>> m_ObservatoryViewAngleChanged;

		/// <summary>
		/// Occurs when the view angle has changed.
		/// </summary>
		public event EventHandler<EventArgs<double>> ObservatoryViewAngleChanged
		{
			add { this.m_ObservatoryViewAngleChanged += value; }
			remove { this.m_ObservatoryViewAngleChanged -= value; }
		}

		#endregion

		#region - Constructors -

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Observatory()
		{
			// Ticks every 250 ms; each tick moves the part of a MovePerSecond step that its
			// simulated time takes.
			m_ChangePositionTimer.Interval = 250;
			m_ChangePositionTimer.Elapsed += new ElapsedEventHandler(m_ChangePositionTimer_Elapsed);
		}
		/// <summary>
		/// Constructor which takes an ID.
		/// </summary>
		/// <param name="ID">ID to set.</param>
		public Observatory( string ID ) : this()
		{
			Guard.ArgumentNotNullOrEmptyString(ID, "ID");

			this.m_ID = ID;
		}
		/// <summary>
		/// Constructor which takes an ID.
		/// </summary>
		/// <param name="ID">ID to set.</param>
		/// <param name="name">Name to be set.</param>
		public Observatory(string ID, string name)
			: this(ID)
		{
			m_Name = name;
		}

		#endregion

		#region - Public Properties -

		/// <summary>
		/// Gets or returns the ID.
		/// </summary>
		[CategoryAttribute("Observatory")]
		[DescriptionAttribute("Gets or sets the ID.")]
		public string ID
		{
			get { return m_ID; }
			set 
			{ 
				m_ID = value;
				OnPropertyChanged("ID");
			}
		}
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		[CategoryAttribute("Observatory")]
		[DescriptionAttribute("Gets or sets the name.")]
		public string Name
		{
			get { return this.m_Name; }
			set 
			{ 
				this.m_Name = value;
				OnPropertyChanged("Name");
			}
		}
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		[DescriptionAttribute("Gets or sets the description.")]
		[CategoryAttribute("Observatory")]
		public string Description
		{
			get { return this.m_Description; }
			set 
			{
				this.m_Description = value;
				OnPropertyChanged("Description");
			}
		}
		/// <summary>
		/// Gets or sets the URL.
		/// </summary>
		public string Url
		{
			get { return this.m_Url; }
			set 
			{ 
				m_Url = value; 
				OnPropertyChanged("Url");
			}
		}
		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		[CategoryAttribute("Observatory")]
		[DescriptionAttribute("Gets or sets the address.")]
		public Address Address
		{
			get { return this.m_Address; }
			set 
			{ 
				this.m_Address = value;
				OnPropertyChanged("Address");
			}
		}
		/// <summary>
		/// Gets or sets the angle (between 0 and 90 degrees) and the orientation (between 0 and 360
		/// degrees) of the telescope.
		/// </summary>
		[CategoryAttribute("Observatory")]
		[DescriptionAttribute("Gets or sets the angle (between 0 and 90 degrees) and the orientation (between 0 and 360 degrees) of the telescope.")]
		public Altazimuth Altazimuth
		{
			get { return this.m_Altazimuth; }
			set 
			{ 
				this.m_Altazimuth = value;
				OnPropertyChanged("Altazimuth");
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="System.Boolean"/> indicating whether this Observatory is positionable.
		/// </summary>
		/// <remarks>
		/// Web-based telescopes, unless configured for it, are not positionable (false); whereas,
		/// local telescopes are (true).
		/// </remarks>
		public bool IsPositionable
		{
			get { return m_IsPositionable; }
			set { m_IsPositionable = value; OnPropertyChanged("IsPositionable"); }
		}
		/// <summary>
		/// Gets or sets the altitude at which the telescope sits.
		/// </summary>
		[DescriptionAttribute("Gets or sets the altitude at which the telescope sits.")]
		[CategoryAttribute("Observatory")]
		public decimal EarthAltitude
		{
			get { return this.m_EarthAltitude; }
			set 
			{ 
				this.m_EarthAltitude = value;
				OnPropertyChanged("EarthAltitude");
			}
		}
		/// <summary>
		/// Gets or sets the coordinates where the observatory is located.
		/// </summary>
		[DescriptionAttribute("Gets or sets the coordinates where the observatory is located.")]
		[CategoryAttribute("Observatory")]
		public Coordinates Coordinates
		{
			get { return this.m_Coordinates; }
			set 
			{ 
				m_Coordinates = value;
				OnPropertyChanged("Coordinates");
			}
		}
		/// <summary>
		/// Gets or sets the UTC offset.
		/// </summary>
		[DescriptionAttribute("Gets or sets the UTC offset.")]
		[CategoryAttribute("Observatory")]
		public int UTCOffset
		{
			get { return this.m_UTCOffset; }
			set 
			{ 
				m_UTCOffset = value;
				OnPropertyChanged("UTCOffset");
			}
		}
		/// <summary>
		/// Gets or sets the communication delay to central computer in milliseconds.
		/// </summary>
		[DescriptionAttribute("Gets or sets the communication delay to central computer in milliseconds.")]
		[CategoryAttribute("Observatory")]
		public int CommunicationDelayToCentralComputer
		{
			get { return this.m_CommunicationDelayToCentralComputer; }
			set 
			{ 
				this.m_CommunicationDelayToCentralComputer = value;
				OnPropertyChanged("CommunicationDelayToCentralComputer");
			}
		}
		/// <summary>
		/// Gets or sets the speed in degrees, per second, of how fast the telescope should move.
		/// </summary>
		public int AltitudeMovePerSecond
		{
			get { return this.m_AltitudeMovePerSecond; }
			set
			{
				m_AltitudeMovePerSecond = value;
				OnPropertyChanged("AltitudeMovePerSecond");
			}
		}
		/// <summary>
		/// Gets or sets the speed in degrees, per second, of how fast the telescope should move.
		/// </summary>
		public int AzimuthMovePerSecond
		{
			get { return this.m_AzimuthMovePerSecond; }
			set
			{
				m_AzimuthMovePerSecond = value;
				OnPropertyChanged("AzimuthMovePerSecond");
			}
		}
		/// <summary>
		/// Gets or sets the view angle: the degrees from the centre of the view to its edge.
		/// </summary>
		[DescriptionAttribute("Gets or sets the view angle: the degrees from the centre of the view to its edge.")]
		[CategoryAttribute("Observatory")]
		public double ViewAngle
		{
			get { return this.m_ViewAngle; }
			set 
			{ 
				this.m_ViewAngle = value;
				OnPropertyChanged("ViewAngle");
				if (this.m_ObservatoryViewAngleChanged != null)
				{
					this.m_ObservatoryViewAngleChanged(this, new EventArgs<double>(value));
				}
			}
		}
		/// <summary>
		/// Gets or sets the ID of the astronomical object the telescope follows.
		/// </summary>
		[DescriptionAttribute("Gets or sets the ID of the astronomical object the telescope follows.")]
		[CategoryAttribute("Observatory")]
		public string AstronomicalObjectBeingTracked
		{
			get { return this.m_AstronomicalObjectBeingTracked; }
			set
			{
				if (this.m_AstronomicalObjectBeingTracked != value)
				{
					this.m_AstronomicalObjectBeingTracked = value;
					OnPropertyChanged("AstronomicalObjectBeingTracked");
					if (this.m_AstronomicalObjectBeingTrackedChanged != null)
					{
						this.m_AstronomicalObjectBeingTrackedChanged(this, new EventArgs<string>(value));
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets the simulated time that passes in one real second while the telescope
		/// moves (the simulation clock's speed).
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public DateTimeInterval ChangePositionInterval
		{
			get { return this.m_ChangePositionInterval; }
			set { this.m_ChangePositionInterval = value; }
		}

		/// <summary>
		/// Gets a <see cref="System.Boolean"/> value indicating whether this <see cref="Observatory"/> is changing its position
		/// </summary>
		public bool IsChangingPosition
		{
			get { return this.m_ChangePositionTimer.Enabled; }
		}
		#endregion

		#region - Protected Methods -

		private void OnPropertyChanged(string propertyName)
		{
			if (this.m_PropertyChanged != null)
			{
				this.m_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		private void OnObservatoryPositionChanged()
		{
			if (this.m_ObservatoryPositionChanged != null)
			{
				this.m_ObservatoryPositionChanged(this, new ObservatoryPositionChangeEventArgs((decimal)this.Altazimuth.Azimuth, (decimal)this.Altazimuth.Altitude));
			}
		}

		private void m_ChangePositionTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (this.m_TimerDelay > 0)
			{
				// Example: a 5 ms delay with a 250 ms interval waits one tick and leaves -245,
				// which ends the wait.
				this.m_TimerDelay -= this.m_ChangePositionTimer.Interval;
				return;
			}

			double altitude = Altazimuth.Altitude;
			double azimuth = Altazimuth.Azimuth;

			// check and see if we should stop first
			if (altitude == m_AltitudeToMoveTo && azimuth == m_AzimuthToMoveTo)
			{
				StopChangePosition();
				return;
			}

			// The simulated seconds this tick stands for.
			double seconds = m_ChangePositionTimer.Interval / 1000 * DateTimeUtilities.GetTimerIntervalFromDateTimeUnit(m_ChangePositionInterval.Unit, m_ChangePositionInterval.Value) / 1000;
			double altitudeStep = m_AltitudeMovePerSecond * seconds;
			double azimuthStep = m_AzimuthMovePerSecond * seconds;

			if (altitude != m_AltitudeToMoveTo)
			{
				// When the remainder is within one step the value snaps to the target, so it never
				// overshoots.
				if (Math.Abs(m_AltitudeToMoveTo - altitude) <= altitudeStep)
				{
					altitude = m_AltitudeToMoveTo;
					m_AltitudeMoveDirection = MoveDirection.None;
				}
				else if (m_AltitudeMoveDirection == MoveDirection.Down)
				{
					altitude -= altitudeStep;
				}
				else
				{
					altitude += altitudeStep;
				}
			}
			if (azimuth != m_AzimuthToMoveTo)
			{

				if (Math.Abs(m_AzimuthToMoveTo - azimuth) <= azimuthStep)
				{
					azimuth = m_AzimuthToMoveTo;
					m_AzimuthMoveDirection = MoveDirection.None;
				}
				else if (m_AzimuthMoveDirection == MoveDirection.Down)
				{
					azimuth -= azimuthStep;
				}
				else
				{
					azimuth += azimuthStep;
				}
			}

			// Wrapping runs after the step, so a target past 360 is compared against the wrapped
			// value.
			if (azimuth > 360)
			{
				azimuth -= 360;
			}
			if (azimuth < 0)
			{
				// Example: an azimuth of -5 becomes 355.
				azimuth += 360;
			}
			Altazimuth = new Altazimuth(altitude, azimuth);

			// Raised every tick that moves, on the timer thread, with the values after wrapping.
			OnObservatoryPositionChanged();
		}

		#endregion

		#region - Public Methods -

		/// <summary>
		/// Stop changing position.
		/// </summary>
		public void StopChangePosition()
		{
			// Setting the targets to the current values makes a later tick a no-op stop.
			m_AltitudeToMoveTo = Altazimuth.Altitude;
			m_AzimuthToMoveTo = Altazimuth.Azimuth;
			m_AltitudeMoveDirection = MoveDirection.None;
			m_AzimuthMoveDirection = MoveDirection.None;

			m_ChangePositionTimer.Stop();
		}
		/// <summary>
		/// Set the position.
		/// </summary>
		/// <param name="altazimuth">Altitude and azimuth in degrees.</param>
		public void ChangePosition(Altazimuth altazimuth)
		{
			ChangePosition(altazimuth, true);
		}
		/// <summary>
		/// Set the position.
		/// </summary>
		/// <param name="altazimuth">Altitude and azimuth in degrees.</param>
		/// <param name="useDelayToComputer">If the CommunicationDelayToCentralComputer should be used.</param>
		public void ChangePosition(Altazimuth altazimuth, bool useDelayToComputer)
		{
			double altitude = altazimuth.Altitude;
			// The target azimuth is taken into 0 to 360, where the moves wrap the azimuth.
			double azimuth = altazimuth.Azimuth % 360;
			if (azimuth < 0)
			{
				azimuth += 360;
			}

			// If the telescope is already at the target, the call only stops any move in progress.
			if (Altazimuth.Altitude != altitude || Altazimuth.Azimuth != azimuth)
			{
				this.m_TimerDelay = 0;
				if (useDelayToComputer)
				{
					// Adds CommunicationDelayToCentralComputer in milliseconds, counted down by
					// the tick interval.
					this.m_TimerDelay += m_CommunicationDelayToCentralComputer;
				}

				m_AzimuthToMoveTo = azimuth;
				m_AltitudeToMoveTo = altitude;

				if (Altazimuth.Altitude != m_AltitudeToMoveTo)
				{
					if (m_AltitudeToMoveTo < Altazimuth.Altitude)
					{
						m_AltitudeMoveDirection = MoveDirection.Down;
					}
					else
					{
						m_AltitudeMoveDirection = MoveDirection.Up;
					}
				}
				else
				{
					m_AltitudeMoveDirection = MoveDirection.None;
				}

				// Azimuth direction is taken from the sign of the difference, not the shorter way
				// round the circle.
				if (Altazimuth.Azimuth != m_AzimuthToMoveTo)
				{
					if (m_AzimuthToMoveTo < Altazimuth.Azimuth)
					{
						m_AzimuthMoveDirection = MoveDirection.Down;
					}
					else
					{
						m_AzimuthMoveDirection = MoveDirection.Up;
					}
				}

				// Starting a running timer has no effect, so a new target takes over the move in
				// progress.
				this.m_ChangePositionTimer.Start();
			}
			else
			{
				if (m_ChangePositionTimer.Enabled)
				{
					m_ChangePositionTimer.Stop();
				}
			}
		}

		/// <summary>
		/// Takes a reading of each object, where it is and where the telescope points, and raises
		/// ReadingsTaken with them.
		/// </summary>
		/// <param name="astronomicalObjects">The objects to read.</param>
		/// <param name="observationType">The observation type of the simulation.</param>
		/// <param name="nowUtc">The simulated time (UTC).</param>
		/// <param name="startUtc">The start of the simulation (UTC).</param>
		public void TakeReadings(AstronomicalObject[] astronomicalObjects, ObservationType observationType, DateTime nowUtc, DateTime startUtc)
		{
			Altazimuth current = new Altazimuth(Altazimuth.Altitude, Altazimuth.Azimuth);
			Reading[] readings = new Reading[astronomicalObjects.Length];

			for (int i = 0; i < astronomicalObjects.Length; i++)
			{
				Altazimuth needed = AstronomicalCalculations.ComputeAzimuthAngle(astronomicalObjects[i], this, observationType, nowUtc, startUtc);
				double altitudeDelta, azimuthDelta;
				bool visible;
				AstronomicalCalculations.ComputeDeltas(current.Altitude, current.Azimuth, needed.Altitude, needed.Azimuth, m_ViewAngle, out altitudeDelta, out azimuthDelta, out visible);

				readings[i] = new Reading(nowUtc, current, needed, astronomicalObjects[i], astronomicalObjects[i].Position, visible);
			}

			if (this.m_ReadingsTaken != null)
			{
				this.m_ReadingsTaken(this, new EventArgs<Reading[]>(readings));
			}
		}

		#endregion

		#region - Private Methods -

		private decimal GetInverseOnCircle(decimal degrees)
		{
			if (degrees > 360 || degrees < 0)
				throw new ArgumentOutOfRangeException("degrees");

			// Example: 300 gives -60 and 0 gives -360.
			return -Math.Abs(360 - degrees);
		}

		#endregion

		#region (Standard) IDisposable Pattern Implementation

		/// <summary>
		/// Get the IsDisposed value.
		/// </summary>
		/// <value></value>
		[Browsable(false)]
		public bool IsDisposed
		{
			get { return m_IsDisposed; }
		}
		/// <summary>
		/// Occurs when the instance is disposed.
		/// </summary>
		private event EventHandler m_Disposed;
		/// <summary>
		/// Occurs when the instance is disposed.
		/// </summary>
		/// <value></value>
		public event EventHandler Disposed
		{
			add { m_Disposed += value; }
			remove { m_Disposed -= value; }
		}
		/// <summary>
		/// Dispose the instance.
		/// </summary>
		public void Dispose()
		{
			// m_IsDisposed is set in the finally block, so a second call does nothing even if the
			// first threw.
			if (m_IsDisposed == false)    // Must have here in case IDispose.Dispose called twice.
			{
				Dispose(true);
				// This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue. (http://msdn.microsoft.com/library/en-us/dv_fxfundamentals/html/ed4079a7-7f63-40eb-b7bf-7cb63b396cdc.htm)
				GC.SuppressFinalize(this);
			}
		}
		/// <summary>
		/// Dispose the instance.
		/// </summary>
		/// <param name="disposing">Value indicating whether the instance is disposing or not.</param>
		/// <remarks>
		/// The IDisposable pattern for disposing of objects provides complete design guidelines for the protected overridable Dispose(bool) method.  The entire range of cleaning/disposing code should be contained within the bool(True) block of this method.  Code that checks for bool being True needs to be in /every method/ on the class. (http://msdn.microsoft.com/library/en-us/cpref/html/M_System_Object_Finalize.htm) NOTE: Ignore the MSDN documentation where it says to use "protected override void Finalize()" (or ~Finalizer() in VB.Net) to call Dispose!!
		/// </remarks>
		protected virtual void Dispose(bool disposing)
		{
			// This method is heavily based of the Visual Basic IDisposable pattern found on MSDN

			try
			{
				// Don't ever throw an exception from dispose, that is a bad thing!
				if (disposing)
				{
					this.m_PropertyChanged = null;
					this.m_ObservatoryPositionChanged = null;
					this.m_ReadingsTaken = null;
					this.m_AstronomicalObjectBeingTrackedChanged = null;
					this.m_ObservatoryViewAngleChanged = null;

					if (this.m_ChangePositionTimer != null)
					{
						// Stopped before disposal so no further ticks are started.
						this.m_ChangePositionTimer.Stop();
						this.m_ChangePositionTimer.Dispose();
					}

					if (this.m_Disposed != null)
					{
						// This is the only call that should be made to m_Disposed
						m_Disposed(this, EventArgs.Empty);
						// Cleared after raising so Disposed fires at most once.
						m_Disposed = null;
					}
				}
			}
			finally { m_IsDisposed = true; }
		}
		#endregion

		#region - INotifyPropertyChanged Members -

		private PropertyChangedEventHandler m_PropertyChanged;

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { m_PropertyChanged += value; }
			remove { m_PropertyChanged -= value; }
		}

		#endregion
	}
}
