/*
 * Runs an IProgressWorker on a BackgroundWorker and shows its progress, the elapsed seconds and an
 * estimate of the seconds remaining. Loading the form at runtime wires the handlers, starts a
 * one-second UI timer and launches the worker; OnDoWork subscribes to the worker's ProgressChanged
 * event and calls Execute with the parameters given to the constructor. Progress reports raised on
 * the worker thread are marshalled to the UI thread, where they drive the bar and the labels. On
 * completion the form shows success or failure, may close itself, and on success enables an Open
 * button that hands off to the worker's Open. Cancelling or closing the form requests cancellation
 * of the background run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PELMEDEX.Windows.Forms.ButtonPanel;
using System.Drawing;

namespace PELMEDEX.Windows.Forms.Progress
{
    public class ProgressForm : Form
    {
        #region Controls

        private IContainer components;
        private TableLayoutPanel m_TableLayoutPanel;
        private ProgressBar m_ProgressBar;
        private Label label1;
        private Label label2;
        private Label m_PercentLoadedLabel;
        private Label m_TimeElapsedLabel;
        private Label m_TimeRemainingLabel;
        private PropertyButtonPanel m_PropertyButtonPanel;
        private BackgroundWorker m_ExportBackgroundWorker;

        #endregion

        private IProgressWorker m_ProgressWorker;
        private object m_ProgressWorkerParameters;
        private DevComponents.DotNetBar.PanelEx m_TitlePanel;
        private Label m_TitleLabel;

        private CheckBox m_CloseDialogCheckBox;
        private ButtonPanelButton btnOpen;

        private System.Windows.Forms.Timer m_Timer;
        private int m_SecondCount;
        #region Properties
        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
                m_TitleLabel.Text = value;
            }
        }
        #endregion

        /// <summary>
        /// Used alone, this constructor leaves the worker null, so the run started at load fails
        /// inside OnDoWork and the completion handler shows the failure message.
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();
            // Adding the timer to the components container means Dispose releases it along with
            // the designer components.
            m_Timer = new System.Windows.Forms.Timer(components);
            Title = Resources.ProgressFormTitle;
            // Both buttons start disabled; OnLoad enables Cancel, and Open is enabled only after a
            // successful run.
            m_PropertyButtonPanel.btnCancel.Enabled = btnOpen.Enabled = false;
            btnOpen.Click += new EventHandler(OnOpen);
        }

        public ProgressForm(IProgressWorker progressWorker, object progressWorkerParameters)
            : this()
        {
            m_ProgressWorker = progressWorker;
            m_ProgressWorkerParameters = progressWorkerParameters;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The DesignMode guard stops the designer from wiring handlers or starting the worker.
            if (!DesignMode)
            {
                StartPosition = FormStartPosition.CenterParent;
                m_PropertyButtonPanel.btnCancel.Click += new EventHandler(OnCancel);

                m_ExportBackgroundWorker.DoWork += new DoWorkEventHandler(OnDoWork);
                m_ExportBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
                m_ExportBackgroundWorker.ProgressChanged +=new ProgressChangedEventHandler(OnProgressChanged);
                // A 1000 ms interval makes each tick count as one second in m_SecondCount, which
                // also feeds the remaining-time estimate.
                m_Timer.Interval = 1000;
                m_Timer.Tick += new EventHandler(OnTimerElapsed);
                m_PercentLoadedLabel.Text = string.Format(Resources.Percent,0);
                m_TimeRemainingLabel.Text = string.Format(Resources.Seconds, 0);
                
                m_ProgressBar.Value = m_ProgressBar.Minimum;
                m_PropertyButtonPanel.btnCancel.Enabled = true;
                m_PropertyButtonPanel.btnCancel.Text = Resources.CancelTextBeforeFinish;
                m_Timer.Start();
                m_ExportBackgroundWorker.RunWorkerAsync();
            }
            base.OnLoad(e);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            // CancelAsync is requested only while a run is active and no request is pending;
            // OnClosing repeats the request, and this check keeps it from being sent twice.
            if (m_ExportBackgroundWorker != null && m_ExportBackgroundWorker.IsBusy &&
                !m_ExportBackgroundWorker.CancellationPending)
            {
                m_ExportBackgroundWorker.CancelAsync();
            }
            Close();
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_Timer.Stop();
            // Short-circuiting means ExecuteResult is read only when the run was neither cancelled
            // nor faulted.
            if (!e.Cancelled && e.Error == null && m_ProgressWorker.ExecuteResult == ProgressWorkerResult.Success)
            {
                m_TimeRemainingLabel.Text = string.Format(Resources.Seconds, 0);
                // The value 1 is the completed fraction, on the same scale as
                // ProgressPercentage/100m in OnProgressChanged.
                m_PercentLoadedLabel.Text = string.Format(Resources.Percent, 1);
                m_ProgressBar.Value = m_ProgressBar.Maximum;
                m_PropertyButtonPanel.Message = Resources.ProgressFormSuccess;
                // On success the dialog closes itself if the checkbox is ticked; after a failure
                // it always stays open.
                if(m_CloseDialogCheckBox.Checked)
                {
                    Close();
                }
                btnOpen.Enabled = true;
            }
            else
            {
                m_PropertyButtonPanel.Message = Resources.ProgressFormFailure;
            }
            // The Cancel button is relabelled in both branches; once the worker is idle, pressing
            // it only closes the form.
            m_PropertyButtonPanel.btnCancel.Text = Resources.CancelTextAfterFinish;
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread, so the handler it subscribes is raised off the UI
            // thread and must marshal its work back.
            m_ProgressWorker.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(OnWorkerProgressChanged);
            m_SecondCount = 0;
            m_ProgressWorker.Execute(m_ProgressWorkerParameters);
            // Execute receives only the parameters, so cancellation is checked only after it
            // returns; a request made at any time during the run still marks the result as
            // Cancelled.
            e.Cancel = m_ExportBackgroundWorker.CancellationPending;
        }

        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports that arrive after the form is hidden or closed are dropped; Invoke blocks
            // the worker thread until the UI handler has finished.
            if (Visible && !DesignMode)
            {
                if (InvokeRequired)
                {
                    Invoke(new ProgressChangedEventHandler(OnProgressChanged), sender, e);
                    return;
                }
                OnProgressChanged(sender, e);
            }
        }

        private void OnTimerElapsed(object sender, EventArgs e)
        {
            if (Visible && !DesignMode)
            {
                // A Windows Forms timer ticks on the UI thread, so the Invoke branch is normally
                // not taken.
                if (m_TimeElapsedLabel.InvokeRequired)
                {
                    m_TimeElapsedLabel.Invoke(new EventHandler(OnTimerElapsed), sender, e);
                    return;
                }
                m_SecondCount++;
                m_TimeElapsedLabel.Text = string.Format(Resources.Seconds, m_SecondCount.ToString());
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            m_Timer.Stop();
            if (m_ExportBackgroundWorker.IsBusy && !m_ExportBackgroundWorker.CancellationPending)
            {
                m_ExportBackgroundWorker.CancelAsync();
            }
            base.OnClosing(e);
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (Visible && !DesignMode)
            {
                if (InvokeRequired)
                {
                    Invoke(new ProgressChangedEventHandler(OnProgressChanged), sender, e);
                    return;
                }
                if (e.UserState is String)
                {
                    m_PropertyButtonPanel.Message = e.UserState.ToString();
                }
                try
                {
                    // The remaining time is computed with integer arithmetic before the cast: at
                    // 30% after 7 seconds, 70*7/30 = 490/30 = 16 seconds. At 0% the division
                    // throws before any label or the bar changes, and the catch drops that report.
                    m_TimeRemainingLabel.Text = string.Format(Resources.Seconds,(decimal)(((100 - e.ProgressPercentage)*m_SecondCount)/e.ProgressPercentage));
                    // The label is given a fraction, so 25 becomes 0.25.
                    m_PercentLoadedLabel.Text = string.Format(Resources.Percent,e.ProgressPercentage/100m);
                    m_ProgressBar.Value = e.ProgressPercentage;
                }
                catch (DivideByZeroException)
                {
                }
            }
        }

        /// <summary>
        /// The dialog closes first, and then the worker's Open is called.
        /// </summary>
        private void OnOpen(object sender, EventArgs e)
        {
            Close();
            m_ProgressWorker.Open();
        }
        
        /// <summary>
        /// components owns the timer created in the constructor, so it is disposed here as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, taking texts and sizes from the ProgressForm resources. It enables
        /// progress reporting and cancellation on the BackgroundWorker, and CancelAsync requires
        /// the latter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressForm));
            this.m_TableLayoutPanel = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.m_PercentLoadedLabel = new Label();
            this.m_TimeElapsedLabel = new Label();
            this.m_TimeRemainingLabel = new Label();
            this.m_ProgressBar = new ProgressBar();
            this.m_CloseDialogCheckBox = new CheckBox();
            this.m_PropertyButtonPanel = new PropertyButtonPanel();
            this.btnOpen = new ButtonPanelButton();
            this.m_ExportBackgroundWorker = new BackgroundWorker();
            this.m_TitlePanel = new DevComponents.DotNetBar.PanelEx();
            this.m_TitleLabel = new Label();
            this.m_TableLayoutPanel.SuspendLayout();
            this.m_TitlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TableLayoutPanel
            // 

            resources.ApplyResources(this.m_TableLayoutPanel, "m_TableLayoutPanel");
            this.m_TableLayoutPanel.Controls.Add(this.label1, 0, 1);
            this.m_TableLayoutPanel.Controls.Add(this.label2, 0, 2);
            this.m_TableLayoutPanel.Controls.Add(this.m_PercentLoadedLabel, 1, 0);
            this.m_TableLayoutPanel.Controls.Add(this.m_TimeElapsedLabel, 1, 1);
            this.m_TableLayoutPanel.Controls.Add(this.m_TimeRemainingLabel, 1, 2);
            this.m_TableLayoutPanel.Controls.Add(this.m_ProgressBar, 0, 0);
            this.m_TableLayoutPanel.Controls.Add(this.m_CloseDialogCheckBox, 0, 3);
            this.m_TableLayoutPanel.Name = "m_TableLayoutPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_PercentLoadedLabel
            // 
            resources.ApplyResources(this.m_PercentLoadedLabel, "m_PercentLoadedLabel");
            this.m_PercentLoadedLabel.Name = "m_PercentLoadedLabel";
            // 
            // m_TimeElapsedLabel
            // 
            resources.ApplyResources(this.m_TimeElapsedLabel, "m_TimeElapsedLabel");
            this.m_TimeElapsedLabel.Name = "m_TimeElapsedLabel";
            // 
            // m_TimeRemainingLabel
            // 
            resources.ApplyResources(this.m_TimeRemainingLabel, "m_TimeRemainingLabel");
            this.m_TimeRemainingLabel.Name = "m_TimeRemainingLabel";
            // 
            // m_ProgressBar
            // 
            resources.ApplyResources(this.m_ProgressBar, "m_ProgressBar");
            this.m_ProgressBar.Name = "m_ProgressBar";
            // 
            // m_CloseDialogCheckBox
            // 
            resources.ApplyResources(this.m_CloseDialogCheckBox, "m_CloseDialogCheckBox");
            this.m_TableLayoutPanel.SetColumnSpan(this.m_CloseDialogCheckBox, 2);
            this.m_CloseDialogCheckBox.Name = "m_CloseDialogCheckBox";
            this.m_CloseDialogCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_PropertyButtonPanel
            // 
            this.m_PropertyButtonPanel.AdvancedMenu = null;
            this.m_PropertyButtonPanel.Buttons.Add(this.btnOpen);
            resources.ApplyResources(this.m_PropertyButtonPanel, "m_PropertyButtonPanel");
            this.m_PropertyButtonPanel.Message = "";
            this.m_PropertyButtonPanel.Name = "m_PropertyButtonPanel";
            this.m_PropertyButtonPanel.ShowAdvanced = false;
            this.m_PropertyButtonPanel.ShowApply = false;
            this.m_PropertyButtonPanel.ShowCancel = true;
            this.m_PropertyButtonPanel.ShowDivider = true;
            this.m_PropertyButtonPanel.ShowHelp = false;
            this.m_PropertyButtonPanel.ShowOK = false;
            // 
            // btnOpen
            // 
            this.btnOpen.Alignment = ButtonPanelButton.ButtonAlignment.Right;
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            // 
            // m_ExportBackgroundWorker
            // 
            this.m_ExportBackgroundWorker.WorkerReportsProgress = true;
            this.m_ExportBackgroundWorker.WorkerSupportsCancellation = true;
            this.m_ExportBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.OnProgressChanged);
            // 
            // m_TitlePanel
            // 
            this.m_TitlePanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.m_TitlePanel.Controls.Add(this.m_TitleLabel);
            resources.ApplyResources(this.m_TitlePanel, "m_TitlePanel");
            this.m_TitlePanel.Name = "m_TitlePanel";
            this.m_TitlePanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.m_TitlePanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.m_TitlePanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.m_TitlePanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.m_TitlePanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_TitlePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.m_TitlePanel.Style.GradientAngle = 90;
            this.m_TitlePanel.TextDockConstrained = false;
            // 
            // m_TitleLabel
            // 
            resources.ApplyResources(this.m_TitleLabel, "m_TitleLabel");
            this.m_TitleLabel.ForeColor = Color.White;
            this.m_TitleLabel.Name = "m_TitleLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_TableLayoutPanel);
            this.Controls.Add(this.m_PropertyButtonPanel);
            this.Controls.Add(this.m_TitlePanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.TopMost = true;
            this.m_TableLayoutPanel.ResumeLayout(false);
            this.m_TableLayoutPanel.PerformLayout();
            this.m_TitlePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
