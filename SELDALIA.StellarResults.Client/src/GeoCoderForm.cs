/*
 * Shows a dialog where the user fills in an address in a property grid, looks up its latitude and
 * longitude through the GIS repository's geocoder, and shows the result in two read-only text
 * boxes. The constructor builds the controls and then binds the shared m_Address instance to the
 * grid. The geocode click reads that instance and stores the result in m_Coordinates. The copy
 * link later reads m_Coordinates, so what it copies depends on the most recent lookup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELDALIA.StellarResults.Client.Properties;

using PELMEDEX.GIS;
using PELMEDEX.Windows.Forms;
using PELMEDEX.Windows.Forms.ButtonPanel;

using Resources = SELDALIA.StellarResults.Client.Properties.Resources;

namespace SELDALIA.StellarResults.Client
{
	/// <summary>
	/// Summary description for GeoCoderForm.
	/// </summary>
	public class GeoCoderForm : System.Windows.Forms.Form
	{
		#region Methods
		#region Private Methods
		#region Private Instance Methods
		#region Private Initialization Methods
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(GeoCoderForm));
			this.m_AddressPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_GeoCodeButton = new System.Windows.Forms.Button();
			this.m_LatitudeTextBox = new System.Windows.Forms.TextBox();
			this.m_LongitudeTextBox = new System.Windows.Forms.TextBox();
			this.m_MainLabel = new System.Windows.Forms.Label();
			this.m_DividerLabel = new System.Windows.Forms.Label();
			this.m_LatitudeLabel = new System.Windows.Forms.Label();
			this.m_LongitudeLabel = new System.Windows.Forms.Label();
			this.m_AddressGroupBox = new System.Windows.Forms.GroupBox();
			this.m_CopyToClipboardLinkLabel = new System.Windows.Forms.LinkLabel();
			this.m_RealPosition = new PELMEDEX.Windows.Forms.RealPosition(this.components);
			this.m_PropertyButtonPanel = new PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel(this.components);
			this.m_HelpProvider = new System.Windows.Forms.HelpProvider();
			this.m_AddressGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_AddressPropertyGrid
			// 
			this.m_AddressPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_AddressPropertyGrid.Location = new System.Drawing.Point(3, 16);
			this.m_AddressPropertyGrid.Name = "m_AddressPropertyGrid";
			this.m_AddressPropertyGrid.Size = new System.Drawing.Size(395, 182);
			this.m_AddressPropertyGrid.TabIndex = 0;
			this.m_AddressPropertyGrid.ToolbarVisible = false;
			// 
			// m_GeoCodeButton
			// 
			this.m_GeoCodeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.m_GeoCodeButton.Location = new System.Drawing.Point(12, 266);
			this.m_GeoCodeButton.Name = "m_GeoCodeButton";
			this.m_GeoCodeButton.Size = new System.Drawing.Size(75, 23);
			this.m_GeoCodeButton.TabIndex = 1;
			this.m_GeoCodeButton.Text = "Geo Code ->";
			this.m_GeoCodeButton.UseVisualStyleBackColor = true;
			this.m_GeoCodeButton.Click += new System.EventHandler(this.m_GeoCodeButton_Click);
			// 
			// m_LatitudeTextBox
			// 
			this.m_LatitudeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.m_LatitudeTextBox.Location = new System.Drawing.Point(147, 268);
			this.m_LatitudeTextBox.Name = "m_LatitudeTextBox";
			this.m_LatitudeTextBox.ReadOnly = true;
			this.m_LatitudeTextBox.Size = new System.Drawing.Size(85, 20);
			this.m_LatitudeTextBox.TabIndex = 2;
			// 
			// m_LongitudeTextBox
			// 
			this.m_LongitudeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.m_LongitudeTextBox.Location = new System.Drawing.Point(301, 268);
			this.m_LongitudeTextBox.Name = "m_LongitudeTextBox";
			this.m_LongitudeTextBox.ReadOnly = true;
			this.m_LongitudeTextBox.Size = new System.Drawing.Size(85, 20);
			this.m_LongitudeTextBox.TabIndex = 3;
			// 
			// m_MainLabel
			// 
			this.m_MainLabel.BackColor = System.Drawing.Color.White;
			this.m_MainLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_MainLabel.Location = new System.Drawing.Point(0, 0);
			this.m_MainLabel.Name = "m_MainLabel";
			this.m_MainLabel.Padding = new System.Windows.Forms.Padding(4);
			this.m_MainLabel.Size = new System.Drawing.Size(404, 50);
			this.m_MainLabel.TabIndex = 5;
			this.m_MainLabel.Text = "Enter an address in the grid below, and click 'GeoCode' to determine its Latitude and Longitude.\r\nYou must have access to the internet to use this utility\r\n";
			// 
			// m_DividerLabel
			// 
			this.m_DividerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_DividerLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_DividerLabel.Location = new System.Drawing.Point(0, 50);
			this.m_DividerLabel.Name = "m_DividerLabel";
			this.m_DividerLabel.Size = new System.Drawing.Size(404, 2);
			this.m_DividerLabel.TabIndex = 6;
			// 
			// m_LatitudeLabel
			// 
			this.m_LatitudeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.m_LatitudeLabel.AutoSize = true;
			this.m_LatitudeLabel.Location = new System.Drawing.Point(93, 271);
			this.m_LatitudeLabel.Name = "m_LatitudeLabel";
			this.m_LatitudeLabel.Size = new System.Drawing.Size(48, 13);
			this.m_LatitudeLabel.TabIndex = 8;
			this.m_LatitudeLabel.Text = "Latitude:";
			// 
			// m_LongitudeLabel
			// 
			this.m_LongitudeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.m_LongitudeLabel.AutoSize = true;
			this.m_LongitudeLabel.Location = new System.Drawing.Point(238, 271);
			this.m_LongitudeLabel.Name = "m_LongitudeLabel";
			this.m_LongitudeLabel.Size = new System.Drawing.Size(57, 13);
			this.m_LongitudeLabel.TabIndex = 9;
			this.m_LongitudeLabel.Text = "Longitude:";
			// 
			// m_AddressGroupBox
			// 
			this.m_AddressGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_AddressGroupBox.Controls.Add(this.m_AddressPropertyGrid);
			this.m_AddressGroupBox.Location = new System.Drawing.Point(3, 55);
			this.m_AddressGroupBox.Name = "m_AddressGroupBox";
			this.m_AddressGroupBox.Size = new System.Drawing.Size(401, 201);
			this.m_AddressGroupBox.TabIndex = 10;
			this.m_AddressGroupBox.TabStop = false;
			this.m_AddressGroupBox.Text = "Address";
			// 
			// m_CopyToClipboardLinkLabel
			// 
			this.m_CopyToClipboardLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.m_CopyToClipboardLinkLabel.AutoSize = true;
			this.m_CopyToClipboardLinkLabel.Location = new System.Drawing.Point(296, 295);
			this.m_CopyToClipboardLinkLabel.Name = "m_CopyToClipboardLinkLabel";
			this.m_CopyToClipboardLinkLabel.Size = new System.Drawing.Size(90, 13);
			this.m_CopyToClipboardLinkLabel.TabIndex = 11;
			this.m_CopyToClipboardLinkLabel.TabStop = true;
			this.m_CopyToClipboardLinkLabel.Text = "Copy to Clipboard";
			this.m_CopyToClipboardLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_CopyToClipboardLinkLabel_LinkClicked);
			// 
			// m_RealPosition
			// 
			this.m_RealPosition.Parent = this;
			// 
			// m_PropertyButtonPanel
			// 
			this.m_PropertyButtonPanel.AdvancedMenu = null;
			this.m_PropertyButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_PropertyButtonPanel.Location = new System.Drawing.Point(0, 309);
			this.m_PropertyButtonPanel.Message = "";
			this.m_PropertyButtonPanel.Name = "m_PropertyButtonPanel";
			this.m_PropertyButtonPanel.ShowAdvanced = false;
			this.m_PropertyButtonPanel.ShowApply = false;
			this.m_PropertyButtonPanel.ShowCancel = false;
			this.m_PropertyButtonPanel.ShowDivider = true;
			this.m_PropertyButtonPanel.ShowHelp = false;
			this.m_PropertyButtonPanel.ShowOK = true;
			this.m_PropertyButtonPanel.Size = new System.Drawing.Size(404, 40);
			this.m_PropertyButtonPanel.TabIndex = 7;
			// 
			// GeoCoderForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(404, 349);
			this.Controls.Add(this.m_CopyToClipboardLinkLabel);
			this.Controls.Add(this.m_AddressGroupBox);
			this.Controls.Add(this.m_LongitudeLabel);
			this.Controls.Add(this.m_LatitudeLabel);
			this.Controls.Add(this.m_PropertyButtonPanel);
			this.Controls.Add(this.m_DividerLabel);
			this.Controls.Add(this.m_MainLabel);
			this.Controls.Add(this.m_LongitudeTextBox);
			this.Controls.Add(this.m_LatitudeTextBox);
			this.Controls.Add(this.m_GeoCodeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(410, 375);
			this.Name = "GeoCoderForm";
			this.m_RealPosition.SetRestoreLocation(this, true);
			this.Text = "Geocoder";
			this.m_AddressGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Private Initialization Methods

		#region Private Event Handler Methods
		private void m_GeoCodeButton_Click(object sender, System.EventArgs e)
		{
			// Cleared first so a failed or throwing lookup leaves no earlier result for the
			// clipboard copy.
			m_Coordinates = null;	// ditch those
			// m_Address is the same instance edited in the property grid, so this reads the user's
			// current entries.
			m_Coordinates = GISRepository.Provider.GeoCoder.GetCoordinates(m_Address);
			// A null result is the only failure this handler checks for. An exception from the
			// provider is not caught here, so it leaves the click handler with the text boxes
			// still showing the previous values.
			if (null != m_Coordinates)
			{
				// Values are formatted with the current culture.
				m_LatitudeTextBox.Text = m_Coordinates.Latitude.ToString();
				m_LongitudeTextBox.Text = m_Coordinates.Longitude.ToString();
			}
			else
			{
				// An earlier lookup's values would otherwise stay beside the failed address.
				m_LatitudeTextBox.Text = m_LongitudeTextBox.Text = string.Empty;
				// The message box is modal and owned by this form, so the user must dismiss it
				// before editing the address again.
				MessageBox.Show(this, Resources.FailedToGeoCode, Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion Private Event Handler Methods
		#endregion Private Instance Methods
		#endregion Private Methods
		#endregion Methods

		#region Fields
		#region Private Fields
		/// <summary>
		/// A single instance is shared with the property grid, so grid edits go straight into it.
		/// </summary>
		private IAddress m_Address = new Address();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PropertyGrid m_AddressPropertyGrid;
		private System.Windows.Forms.Button m_GeoCodeButton;
		private System.Windows.Forms.TextBox m_LatitudeTextBox;
		private System.Windows.Forms.TextBox m_LongitudeTextBox;
		private System.Windows.Forms.Label m_MainLabel;
		private System.Windows.Forms.Label m_DividerLabel;
		private PropertyButtonPanel m_PropertyButtonPanel;
		private System.Windows.Forms.Label m_LatitudeLabel;
		private System.Windows.Forms.Label m_LongitudeLabel;
		private System.Windows.Forms.GroupBox m_AddressGroupBox;
		private System.Windows.Forms.LinkLabel m_CopyToClipboardLinkLabel;
		private RealPosition m_RealPosition;
		/// <summary>
		/// Null until a lookup succeeds.
		/// </summary>
		private Coordinates m_Coordinates;
		private HelpProvider m_HelpProvider;
		#endregion Private Fields
		#endregion Fields

		#region Methods
		#region Public Methods
		#region Public Instance Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing is false on the finalizer path, where other managed objects may already be
			// finalized, so the container is released only on an explicit Dispose.
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		#endregion Public Instance Methods
		#endregion Public Methods

		#region Private Methods
		#region Private Instance Methods
		#region Private Event Handler Methods
		/// <summary>
		/// With no coordinates, an empty string is copied and replaces whatever the clipboard held.
		/// </summary>
		private void m_CopyToClipboardLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (null != m_Coordinates)
			{
				// The clipboard text is whatever Coordinates.ToString produces, not the two text
				// box values.
				Clipboard.SetData(DataFormats.Text, m_Coordinates.ToString());
			}
			else
			{
				Clipboard.SetData(DataFormats.Text, "");
			}
		}
		#endregion Private Event Handler Methods
		#endregion Private Instance Methods
		#endregion Private Methods
		#endregion Methods

		#region Constructors
		public GeoCoderForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This must run after InitializeComponent, because the grid is created there. Before
			// that call the field is null and this assignment would throw.
			m_AddressPropertyGrid.SelectedObject = m_Address;
		}
		#endregion Constructors
	}
}
