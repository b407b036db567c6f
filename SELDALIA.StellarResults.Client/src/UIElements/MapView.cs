using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELDALIA.StellarResults;

namespace SELDALIA.StellarResults.Client.UIElements
{
    /// <summary>
    /// Placeholder view. It stores a simulation but draws nothing, and shows a not-implemented
    /// label.
    /// </summary>
    public class MapView : UserControl, ISimulationViewTabControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_NotYetImplementedLabel;
        private System.Windows.Forms.PictureBox m_MapPictureBox;
        private Simulation m_Simulation = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapView));
			this.m_NotYetImplementedLabel = new System.Windows.Forms.Label();
			this.m_MapPictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.m_MapPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_NotYetImplementedLabel
			// 
			resources.ApplyResources(this.m_NotYetImplementedLabel, "m_NotYetImplementedLabel");
			this.m_NotYetImplementedLabel.Name = "m_NotYetImplementedLabel";
			// 
			// m_MapPictureBox
			// 
			this.m_MapPictureBox.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_MapPictureBox, "m_MapPictureBox");
			this.m_MapPictureBox.Name = "m_MapPictureBox";
			this.m_MapPictureBox.TabStop = false;
			this.m_MapPictureBox.Resize += new System.EventHandler(this.m_MapPictureBox_Resize);
			// 
			// MapView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_NotYetImplementedLabel);
			this.Controls.Add(this.m_MapPictureBox);
			this.Name = "MapView";
			((System.ComponentModel.ISupportInitialize)(this.m_MapPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// The simulation associated with this simulation view tab control.
        /// </summary>
        public Simulation Simulation
        {
            get { return m_Simulation; }
            set
            {
                // A change of instance calls OnSimulationChanged, which does nothing yet.
                if(m_Simulation != value)
                {
                    m_Simulation = value;
                    OnSimulationChanged();
                }
            }
        }

        /// <summary>
        /// Constructs a MapView object
        /// </summary>
        public MapView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructs a MapView object with the specified container
        /// </summary>
        /// <param name="container">The container</param>
        public MapView( IContainer container )
            : this()
        {
            // Adding the view to the container makes disposing the container dispose this view
            // too.
            container.Add( this );
        }

        /// <summary>
        /// Constructs a MapView object with the specified container and simulation
        /// </summary>
        /// <param name="container">The container</param>
        /// <param name="simulation">The simulation</param>
        public MapView( IContainer container, Simulation simulation )
            : this( container )
        {
            // Assigns the field directly, so OnSimulationChanged is not called for the initial
            // simulation.
            m_Simulation = simulation;
        }

        /// <summary>
        /// Called when the simulation changes.
        /// </summary>
        protected virtual void OnSimulationChanged()
        {

        }

        /// <summary>
        /// Wired to the picture box in InitializeComponent, but has no body yet.
        /// </summary>
        private void m_MapPictureBox_Resize( object sender, EventArgs e )
        {
        }
    }
}
