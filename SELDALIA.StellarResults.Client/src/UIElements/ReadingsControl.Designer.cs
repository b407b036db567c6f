namespace SELDALIA.StellarResults.Client.UIElements
{
    partial class ReadingsControl
    {
        #region Private Declarations

            private System.ComponentModel.IContainer components;

        #endregion

        #region IDispose Methods

            /// <summary>
            /// This Dispose, releases the resources used by the Control.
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

        #endregion

        #region Component Designer generated code

            private void InitializeComponent() 
            {
                this.m_RichTextBox = new System.Windows.Forms.RichTextBox();
                this.SuspendLayout();
                // 
                // m_RichTextBox
                // 
                this.m_RichTextBox.BackColor = System.Drawing.Color.White;
                this.m_RichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_RichTextBox.Location = new System.Drawing.Point(0, 0);
                this.m_RichTextBox.Name = "m_RichTextBox";
                this.m_RichTextBox.ReadOnly = true;
                this.m_RichTextBox.Size = new System.Drawing.Size(498, 281);
                this.m_RichTextBox.TabIndex = 1;
                this.m_RichTextBox.Text = "";
                this.m_RichTextBox.WordWrap = false;
                // 
                // ReadingsControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.m_RichTextBox);
                this.Name = "ReadingsControl";
                this.Size = new System.Drawing.Size(498, 281);
                this.ResumeLayout(false);
            }

        #endregion

        private System.Windows.Forms.RichTextBox m_RichTextBox;

    }
}
