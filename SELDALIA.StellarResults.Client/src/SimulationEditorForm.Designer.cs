// Project: SELDALIA.StellarResults.Client

namespace SELDALIA.StellarResults.Client
{
    partial class SimulationEditorForm
    {
        #region Private Declarations

            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.GroupBox m_SimulationGroupBox;
            private System.Windows.Forms.PropertyGrid m_SimulationPropertyGrid;
            private PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanel m_ButtonPanel;
            private System.Windows.Forms.Label m_MainLabel;
            private PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton m_SaveButton;
            private PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton m_SaveAsButton;
            private PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton m_CancelButton;
            private System.Windows.Forms.SaveFileDialog m_SaveFileDialog;
            private PELMEDEX.Windows.Forms.RealPosition m_RealPosition;
            private System.Windows.Forms.HelpProvider m_HelpProvider;

        #endregion

        #region Protected Methods

            /// <summary>
            /// Releases the resources used by the Form.
            /// </summary>
            /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
            protected override void Dispose(bool disposing)
            {
                #region Code

                    if (disposing && (components != null))
                    {
                        components.Dispose();
                    }

                    base.Dispose(disposing);

                #endregion
            }

        #endregion

        #region Component Designer generated code

            /// <summary>
            /// InitializeComponent
            /// </summary>
            private void InitializeComponent()
            {
                #region Code

                    this.components = new System.ComponentModel.Container();
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationEditorForm));
                    this.m_SimulationGroupBox = new System.Windows.Forms.GroupBox();
                    this.m_SimulationPropertyGrid = new System.Windows.Forms.PropertyGrid();
                    this.m_ButtonPanel = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanel(this.components);
                    this.m_SaveButton = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
                    this.m_SaveAsButton = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
                    this.m_CancelButton = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
                    this.m_MainLabel = new System.Windows.Forms.Label();
                    this.m_SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    this.m_RealPosition = new PELMEDEX.Windows.Forms.RealPosition(this.components);
                    this.m_HelpProvider = new System.Windows.Forms.HelpProvider();
                    this.m_SimulationGroupBox.SuspendLayout();
                    this.SuspendLayout();
                    // 
                    // m_SimulationGroupBox
                    // 
                    this.m_SimulationGroupBox.Controls.Add(this.m_SimulationPropertyGrid);
                    resources.ApplyResources(this.m_SimulationGroupBox, "m_SimulationGroupBox");
                    this.m_SimulationGroupBox.Name = "m_SimulationGroupBox";
                    this.m_SimulationGroupBox.TabStop = false;
                    // 
                    // m_SimulationPropertyGrid
                    // 
                    resources.ApplyResources(this.m_SimulationPropertyGrid, "m_SimulationPropertyGrid");
                    this.m_SimulationPropertyGrid.Name = "m_SimulationPropertyGrid";
                    this.m_SimulationPropertyGrid.ToolbarVisible = false;
                    // 
                    // m_ButtonPanel
                    // 
                    this.m_ButtonPanel.Buttons.Add(this.m_SaveButton);
                    this.m_ButtonPanel.Buttons.Add(this.m_SaveAsButton);
                    this.m_ButtonPanel.Buttons.Add(this.m_CancelButton);
                    resources.ApplyResources(this.m_ButtonPanel, "m_ButtonPanel");
                    this.m_ButtonPanel.Message = "";
                    this.m_ButtonPanel.Name = "m_ButtonPanel";
                    this.m_ButtonPanel.ShowDivider = true;
                    // 
                    // m_SaveButton
                    // 
                    this.m_SaveButton.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Left;
                    resources.ApplyResources(this.m_SaveButton, "m_SaveButton");
                    this.m_SaveButton.Name = "m_SaveButton";
                    this.m_SaveButton.UseVisualStyleBackColor = true;
                    this.m_SaveButton.Click += new System.EventHandler(this.m_SaveButton_Click);
                    // 
                    // m_SaveAsButton
                    // 
                    this.m_SaveAsButton.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Left;
                    resources.ApplyResources(this.m_SaveAsButton, "m_SaveAsButton");
                    this.m_SaveAsButton.Name = "m_SaveAsButton";
                    this.m_SaveAsButton.UseVisualStyleBackColor = true;
                    this.m_SaveAsButton.Click += new System.EventHandler(this.m_SaveAsButton_Click);
                    // 
                    // m_CancelButton
                    // 
                    this.m_CancelButton.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Left;
                    this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
                    this.m_CancelButton.Name = "m_CancelButton";
                    this.m_CancelButton.UseVisualStyleBackColor = true;
                    this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
                    // 
                    // m_MainLabel
                    // 
                    this.m_MainLabel.BackColor = System.Drawing.Color.White;
                    resources.ApplyResources(this.m_MainLabel, "m_MainLabel");
                    this.m_MainLabel.Name = "m_MainLabel";
                    // 
                    // m_RealPosition
                    // 
                    this.m_RealPosition.Parent = this;
                    // 
                    // m_HelpProvider
                    // 
                    resources.ApplyResources(this.m_HelpProvider, "m_HelpProvider");
                    // 
                    // $this
                    // 
                    resources.ApplyResources(this, "$this");
                    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                    this.Controls.Add(this.m_SimulationGroupBox);
                    this.Controls.Add(this.m_ButtonPanel);
                    this.Controls.Add(this.m_MainLabel);
                    this.Name = "SimulationEditorForm";
                    this.m_RealPosition.SetRestoreLocation(this, true);
                    this.m_SimulationGroupBox.ResumeLayout(false);
                    this.ResumeLayout(false);

                #endregion
            }

        #endregion
    }
}
