/*
 * A Windows Forms view that shows one Simulation on a set of tabs and keeps them in step with an
 * embedded astronomical timer. Assigning Simulation hands it to the child controls and resets the
 * observatories' position interval and the timer to the simulation's start time. It then raises
 * SimulationChanged. Each timer tick takes readings at every observatory and moves the
 * observatories viewer to the new time. The data and map views are built lazily when their tab is
 * selected, and they are rebuilt after each change of simulation.
 */
namespace SELDALIA.StellarResults.Client.UIElements
{
#region Using Directives
using System;
using System.Windows.Forms;
using PELMEDEX;
#endregion
/// <summary>
/// Displays a simulation.
/// </summary>
[System.ComponentModel.DesignerCategory("code")]
public class SimulationView : System.Windows.Forms.UserControl
{
	#region Constructor
	public SimulationView()
	{
		this.InitializeComponent();

		// The flag is set only after InitializeComponent, so LoadSimulation does nothing while the
		// child controls are still being built.
		this.m_IsInitialized = true;

		// The map page is taken out of the tab control, so the tab strip offers no way to select
		// it.
		this.m_MainTabControl.TabPages.Remove(this.m_MapTabPage);

		if (!this.DesignMode)
		{
			this.m_AstronomicalTimerControl.AstronomicalTimer.CurrentDateTimeChanged += new System.EventHandler<PELMEDEX.EventArgs<DateTime>>(this.AstronomicalTimer_CurrentDateTimeChanged);
			this.m_AstronomicalTimerControl.AstronomicalTimer.EnabledChanged += new System.EventHandler<PELMEDEX.EventArgs<bool>>(this.AstronomicalTimer_EnabledChanged);
			this.m_AstronomicalTimerControl.AstronomicalTimer.SpeedChanged += new System.EventHandler<PELMEDEX.EventArgs<DateTimeInterval>>(this.AstronomicalTimer_SpeedChanged);

			// At this point the simulation is still null, so this call only sets the legend label
			// to "0" and gives null to the child views.
			this.LoadSimulation();
		}
	}

