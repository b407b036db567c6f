using System;
using System.ComponentModel;
using System.Timers;

using PELMEDEX;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Encapsulates a timer that will raise an event (TimeChanged) when the time changes.
	/// </summary>
	[SerializableAttribute()]
	public class AstronomicalTimer : Disposable, IComponent
	{
		#region - Protected Class Members -

		/// <summary>
		/// Ticks every 1000 ms of wall time; each tick advances the simulated clock by
		/// Speed, so the default runs at 5 simulated minutes per real second.
		/// </summary>
		private Timer m_Timer;
		private DateTime m_CurrentDateTimeUTC;
		private DateTimeInterval m_Speed = new DateTimeInterval(5, DateTimeUnit.Minute);

		private EventHandler m_TimerElapsed;
		private EventHandler<EventArgs<DateTime>> m_CurrentDateTimeChanged;
		private EventHandler<EventArgs<DateTimeInterval>> m_SpeedChanged;

		/// <summary>
		/// Occurs when the Enabled property has been changed.
		/// </summary>
		private EventHandler<EventArgs<bool>> m_EnabledChanged;

		#endregion

		#region - EventHandling -

		/// <summary>
		/// Occurs when the current date and time has been changed.
		/// </summary>
		public event EventHandler<EventArgs<DateTime>> CurrentDateTimeChanged
		{
			add { m_CurrentDateTimeChanged += value; }
			remove { m_CurrentDateTimeChanged -= value; }
		}
		/// <summary>
		/// Occurs when the unit or the value of the Speed has been changed.
		/// </summary>
		public event EventHandler<EventArgs<DateTimeInterval>> SpeedChanged
		{
			add { m_SpeedChanged += value; }
			remove { m_SpeedChanged -= value; }
		}
		/// <summary>
		/// Occurs when the Timer has elapsed.
		/// </summary>
		public event EventHandler TimerElapsed
		{
			add { m_TimerElapsed += value; }
			remove { m_TimerElapsed -= value; }
		}
		/// <summary>
		/// Occurs when the Enabled property has been changed.
		/// </summary>
		public event EventHandler<EventArgs<bool>> EnabledChanged
		{
			add { m_EnabledChanged += value; }
			remove { m_EnabledChanged -= value; }
		}

		#endregion

		#region - Constructors -

		/// <summary>
		/// Default construtor.
		/// </summary>
		public AstronomicalTimer()
		{
			// On a fresh instance the field is always DateTime.MinValue here, so this always seeds
			// the clock with the current UTC time.
			if (m_CurrentDateTimeUTC == DateTime.MinValue)
			{
				m_CurrentDateTimeUTC = DateTime.UtcNow;
			}

			m_Speed.PropertyChanged += new PropertyChangedEventHandler(m_Speed_PropertyChanged);

			// 1000 ms
			m_Timer = new Timer(1000);

			// System.Timers.Timer raises Elapsed on a thread-pool thread, so every event this
			// class raises arrives off the caller's thread.
			m_Timer.Elapsed += new ElapsedEventHandler(m_Timer_Elapsed);
		}
		/// <summary>
		/// Constructor which takes a container for an IComponent
		/// </summary>
		/// <param name="container"></param>
		public AstronomicalTimer(IContainer container)
			: this()
		{
			container.Add(this);
		}

		#endregion

		#region - Public Properties -

		/// <summary>
		/// Gets a value indicating whether the astronomical timer is enabled, like a timer.
		/// </summary>
		public bool Enabled
		{
			get { return m_Timer.Enabled; }
		}
		/// <summary>
		/// Gets or sets the current date and time, made in GMT time zone.
		/// </summary>
		public DateTime CurrentDateTimeUTC
		{
			get { return m_CurrentDateTimeUTC; }
			set
			{
				// Setting the same value raises no CurrentDateTimeChanged, so handlers see only
				// real changes.
				if (m_CurrentDateTimeUTC != value)
				{
					m_CurrentDateTimeUTC = value;
					OnCurrentDateTimeChanged();
				}
			}
		}
		/// <summary>
		/// Gets the speed, i.e. how many seconds/minutes/etc. to pass each interval; setting its
		/// Unit or Value raises SpeedChanged.
		/// </summary>
		public DateTimeInterval Speed
		{
			get { return this.m_Speed; }
		}

		#endregion

		#region - Public Methods -

		/// <summary>
		/// Starts the timer.
		/// </summary>
		public void Start()
		{
			// The check keeps EnabledChanged from firing when Start is called on a running timer.
			if (!this.m_Timer.Enabled)
			{
				this.m_Timer.Start();

				this.OnEnabledChanged();
			}
		}
		/// <summary>
		/// Stops the timer.
		/// </summary>
		public void Stop()
		{
			// The check keeps EnabledChanged from firing when Stop is called on a stopped timer.
			if (this.m_Timer.Enabled)
			{
				this.m_Timer.Stop();

				this.OnEnabledChanged();
			}
		}

		#endregion

		#region - Protected Methods -

		/// <summary>
		/// This is called when the m_Timer has elapsed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Month and Year are refused because they have no fixed length; an Unknown or other
			// unit throws on the timer thread on every tick, not when SpeedUnit is set.
			switch (this.m_Speed.Unit)
			{
				case DateTimeUnit.Millisecond:
					CurrentDateTimeUTC = m_CurrentDateTimeUTC.AddMilliseconds(this.m_Speed.Value);
					break;
				case DateTimeUnit.Second:
					CurrentDateTimeUTC = m_CurrentDateTimeUTC.AddSeconds(this.m_Speed.Value);
					break;
				case DateTimeUnit.Minute:
					CurrentDateTimeUTC = m_CurrentDateTimeUTC.AddMinutes(this.m_Speed.Value);
					break;
				case DateTimeUnit.Hour:
					CurrentDateTimeUTC = m_CurrentDateTimeUTC.AddHours(this.m_Speed.Value);
					break;
				case DateTimeUnit.Day:
					CurrentDateTimeUTC = m_CurrentDateTimeUTC.AddDays(this.m_Speed.Value);
					break;
				case DateTimeUnit.Month:
				case DateTimeUnit.Year:
				case DateTimeUnit.Unknown:
				default:
					throw new ArgumentException(Properties.Resources.InvalidAstronomicalTimeFromDateTimeUnit);
			}

			// TimerElapsed fires after CurrentDateTimeChanged, so its handlers see the advanced
			// clock.
			if (m_TimerElapsed != null)
			{
				m_TimerElapsed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Called when the Unit or the Value of the Speed has changed.
		/// </summary>
		private void m_Speed_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (this.m_SpeedChanged != null)
			{
				this.m_SpeedChanged(this, new EventArgs<DateTimeInterval>(this.m_Speed));
			}
		}

		/// <summary>
		/// Called when the CurrentDateTime has changed.
		/// </summary>
		protected virtual void OnCurrentDateTimeChanged()
		{
			if (this.m_CurrentDateTimeChanged != null)
			{
				this.m_CurrentDateTimeChanged(this, new EventArgs<DateTime>(this.CurrentDateTimeUTC));
			}
		}

		/// <summary>
		/// Called when the Enabled property has changed.
		/// </summary>
		protected virtual void OnEnabledChanged()
		{
			if (this.m_EnabledChanged != null)
			{
				this.m_EnabledChanged(this, new EventArgs<bool>(this.m_Timer.Enabled));
			}
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are dropped before the timer is disposed so a tick already queued finds
				// no subscribers.
				this.m_CurrentDateTimeChanged = null;
				this.m_TimerElapsed = null;
				this.m_EnabledChanged = null;
				this.m_SpeedChanged = null;

				if (this.m_Timer != null)
				{
					this.m_Timer.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region IComponent Members

		private ISite m_Site;

		public ISite Site
		{
			get
			{
				return m_Site;
			}
			set
			{
				m_Site = value;
			}
		}
		event EventHandler IComponent.Disposed
		{
			add { this.Disposed += value; }
			remove { this.Disposed -= value; }
		}


		#endregion
	}
}
