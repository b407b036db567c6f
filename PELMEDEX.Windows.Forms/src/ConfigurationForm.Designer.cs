namespace PELMEDEX.Windows.Forms
{
    partial class ConfigurationForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            this.m_TreeView = new System.Windows.Forms.TreeView();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_Panel = new System.Windows.Forms.Panel();
            this._ButtonOk = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._LabelEtchedLine = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_TreeView
            // 
            resources.ApplyResources(this.m_TreeView, "m_TreeView");
            this.m_TreeView.ImageList = this.m_ImageList;
            this.m_TreeView.Name = "m_TreeView";
            this.m_TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_TreeView_AfterSelect);
            // 
            // m_ImageList
            // 
            this.m_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.m_ImageList, "m_ImageList");
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_Panel
            // 
            resources.ApplyResources(this.m_Panel, "m_Panel");
            this.m_Panel.Name = "m_Panel";
            // 
            // _ButtonOk
            // 
            resources.ApplyResources(this._ButtonOk, "_ButtonOk");
            this._ButtonOk.Name = "_ButtonOk";
            this._ButtonOk.UseVisualStyleBackColor = true;
            this._ButtonOk.Click += new System.EventHandler(this._ButtonOk_Click);
            // 
            // _ButtonCancel
            // 
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            this._ButtonCancel.Click += new System.EventHandler(this._ButtonCancel_Click);
            // 
            // _LabelEtchedLine
            // 
            resources.ApplyResources(this._LabelEtchedLine, "_LabelEtchedLine");
            this._LabelEtchedLine.Name = "_LabelEtchedLine";
            this._LabelEtchedLine.Paint += new System.Windows.Forms.PaintEventHandler(this._LabelEtchedLine_Paint);
            // 
            // ConfigurationForm
            // 
            this.AcceptButton = this._ButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._LabelEtchedLine);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._ButtonOk);
            this.Controls.Add(this.m_Panel);
            this.Controls.Add(this.m_TreeView);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationForm";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView m_TreeView;
        private System.Windows.Forms.Panel m_Panel;
        private System.Windows.Forms.Button _ButtonOk;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Label _LabelEtchedLine;
        private System.Windows.Forms.ImageList m_ImageList;
    }
}
