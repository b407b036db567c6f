/*
 * Shows a simulation as HTML in a WinForms user control, with toolbar actions to refresh, print
 * and preview the page. The Simulation setter (and the Refresh action) call OnSimulationChanged.
 * That method feeds the string from the simulation's SaveToString through the XSLT file named in
 * settings and loads the result into the HTML control. A print or preview requested before the
 * page has finished loading is held in the pending flags. The ReadyStateComplete handler then runs
 * it once loading completes, and also restores the cursor.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using SELDALIA.StellarResults.Client.Properties;

using PELMEDEX;
using PELMEDEX.Logging;
using PELMEDEX.Xml;

using Resources = SELDALIA.StellarResults.Client.Properties.Resources;

#endregion Using Directives

namespace SELDALIA.StellarResults.Client.UIElements
{
	/// <summary>
	/// Summary description for DataView.
	/// </summary>
	public class DataView : System.Windows.Forms.UserControl, ISimulationViewTabControl
	{
		#region Fields
		#region Private Fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private PELMEDEX.ThirdParty.HtmlWriter.HtmlControl m_DataHtmlControl;
		private System.Windows.Forms.ToolStrip m_ToolStrip;
		private System.Windows.Forms.ToolStripButton m_RefreshToolStripButton;
		private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator;
		private System.Windows.Forms.ToolStripButton m_PrintToolStripButton;
		private System.Windows.Forms.ToolStripButton m_PrintPreviewToolStripButton;
		private PELMEDEX.ThirdParty.ActionList.ActionList m_ActionList;
		private PELMEDEX.ThirdParty.ActionList.Action m_RefreshAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_PrintAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_PrintPreviewAction;
		private ImageList m_ImageList;

		/// <summary>
		/// Current simulation; when it is null, an empty page is loaded instead of transformed
		/// output.
		/// </summary>
		private Simulation m_Simulation;
		/// <summary>
		/// Set by Print or PrintPreview only while the HTML control is not ready, then cleared in
		/// the ReadyStateComplete handler.
		/// </summary>
		private bool m_PendingPrint;
		private bool m_PendingPrintPreview;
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
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		#endregion Public Instance Methods
		#endregion Public Methods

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
				new System.ComponentModel.ComponentResourceManager(typeof(DataView));
			this.m_DataHtmlControl = new PELMEDEX.ThirdParty.HtmlWriter.HtmlControl();
			this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
			this.m_RefreshToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.m_ToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_PrintToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.m_PrintPreviewToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.m_ActionList = new PELMEDEX.ThirdParty.ActionList.ActionList(this.components);
			this.m_RefreshAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_PrintAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_PrintPreviewAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_ToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_DataHtmlControl
			// 
			this.m_DataHtmlControl.AbsolutePositioningEnabled = false;
			resources.ApplyResources(this.m_DataHtmlControl, "m_DataHtmlControl");
			this.m_DataHtmlControl.IgnoreCtrlF = false;
			this.m_DataHtmlControl.IgnoreCtrlV = false;
			this.m_DataHtmlControl.IsDesignMode = false;
			this.m_DataHtmlControl.IsDirty = false;
			this.m_DataHtmlControl.MultipleSelectionEnabled = false;
			this.m_DataHtmlControl.Name = "m_DataHtmlControl";
			this.m_DataHtmlControl.ScriptEnabled = false;
			this.m_DataHtmlControl.ScriptObject = null;
			this.m_DataHtmlControl.SingleSpacedOnEnter = false;
			// 
			// m_ToolStrip
			// 
			this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_RefreshToolStripButton,
            this.m_ToolStripSeparator,
            this.m_PrintToolStripButton,
            this.m_PrintPreviewToolStripButton});
			resources.ApplyResources(this.m_ToolStrip, "m_ToolStrip");
			this.m_ToolStrip.Name = "m_ToolStrip";
			// 
			// m_RefreshToolStripButton
			// 
			this.m_ActionList.SetAction(this.m_RefreshToolStripButton, this.m_RefreshAction);
			this.m_RefreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.m_RefreshToolStripButton, "m_RefreshToolStripButton");
			this.m_RefreshToolStripButton.Name = "m_RefreshToolStripButton";
			// 
			// m_ToolStripSeparator
			// 
			this.m_ToolStripSeparator.Name = "m_ToolStripSeparator";
			resources.ApplyResources(this.m_ToolStripSeparator, "m_ToolStripSeparator");
			// 
			// m_PrintToolStripButton
			// 
			this.m_ActionList.SetAction(this.m_PrintToolStripButton, this.m_PrintAction);
			this.m_PrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.m_PrintToolStripButton, "m_PrintToolStripButton");
			this.m_PrintToolStripButton.Name = "m_PrintToolStripButton";
			// 
			// m_PrintPreviewToolStripButton
			// 
			this.m_ActionList.SetAction(this.m_PrintPreviewToolStripButton, this.m_PrintPreviewAction);
			this.m_PrintPreviewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.m_PrintPreviewToolStripButton, "m_PrintPreviewToolStripButton");
			this.m_PrintPreviewToolStripButton.Name = "m_PrintPreviewToolStripButton";
			// 
			// m_ActionList
			// 
			this.m_ActionList.Actions.AddRange(new PELMEDEX.ThirdParty.ActionList.Action[] {
            this.m_RefreshAction,
            this.m_PrintAction,
            this.m_PrintPreviewAction});
			this.m_ActionList.ImageList = this.m_ImageList;
			this.m_ActionList.ShowTextOnToolBar = false;
			this.m_ActionList.Tag = null;
			// 
			// m_RefreshAction
			// 
			this.m_RefreshAction.Checked = false;
			this.m_RefreshAction.Enabled = true;
			this.m_RefreshAction.Hint = null;
			this.m_RefreshAction.Icon = null;
			resources.ApplyResources(this.m_RefreshAction, "m_RefreshAction");
			this.m_RefreshAction.InternalName = "";
			this.m_RefreshAction.Permission = "";
			this.m_RefreshAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_RefreshAction.Tag = null;
			this.m_RefreshAction.Visible = true;
			this.m_RefreshAction.Execute += new System.EventHandler(this.m_RefreshAction_Execute);
			// 
			// m_PrintAction
			// 
			this.m_PrintAction.Checked = false;
			this.m_PrintAction.Enabled = true;
			this.m_PrintAction.Hint = null;
			this.m_PrintAction.Icon = null;
			resources.ApplyResources(this.m_PrintAction, "m_PrintAction");
			this.m_PrintAction.InternalName = "";
			this.m_PrintAction.Permission = "";
			this.m_PrintAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_PrintAction.Tag = null;
			this.m_PrintAction.Visible = true;
			this.m_PrintAction.Execute += new System.EventHandler(this.m_PrintAction_Execute);
			// 
			// m_PrintPreviewAction
			// 
			this.m_PrintPreviewAction.Checked = false;
			this.m_PrintPreviewAction.Enabled = true;
			this.m_PrintPreviewAction.Hint = null;
			this.m_PrintPreviewAction.Icon = null;
			resources.ApplyResources(this.m_PrintPreviewAction, "m_PrintPreviewAction");
			this.m_PrintPreviewAction.InternalName = "";
			this.m_PrintPreviewAction.Permission = "";
			this.m_PrintPreviewAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_PrintPreviewAction.Tag = null;
			this.m_PrintPreviewAction.Visible = true;
			this.m_PrintPreviewAction.Execute += new System.EventHandler(this.m_PrintPreviewAction_Execute);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "printer16x16.png");
			this.m_ImageList.Images.SetKeyName(1, "printerview16x16.png");
			this.m_ImageList.Images.SetKeyName(2, "refresh16x16.png");
			// 
			// DataView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_DataHtmlControl);
			this.Controls.Add(this.m_ToolStrip);
			this.Name = "DataView";
			this.m_ToolStrip.ResumeLayout(false);
			this.m_ToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Private Initialization Methods

		#region Private Event Handler Methods
		/// <summary>
		/// If the XSLT setting is empty or the file does not exist, only an error box is shown and
		/// the previously loaded HTML stays on screen.
		/// </summary>
		protected virtual void OnSimulationChanged()
		{
			if (null != m_Simulation)
			{
				if (string.IsNullOrEmpty(Settings.Default.SimulationXsltFileName))
				{
					MessageBox.Show(this, Resources.SimulationXsltFileNotSpecified, Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (!File.Exists(Settings.Default.SimulationXsltFileName))
				{
					MessageBox.Show(this,
						string.Format(Resources.SimulationXsltFileNotFound, Settings.Default.SimulationXsltFileName),
						Resources.ErrorTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				else
				{
					StreamReader streamReader = null;
					try
					{
						streamReader = new StreamReader(Settings.Default.SimulationXsltFileName);
						// The wait cursor is reset by the ReadyStateComplete handler once loading
						// finishes, or by the catch block if reading or transforming throws.
						this.Cursor = Cursors.WaitCursor;
						m_DataHtmlControl.LoadHtml(XsltTransformer.Transform(m_Simulation.SaveToString(), streamReader.ReadToEnd()));
					}
					catch (Exception ex)
					{
						this.Cursor = Cursors.Default;
						MessageBox.Show(this,
							string.Format(Resources.GeneralError, Environment.NewLine, ex.ToString()),
							Resources.ErrorTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						Trace.TraceError(ex.ToString());
					}
					finally
					{
						// The reader is released whether or not the transform succeeded; it stays
						// null if the file could not be opened.
						if (null != streamReader)
						{
							streamReader.Dispose();
							streamReader.Close();
						}
					}
				}	// if there's an xslt to translate
			}	// if we have a simulation
			else	// we don't have a simulation
			{
				// Loading even an empty page raises ReadyStateComplete, which resets this cursor.
				this.Cursor = Cursors.WaitCursor;
				m_DataHtmlControl.LoadHtml("");
			}	//if we don't have a simulation
		}
		private void m_RefreshAction_Execute(object sender, EventArgs e)
		{
			OnSimulationChanged();
		}
		private void m_DataHtmlControl_ReadyStateComplete(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
			// Both flags may be set; in that case printing runs first and then the preview opens.
			// Both are cleared afterwards either way.
			if (m_PendingPrint)
			{
				m_DataHtmlControl.Print();
			}
			if (m_PendingPrintPreview)
			{
				m_DataHtmlControl.PrintPreview();
			}
			m_PendingPrint = false;
			m_PendingPrintPreview = false;
		}
		#endregion Private Event Handler Methods
		#endregion Private Instance Methods
		#endregion Private Methods
		#endregion Methods

		#region Constructors
		public DataView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Subscribed only after InitializeComponent has created the control. m_Simulation is
			// still null here, so the first load is an empty page.
			m_DataHtmlControl.ReadyStateComplete += m_DataHtmlControl_ReadyStateComplete;
			OnSimulationChanged();
		}
		public DataView(IContainer container) :
			this()
		{
			container.Add(this);
		}
		public DataView(IContainer container, Simulation simulation) :
			this(container)
		{
			Simulation = simulation;
		}
		#endregion Construtors

		#region Properties
		#region Public Instance Properties
		public Simulation Simulation
		{
			get { return m_Simulation; }
			set 
			{
				// Assigning the same simulation again does not reload. Refresh calls
				// OnSimulationChanged directly so the page can be rebuilt anyway.
				if (m_Simulation != value)
				{
					m_Simulation = value;
					OnSimulationChanged();
				}
			}
		}
		public void Print()
		{
			// Example: Print called while a new transform is still loading sets m_PendingPrint,
			// and printing happens after ReadyStateComplete.
			if (m_DataHtmlControl.IsReady)
			{
				m_DataHtmlControl.Print();
			}
			else
			{
				m_PendingPrint = true;
			}
		}
		#endregion Public Instance Properties
		#endregion Public Properties

		#region Action Event Handlers
		private void m_PrintAction_Execute(object sender, EventArgs e)
		{
			Print();
		}

		private void m_PrintPreviewAction_Execute(object sender, EventArgs e)
		{
			PrintPreview();
		}

		#endregion Action Event Handlers

		public void PrintPreview()
		{
			if (m_DataHtmlControl.IsReady)
			{
				m_DataHtmlControl.PrintPreview();
			}
			else
			{
				m_PendingPrintPreview = true;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Each toolbar button takes its image from m_ImageList at its action's ImageIndex,
			// before base.OnLoad raises the Load event.
			m_RefreshToolStripButton.Image = m_ImageList.Images[m_RefreshAction.ImageIndex];
			m_PrintToolStripButton.Image = m_ImageList.Images[m_PrintAction.ImageIndex];
			m_PrintPreviewToolStripButton.Image = m_ImageList.Images[m_PrintPreviewAction.ImageIndex];

			base.OnLoad(e);
		}
	}
}
