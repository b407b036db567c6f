/*
 * A modal dialog for entering an azimuth and an altitude through two NumericUpDown controls. Their
 * maximums are set after the resources are applied, so they stay at 360 and 90. The double
 * properties convert to and from the controls' decimal values, and an out-of-range setter value is
 * logged and replaced by 0. KeyPreview sends every key press to the form first, so Enter confirms
 * the dialog even while a spin box has focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PELMEDEX.Logging;
using PELMEDEX.Windows.Forms;
using PELMEDEX.Windows.Forms.ButtonPanel;

namespace SELDALIA.StellarResults.Client
{
	/// <summary>
	/// Dialog for entering an azimuth and an altitude.
	/// </summary>
	public class ChangePositionForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel m_PropertyButtonPanel;
		private System.Windows.Forms.Label m_AzimuthLabel;
		private System.Windows.Forms.Label m_AltitudeLabel;
		private System.Windows.Forms.NumericUpDown m_AzimuthTextBox;
		private System.Windows.Forms.NumericUpDown m_AltitudeTextBox;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePositionForm));
			this.m_PropertyButtonPanel = new PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel(this.components);
			this.m_AzimuthLabel = new System.Windows.Forms.Label();
			this.m_AltitudeLabel = new System.Windows.Forms.Label();
			this.m_AzimuthTextBox = new System.Windows.Forms.NumericUpDown();
			this.m_AltitudeTextBox = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.m_AzimuthTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_AltitudeTextBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_PropertyButtonPanel
			// 
			this.m_PropertyButtonPanel.AdvancedMenu = null;
			resources.ApplyResources(this.m_PropertyButtonPanel, "m_PropertyButtonPanel");
			this.m_PropertyButtonPanel.Message = "";
			this.m_PropertyButtonPanel.Name = "m_PropertyButtonPanel";
			this.m_PropertyButtonPanel.ShowAdvanced = false;
			this.m_PropertyButtonPanel.ShowApply = false;
			this.m_PropertyButtonPanel.ShowCancel = true;
			this.m_PropertyButtonPanel.ShowDivider = true;
			this.m_PropertyButtonPanel.ShowHelp = false;
			this.m_PropertyButtonPanel.ShowOK = true;
			// 
			// m_AzimuthLabel
			// 
			this.m_AzimuthLabel.AutoEllipsis = true;
			this.m_AzimuthLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_AzimuthLabel, "m_AzimuthLabel");
			this.m_AzimuthLabel.Name = "m_AzimuthLabel";
			// 
			// m_AltitudeLabel
			// 
			this.m_AltitudeLabel.AutoEllipsis = true;
			this.m_AltitudeLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_AltitudeLabel, "m_AltitudeLabel");
			this.m_AltitudeLabel.Name = "m_AltitudeLabel";
			// 
			// m_AzimuthTextBox
			// 
			resources.ApplyResources(this.m_AzimuthTextBox, "m_AzimuthTextBox");
			this.m_AzimuthTextBox.Maximum = new System.Decimal(new int[] {
                                                                             360,
                                                                             0,
                                                                             0,
                                                                             0});
			this.m_AzimuthTextBox.Name = "m_AzimuthTextBox";
			// 
			// m_AltitudeTextBox
			// 
			resources.ApplyResources(this.m_AltitudeTextBox, "m_AltitudeTextBox");
			this.m_AltitudeTextBox.Maximum = new System.Decimal(new int[] {
                                                                             90,
                                                                             0,
                                                                             0,
                                                                             0});
			this.m_AltitudeTextBox.Name = "m_AltitudeTextBox";
			// 
			// ChangePositionForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_AltitudeTextBox);
			this.Controls.Add(this.m_AzimuthTextBox);
			this.Controls.Add(this.m_AzimuthLabel);
			this.Controls.Add(this.m_AltitudeLabel);
			this.Controls.Add(this.m_PropertyButtonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "ChangePositionForm";
			this.ShowIcon = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChangePositionForm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.m_AzimuthTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_AltitudeTextBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets or sets the Azimuth displayed
		/// </summary>
		public double Azimuth
		{
			get { return (double)m_AzimuthTextBox.Value; }
			set
			{
				try
				{
					// Assigning a value beyond the control's range throws
					// ArgumentOutOfRangeException. For example, 400 exceeds the maximum of 360.
					m_AzimuthTextBox.Value = (decimal)value;
				}
				catch(ArgumentOutOfRangeException ex)
				{
					Trace.TraceError(ex.ToString());
					// The fallback is 0 rather than the nearest limit, so setting Azimuth to 400
					// reads back as 0, not 360.
					m_AzimuthTextBox.Value = 0;
				}
			}
		}

		/// <summary>
		/// Gets or sets the Altitude displayed
		/// </summary>
		public double Altitude
		{
			get { return (double)m_AltitudeTextBox.Value; }
			set
			{
				try
				{
					m_AltitudeTextBox.Value = (decimal)value;
				}
				catch(ArgumentOutOfRangeException ex)
				{
					Trace.TraceError(ex.ToString());
					// As with azimuth, altitude 95 reads back as 0, not 90.
					m_AltitudeTextBox.Value = 0;
				}
			}
		}

		/// <summary>
		/// Construct a new instance of the ChangePositionForm class
		/// </summary>
		public ChangePositionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void ChangePositionForm_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// On a form shown with ShowDialog, setting DialogResult closes it with OK.
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
