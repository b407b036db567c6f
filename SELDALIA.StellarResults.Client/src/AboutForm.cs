using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using PELMEDEX.Logging;
using PELMEDEX.Reflection;
using PELMEDEX.Windows.Forms;
using PELMEDEX.Windows.Forms.ButtonPanel;
using System.Diagnostics;


namespace SELDALIA.StellarResults.Client
{
	/// <summary>
	/// Displays product, version and copyright information.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
			this.m_PropertyButtonPanel = new PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel(this.components);
			this.m_PictureBox = new System.Windows.Forms.PictureBox();
			this.m_CopyrightTextBox = new System.Windows.Forms.TextBox();
			this.m_ProductNameLabel = new System.Windows.Forms.Label();
			this.m_CopyrightLabel = new System.Windows.Forms.Label();
			this.m_VersionLabel = new System.Windows.Forms.Label();
			this.m_RealPosition = new PELMEDEX.Windows.Forms.RealPosition(this.components);
			this.lblWarning = new System.Windows.Forms.Label();
			this.m_UrlLinkLabel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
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
			this.m_PropertyButtonPanel.ShowCancel = false;
			this.m_PropertyButtonPanel.ShowDivider = false;
			this.m_PropertyButtonPanel.ShowHelp = false;
			this.m_PropertyButtonPanel.ShowOK = true;
			// 
			// m_PictureBox
			// 
			resources.ApplyResources(this.m_PictureBox, "m_PictureBox");
			this.m_PictureBox.Name = "m_PictureBox";
			this.m_PictureBox.TabStop = false;
			// 
			// m_CopyrightTextBox
			// 
			resources.ApplyResources(this.m_CopyrightTextBox, "m_CopyrightTextBox");
			this.m_CopyrightTextBox.Name = "m_CopyrightTextBox";
			this.m_CopyrightTextBox.ReadOnly = true;
			// 
			// m_ProductNameLabel
			// 
			resources.ApplyResources(this.m_ProductNameLabel, "m_ProductNameLabel");
			this.m_ProductNameLabel.Name = "m_ProductNameLabel";
			// 
			// m_CopyrightLabel
			// 
			resources.ApplyResources(this.m_CopyrightLabel, "m_CopyrightLabel");
			this.m_CopyrightLabel.Name = "m_CopyrightLabel";
			// 
			// m_VersionLabel
			// 
			resources.ApplyResources(this.m_VersionLabel, "m_VersionLabel");
			this.m_VersionLabel.Name = "m_VersionLabel";
			// 
			// m_RealPosition
			// 
			this.m_RealPosition.Parent = this;
			// 
			// lblWarning
			// 
			resources.ApplyResources(this.lblWarning, "lblWarning");
			this.lblWarning.BackColor = System.Drawing.Color.Transparent;
			this.lblWarning.Name = "lblWarning";
			// 
			// m_UrlLinkLabel
			// 
			resources.ApplyResources(this.m_UrlLinkLabel, "m_UrlLinkLabel");
			this.m_UrlLinkLabel.Name = "m_UrlLinkLabel";
			this.m_UrlLinkLabel.TabStop = true;
			this.m_UrlLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_UrlLinkLabel_LinkClicked);
			// 
			// AboutForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_UrlLinkLabel);
			this.Controls.Add(this.lblWarning);
			this.Controls.Add(this.m_VersionLabel);
			this.Controls.Add(this.m_CopyrightLabel);
			this.Controls.Add(this.m_ProductNameLabel);
			this.Controls.Add(this.m_CopyrightTextBox);
			this.Controls.Add(this.m_PictureBox);
			this.Controls.Add(this.m_PropertyButtonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.m_RealPosition.SetRestoreLocation(this, true);
			((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private PELMEDEX.Windows.Forms.ButtonPanel.PropertyButtonPanel m_PropertyButtonPanel;
        private System.Windows.Forms.PictureBox m_PictureBox;
        private System.Windows.Forms.TextBox m_CopyrightTextBox;
        private System.Windows.Forms.Label m_ProductNameLabel;
        private System.Windows.Forms.Label m_CopyrightLabel;
        private System.Windows.Forms.Label m_VersionLabel;
        /// <summary>
        /// Created with the components container and given this form as Parent, so it is disposed
        /// together with that container.
        /// </summary>
        private PELMEDEX.Windows.Forms.RealPosition m_RealPosition;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.LinkLabel m_UrlLinkLabel;

		/// <summary>
		/// Construct a new AboutForm.
		/// </summary>
         public AboutForm()
         {
             //
             // Required for Windows Form Designer support
             //
             InitializeComponent();
         }

         /// <summary>
         /// Raises the Load event.
         /// </summary>
         /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
         protected override void OnLoad(EventArgs e)
         {
             // GetExecutingAssembly returns the assembly that contains this code, so the values
             // describe the client assembly.
             AssemblyInfoWrapper info = new AssemblyInfoWrapper(Assembly.GetExecutingAssembly());
             m_ProductNameLabel.Text = info.Product;
             // The resource string is a format pattern, and the version is inserted at its {0}
             // placeholder.
             m_VersionLabel.Text = String.Format(Properties.Resources.ApplicationVersionLabel, info.Version.ToString());
             m_CopyrightLabel.Text = info.Copyright;
             // The shown text and the link handler read the same resource, so the visible URL and
             // the opened URL always match.
             m_UrlLinkLabel.Text = Properties.Resources.ProjectUrl;


             // The base call runs after the labels are filled, so Load subscribers see the final
             // texts.
             base.OnLoad(e);
         }

         private void m_UrlLinkLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e)
         {
             Process.Start(Properties.Resources.ProjectUrl);
         }
  

         /// <summary>
         /// Clean up any resources being used.
         /// </summary>
         protected override void Dispose( bool disposing )
         {
             // Managed components are released only on explicit disposal, not when a finalizer
             // runs.
             if( disposing )
             {
                 if(components != null)
                 {
                     components.Dispose();
                 }
             }
            
             base.Dispose( disposing );
         }

    }

    }
