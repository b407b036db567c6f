using System;
using PELMEDEX.Collections;
using PELMEDEX.Xml.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SELDALIA.StellarResults
{
    [Serializable]
    public class Simulation
        : XmlSerializationBase
    {
        #region Constructors

        public Simulation()
        {
            // Builds a calculator for every object already in the list before the handler is
            // attached, so a fresh instance starts with one calculator per object.
            OnAstronomicalObjectsChanged();
            // A list assigned later through AstronomicalObjects is subscribed by the setter.
            m_AstronomicalObjects.Modified += new EventHandler(m_AstronomicalObjects_Modified);

            // Field initializers leave these times at DateTime.MinValue, so a new instance is
            // always stamped with the current UTC time; a serializer that sets the properties
            // after construction overwrites them.
            if (this.m_CreatedDateTime == DateTime.MinValue)
            {
                this.m_CreatedDateTime = DateTime.UtcNow;
            }

            if (this.m_LastUpdatedDateTime == DateTime.MinValue)
            {
                this.m_LastUpdatedDateTime = DateTime.UtcNow;
            }

            // The version starts at 0 from the field default, so every new instance begins at
            // version 1.
            if (this.m_Version < 1)
            {
                this.m_Version = 1;
            }
        }

        public Simulation(string name)
            : this()
        {
            this.m_Name = name;
        }

        public Simulation(string name, ObservationType observationType)
            : this(name)
        {
            this.m_ObservationType = observationType;
        }

        public Simulation(string name, ObservationType observationType, DateTime startDateTime)
            : this(name, observationType)
        {
            this.m_StartDateTime = startDateTime;
        }

        #endregion

        #region Event Handling

        private void m_AstronomicalObjects_Modified
            (
                object sender,
                EventArgs e
            )
        {
            OnAstronomicalObjectsChanged();
        }

        private void OnAstronomicalObjectsChanged()
        {
            CreatePositionCalculators();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only adds calculators and never removes one, so entries for objects taken out of the
        /// list stay in the dictionary. Existing entries are kept, which preserves any state a
        /// calculator holds while the list changes. Objects sharing an ID share one calculator.
        /// </summary>
        public void CreatePositionCalculators()
        {
            foreach (AstronomicalObject astronomicalObject in this.m_AstronomicalObjects)
            {
                // Keyed by the object's ID, so it runs without error when called again for objects
                // that already have a calculator.
                if (!this.PositionCalculators.ContainsKey(astronomicalObject.ID))
                {
                    this.PositionCalculators.Add(astronomicalObject.ID, new PositionCalculator());
                }
            }
        }

        #endregion

        #region Properties

        private string m_Name = string.Empty;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [Category("Simulation")]
        [Description("Gets or sets the name.")]
        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        private string m_Description = string.Empty;
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [Category("Simulation")]
        [Description("Gets or sets the description.")]
        public string Description
        {
            get { return this.m_Description; }
            set { this.m_Description = value; }
        }

        private DateTime m_CreatedDateTime;
        /// <summary>
        /// Gets or sets the date time when the simulation was created (UTC).
        /// </summary>
        /// <value>The created date time.</value>
        [Category("History")]
        [Description("Gets or sets the date time when the simulation was created (UTC).")]
        [ReadOnly(true)]
        public DateTime CreatedDateTime
        {
            get { return this.m_CreatedDateTime; }
            set { this.m_CreatedDateTime = value; }
        }

        private DateTime m_LastUpdatedDateTime;
        /// <summary>
        /// Gets or sets the date time when the simulation was last updated (UTC).
        /// </summary>
        /// <value>The last updated date time.</value>
        [Category("History")]
        [Description("Gets or sets the date time when the simulation was last updated (UTC).")]
        [ReadOnly(true)]
        public DateTime LastUpdatedDateTime
        {
            get { return this.m_LastUpdatedDateTime; }
            set { this.m_LastUpdatedDateTime = value; }
        }

        private int m_Version;
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [Category("History")]
        [Description("Gets or sets the version.")]
        [ReadOnly(true)]
        public int Version
        {
            get { return this.m_Version; }
            set { this.m_Version = value; }
        }

        private DateTime m_StartDateTime;
        /// <summary>
        /// Gets or sets the start date time (UTC).
        /// </summary>
        /// <value>The start date time.</value>
        [Category("Simulation")]
        [Description("Gets or sets the start date time (UTC).")]
        public DateTime StartDateTime
        {
            get { return this.m_StartDateTime; }
            set { this.m_StartDateTime = value; }
        }

        private NotifyingList<Observatory> m_Observatories = new NotifyingList<Observatory>();
        /// <summary>
        /// Gets or sets the observatories.
        /// </summary>
        /// <value>The observatories.</value>
        [Category("Simulation")]
        [Description("Gets or sets the observatories.")]
        public NotifyingList<Observatory> Observatories
        {
            get { return this.m_Observatories; }
            set { this.m_Observatories = value; }
        }

        private NotifyingList<TimePoint> m_TimePoints = new NotifyingList<TimePoint>();
        /// <summary>
        /// Gets or sets the time points.
        /// </summary>
        /// <value>The time points.</value>
        [Category("Simulation")]
        [Description("Gets or sets the time points.")]
        public NotifyingList<TimePoint> TimePoints
        {
            get { return this.m_TimePoints; }
            set { this.m_TimePoints = value; }
        }

        private ObservationType m_ObservationType;
        /// <summary>
        /// Gets or sets the type of the observation.
        /// </summary>
        /// <value>The type of the observation.</value>
        [Category("Simulation")]
        [Description("Gets or sets the type of the observation.")]
        public ObservationType ObservationType
        {
            get { return this.m_ObservationType; }
            set { this.m_ObservationType = value; }
        }

        private NotifyingList<AstronomicalObject> m_AstronomicalObjects = new NotifyingList<AstronomicalObject>();
        /// <summary>
        /// Gets or sets the astronomical objects.
        /// </summary>
        /// <value>The astronomical objects.</value>
        [Category("Simulation")]
        [Description("Gets or sets the astronomical objects.")]
        public NotifyingList<AstronomicalObject> AstronomicalObjects
        {
            get { return this.m_AstronomicalObjects; }
            set
            {
                // Assigning the same list instance does nothing; a different instance triggers a
                // pass that adds calculators for its objects.
                if (this.m_AstronomicalObjects != value)
                {
                    this.m_AstronomicalObjects.Modified -= new EventHandler(m_AstronomicalObjects_Modified);
                    this.m_AstronomicalObjects = value;
                    this.m_AstronomicalObjects.Modified += new EventHandler(m_AstronomicalObjects_Modified);
                    OnAstronomicalObjectsChanged();
                }
            }
        }

        private bool m_IsSimulationRunning;
        /// <summary>
        /// Gets or sets a value indicating whether the simulation clock is running.
        /// </summary>
        /// <value><c>true</c> while the simulation runs.</value>
        [XmlIgnore]
        [Browsable(false)]
        public bool IsSimulationRunning
        {
            get { return this.m_IsSimulationRunning; }
            set { this.m_IsSimulationRunning = value; }
        }

        /// <summary>
        /// Not written to XML, so after loading, calculators exist only for objects present when
        /// CreatePositionCalculators runs.
        /// </summary>
        private SerializableDictionary<string, PositionCalculator> m_PositionCalculators = new SerializableDictionary<string, PositionCalculator>();
        /// <summary>
        /// Gets or sets the position calculators.
        /// </summary>
        /// <value>The position calculators.</value>
        [XmlIgnore]
        [Category("Simulation")]
        [Description("Gets or sets the position calculators.")]
        [Browsable(false)]
        public SerializableDictionary<string, PositionCalculator> PositionCalculators
        {
            get { return this.m_PositionCalculators; }
        }

        #endregion
    }

    #region Enums

    /// <summary>
    /// The movement direction of a AstronomicalObject.
    /// </summary>
    public enum MoveDirection
    {
        None,
        Up,
        Down
    }

    /// <summary>
    /// The position type of a AstronomicalObject.
    /// </summary>
    public enum PositionType
    {
        /// <summary>Fixed in the sky at its right ascension and declination.</summary>
        RightAscensionDeclination,
        /// <summary>Orbiting: its right ascension moves by its speed.</summary>
        Orbital
    }

    /// <summary>
    /// The observation type.
    /// </summary>
    public enum ObservationType
    {
        /// <summary>The real sky: the Earth turns, and every object keeps its position.</summary>
        Astronomic,
        /// <summary>The sky stays as it was at the start; orbiting objects move.</summary>
        FixedEarth,
        /// <summary>The Earth turns from the start; orbiting objects move.</summary>
        RotatingEarth
    }

    #endregion
}
