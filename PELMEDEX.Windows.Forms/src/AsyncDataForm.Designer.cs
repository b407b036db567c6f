namespace PELMEDEX.Windows.Forms
{
    partial class AsyncDataForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsyncDataForm));
            this._OkButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._FormControlsPanel = new System.Windows.Forms.Panel();
            this._LoaderPictureBox = new System.Windows.Forms.PictureBox();
            this._ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._MainStatusStrip = new System.Windows.Forms.StatusStrip();
            this._LoadingDataToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this._LoaderPictureBox)).BeginInit();
            this._ButtonPanel.SuspendLayout();
            this._MainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _OkButton
            // 
            resources.ApplyResources(this._OkButton, "_OkButton");
            this._OkButton.Name = "_OkButton";
            this._OkButton.UseVisualStyleBackColor = true;
            this._OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // _ApplyButton
            // 
            resources.ApplyResources(this._ApplyButton, "_ApplyButton");
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // _FormControlsPanel
            // 
            resources.ApplyResources(this._FormControlsPanel, "_FormControlsPanel");
            this._FormControlsPanel.Name = "_FormControlsPanel";
            // 
            // _LoaderPictureBox
            // 
            resources.ApplyResources(this._LoaderPictureBox, "_LoaderPictureBox");
            this._LoaderPictureBox.Name = "_LoaderPictureBox";
            this._LoaderPictureBox.TabStop = false;
            // 
            // _ButtonPanel
            // 
            this._ButtonPanel.Controls.Add(this._ApplyButton);
            this._ButtonPanel.Controls.Add(this._CancelButton);
            this._ButtonPanel.Controls.Add(this._OkButton);
            resources.ApplyResources(this._ButtonPanel, "_ButtonPanel");
            this._ButtonPanel.Name = "_ButtonPanel";
            // 
            // _MainStatusStrip
            // 
            this._MainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._LoadingDataToolStripStatusLabel});
            resources.ApplyResources(this._MainStatusStrip, "_MainStatusStrip");
            this._MainStatusStrip.Name = "_MainStatusStrip";
            // 
            // _LoadingDataToolStripStatusLabel
            // 
            resources.ApplyResources(this._LoadingDataToolStripStatusLabel, "_LoadingDataToolStripStatusLabel");
            this._LoadingDataToolStripStatusLabel.Name = "_LoadingDataToolStripStatusLabel";
            // 
            // AsyncDataForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._FormControlsPanel);
            this.Controls.Add(this._ButtonPanel);
            this.Controls.Add(this._MainStatusStrip);
            this.Controls.Add(this._LoaderPictureBox);
            this.Name = "AsyncDataForm";
            this.Load += new System.EventHandler(this.AsyncDataForm_Load);
            this.Resize += new System.EventHandler(this.AsyncDataForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._LoaderPictureBox)).EndInit();
            this._ButtonPanel.ResumeLayout(false);
            this._MainStatusStrip.ResumeLayout(false);
            this._MainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.Panel _FormControlsPanel;
        protected System.Windows.Forms.StatusStrip _MainStatusStrip;
        protected System.Windows.Forms.FlowLayoutPanel _ButtonPanel;
        protected System.Windows.Forms.Button _OkButton;
        protected System.Windows.Forms.Button _CancelButton;
        protected System.Windows.Forms.Button _ApplyButton;
        private System.Windows.Forms.PictureBox _LoaderPictureBox;
        private System.Windows.Forms.ToolStripStatusLabel _LoadingDataToolStripStatusLabel;
    }
}
