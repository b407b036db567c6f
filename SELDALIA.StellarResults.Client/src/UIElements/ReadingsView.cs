/*
 * Shows a simulation's readings as one tab per observatory, each tab filled with a ReadingsControl
 * built for that observatory. Setting the Simulation property to a different instance rebuilds the
 * tabs and m_ReadingControls in OnSimulationChanged. The toolbar then sends Clear and the
 * write-non-visible flag to every control in that list. The button's Checked state holds that
 * flag: it is applied at construction, to each newly built control, and again on each click.
 * InitializeComponent must run first, because OnSimulationChanged uses the tab control, the button
 * and the components container that it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using SELDALIA.StellarResults;

namespace SELDALIA.StellarResults.Client.UIElements
{
    /// <summary>
    /// Hosts one tab per observatory, each holding a ReadingsControl. The toolbar commands apply to
    /// every control in m_ReadingControls, so that list must match the tab pages.
    /// </summary>
    public class ReadingsView : UserControl, ISimulationViewTabControl
    {
        private Simulation m_Simulation = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl m_TabControl;
        private System.Windows.Forms.ToolStrip m_ToolStrip;
        private System.Windows.Forms.ToolStripButton m_ClearToolStripButton;
        private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator;
        private System.Windows.Forms.ToolStripButton m_WriteNonVisibleToolStripButton;
        /// <summary>
        /// Holds the same controls as the tab pages, in tab order. Clear and WriteNonVisibleObjects
        /// reach the controls only through this list, not through the tab pages.
        /// </summary>
        private List<ReadingsControl> m_ReadingControls = new List<ReadingsControl>();

        public Simulation Simulation
        {
            get { return m_Simulation; }
            set
            {
                // Tabs are rebuilt only when a different instance is assigned. Assigning the same
                // simulation again keeps the existing tabs and their readings.
                if(m_Simulation != value)
                {
                    m_Simulation = value;
                    OnSimulationChanged();
                }
            }
        }

        public ReadingsView()
        {
            InitializeComponent();

            // The simulation is still null here, so this only empties the tab control and the
            // list.
            OnSimulationChanged();
            // Pushes the button's starting checked state to whatever controls exist at this point.
            WriteNonVisibleObjects(m_WriteNonVisibleToolStripButton.Checked);
        }

        public ReadingsView(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public ReadingsView(System.ComponentModel.IContainer container, Simulation simulation)
            : this(container)
        {
            // Goes through the property rather than the field so the tabs get built.
            Simulation = simulation;
        }

        /// <summary>
        /// Empties each control's readings but keeps the tabs. With no simulation the list is empty
        /// and nothing happens.
        /// </summary>
        public void Clear()
        {
            foreach(ReadingsControl control in m_ReadingControls)
            {
                control.Clear();
            }
        }

        /// <summary>
        /// Sets the flag only on controls that exist now and leaves the button's Checked state
        /// alone. Controls built by a later rebuild take the button's state instead of this value.
        /// </summary>
        public void WriteNonVisibleObjects(bool value)
        {
            foreach(ReadingsControl control in m_ReadingControls)
            {
                control.WriteNonVisibleObjects = value;
            }
        }
        
        protected virtual void OnSimulationChanged()
        {
            // Tabs and list are cleared together so neither keeps controls from the previous
            // simulation. A null simulation leaves the view with no tabs.
            m_TabControl.TabPages.Clear();
            m_ReadingControls.Clear();

            if(m_Simulation != null)
            {
                foreach(Observatory observatory in m_Simulation.Observatories)
                {
                    TabPage tabPage = new TabPage(observatory.Name);
                    // Passes the components container that InitializeComponent created, which
                    // Dispose later disposes.
                    ReadingsControl control = new ReadingsControl(components, observatory);

                    control.Dock = DockStyle.Fill;
                    // A new control takes the button's current state, not only the one at start.
                    control.WriteNonVisibleObjects = m_WriteNonVisibleToolStripButton.Checked;

                    tabPage.Controls.Add(control);
                    // A simulation with three observatories gives three tabs and three list
                    // entries, in the order Observatories yields them.
                    m_TabControl.Controls.Add(tabPage);
                    m_ReadingControls.Add(control);
                }
            }
        }

        private void m_ClearToolStripButton_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Checked is flipped by hand here because the designer code does not set CheckOnClick.
        /// </summary>
        private void m_WriteNonVisibleToolStripButton_Click(object sender, EventArgs e)
        {
            // The button flips its own Checked state before that state is applied to every
            // control.
            m_WriteNonVisibleToolStripButton.Checked = !m_WriteNonVisibleToolStripButton.Checked;
            WriteNonVisibleObjects(m_WriteNonVisibleToolStripButton.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                    components.Dispose();

            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates components before the child controls, so it is ready by the time the constructor
        /// calls OnSimulationChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadingsView));
			this.m_TabControl = new System.Windows.Forms.TabControl();
			this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
			this.m_ClearToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.m_ToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_WriteNonVisibleToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.m_ToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TabControl
			// 
			this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabControl.Location = new System.Drawing.Point(0, 25);
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.SelectedIndex = 0;
			this.m_TabControl.Size = new System.Drawing.Size(719, 423);
			this.m_TabControl.TabIndex = 0;
			// 
			// m_ToolStrip
			// 
			this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ClearToolStripButton,
            this.m_ToolStripSeparator,
            this.m_WriteNonVisibleToolStripButton});
			this.m_ToolStrip.Location = new System.Drawing.Point(0, 0);
			this.m_ToolStrip.Name = "m_ToolStrip";
			this.m_ToolStrip.Size = new System.Drawing.Size(719, 25);
			this.m_ToolStrip.TabIndex = 1;
			this.m_ToolStrip.Text = "toolStrip1";
			// 
			// m_ClearToolStripButton
			// 
			this.m_ClearToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_ClearToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_ClearToolStripButton.Image")));
			this.m_ClearToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_ClearToolStripButton.Name = "m_ClearToolStripButton";
			this.m_ClearToolStripButton.Size = new System.Drawing.Size(38, 22);
			this.m_ClearToolStripButton.Text = "Clear";
			this.m_ClearToolStripButton.ToolTipText = "Clear";
			this.m_ClearToolStripButton.Click += new System.EventHandler(this.m_ClearToolStripButton_Click);
			// 
			// m_ToolStripSeparator
			// 
			this.m_ToolStripSeparator.Name = "m_ToolStripSeparator";
			this.m_ToolStripSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// m_WriteNonVisibleToolStripButton
			// 
			this.m_WriteNonVisibleToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_WriteNonVisibleToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_WriteNonVisibleToolStripButton.Image")));
			this.m_WriteNonVisibleToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_WriteNonVisibleToolStripButton.Name = "m_WriteNonVisibleToolStripButton";
			this.m_WriteNonVisibleToolStripButton.Size = new System.Drawing.Size(148, 22);
			this.m_WriteNonVisibleToolStripButton.Text = "Trace Non-Visible Objects";
			this.m_WriteNonVisibleToolStripButton.ToolTipText = "Write Non-Visible Objects";
			this.m_WriteNonVisibleToolStripButton.Click += new System.EventHandler(this.m_WriteNonVisibleToolStripButton_Click);
			// 
			// ReadingsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_TabControl);
			this.Controls.Add(this.m_ToolStrip);
			this.Name = "ReadingsView";
			this.Size = new System.Drawing.Size(719, 448);
			this.m_ToolStrip.ResumeLayout(false);
			this.m_ToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
