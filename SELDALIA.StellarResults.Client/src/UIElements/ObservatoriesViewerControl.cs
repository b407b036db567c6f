namespace SELDALIA.StellarResults.Client.UIElements
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the sky of every observatory of the simulation, one <see cref="TelescopeControl"/>
    /// under each observatory's name. Double-clicking a telescope changes where it points.
    /// </summary>
    public class ObservatoriesViewerControl : FlowLayoutPanel
    {
        #region Private Declarations

        /// <summary>
        /// Private field to support the <see cref="Simulation"/> property.
        /// </summary>
        private Simulation m_Simulation;

        /// <summary>
        /// Private field to support the <see cref="CurrentDateTimeUTC"/> property.
        /// </summary>
        private DateTime m_CurrentDateTimeUTC;

        /// <summary>
        /// One telescope per observatory of the simulation, in the observatories' order.
        /// </summary>
        private List<TelescopeControl> m_TelescopeControls = new List<TelescopeControl>();

        #endregion Private Declarations

        #region Public Properties

        /// <summary>
        /// The simulation whose observatories are shown.
        /// </summary>
        [Browsable(false)]
        public Simulation Simulation
        {
            get { return m_Simulation; }
            set
            {
                if (m_Simulation != value)
                {
                    m_Simulation = value;
                    OnSimulationChanged();
                }
            }
        }

        /// <summary>
        /// The simulated time (UTC) that every telescope shows.
        /// </summary>
        public DateTime CurrentDateTimeUTC
        {
            get { return m_CurrentDateTimeUTC; }
            set
            {
                m_CurrentDateTimeUTC = value;
                foreach (TelescopeControl telescopeControl in m_TelescopeControls)
                {
                    telescopeControl.CurrentDateTimeUTC = value;
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public ObservatoriesViewerControl()
        {
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="container">A container.</param>
        public ObservatoriesViewerControl(IContainer container)
            : this()
        {
            container.Add(this);
        }

        #endregion Constructors

        #region Private Event Handlers

        /// <summary>
        /// Builds one telescope per observatory; the previous simulation's telescopes are dropped.
        /// </summary>
        private void OnSimulationChanged()
        {
            foreach (TelescopeControl telescopeControl in m_TelescopeControls)
            {
                telescopeControl.Observatory.ObservatoryPositionChanged -= new ObservatoryPositionChangeEventHandler(Observatory_ObservatoryPositionChanged);
            }
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }
            m_TelescopeControls.Clear();

            if (m_Simulation != null)
            {
                foreach (Observatory observatory in m_Simulation.Observatories)
                {
                    // The observatory is set before the simulation, since the telescope draws
                    // the simulation's objects from it.
                    TelescopeControl telescopeControl = new TelescopeControl();
                    telescopeControl.Observatory = observatory;
                    telescopeControl.Simulation = m_Simulation;
                    telescopeControl.CurrentDateTimeUTC = m_CurrentDateTimeUTC;
                    telescopeControl.Dock = DockStyle.Fill;
                    telescopeControl.DoubleClick += new EventHandler(TelescopeControl_DoubleClick);
                    observatory.ObservatoryPositionChanged += new ObservatoryPositionChangeEventHandler(Observatory_ObservatoryPositionChanged);

                    GroupBox groupBox = new GroupBox();
                    groupBox.Text = observatory.Name;
                    groupBox.Size = new Size(220, 240);
                    groupBox.Controls.Add(telescopeControl);
                    Controls.Add(groupBox);
                    m_TelescopeControls.Add(telescopeControl);
                }
            }
        }

        /// <summary>
        /// Asks where the telescope should point and moves it there. An observatory that is not
        /// positionable keeps its position.
        /// </summary>
        private void TelescopeControl_DoubleClick(object sender, EventArgs e)
        {
            Observatory observatory = ((TelescopeControl)sender).Observatory;
            if (!observatory.IsPositionable)
            {
                MessageBox.Show(this, Properties.Resources.ChangePositionWarning, Properties.Resources.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (ChangePositionForm form = new ChangePositionForm())
            {
                form.Azimuth = observatory.Altazimuth.Azimuth;
                form.Altitude = observatory.Altazimuth.Altitude;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    observatory.ChangePosition(new Altazimuth(form.Altitude, form.Azimuth));
                }
            }
        }

        /// <summary>
        /// Redraws the telescope of an observatory that moved. Observatories move on a timer
        /// thread, so the redraw is handed to the thread that owns the control.
        /// </summary>
        private void Observatory_ObservatoryPositionChanged(object sender, ObservatoryPositionChangeEventArgs e)
        {
            foreach (TelescopeControl telescopeControl in m_TelescopeControls.ToArray())
            {
                if (telescopeControl.Observatory == sender && telescopeControl.IsHandleCreated && !telescopeControl.IsDisposed)
                {
                    telescopeControl.BeginInvoke(new MethodInvoker(telescopeControl.Invalidate));
                }
            }
        }

        #endregion Private Event Handlers
    }
}
