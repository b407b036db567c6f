namespace SELDALIA.StellarResults.Client
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;

    /// <summary>
    /// Provides a form to allow the user to manipulate all of the simulations properties.
    /// </summary>
    public partial class SimulationEditorForm : Form
    {
        #region Private Declarations

        /// <summary>
        /// Private field to support the <see cref="Simulation"/> property.
        /// </summary>
        private Simulation m_Simulation = new Simulation();

        /// <summary>
        /// Private field to support the <see cref="FileName"/> property.
        /// </summary>
        private string m_FileName = string.Empty;

        #endregion Private Declarations

        #region Public Properties

        /// <summary>
        /// The simulation being edited.
        /// </summary>
        public Simulation Simulation
        {
            get { return this.m_Simulation; }
            set
            {
                // Assigning the same instance does nothing, so the grid is not re-bound.
                if (this.m_Simulation != value)
                {
                    this.m_Simulation = value;
                    this.OnSimulationChanged();
                }
            }
        }

        /// <summary>
        /// The file name of the <see cref="Simulation"/> being edited.
        /// </summary>
        public string FileName
        {
            get { return this.m_FileName; }
            set
            {
                this.m_FileName = value;
                this.OnFileNameChanged();
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public SimulationEditorForm()
        {
            this.InitializeComponent();

            this.m_SaveFileDialog.DefaultExt = Properties.Resources.SimulationFileDefaultExt;
            this.m_SaveFileDialog.Filter = Properties.Resources.SimulationFileFilter;

            // Runs once here so the grid shows the default simulation even when no other
            // constructor assigns one.
            this.OnSimulationChanged();
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="simulation">The simulation to edit.</param>
        public SimulationEditorForm(Simulation simulation)
            : this()
        {
            // A null simulation is replaced with a new, empty one by OnSimulationChanged.
            this.Simulation = simulation;
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="simulation">The simulation to edit.</param>
        /// <param name="fileName">The file name of the <see cref="Simulation"/>.</param>
        public SimulationEditorForm(Simulation simulation, string fileName)
            : this(simulation)
        {
            this.FileName = fileName;
        }

        #endregion Constructors

        #region Private Event Handlers

        /// <summary>
        /// Event handler called by <see cref="Simulation"/> when its value has changed.
        /// </summary>
        protected virtual void OnSimulationChanged()
        {
            // After this, m_Simulation is never null, so validation and saving can use it
            // directly.
            if (this.m_Simulation == null)
            {
                this.m_Simulation = new Simulation();
            }

            // The grid is re-bound only when it shows a different object.
            if (this.m_SimulationPropertyGrid.SelectedObject != this.m_Simulation)
            {
                this.m_SimulationPropertyGrid.SelectedObject = this.m_Simulation;
            }
        }

        /// <summary>
        /// Event handler called by system when a control has been clicked.
        /// </summary>
        /// <param name="sender">The control that has been clicked.</param>
        /// <param name="e">Arguments regarding this event.</param>
        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event handler called by system when a control has been clicked.
        /// </summary>
        /// <param name="sender">The control that has been clicked.</param>
        /// <param name="e">Arguments regarding this event.</param>
        private void m_SaveAsButton_Click(object sender, EventArgs e)
        {
            this.SaveAs();
        }

        /// <summary>
        /// Event handler called by system when a control has been clicked.
        /// </summary>
        /// <param name="sender">The control that has been clicked.</param>
        /// <param name="e">Arguments regarding this event.</param>
        private void m_SaveButton_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// Event handler called by this when the <see cref="FileName"/> property has changed.
        /// </summary>
        private void OnFileNameChanged()
        {
            // Save is enabled only once a file name exists. Save still falls back to SaveAs when
            // the name is empty.
            this.m_SaveButton.Enabled = !string.IsNullOrEmpty(this.FileName);
        }

        /// <summary>
        /// Performs validity checks on the current <see cref="Simulation"/>.
        /// </summary>
        /// <returns>True if the current simulation is valid, etc.</returns>
        private bool ValidateSimulation()
        {
            List<string> list = new List<string>();

            foreach (Observatory observatory in this.m_Simulation.Observatories)
            {
                if (string.IsNullOrEmpty(observatory.ID))
                {
                    list.Add(string.Format(Properties.Resources.Validate_CannotBeNullOrEmpty, "ID", "Observatory"));
                }

                if (string.IsNullOrEmpty(observatory.Name))
                {
                    list.Add(string.Format(Properties.Resources.Validate_CannotBeNullOrEmpty, "Name", "Observatory"));
                }

                // Each observatory sharing an ID adds its own message, so three observatories with
                // ID "A" give three messages. Null IDs also match each other.
                if (this.m_Simulation.Observatories.FindAll(o => { return o.ID == observatory.ID; }).Count > 1)
                {
                    list.Add(string.Format(Properties.Resources.Validate_MustBeUnique, "ID", "Observatory"));
                }

                // Both bounds are inclusive: 0 and 90 pass, and -1 or 91 fail.
                if (observatory.Altazimuth.Altitude < 0 || observatory.Altazimuth.Altitude > 90)
                {
                    list.Add(string.Format(Properties.Resources.Validate_BadRange, "Altazimuth", "Observatory", "0", "90"));
                }

                // 0 and 360 both pass.
                if (observatory.Altazimuth.Azimuth < 0 || observatory.Altazimuth.Azimuth > 360)
                {
                    list.Add(string.Format(Properties.Resources.Validate_BadRange, "Altazimuth", "Observatory", "0", "360"));
                }
            }

            foreach (AstronomicalObject astronomicalObject in this.m_Simulation.AstronomicalObjects)
            {
                if (string.IsNullOrEmpty(astronomicalObject.ID))
                {
                    list.Add(string.Format(Properties.Resources.Validate_CannotBeNullOrEmpty, "ID", "AstronomicalObject"));
                }

                if (string.IsNullOrEmpty(astronomicalObject.Name))
                {
                    list.Add(string.Format(Properties.Resources.Validate_CannotBeNullOrEmpty, "Name", "AstronomicalObject"));
                }

                // As with observatories, each object in a duplicate group adds one message.
                if (this.m_Simulation.AstronomicalObjects.FindAll(ao => { return ao.ID == astronomicalObject.ID; }).Count > 1)
                {
                    list.Add(string.Format(Properties.Resources.Validate_MustBeUnique, "ID", "AstronomicalObject"));
                }
            }

            // Messages are numbered from 1, each on its own line after the header, e.g. "1. …",
            // "2. …".
            if (list.Count > 0)
            {
                string text = Properties.Resources.ValidationErrors;
                for (int i = 0; i < list.Count; i++)
                {
                    text += string.Format("{0}{1}. {2}", Environment.NewLine, (i + 1).ToString(), list[i]);
                }
                MessageBox.Show(this, text, Properties.Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves the current <see cref="Simulation"/>.
        /// </summary>
        private void Save()
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                this.SaveAs();
            }
            else
            {
                // When validation fails, the timestamp, version and file stay untouched and the
                // form stays open.
                if (this.ValidateSimulation())
                {
                    // Both values are set before writing, so the file carries the new version.
                    // After SaveAs has reset it to 0, the first file is written as version 1.
                    this.m_Simulation.LastUpdatedDateTime = DateTime.UtcNow;
                    ++this.m_Simulation.Version;
                    if (System.IO.File.Exists(this.FileName))
                    {
                        // Only the read-only bit is cleared so the write can replace the file. All
                        // other attributes are kept.
                        System.IO.File.SetAttributes(this.FileName, System.IO.File.GetAttributes(this.FileName) & ~System.IO.FileAttributes.ReadOnly);
                    }
                    this.m_Simulation.Save(this.FileName);
                    // Setting DialogResult closes a form shown with ShowDialog.
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Sets the current <see cref="FileName"/> and calls <see cref="Save()"/>.
        /// </summary>
        private void SaveAs()
        {
            // Cancelling the dialog leaves the file name, version and creation time unchanged.
            if (this.m_SaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // These are reset before Save runs. If validation then fails, they stay reset and
                // the new file name stays set.
                this.m_Simulation.CreatedDateTime = DateTime.UtcNow;
                this.m_Simulation.Version = 0;
                this.FileName = this.m_SaveFileDialog.FileName;

                // Save calls back into SaveAs only when the name is empty, so this call cannot
                // loop.
                if (!string.IsNullOrEmpty(this.FileName))
                {
                    this.Save();
                }
                else
                {
                    MessageBox.Show(this, Properties.Resources.FileNameCannotBeEmpty, Properties.Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion Private Event Handlers
    }
}
