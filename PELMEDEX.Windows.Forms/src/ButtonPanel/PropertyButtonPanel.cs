/*
 * Builds a dialog button strip on top of ButtonPanel. InitializeComponent creates five buttons
 * owned by the components container, aligns Advanced to the left and the other four to the right,
 * and adds them to the base Buttons collection. The Show* properties read and write each button's
 * Visible flag. AdvancedMenu stores a ContextMenuStrip on the Advanced button, and OnAdvanced pops
 * that menu up when the button is clicked. On Load, the Advanced button is hidden if no menu is
 * attached, and its drop-down image is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using PELMEDEX.Windows.Forms.Properties;

namespace PELMEDEX.Windows.Forms.ButtonPanel
{
    /// <summary>
    /// Dialog button strip. Its five buttons are created in and owned by the components container,
    /// and their visibility is set through the Show* properties.
    /// </summary>
    public class PropertyButtonPanel : ButtonPanel
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Public fields, so callers can attach their own Click handlers or change button text
        /// directly, without going through the Show* properties.
        /// </summary>
        public ButtonPanelButton btnAdvanced;
        public ButtonPanelButton btnCancel;
        public ButtonPanelButton btnOK;
        public ButtonPanelButton btnHelp;
        public ButtonPanelButton btnApply;

        #region Public Properties

        [Category("Options")]
        public bool ShowAdvanced
        {
            get { return btnAdvanced.Visible; }
            set             
            {
                // The guard lets every false through but skips true when the button is already
                // visible. For example, with the button visible and value true, nothing runs and
                // the menu check is not repeated.
                if (btnAdvanced.Visible != value || !value)
                {
                    // Without a menu the button stays hidden, so setting true before AdvancedMenu
                    // is assigned does nothing and the getter still returns false.
                    btnAdvanced.Visible = AdvancedMenu != null && value;
                }
            }
        }

        [Category("Options")]
        public bool ShowHelp
        {
            get { return btnHelp.Visible; }
            set
            {
                // Same guard as ShowAdvanced, but with no menu condition, so true always makes the
                // button visible.
                if (btnHelp.Visible != value || !value)
                {
                    btnHelp.Visible = value;
                }
            }
        }

        [Category("Options")]
        public bool ShowApply
        {
            get { return btnApply.Visible; }
            set
            {
                if (btnApply.Visible != value || !value)
                {
                    btnApply.Visible = value;
                }
            }
        }

        [Category("Options")]
        public bool ShowCancel
        {
            get { return btnCancel.Visible; }
            set
            {
                if (btnCancel.Visible != value || !value)
                {
                    btnCancel.Visible = value;
                }
            }
        }

        [Category("Options")]
        public bool ShowOK
        {
            get { return btnOK.Visible; }
            set
            {
                if (btnOK.Visible != value || !value)
                {
                    btnOK.Visible = value;
                }
            }
        }

        [Category("Options")]
        public ContextMenuStrip AdvancedMenu
        {
            // Returns null until a menu is assigned, which is what keeps ShowAdvanced from showing
            // the button.
            get { return btnAdvanced.ContextMenuStrip; }
            set
            {
                // Assigning null detaches the menu, and the next line then hides the button.
                btnAdvanced.ContextMenuStrip = value;
                // ShowAdvanced reads the button's current visibility, so attaching a menu never
                // shows a hidden button. Set AdvancedMenu first, then ShowAdvanced.
                btnAdvanced.Visible = value != null && ShowAdvanced;
            }
        }

        #endregion Public Properties

        public PropertyButtonPanel()
        {
            InitializeComponent();
        }

        public PropertyButtonPanel(IContainer container)
            : this()
        {
            // Lets the owning container dispose this panel.
            container.Add(this);
        }


        private void PropertyButtonPanel_Load(object sender, EventArgs e)
        {
            // This can only hide the button, never show it.
            btnAdvanced.Visible = AdvancedMenu != null && ShowAdvanced;
            // Runs after the visibility check, so the image is set whether or not the button ends
            // up shown.
            GetImages();
        }

        private void GetImages()
        {
            // The image is reapplied from resources on each Load.
            btnAdvanced.Image = Properties.Resources.dropdown13x5;
        }


        private void OnAdvanced(object sender, EventArgs e)
        {
            // Without a menu, a click on Advanced does nothing.
            if (btnAdvanced.ContextMenuStrip != null)
            {
                // The menu opens at the button's bottom-left corner, so it drops down below the
                // button.
                btnAdvanced.ContextMenuStrip.Show(btnAdvanced, new Point(0, btnAdvanced.Height));
            }
        }

        private void OnCancel(object sender, EventArgs e)
        {
            // Closes the whole form that hosts this panel, not just the panel.
            this.ParentForm.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // This also disposes the five buttons, since each was created with this container.
                components.Dispose();
            }
            // Base disposal runs after the container is disposed, on both the disposing and the
            // finalizer paths.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyButtonPanel));
            this.btnAdvanced = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
            this.btnCancel = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
            this.btnOK = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
            this.btnHelp = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
            this.btnApply = new PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton(this.components);
            this.SuspendLayout();
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Left;
            resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Click += new System.EventHandler(this.OnAdvanced);
            // 
            // btnCancel
            // 
            this.btnCancel.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Right;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Alignment = PELMEDEX.Windows.Forms.ButtonPanel.ButtonPanelButton.ButtonAlignment.Right;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // PropertyButtonPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Buttons.Add(this.btnAdvanced);
            this.Buttons.Add(this.btnOK);
            this.Buttons.Add(this.btnApply);
            this.Buttons.Add(this.btnHelp);
            this.Buttons.Add(this.btnCancel);
            this.Name = "PropertyButtonPanel";
            this.Load += new System.EventHandler(this.PropertyButtonPanel_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