	public SimulationView(System.ComponentModel.IContainer container) : this()
	{
		// Adding the view to the container means the container disposes it.
		container.Add(this);
	}
	#endregion
	#region Overrides
	/// <summary>
	/// Clean up resources.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if (disposing)
		{
			// Clearing the backing delegate drops every SimulationChanged subscriber, so the view
			// no longer holds references to them.
			this.m_SimulationChanged = null;

			this.m_AstronomicalTimerControl.AstronomicalTimer.CurrentDateTimeChanged -= new System.EventHandler<PELMEDEX.EventArgs<DateTime>>(this.AstronomicalTimer_CurrentDateTimeChanged);

			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	#endregion
	#region InitializeComponent
	private System.ComponentModel.IContainer components;
	private AstronomicalTimerControl m_AstronomicalTimerControl;
	private AstronomicalObjectsLegendControl m_AstronomicalObjectsLegendControl;
	private System.Windows.Forms.Label m_LegendLabel;
	private System.Windows.Forms.TabPage m_ObservatoriesTabPage;
	private System.Windows.Forms.TabPage m_MapTabPage;
	private System.Windows.Forms.TabPage m_DataTabPage;
	private System.Windows.Forms.TabPage m_ReadingsTabPage;
	private ReadingsView m_ReadingsView;
	private System.Windows.Forms.Panel m_TopPanel;
	private System.Windows.Forms.TabControl m_MainTabControl;
	private ObservatoriesViewerControl m_ObservatoriesViewerControl;

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationView));
		this.m_LegendLabel = new System.Windows.Forms.Label();
		this.m_ObservatoriesTabPage = new System.Windows.Forms.TabPage();
		this.m_ObservatoriesViewerControl = new ObservatoriesViewerControl(this.components);
		this.m_ReadingsView = new ReadingsView(this.components);
		this.m_MapTabPage = new System.Windows.Forms.TabPage();
		this.m_DataTabPage = new System.Windows.Forms.TabPage();
		this.m_ReadingsTabPage = new System.Windows.Forms.TabPage();
		this.m_MainTabControl = new System.Windows.Forms.TabControl();
		this.m_TopPanel = new System.Windows.Forms.Panel();
		this.m_AstronomicalTimerControl = new SELDALIA.StellarResults.Client.UIElements.AstronomicalTimerControl(this.components);
		this.m_AstronomicalObjectsLegendControl = new AstronomicalObjectsLegendControl(this.components);
		this.m_ObservatoriesTabPage.SuspendLayout();
		this.m_MainTabControl.SuspendLayout();
		this.m_TopPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.m_LegendLabel.AutoSize = true;
		this.m_LegendLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.m_LegendLabel.Location = new System.Drawing.Point(330, 4);
		this.m_LegendLabel.Name = "label1";
		this.m_LegendLabel.Size = new System.Drawing.Size(143, 13);
		this.m_LegendLabel.TabIndex = 5;
		this.m_LegendLabel.Text = "Astronomical Object Legend:";
		// 
		// m_ObservatoriesTabPage
		// 
		this.m_ObservatoriesTabPage.Controls.Add(this.m_ObservatoriesViewerControl);
		this.m_ObservatoriesTabPage.Location = new System.Drawing.Point(4, 22);
		this.m_ObservatoriesTabPage.Name = "m_ObservatoriesTabPage";
		this.m_ObservatoriesTabPage.Padding = new System.Windows.Forms.Padding(3);
		this.m_ObservatoriesTabPage.Size = new System.Drawing.Size(527, 252);
		this.m_ObservatoriesTabPage.TabIndex = 0;
		this.m_ObservatoriesTabPage.Text = "Observatories";
		this.m_ObservatoriesTabPage.UseVisualStyleBackColor = true;
		// 
		// m_ObservatoriesViewerControl
		// 
		this.m_ObservatoriesViewerControl.AutoScroll = true;
		this.m_ObservatoriesViewerControl.BackColor = System.Drawing.Color.Transparent;
		this.m_ObservatoriesViewerControl.CurrentDateTimeUTC = new System.DateTime(((long)(0)));
		this.m_ObservatoriesViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_ObservatoriesViewerControl.Location = new System.Drawing.Point(3, 3);
		this.m_ObservatoriesViewerControl.Name = "m_ObservatoriesViewerControl";
		this.m_ObservatoriesViewerControl.Simulation = null;
		this.m_ObservatoriesViewerControl.Size = new System.Drawing.Size(521, 246);
		this.m_ObservatoriesViewerControl.TabIndex = 0;
		// 
		// m_ReadingsView
		// 
		this.m_ReadingsView.AutoScroll = true;
		this.m_ReadingsView.BackColor = System.Drawing.Color.Transparent;
		this.m_ReadingsView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_ReadingsView.Location = new System.Drawing.Point(3, 3);
		this.m_ReadingsView.Name = "m_ReadingsView";
		this.m_ReadingsView.Simulation = null;
		this.m_ReadingsView.Size = new System.Drawing.Size(521, 246);
		this.m_ReadingsView.TabIndex = 1;
		// 
		// m_MapTabPage
		// 
		this.m_MapTabPage.Location = new System.Drawing.Point(4, 22);
		this.m_MapTabPage.Name = "m_MapTabPage";
		this.m_MapTabPage.Padding = new System.Windows.Forms.Padding(3);
		this.m_MapTabPage.Size = new System.Drawing.Size(527, 252);
		this.m_MapTabPage.TabIndex = 2;
		this.m_MapTabPage.Text = "Map";
		this.m_MapTabPage.UseVisualStyleBackColor = true;
		this.m_MapTabPage.Visible = false;
		// 
		// m_DataTabPage
		// 
		this.m_DataTabPage.Location = new System.Drawing.Point(4, 22);
		this.m_DataTabPage.Name = "m_DataTabPage";
		this.m_DataTabPage.Padding = new System.Windows.Forms.Padding(3);
		this.m_DataTabPage.Size = new System.Drawing.Size(527, 252);
		this.m_DataTabPage.TabIndex = 3;
		this.m_DataTabPage.Text = "Data";
		this.m_DataTabPage.UseVisualStyleBackColor = true;
		this.m_DataTabPage.Visible = false;
		// 
		// m_ReadingsTabPage
		// 
		this.m_ReadingsTabPage.Controls.Add(this.m_ReadingsView);
		this.m_ReadingsTabPage.Location = new System.Drawing.Point(4, 22);
		this.m_ReadingsTabPage.Name = "m_ReadingsTabPage";
		this.m_ReadingsTabPage.Padding = new System.Windows.Forms.Padding(3);
		this.m_ReadingsTabPage.Size = new System.Drawing.Size(527, 252);
		this.m_ReadingsTabPage.TabIndex = 1;
		this.m_ReadingsTabPage.Text = "Readings";
		this.m_ReadingsTabPage.UseVisualStyleBackColor = true;
		this.m_ReadingsTabPage.Visible = false;
		// 
		// m_MainTabControl
		// 
		this.m_MainTabControl.Controls.Add(this.m_ObservatoriesTabPage);
		this.m_MainTabControl.Controls.Add(this.m_ReadingsTabPage);
		this.m_MainTabControl.Controls.Add(this.m_MapTabPage);
		this.m_MainTabControl.Controls.Add(this.m_DataTabPage);
		this.m_MainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_MainTabControl.Location = new System.Drawing.Point(0, 108);
		this.m_MainTabControl.Name = "m_MainTabControl";
		this.m_MainTabControl.SelectedIndex = 0;
		this.m_MainTabControl.Size = new System.Drawing.Size(535, 278);
		this.m_MainTabControl.TabIndex = 6;
		this.m_MainTabControl.SelectedIndexChanged += new System.EventHandler(this.m_MainTabControl_SelectedIndexChanged);
		// 
		// m_TopPanel
		// 
		this.m_TopPanel.Controls.Add(this.m_AstronomicalTimerControl);
		this.m_TopPanel.Controls.Add(this.m_LegendLabel);
		this.m_TopPanel.Controls.Add(this.m_AstronomicalObjectsLegendControl);
		this.m_TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.m_TopPanel.Location = new System.Drawing.Point(0, 0);
		this.m_TopPanel.Name = "m_TopPanel";
		this.m_TopPanel.Size = new System.Drawing.Size(535, 108);
		this.m_TopPanel.TabIndex = 7;
		// 
		// m_AstronomicalTimerControl
		// 
		this.m_AstronomicalTimerControl.Location = new System.Drawing.Point(3, 4);
		this.m_AstronomicalTimerControl.Name = "m_AstronomicalTimerControl";
		this.m_AstronomicalTimerControl.Size = new System.Drawing.Size(322, 96);
		this.m_AstronomicalTimerControl.TabIndex = 6;
		// 
		// m_AstronomicalObjectsLegendControl
		// 
		this.m_AstronomicalObjectsLegendControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
		this.m_AstronomicalObjectsLegendControl.AutoScroll = true;
		this.m_AstronomicalObjectsLegendControl.BackColor = System.Drawing.Color.White;
		this.m_AstronomicalObjectsLegendControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.m_AstronomicalObjectsLegendControl.Location = new System.Drawing.Point(333, 20);
		this.m_AstronomicalObjectsLegendControl.Name = "m_AstronomicalObjectsLegendControl";
		this.m_AstronomicalObjectsLegendControl.Size = new System.Drawing.Size(199, 80);
		this.m_AstronomicalObjectsLegendControl.TabIndex = 4;
		// 
		// SimulationView
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.m_MainTabControl);
		this.Controls.Add(this.m_TopPanel);
		this.Name = "SimulationView";
		this.Size = new System.Drawing.Size(535, 386);
		this.m_ObservatoriesTabPage.ResumeLayout(false);
		this.m_MainTabControl.ResumeLayout(false);
		this.m_TopPanel.ResumeLayout(false);
		this.m_TopPanel.PerformLayout();
		this.ResumeLayout(false);
	}
	#endregion
	#region Events
		#region SimulationChanged
		/// <summary>
		/// The event has explicit accessors over this field, so OnSimulationChanged can test it for
		/// null and Dispose can clear it.
		/// </summary>
		private System.EventHandler<PELMEDEX.EventArgs<Simulation>> m_SimulationChanged;
		/// <summary>
		/// Occurs when the Simulation changes.
		/// </summary>
		public event System.EventHandler<PELMEDEX.EventArgs<Simulation>> SimulationChanged
		{
			add
			{
				this.m_SimulationChanged += value;
			}
			remove
			{
				this.m_SimulationChanged -= value;
			}
		}


		#endregion
	#endregion
	#region Member Variables
	private bool m_IsInitialized;
	#endregion
	#region Properties
		/// <summary>
		/// Gets a value indicating if this object is initialized.
		/// </summary>
		public bool IsInitialized
		{
			get { return ( this.m_IsInitialized ); }
		}

		#region Simulation
		private Simulation m_Simulation;
		/// <summary>
		/// Gets or sets the simulation to be displayed.
		/// </summary>
		public Simulation Simulation
		{
			get{ return ( this.m_Simulation ); }
			set
			{
				// Assigning the same simulation again does nothing. A different one, including
				// null, reloads the child views and raises SimulationChanged.
				if ( this.m_Simulation != value )
				{
					this.m_Simulation = value;

					this.OnSimulationChanged();
				}
			}
		}
		#endregion
		#region AstronomicalTimer
		/// <summary>
		/// Gets the astronomical timer that controls the observatories.
		/// </summary>
		public AstronomicalTimer AstronomicalTimer
		{
			get { return this.m_AstronomicalTimerControl.AstronomicalTimer; }
		}
		#endregion
	#endregion
	#region Methods
	/// <summary>
	/// Prints this simulation view.
	/// </summary>
	public void Print()
	{
		// Selecting the data tab raises SelectedIndexChanged, and LoadTabPage then builds
		// m_DataView if needed before Print runs. If the tab was already selected, its view was
		// built when it was selected.
		this.m_MainTabControl.SelectedTab = this.m_DataTabPage;
		this.m_DataView.Print();
	}

	/// <summary>
	/// Prints the preview of this simulation view.
	/// </summary>
	public void PrintPreview()
	{
		this.m_MainTabControl.SelectedTab = this.m_DataTabPage;
		this.m_DataView.PrintPreview();
	}
	#endregion
	#region Event Handlers
		#region Simulation Event Handlers
		/// <summary>
		/// Gets called when the CurrentDateTimeUTC in the AstronomicalTimer changes.
		/// </summary>
		private void AstronomicalTimer_CurrentDateTimeChanged( object sender, PELMEDEX.EventArgs<DateTime> e )
		{
			// The timer raises this on a thread-pool thread; Invoke re-enters this handler on the
			// thread that owns the controls.
			if (this.InvokeRequired)
			{
				this.Invoke(
					new System.EventHandler<PELMEDEX.EventArgs<DateTime>>(this.AstronomicalTimer_CurrentDateTimeChanged),
					new object[] { sender, e } );
			}
			else if (e.Data != DateTime.MinValue)
			{
				// Readings at the new time are taken before the viewer is moved to that time.
				this.TakeReadings(e.Data);
				this.m_ObservatoriesViewerControl.CurrentDateTimeUTC = e.Data;
			}
		}

		/// <summary>
		/// Takes readings for all the observatories.
		/// </summary>
		private void TakeReadings(DateTime dateTimeUTC)
		{
			if (this.m_Simulation != null && this.m_Simulation.Observatories.Count > 0)
			{
				// The objects are copied into an array once per tick, and that array is shared by
				// every observatory.
				AstronomicalObject[] astronomicalObjects = this.m_Simulation.AstronomicalObjects.ToArray();

				foreach(Observatory observatory in this.m_Simulation.Observatories)
				{
					observatory.TakeReadings(
						astronomicalObjects,
						this.m_Simulation.ObservationType,
						dateTimeUTC,
						this.m_Simulation.StartDateTime );
				}
			}
		}

		/// <summary>
		/// Gets called when the AstronomicalTimer is enabled or disabled.
		/// </summary>
		private void AstronomicalTimer_EnabledChanged( object sender, PELMEDEX.EventArgs<bool> e )
		{
			if (this.m_Simulation != null)
			{
				// The simulation's running flag follows the timer, so starting or stopping the
				// timer marks the simulation as running or stopped.
				this.m_Simulation.IsSimulationRunning = e.Data;
			}
		}
		#endregion
		#region AstronomicalTimer Event Handlers
		/// <summary>
		/// Gets called when the speed of the astronomical timer changes.
		/// </summary>
		private void AstronomicalTimer_SpeedChanged( object sender, PELMEDEX.EventArgs<DateTimeInterval> e )
		{
			this.ChangePositionTimerOnObservatories(e.Data);
		}

		/// <summary>
		/// Changes the PositionInterval of the observatories
		/// that are a part of this simulation to be the specified
		/// value.
		/// </summary>
		private void ChangePositionTimerOnObservatories(DateTimeInterval interval)
		{
			if (this.m_Simulation != null)
			{
				// A null interval means the value is rebuilt from the timer's current Speed. For
				// example, a Speed of 5 Minute becomes a DateTimeInterval of 5 minutes.
				// LoadSimulation uses this path to set the interval on a newly assigned
				// simulation.
				if (interval == null)
				{
					interval = new DateTimeInterval(
						this.m_AstronomicalTimerControl.AstronomicalTimer.Speed.Value,
						this.m_AstronomicalTimerControl.AstronomicalTimer.Speed.Unit );
				}

				foreach(Observatory observatory in this.m_Simulation.Observatories)
				{
					observatory.ChangePositionInterval = interval;
				}
			}
		}
		#endregion
	#endregion
	#region Event Dispatchers
		#region Simulation Event Dispatchers
		/// <summary>
		/// Gets called when the simulation changes.
		/// </summary>
		protected virtual void OnSimulationChanged()
		{
			this.LoadSimulation();

			// These flags are reset so the data and map views are rebuilt for the new simulation.
			// LoadTabPage then rebuilds the one that is selected right away, and the others are
			// rebuilt when their tab is selected.
			this.m_DataViewLoaded = false;
			this.m_MapViewLoaded = false;

			this.LoadTabPage();

			if (this.m_SimulationChanged != null)
			{
				this.m_SimulationChanged(this, new PELMEDEX.EventArgs<Simulation>(this.m_Simulation));
			}
		}

		/// <summary>
		/// Loads the current simulation in to the display.
		/// </summary>
		private void LoadSimulation()
		{
			// This guard keeps the method from running during construction or in the designer.
			if (this.m_IsInitialized && !this.DesignMode)
			{
				if (this.m_Simulation != null)
				{
					this.ChangePositionTimerOnObservatories(null);
					// The chained assignment sets the timer to the simulation's start time and
					// gives the observatories viewer the same value.
					this.m_ObservatoriesViewerControl.CurrentDateTimeUTC = this.m_AstronomicalTimerControl.AstronomicalTimer.CurrentDateTimeUTC = this.m_Simulation.StartDateTime;
				}

				if (this.m_Simulation != null)
				{
					this.m_LegendLabel.Text = String.Format(Properties.Resources.AstronomicalObjectLegendLabel, this.m_Simulation.AstronomicalObjects.Count.ToString());
				}
				else
				{
					this.m_LegendLabel.Text = String.Format(Properties.Resources.AstronomicalObjectLegendLabel, "0");
				}

				// Give each one of the controls a pointer to the simulation
				this.m_AstronomicalObjectsLegendControl.Simulation = this.m_Simulation;
				this.m_ObservatoriesViewerControl.Simulation = this.m_Simulation;
				this.m_ReadingsView.Simulation = this.m_Simulation;
			}
		}
		#endregion
	#endregion
	#region Map View Stuff
	#region Member Variables
	private bool m_MapViewLoaded;
	private MapView m_MapView;
	#endregion
	private void m_MainTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.LoadTabPage();
	}

	private void LoadTabPage()
	{
		// The switch matches tab names. The readings tab has no case because its view is built in
		// the designer.
		switch (this.m_MainTabControl.SelectedTab.Name)
		{
			case "m_ObservatoriesTabPage":
				break;
			case "m_MapTabPage":

				if (!this.m_MapViewLoaded)
				{
					this.LoadMapTabPage();
				}
				break;
			case "m_DataTabPage":
				if (!this.m_DataViewLoaded)
				{
					this.LoadDataTabPage();
				}
				break;
		}
	}
	
	private void LoadMapTabPage()
	{
		// Any earlier view is removed first, so the page only ever holds the view for the current
		// simulation.
		this.m_MapTabPage.Controls.Clear();

		// Because it is created with the components container, the new view is disposed along with
		// this control.
		this.m_MapView = new MapView(this.components, this.m_Simulation);
		this.m_MapView.Dock = DockStyle.Fill;

		this.m_MapTabPage.Controls.Add(this.m_MapView);
		this.m_MapViewLoaded = true;
	}
	#endregion

	#region Data View Stuff
	#region Member Variables
	private bool m_DataViewLoaded;
	private DataView m_DataView;
	#endregion
	private void LoadDataTabPage()
	{
		// The old data view is removed before a new one is built for the current simulation.
		// m_DataView then points at the new view, which Print and PrintPreview use.
		this.m_DataTabPage.Controls.Clear();

		this.m_DataView = new DataView(this.components, this.m_Simulation);
		this.m_DataView.Dock = DockStyle.Fill;

		this.m_DataTabPage.Controls.Add(this.m_DataView);
		this.m_DataViewLoaded = true;
	}
	#endregion
}
}
