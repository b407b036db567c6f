/*
 * A Windows Forms control that puts an AstronomicalTimer on screen and lets the user drive it. The
 * user can start and stop the timer, set its current time with a date picker, and pick one of ten
 * speeds on a track bar. Clicks and track bar moves write straight to the timer. The timer's
 * CurrentDateTimeChanged and EnabledChanged events then flow back through the On... dispatchers to
 * update the picker and the buttons, and the handlers hop to the UI thread when needed. The timer
 * is exposed to the hosting view, which adds its own handlers to the same events.
 */
namespace SELDALIA.StellarResults.Client.UIElements
{
#region Imports
using System;
using System.ComponentModel;
using System.Windows.Forms;
#endregion
/// <summary>
/// Astronomical timer control.
/// </summary>
[System.ComponentModel.DesignerCategory("code")]
public class AstronomicalTimerControl : System.Windows.Forms.UserControl
{
	#region Constructor
	/// <summary>
	/// Initializes a new default instance of the <code>AstronomicalTimerControl</code> class.
	/// </summary>
	public AstronomicalTimerControl()
	{
		this.InitializeComponent();
		if (!this.DesignMode)
		{
			this.m_AstronomicalTimer.CurrentDateTimeChanged += new System.EventHandler<PELMEDEX.EventArgs<DateTime>>(this.m_AstronomicalTimer_CurrentDateTimeChanged);
			// These three calls make the picker, the buttons and the timer's speed match the
			// starting state. OnSpeedChanged pushes the track bar's designer value of 3 into the
			// timer, which sets a speed of 5 minutes.
			this.OnCurrentDateTimeChanged();
			this.m_AstronomicalTimer.EnabledChanged += new System.EventHandler<PELMEDEX.EventArgs<bool>>(this.m_AstronomicalTimer_EnabledChanged);
			this.OnEnabledChanged();
			this.OnSpeedChanged();
		}
	}

	/// <summary>
	/// Initializes a new default instance of the <code>AstronomicalTimerControl</code> class.
	/// </summary>
	public AstronomicalTimerControl(System.ComponentModel.IContainer container)
		: this()
	{
		// Adding the control to the container means the container disposes it along with its other
		// components.
		container.Add(this);
	}
	#endregion
	#region Event Handlers
		/// <summary>
		/// Gets called when the AstronomicalTimer is enabled or disabled.
		/// </summary>
		private void m_AstronomicalTimer_EnabledChanged(
			object sender,
			PELMEDEX.EventArgs<bool> e )
		{
			if (this.InvokeRequired)
			{
				// Invoke is synchronous and calls this same handler again on the thread that owns
				// the control, where InvokeRequired is false and the else branch runs.
				this.Invoke(
					new System.EventHandler<PELMEDEX.EventArgs<bool>>(this.m_AstronomicalTimer_EnabledChanged),
					new object[] { sender, e } );
			}
			else
			{
				this.OnEnabledChanged();
			}
		}

