namespace SELDALIA.StellarResults.Client.UIElements
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows a textual legend of the various objects, e.g. object name / objective's insignia.
    /// </summary>
    public partial class AstronomicalObjectsLegendControl : FlowLayoutPanel
    {
        #region Private Declarations

        /// <summary>
        /// Private field to support the <see cref="Simulation"/> property.
        /// </summary>
        private Simulation m_Simulation;

        #endregion Private Declarations

        #region Public Properties

        /// <summary>
        /// The current simulation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Simulation Simulation
        {
            get { return this.m_Simulation; }
            set
            {
                if (this.m_Simulation != value)
                {
                    this.m_Simulation = value;
                    this.OnSimulationChanged();
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public AstronomicalObjectsLegendControl()
        {
            this.InitializeComponent();
            // nothing more to do.
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="container">A container.</param>
        public AstronomicalObjectsLegendControl(System.ComponentModel.IContainer container)
            : this()
        {
            // The container takes ownership and disposes this control with itself.
            container.Add(this);
        }

        #endregion Constructors

        #region Private Event Handlers

        /// <summary>
        /// Event handler called by System when a control has fired this event.
        /// </summary>
        /// <param name="sender">The control firing this event.</param>
        /// <param name="e">Arguments relaed to this event.</param>
        private void m_AstronomicalObjects_Modified(object sender, EventArgs e)
        {
            this.OnAstronomicalObjectsChanged();
        }

        /// <summary>
        /// Event handler called by this when the <see cref="Simulation"/> property has changed.
        /// </summary>
        private void OnSimulationChanged()
        {
            if (this.m_Simulation != null)
            {
                // OnAstronomicalObjectsChanged removes and re-adds this handler, so the net result
                // is one subscription on the new collection.
                this.m_Simulation.AstronomicalObjects.Modified += new EventHandler(this.m_AstronomicalObjects_Modified);
                this.OnAstronomicalObjectsChanged();
            }
        }

        /// <summary>
        /// Event handler called by system when a control has fired this event.
        /// </summary>
        private void OnAstronomicalObjectsChanged()
        {
            // The legend is rebuilt from scratch each time. With no simulation it stays empty.
            this.Controls.Clear();

            if (this.m_Simulation != null)
            {
                // Removing before adding keeps a single subscription however often this runs, so
                // one Modified event rebuilds the legend once.
                this.m_Simulation.AstronomicalObjects.Modified -= new EventHandler(this.m_AstronomicalObjects_Modified);
                this.m_Simulation.AstronomicalObjects.Modified += new EventHandler(this.m_AstronomicalObjects_Modified);
                foreach (AstronomicalObject astronomicalObject in this.m_Simulation.AstronomicalObjects)
                {
                    // One item per object, in collection order.
                    this.Controls.Add(new AstronomicalObjectLegendItem(astronomicalObject, this.m_Simulation));
                }
            }
        }

        #endregion Private Event Handlers
    }
}
