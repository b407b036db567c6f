using System;
using ComponentModel = System.ComponentModel;

using PELMEDEX;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults
{
	/// <summary>Represents an interval in DateTime measurements.</summary>
	[Serializable]
	[ComponentModel.TypeConverter(typeof(ComponentModel.ExpandableObjectConverter))]
	public class DateTimeInterval : XmlSerializationBase, ComponentModel.INotifyPropertyChanged
	{
		// private
		private ComponentModel.PropertyChangedEventHandler m_PropertyChanged;

		/// <summary>The dispose indicator.</summary>
		private bool m_IsDisposed = false;

		/// <summary>The unit.</summary>
		private DateTimeUnit m_Unit = DateTimeUnit.Minute;

		/// <summary>The value.</summary>
		private double m_Value = 5;

		/// <summary>Initializes a new instance of the <see cref="DateTimeInterval"></see> class.</summary>
		public DateTimeInterval()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="DateTimeInterval"></see> class.</summary>
		/// <param name="value">The value to use for the interval.</param>
		/// <param name="dateTimeUnit">The units of time on which the value is based. (i.e., minutes, hours, etc.)</param>
		public DateTimeInterval(double value, DateTimeUnit dateTimeUnit)
		{
			// With no arguments the interval defaults to 5 minutes. This constructor sets the
			// fields directly, so it raises no PropertyChanged.
			m_Unit = dateTimeUnit;
			m_Value = value;
		}

		/// <summary>Gets or sets the unit.</summary>
		[ComponentModel.Category("DateTimeInterval")]
		[ComponentModel.Description("Gets or sets the unit.")]
		public DateTimeUnit Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
				OnPropertyChanged("Unit");
			}
		}

		/// <summary>Gets or sets the value.</summary>
		[ComponentModel.Category("DateTimeInterval")]
		[ComponentModel.Description("Gets or sets the value.")]
		public double Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				OnPropertyChanged("Value");
			}
		}

		/// <summary>Returns a String that represents the current Object.</summary>
		/// <returns>A String that represents the current Object.</returns>
		public override string ToString()
		{
			return string.Format("{0} {1}", m_Value, m_Unit.ToString());
		}

		/// <summary>Raises the PropertyChanged event.</summary>
		/// <param name="propertyName">Name of the property.</param>
		private void OnPropertyChanged(string propertyName)
		{
			// Copying the handler to a local first means a subscriber removed on another thread
			// between the null check and the call cannot cause a null invocation.
			ComponentModel.PropertyChangedEventHandler propertyChanged = m_PropertyChanged;

			if (propertyChanged != null)
				propertyChanged(this, new ComponentModel.PropertyChangedEventArgs(propertyName));
		}

        /// <summary>Occurs when a property value changes.</summary>
		public event ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
        	add
			{
				m_PropertyChanged += value;
			}
			remove
			{
				m_PropertyChanged -= value;
			}
        }

		/// <summary>Gets a value indicating whether this instance has been disposed.</summary>
		[ComponentModel.Browsable(false)]
		public bool IsDisposed
		{
			get
			{
				return m_IsDisposed;
			}
		}

		/// <summary>Occurs when the instance is disposed by a call to the Dispose method.</summary>
		private event EventHandler m_Disposed;

		/// <summary>Occurs when the instance is disposed by a call to the Dispose method.</summary>
		public event EventHandler Disposed
		{
			add
			{
				m_Disposed += value;
			}
			remove
			{
				m_Disposed -= value;
			}
		}

		/// <summary>Perform tasks related to freeing, releasing, or resetting unmanaged resources.</summary>
		public void Dispose()
		{
			// A second call to Dispose does nothing, so the Disposed subscribers are notified at
			// most once.
			if (!m_IsDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>Dispose all contained objects.</summary>
		/// <param name="disposing">
		/// If true, dispose of all objects.
		/// If false, suppress finalization.  This is for derived classes (no-op).
		///</param>
		/// <remarks>
		/// Suppressing finalization of this class's object also
		/// suppresses finalization of any derived class's object.
		///</remarks>
		protected virtual void Dispose(bool disposing)
		{
			// The finally block marks the instance as disposed even if a Disposed handler throws.
			try
			{
				if (disposing)
				{
					// Free other state (managed objects).
					m_PropertyChanged = null;

					EventHandler disposed = m_Disposed;

					if (disposed != null)
					{
						disposed(this, EventArgs.Empty);
						// The Disposed handlers are cleared only after they have run, which
						// releases the subscribers once they have been notified.
						m_Disposed = null;
					}
				}
			}
			finally
			{
				m_IsDisposed = true;
			}
		}
	}
}