		/// <summary>
		/// Gets called when the time on this object changes.
		/// </summary>
		private void m_AstronomicalTimer_CurrentDateTimeChanged(
			object sender,
			PELMEDEX.EventArgs<DateTime> e )
		{
			// Any exception from the update or from the marshalled call is discarded. If the
			// control is disposed between the check and Invoke, the call simply ends.
			try
			{
				if (!this.IsDisposed && !this.m_AstronomicalTimer.IsDisposed)
				{
					if (this.InvokeRequired)
					{
						this.Invoke(
							new System.EventHandler<PELMEDEX.EventArgs<DateTime>>(this.m_AstronomicalTimer_CurrentDateTimeChanged),
							new object[] { sender, e } );
					}
					else
					{
						this.OnCurrentDateTimeChanged();
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Gets called when the speed has changed.
		/// </summary>
		private void m_SpeedTrackBar_Scroll(object sender, System.EventArgs e)
		{
			this.OnSpeedChanged();
		}

		/// <summary>
		/// Gets called when the current date time value changes.
		/// </summary>
		private void m_CurrentDateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			// The value is compared before it is written, which stops a feedback loop. When
			// OnCurrentDateTimeChanged sets the picker from the timer, this handler fires, finds
			// the UTC values already equal, and does not write the time back.
			if (this.m_AstronomicalTimer.CurrentDateTimeUTC != this.m_CurrentDateTimePicker.Value.ToUniversalTime())
			{
				this.m_AstronomicalTimer.CurrentDateTimeUTC = this.m_CurrentDateTimePicker.Value.ToUniversalTime();
			}
		}

		/// <summary>
		/// Gets called when the user clicks the stop button.
		/// </summary>
		private void m_StopButton_Click(object sender, System.EventArgs e)
		{
			// The buttons are not touched here. They change only when the timer raises
			// EnabledChanged.
			this.m_AstronomicalTimer.Stop();
		}

		/// <summary>
		/// Gets called when the user clicks the start button.
		/// </summary>
		private void m_StartButton_Click(object sender, System.EventArgs e)
		{
			this.m_AstronomicalTimer.Start();
		}
	#endregion
	#region Event Dispatchers
		/// <summary>
		/// Gets called when the current date time changes.
		/// </summary>
		private void OnCurrentDateTimeChanged()
		{
			// DateTime.MinValue counts as no time set, so the picker keeps its current value. The
			// value is set, not the text: Mono's picker parses its text only in its own format.
			if (this.m_AstronomicalTimer.CurrentDateTimeUTC != DateTime.MinValue)
			{
				this.m_CurrentDateTimePicker.Value = this.m_AstronomicalTimer.CurrentDateTimeUTC.ToLocalTime();
			}
		}

		/// <summary>
		/// Gets called when the AstronomicalTimer is enabled or disabled.
		/// </summary>
		private void OnEnabledChanged()
		{
			// At any time exactly one button is enabled: Start while the timer is stopped, and
			// Stop while it runs.
			this.m_StartButton.Enabled = !this.m_AstronomicalTimer.Enabled;
			this.m_StopButton.Enabled = this.m_AstronomicalTimer.Enabled;
		}

		/// <summary>
		/// Gets called when the speed of the astronomical timer changes.
		/// </summary>
		private void OnSpeedChanged()
		{
			// Each track bar position 0–9 maps to a unit and a count, and also to a tooltip taken
			// from the resources. For example, position 1 gives Second and 30, with the tooltip
			// formatted with "30". A position outside 0–9 matches no case, so the speed and the
			// tooltip stay as they were.
			switch (this.m_SpeedTrackBar.Value)
			{
				case 0:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						Properties.Resources.AstronomicalTimerSpeedOneSecond );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Second;
					this.m_AstronomicalTimer.Speed.Value = 1;
					break;
				case 1:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedSeconds,
							 "30" ) );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Second;
					this.m_AstronomicalTimer.Speed.Value = 30;
					break;
				case 2:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						Properties.Resources.AstronomicalTimerSpeedOneMinute );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 1;
					break;
				case 3:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"5") );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 5;
					break;
				case 4:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"15") );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 15;
					break;
				case 5:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"30" ) );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 30;
					break;
				case 6:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"45" ) );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 45;
					break;
				case 7:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"60" ) );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 60;
					break;
				case 8:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"75" ) );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 75;
					break;
				case 9:
					this.m_ToolTip.SetToolTip(
						this.m_SpeedTrackBar,
						String.Format(
							Properties.Resources.AstronomicalTimerSpeedMinutes,
							"90" ) );
					this.m_AstronomicalTimer.Speed.Unit = PELMEDEX.DateTimeUnit.Minute;
					this.m_AstronomicalTimer.Speed.Value = 90;
					break;
			}
		}
	#endregion
	#region Properties
		/// <summary>
		/// Gets the astronomical timer.
		/// </summary>
		[Browsable(false)]
		public AstronomicalTimer AstronomicalTimer
		{
			// The host reads this property to add its own handlers for the timer's events.
			get { return this.m_AstronomicalTimer; }
		}
	#endregion
	#region Overrides
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// Indicates if we are disposing, versus being called by the finalizer.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (this.components != null))
			{
				// The container holds the timer and the tooltip, because both were created with
				// it. Disposing the container therefore disposes them too.
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
	#endregion
	#region InitializeComponent
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.GroupBox m_TimeGroupBox;
	private System.Windows.Forms.Button m_StopButton;
	private System.Windows.Forms.Button m_StartButton;
	private System.Windows.Forms.TrackBar m_SpeedTrackBar;
	private System.Windows.Forms.Label m_CurrentDateTimeLabel;
	/// <summary>
	/// The timer is created with the components container, so the control's Dispose releases it.
	/// </summary>
	private AstronomicalTimer m_AstronomicalTimer;
	private System.Windows.Forms.ToolTip m_ToolTip;
	private System.Windows.Forms.DateTimePicker m_CurrentDateTimePicker;

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AstronomicalTimerControl));
		this.m_TimeGroupBox = new System.Windows.Forms.GroupBox();
		this.m_CurrentDateTimePicker = new System.Windows.Forms.DateTimePicker();
		this.m_CurrentDateTimeLabel = new System.Windows.Forms.Label();
		this.m_StopButton = new System.Windows.Forms.Button();
		this.m_StartButton = new System.Windows.Forms.Button();
		this.m_SpeedTrackBar = new System.Windows.Forms.TrackBar();
		this.m_AstronomicalTimer = new SELDALIA.StellarResults.AstronomicalTimer(this.components);
		this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
		this.m_TimeGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.m_SpeedTrackBar)).BeginInit();
		this.SuspendLayout();
		// 
		// m_TimeGroupBox
		// 
		this.m_TimeGroupBox.Controls.Add(this.m_CurrentDateTimePicker);
		this.m_TimeGroupBox.Controls.Add(this.m_CurrentDateTimeLabel);
		this.m_TimeGroupBox.Controls.Add(this.m_StopButton);
		this.m_TimeGroupBox.Controls.Add(this.m_StartButton);
		this.m_TimeGroupBox.Controls.Add(this.m_SpeedTrackBar);
		resources.ApplyResources(this.m_TimeGroupBox, "m_TimeGroupBox");
		this.m_TimeGroupBox.Name = "m_TimeGroupBox";
		this.m_TimeGroupBox.TabStop = false;
		// 
		// m_CurrentDateTimePicker
		// 
		resources.ApplyResources(this.m_CurrentDateTimePicker, "m_CurrentDateTimePicker");
		this.m_CurrentDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		this.m_CurrentDateTimePicker.Name = "m_CurrentDateTimePicker";
		this.m_CurrentDateTimePicker.ValueChanged += new System.EventHandler(this.m_CurrentDateTimePicker_ValueChanged);
		// 
		// m_CurrentDateTimeLabel
		// 
		resources.ApplyResources(this.m_CurrentDateTimeLabel, "m_CurrentDateTimeLabel");
		this.m_CurrentDateTimeLabel.Name = "m_CurrentDateTimeLabel";
		// 
		// m_StopButton
		// 
		resources.ApplyResources(this.m_StopButton, "m_StopButton");
		this.m_StopButton.Name = "m_StopButton";
		this.m_ToolTip.SetToolTip(this.m_StopButton, resources.GetString("m_StopButton.ToolTip"));
		this.m_StopButton.UseVisualStyleBackColor = true;
		this.m_StopButton.Click += new System.EventHandler(this.m_StopButton_Click);
		// 
		// m_StartButton
		// 
		resources.ApplyResources(this.m_StartButton, "m_StartButton");
		this.m_StartButton.Name = "m_StartButton";
		this.m_ToolTip.SetToolTip(this.m_StartButton, resources.GetString("m_StartButton.ToolTip"));
		this.m_StartButton.UseVisualStyleBackColor = true;
		this.m_StartButton.Click += new System.EventHandler(this.m_StartButton_Click);
		// 
		// m_SpeedTrackBar
		// 
		resources.ApplyResources(this.m_SpeedTrackBar, "m_SpeedTrackBar");
		this.m_SpeedTrackBar.Name = "m_SpeedTrackBar";
		this.m_SpeedTrackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
		this.m_SpeedTrackBar.Value = 3;
		this.m_SpeedTrackBar.Scroll += new System.EventHandler(this.m_SpeedTrackBar_Scroll);
		// 
		// m_AstronomicalTimer
		// 
		this.m_AstronomicalTimer.CurrentDateTimeUTC = new System.DateTime(2007, 11, 6, 15, 33, 21, 262);
		// 
		// AstronomicalTimerControl
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.m_TimeGroupBox);
		this.Name = "AstronomicalTimerControl";
		this.m_TimeGroupBox.ResumeLayout(false);
		this.m_TimeGroupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.m_SpeedTrackBar)).EndInit();
		this.ResumeLayout(false);
	}
	#endregion
}
}
