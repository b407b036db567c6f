namespace SELDALIA.StellarResults.Client.UIElements
{
    partial class AstronomicalObjectsLegendControl
    {
        #region Private Declarations

            private System.ComponentModel.IContainer components;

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
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AstronomicalObjectsLegendControl));
                    this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
                    this.SuspendLayout();
                    // 
                    // $this
                    // 
                    resources.ApplyResources(this, "$this");
                    this.BackColor = System.Drawing.Color.White;
                    this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                    this.ResumeLayout(false);

                #endregion
            }

        #endregion

        private System.Windows.Forms.ToolTip m_ToolTip;
    }
}
