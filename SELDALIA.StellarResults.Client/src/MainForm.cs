/*
 * Hosts the main window that shows one simulation at a time in a SimulationView and keeps a
 * persisted list of recently opened simulation files. Menu items are bound to actions, and each
 * action's Execute handler either opens a dialog or goes through LoadSimulation(string), which
 * turns the file name into a full path, reads the XML, hands the result to the view and then
 * records the path in the recent list and in the user settings. The view's SimulationChanged event
 * drives OnSimulationChanged, which rebuilds the title and status bar. The recent-items manager
 * and the SimulationFileName setting are shared state that load, edit and startup all read or
 * write. The constructor must load recent items before it builds their menu, and OnLoad reopens
 * the last file only after the menu images are assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using PELMEDEX;
using PELMEDEX.ComponentModel.RecentItems;
using PELMEDEX.Logging;
using PELMEDEX.Windows.Forms;
using PELMEDEX.Xml.Serialization;
using PELMEDEX.ThirdParty.ActionList;
using SELDALIA.StellarResults.Client.UIElements;


namespace SELDALIA.StellarResults.Client
{
	/// <summary>
	/// Provides a main form for the SELDALIA.StellarResults.Client.Program object.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Initializes a new instance of the SELDALIA.StellarResults.Client.MainForm
		/// object.
		/// </summary>
		public MainForm()
		{
			// Recent items must be loaded before AddRecentItemsToolStripMenuItem runs, because the
			// menu item keeps the manager reference it is given. A manager assigned later would
			// not be the one the menu shows.
			InitializeComponent();

			// Load recent items...
			if (File.Exists(m_RecentItemsFileName))
				m_RecentItemManager = XmlSerializationBase.Load<RecentItemManager>(m_RecentItemsFileName);

			// Add menu items for each recent item...
			AddRecentItemsToolStripMenuItem();

			// Configure theopen file dialog...
			m_OpenFileDialog.DefaultExt = Properties.Resources.SimulationFileDefaultExt;
			// The same dialog instance serves every Open command, so its filter and default
			// extension are set once here rather than before each ShowDialog.
			m_OpenFileDialog.Filter = Properties.Resources.SimulationFileFilter;

			// The designer sets Simulation to null before this subscription exists.
			// OnSimulationChanged is therefore called once below to apply the empty state: view
			// hidden, plain title, blank status labels.
			m_SimulationView.SimulationChanged += new EventHandler<EventArgs<Simulation>>(m_SimulationView_SimulationChanged);

			// Configure UI...
			OnSimulationChanged();
		}

		/// <summary>
		/// Gets the simulation view for this form.
		/// </summary>
		public SimulationView SimulationView
		{
			// Callers receive the same view instance this form subscribes to, so any change the
			// view reports through SimulationChanged also updates this form's title and status
			// labels.
			get { return m_SimulationView; }
		}

		/// <summary>
		/// This empty manager is the one kept when no recent items file exists, so the menu always
		/// has a manager to bind to.
		/// </summary>
		private RecentItemManager m_RecentItemManager = new RecentItemManager();
		/// <summary>
		/// Path of the recent-items XML file. The constructor reads it only if the file exists, and
		/// it is rewritten after each successful load or editor OK. It is passed to File.Exists and
		/// Save as it stands, so a relative value resolves against the current directory.
		/// </summary>
		private string m_RecentItemsFileName = Properties.Resources.RecentItemsFileName;

		#region Designer Fields
		/// <summary>
		/// Container for the non-visual designer parts, and also for the recent-items menu item
		/// created in AddRecentItemsToolStripMenuItem, so Dispose releases all of them together.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip m_MenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_FileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_ExitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_HelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_AboutToolStripMenuItem;
		private PELMEDEX.Windows.Forms.RealPosition m_RealPosition;
		/// <summary>
		/// Holds the eleven actions. InitializeComponent binds each action to one menu item with
		/// SetAction and wires its Execute event to a handler in this class.
		/// </summary>
		private PELMEDEX.ThirdParty.ActionList.ActionList m_ActionList;
		private PELMEDEX.ThirdParty.ActionList.Action m_ExitAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_AboutAction;
		/// <summary>
		/// Nine images are loaded from resources. OnLoad indexes them with each action's ImageIndex
		/// to give menu items their pictures.
		/// </summary>
		private System.Windows.Forms.ImageList m_ImageList;
		private System.Windows.Forms.StatusStrip m_StatusStrip;
		private PELMEDEX.ThirdParty.ActionList.Action m_GeoCoderAction;
		private System.Windows.Forms.ToolStripMenuItem m_ToolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_GeoCoderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_OpenToolStripMenuItem;
		private PELMEDEX.ThirdParty.ActionList.Action m_OpenSimulationAction;
		private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator1;
		/// <summary>
		/// Reused by every Open command; see the constructor for its one-time setup.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
		/// <summary>
		/// The only control that shows simulation content. Its SimulationChanged event drives the
		/// title and status bar, and its Simulation property decides whether the four simulation
		/// actions are enabled.
		/// </summary>
		private SELDALIA.StellarResults.Client.UIElements.SimulationView m_SimulationView;
		private PELMEDEX.ThirdParty.ActionList.Action m_CloseSimulationAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_NewSimulationAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_EditSimulationAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_PrintAction;
		private PELMEDEX.ThirdParty.ActionList.Action m_PrintPreviewAction;
		private System.Windows.Forms.ToolStripMenuItem m_CloseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_NewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem m_PrintToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_PrintPreviewToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator2;
		/// <summary>
		/// The HelpNamespace applied to it from resources names the help file that the Help action
		/// opens.
		/// </summary>
		private System.Windows.Forms.HelpProvider m_HelpProvider;
		private PELMEDEX.ThirdParty.ActionList.Action m_HelpAction;
		private System.Windows.Forms.ToolStripMenuItem m_HelpTopicsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator4;
		private PELMEDEX.ThirdParty.ActionList.Action m_CalculatorAction;
		private System.Windows.Forms.ToolStripMenuItem m_CalculatorToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel m_ObservationTypeToolStripStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel m_StartDateTimeToolStripStatusLabel;
		/// <summary>
		/// Spring is set on this label, so it takes up the spare width of the status strip and
		/// pushes the observation-type label to the far end.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel m_FillerToolStripStatusLabel;
		#endregion Designer Fields

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the menus, binds every menu item to its action, wires each Execute event to its
		/// handler and adds the view, status strip and menu strip to the form. Texts, images and
		/// sizes come from the form's resources through ApplyResources. Close, Edit, Print and
		/// Print Preview start disabled, which matches the empty view that the constructor applies.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.m_MenuStrip = new System.Windows.Forms.MenuStrip();
			this.m_FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_CloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_NewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_PrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_PrintPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_GeoCoderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_CalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_HelpTopicsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_RealPosition = new PELMEDEX.Windows.Forms.RealPosition(this.components);
			this.m_ActionList = new PELMEDEX.ThirdParty.ActionList.ActionList(this.components);
			this.m_OpenSimulationAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_CloseSimulationAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_NewSimulationAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_EditSimulationAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_PrintAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_PrintPreviewAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_ExitAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_GeoCoderAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_CalculatorAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_HelpAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_AboutAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_StatusStrip = new System.Windows.Forms.StatusStrip();
			this.m_StartDateTimeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_FillerToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_ObservationTypeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_HelpProvider = new System.Windows.Forms.HelpProvider();
			this.m_SimulationView = new SELDALIA.StellarResults.Client.UIElements.SimulationView(this.components);
			this.m_MenuStrip.SuspendLayout();
			this.m_StatusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_MenuStrip
			// 
			this.m_MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_FileToolStripMenuItem,
				this.m_ToolsToolStripMenuItem,
				this.m_HelpToolStripMenuItem});
			resources.ApplyResources(this.m_MenuStrip, "m_MenuStrip");
			this.m_MenuStrip.Name = "m_MenuStrip";
			this.m_HelpProvider.SetShowHelp(this.m_MenuStrip, ((bool)(resources.GetObject("m_MenuStrip.ShowHelp"))));
			// 
			// m_FileToolStripMenuItem
			// 
			this.m_FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_OpenToolStripMenuItem,
				this.m_CloseToolStripMenuItem,
				this.m_ToolStripSeparator1,
				this.m_NewToolStripMenuItem,
				this.m_EditToolStripMenuItem,
				this.m_ToolStripSeparator3,
				this.m_PrintToolStripMenuItem,
				this.m_PrintPreviewToolStripMenuItem,
				this.m_ToolStripSeparator2,
				this.m_ExitToolStripMenuItem});
			this.m_FileToolStripMenuItem.Name = "m_FileToolStripMenuItem";
			resources.ApplyResources(this.m_FileToolStripMenuItem, "m_FileToolStripMenuItem");
			// 
			// m_OpenToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_OpenToolStripMenuItem, this.m_OpenSimulationAction);
			this.m_OpenToolStripMenuItem.Name = "m_OpenToolStripMenuItem";
			resources.ApplyResources(this.m_OpenToolStripMenuItem, "m_OpenToolStripMenuItem");
			// 
			// m_CloseToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_CloseToolStripMenuItem, this.m_CloseSimulationAction);
			this.m_CloseToolStripMenuItem.Name = "m_CloseToolStripMenuItem";
			resources.ApplyResources(this.m_CloseToolStripMenuItem, "m_CloseToolStripMenuItem");
			// 
			// m_ToolStripSeparator1
			// 
			this.m_ToolStripSeparator1.Name = "m_ToolStripSeparator1";
			resources.ApplyResources(this.m_ToolStripSeparator1, "m_ToolStripSeparator1");
			// 
			// m_NewToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_NewToolStripMenuItem, this.m_NewSimulationAction);
			this.m_NewToolStripMenuItem.Name = "m_NewToolStripMenuItem";
			resources.ApplyResources(this.m_NewToolStripMenuItem, "m_NewToolStripMenuItem");
			// 
			// m_EditToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_EditToolStripMenuItem, this.m_EditSimulationAction);
			resources.ApplyResources(this.m_EditToolStripMenuItem, "m_EditToolStripMenuItem");
			this.m_EditToolStripMenuItem.Name = "m_EditToolStripMenuItem";
			// 
			// m_ToolStripSeparator3
			// 
			this.m_ToolStripSeparator3.Name = "m_ToolStripSeparator3";
			resources.ApplyResources(this.m_ToolStripSeparator3, "m_ToolStripSeparator3");
			// 
			// m_PrintToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_PrintToolStripMenuItem, this.m_PrintAction);
			resources.ApplyResources(this.m_PrintToolStripMenuItem, "m_PrintToolStripMenuItem");
			this.m_PrintToolStripMenuItem.Name = "m_PrintToolStripMenuItem";
			// 
			// m_PrintPreviewToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_PrintPreviewToolStripMenuItem, this.m_PrintPreviewAction);
			this.m_PrintPreviewToolStripMenuItem.Name = "m_PrintPreviewToolStripMenuItem";
			resources.ApplyResources(this.m_PrintPreviewToolStripMenuItem, "m_PrintPreviewToolStripMenuItem");
			// 
			// m_ToolStripSeparator2
			// 
			this.m_ToolStripSeparator2.Name = "m_ToolStripSeparator2";
			resources.ApplyResources(this.m_ToolStripSeparator2, "m_ToolStripSeparator2");
			// 
			// m_ExitToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_ExitToolStripMenuItem, this.m_ExitAction);
			this.m_ExitToolStripMenuItem.Name = "m_ExitToolStripMenuItem";
			resources.ApplyResources(this.m_ExitToolStripMenuItem, "m_ExitToolStripMenuItem");
			// 
			// m_ToolsToolStripMenuItem
			// 
			this.m_ToolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_GeoCoderToolStripMenuItem,
				this.m_CalculatorToolStripMenuItem});
			this.m_ToolsToolStripMenuItem.Name = "m_ToolsToolStripMenuItem";
			resources.ApplyResources(this.m_ToolsToolStripMenuItem, "m_ToolsToolStripMenuItem");
			// 
			// m_GeoCoderToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_GeoCoderToolStripMenuItem, this.m_GeoCoderAction);
			this.m_GeoCoderToolStripMenuItem.Name = "m_GeoCoderToolStripMenuItem";
			resources.ApplyResources(this.m_GeoCoderToolStripMenuItem, "m_GeoCoderToolStripMenuItem");
			// 
			// m_CalculatorToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_CalculatorToolStripMenuItem, this.m_CalculatorAction);
			this.m_CalculatorToolStripMenuItem.Name = "m_CalculatorToolStripMenuItem";
			resources.ApplyResources(this.m_CalculatorToolStripMenuItem, "m_CalculatorToolStripMenuItem");
			// 
			// m_HelpToolStripMenuItem
			// 
			this.m_HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_HelpTopicsToolStripMenuItem,
				this.m_ToolStripSeparator4,
				this.m_AboutToolStripMenuItem});
			this.m_HelpToolStripMenuItem.Name = "m_HelpToolStripMenuItem";
			resources.ApplyResources(this.m_HelpToolStripMenuItem, "m_HelpToolStripMenuItem");
			// 
			// m_HelpTopicsToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_HelpTopicsToolStripMenuItem, this.m_HelpAction);
			this.m_HelpTopicsToolStripMenuItem.Name = "m_HelpTopicsToolStripMenuItem";
			resources.ApplyResources(this.m_HelpTopicsToolStripMenuItem, "m_HelpTopicsToolStripMenuItem");
			// 
			// m_ToolStripSeparator4
			// 
			this.m_ToolStripSeparator4.Name = "m_ToolStripSeparator4";
			resources.ApplyResources(this.m_ToolStripSeparator4, "m_ToolStripSeparator4");
			// 
			// m_AboutToolStripMenuItem
			// 
			this.m_ActionList.SetAction(this.m_AboutToolStripMenuItem, this.m_AboutAction);
			this.m_AboutToolStripMenuItem.Name = "m_AboutToolStripMenuItem";
			resources.ApplyResources(this.m_AboutToolStripMenuItem, "m_AboutToolStripMenuItem");
			// 
			// m_RealPosition
			// 
			this.m_RealPosition.Parent = this;
			// 
			// m_ActionList
			// 
			this.m_ActionList.Actions.AddRange(new PELMEDEX.ThirdParty.ActionList.Action[] {
				this.m_ExitAction,
				this.m_AboutAction,
				this.m_GeoCoderAction,
				this.m_OpenSimulationAction,
				this.m_CloseSimulationAction,
				this.m_NewSimulationAction,
				this.m_EditSimulationAction,
				this.m_PrintAction,
				this.m_PrintPreviewAction,
				this.m_HelpAction,
				this.m_CalculatorAction});
			this.m_ActionList.ImageList = this.m_ImageList;
			this.m_ActionList.ShowTextOnToolBar = false;
			this.m_ActionList.Tag = null;
			// 
			// m_OpenSimulationAction
			// 
			this.m_OpenSimulationAction.Checked = false;
			this.m_OpenSimulationAction.Enabled = true;
			this.m_OpenSimulationAction.Hint = null;
			this.m_OpenSimulationAction.Icon = null;
			resources.ApplyResources(this.m_OpenSimulationAction, "m_OpenSimulationAction");
			this.m_OpenSimulationAction.InternalName = "";
			this.m_OpenSimulationAction.Permission = "";
			this.m_OpenSimulationAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_OpenSimulationAction.Tag = null;
			this.m_OpenSimulationAction.Visible = true;
			this.m_OpenSimulationAction.Execute += new System.EventHandler(this.m_LoadSimulationAction_Execute);
			// 
			// m_CloseSimulationAction
			// 
			this.m_CloseSimulationAction.Checked = false;
			this.m_CloseSimulationAction.Enabled = false;
			this.m_CloseSimulationAction.Hint = null;
			this.m_CloseSimulationAction.Icon = null;
			this.m_CloseSimulationAction.InternalName = "";
			this.m_CloseSimulationAction.Permission = "";
			this.m_CloseSimulationAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_CloseSimulationAction.Tag = null;
			resources.ApplyResources(this.m_CloseSimulationAction, "m_CloseSimulationAction");
			this.m_CloseSimulationAction.Visible = true;
			this.m_CloseSimulationAction.Execute += new System.EventHandler(this.m_CloseSimulationAction_Execute);
			// 
			// m_NewSimulationAction
			// 
			this.m_NewSimulationAction.Checked = false;
			this.m_NewSimulationAction.Enabled = true;
			this.m_NewSimulationAction.Hint = null;
			this.m_NewSimulationAction.Icon = null;
			this.m_NewSimulationAction.InternalName = "";
			this.m_NewSimulationAction.Permission = "";
			this.m_NewSimulationAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_NewSimulationAction.Tag = null;
			resources.ApplyResources(this.m_NewSimulationAction, "m_NewSimulationAction");
			this.m_NewSimulationAction.Visible = true;
			this.m_NewSimulationAction.Execute += new System.EventHandler(this.m_NewSimulationAction_Execute);
			// 
			// m_EditSimulationAction
			// 
			this.m_EditSimulationAction.Checked = false;
			this.m_EditSimulationAction.Enabled = false;
			this.m_EditSimulationAction.Hint = null;
			this.m_EditSimulationAction.Icon = null;
			this.m_EditSimulationAction.InternalName = "";
			this.m_EditSimulationAction.Permission = "";
			this.m_EditSimulationAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_EditSimulationAction.Tag = null;
			resources.ApplyResources(this.m_EditSimulationAction, "m_EditSimulationAction");
			this.m_EditSimulationAction.Tooltip = null;
			this.m_EditSimulationAction.Visible = true;
			this.m_EditSimulationAction.Execute += new System.EventHandler(this.m_EditSimulationAction_Execute);
			// 
			// m_PrintAction
			// 
			this.m_PrintAction.Checked = false;
			this.m_PrintAction.Enabled = false;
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
			this.m_PrintPreviewAction.Enabled = false;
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
			// m_ExitAction
			// 
			this.m_ExitAction.Checked = false;
			this.m_ExitAction.Enabled = true;
			this.m_ExitAction.Hint = null;
			this.m_ExitAction.Icon = null;
			this.m_ExitAction.InternalName = "";
			this.m_ExitAction.Permission = "";
			this.m_ExitAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_ExitAction.Tag = null;
			resources.ApplyResources(this.m_ExitAction, "m_ExitAction");
			this.m_ExitAction.Visible = true;
			this.m_ExitAction.Execute += new System.EventHandler(this.m_ExitAction_Execute);
			// 
			// m_GeoCoderAction
			// 
			this.m_GeoCoderAction.Checked = false;
			this.m_GeoCoderAction.Enabled = true;
			this.m_GeoCoderAction.Hint = null;
			this.m_GeoCoderAction.Icon = null;
			resources.ApplyResources(this.m_GeoCoderAction, "m_GeoCoderAction");
			this.m_GeoCoderAction.InternalName = "";
			this.m_GeoCoderAction.Permission = "";
			this.m_GeoCoderAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_GeoCoderAction.Tag = null;
			this.m_GeoCoderAction.Visible = true;
			this.m_GeoCoderAction.Execute += new System.EventHandler(this.m_GeoCoderAction_Execute);
			// 
			// m_CalculatorAction
			// 
			this.m_CalculatorAction.Checked = false;
			this.m_CalculatorAction.Enabled = true;
			this.m_CalculatorAction.Hint = null;
			this.m_CalculatorAction.Icon = null;
			resources.ApplyResources(this.m_CalculatorAction, "m_CalculatorAction");
			this.m_CalculatorAction.InternalName = "";
			this.m_CalculatorAction.Permission = "";
			this.m_CalculatorAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_CalculatorAction.Tag = null;
			this.m_CalculatorAction.Visible = true;
			this.m_CalculatorAction.Execute += new System.EventHandler(this.m_CalculatorAction_Execute);
			// 
			// m_HelpAction
			// 
			this.m_HelpAction.Checked = false;
			this.m_HelpAction.Enabled = true;
			this.m_HelpAction.Hint = null;
			this.m_HelpAction.Icon = null;
			resources.ApplyResources(this.m_HelpAction, "m_HelpAction");
			this.m_HelpAction.InternalName = "";
			this.m_HelpAction.Permission = "";
			this.m_HelpAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_HelpAction.Tag = null;
			this.m_HelpAction.Visible = true;
			this.m_HelpAction.Execute += new System.EventHandler(this.m_HelpAction_Execute);
			// 
			// m_AboutAction
			// 
			this.m_AboutAction.Checked = false;
			this.m_AboutAction.Enabled = true;
			this.m_AboutAction.Hint = null;
			this.m_AboutAction.Icon = null;
			resources.ApplyResources(this.m_AboutAction, "m_AboutAction");
			this.m_AboutAction.InternalName = "";
			this.m_AboutAction.Permission = "";
			this.m_AboutAction.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_AboutAction.Tag = null;
			this.m_AboutAction.Visible = true;
			this.m_AboutAction.Execute += new System.EventHandler(this.m_AboutAction_Execute);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "about16x16.png");
			this.m_ImageList.Images.SetKeyName(1, "atom48x48.png");
			this.m_ImageList.Images.SetKeyName(2, "gear16x16.png");
			this.m_ImageList.Images.SetKeyName(3, "earth16x16.png");
			this.m_ImageList.Images.SetKeyName(4, "folder16x16.png");
			this.m_ImageList.Images.SetKeyName(5, "printer16x16.png");
			this.m_ImageList.Images.SetKeyName(6, "printerview16x16.png");
			this.m_ImageList.Images.SetKeyName(7, "help16x16.png");
			this.m_ImageList.Images.SetKeyName(8, "calculator16x16.png");
			// 
			// m_StatusStrip
			// 
			this.m_StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_StartDateTimeToolStripStatusLabel,
				this.m_FillerToolStripStatusLabel,
				this.m_ObservationTypeToolStripStatusLabel});
			resources.ApplyResources(this.m_StatusStrip, "m_StatusStrip");
			this.m_StatusStrip.Name = "m_StatusStrip";
			this.m_HelpProvider.SetShowHelp(this.m_StatusStrip, ((bool)(resources.GetObject("m_StatusStrip.ShowHelp"))));
			// 
			// m_StartDateTimeToolStripStatusLabel
			// 
			this.m_StartDateTimeToolStripStatusLabel.Name = "m_StartDateTimeToolStripStatusLabel";
			resources.ApplyResources(this.m_StartDateTimeToolStripStatusLabel, "m_StartDateTimeToolStripStatusLabel");
			// 
			// m_FillerToolStripStatusLabel
			// 
			this.m_FillerToolStripStatusLabel.Name = "m_FillerToolStripStatusLabel";
			resources.ApplyResources(this.m_FillerToolStripStatusLabel, "m_FillerToolStripStatusLabel");
			this.m_FillerToolStripStatusLabel.Spring = true;
			// 
			// m_ObservationTypeToolStripStatusLabel
			// 
			this.m_ObservationTypeToolStripStatusLabel.Name = "m_ObservationTypeToolStripStatusLabel";
			this.m_ObservationTypeToolStripStatusLabel.Padding = new System.Windows.Forms.Padding(1);
			resources.ApplyResources(this.m_ObservationTypeToolStripStatusLabel, "m_ObservationTypeToolStripStatusLabel");
			// 
			// m_HelpProvider
			// 
			resources.ApplyResources(this.m_HelpProvider, "m_HelpProvider");
			// 
			// m_SimulationView
			// 
			resources.ApplyResources(this.m_SimulationView, "m_SimulationView");
			this.m_SimulationView.Name = "m_SimulationView";
			this.m_HelpProvider.SetShowHelp(this.m_SimulationView, ((bool)(resources.GetObject("m_SimulationView.ShowHelp"))));
			this.m_SimulationView.Simulation = null;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_SimulationView);
			this.Controls.Add(this.m_StatusStrip);
			this.Controls.Add(this.m_MenuStrip);
			this.MainMenuStrip = this.m_MenuStrip;
			this.Name = "MainForm";
			this.m_RealPosition.SetRestoreLocation(this, true);
			this.m_HelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.m_MenuStrip.ResumeLayout(false);
			this.m_MenuStrip.PerformLayout();
			this.m_StatusStrip.ResumeLayout(false);
			this.m_StatusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code

		#region Override Methods
		protected override void Dispose(bool disposing)
		{
			// components is null only if InitializeComponent never ran. The check also keeps a
			// finalizer-driven call, where disposing is false, from touching other managed
			// objects.
			if (disposing && components != null)
			{
				// This releases the recent-items menu item too, because it was created with
				// components as its container.
				components.Dispose();
			}

			// The base call always runs, whatever disposing is, so the form's own window resources
			// are released in both cases.
			base.Dispose(disposing);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// Each of these actions needs a valid ImageIndex into m_ImageList, or the indexer
			// throws during load. Close, New, Edit and Exit get no menu image.
			m_AboutToolStripMenuItem.Image = m_ImageList.Images[m_AboutAction.ImageIndex];
			m_OpenToolStripMenuItem.Image = m_ImageList.Images[m_OpenSimulationAction.ImageIndex];
			m_GeoCoderToolStripMenuItem.Image = m_ImageList.Images[m_GeoCoderAction.ImageIndex];
			m_PrintToolStripMenuItem.Image = m_ImageList.Images[m_PrintAction.ImageIndex];
			m_PrintPreviewToolStripMenuItem.Image = m_ImageList.Images[m_PrintPreviewAction.ImageIndex];
			m_HelpTopicsToolStripMenuItem.Image = m_ImageList.Images[m_HelpAction.ImageIndex];
			m_CalculatorToolStripMenuItem.Image = m_ImageList.Images[m_CalculatorAction.ImageIndex];

			// The simulation open at the last exit is reopened here. If it no longer loads,
			// LoadSimulation clears the stored name so the error is not repeated on every start.
			string fileName = Properties.Settings.Default.SimulationFileName;
			// If the setting is null or empty, no reopen is attempted and the form keeps the empty
			// state applied in the constructor.
			if (!String.IsNullOrEmpty(fileName))
				LoadSimulation(fileName);
			// The settings are saved here whether or not a reopen was attempted.
			Properties.Settings.Default.Save();

			// base.OnLoad raises the Load event, so handlers of Load see the menu images in place
			// and any reopened simulation already shown.
			base.OnLoad(e);
		}
		#endregion Override Methods

		private void AddRecentItemsToolStripMenuItem()
		{
			// Paired with the ResumeLayout below, so both inserts into the File menu lead to a
			// single layout pass.
			SuspendLayout();

			// Passing components ties this menu item's disposal to the form's Dispose, together
			// with the designer components.
			RecentItemsToolStripMenuItem menuItem = new RecentItemsToolStripMenuItem(components, Properties.Resources.RecentSimulations);
			// The type name is the full name of Simulation, the same type that LoadSimulation and
			// OpenSimulationEditor pass to Add when they record a file.
			menuItem.RecentItemsTypeName = typeof(Simulation).FullName;
			menuItem.RecentItemManager = m_RecentItemManager;
			// Choosing an entry calls menuItem_RecentItemSelected, which reopens the file by the
			// entry's ID.
			menuItem.RecentItemSelected += new EventHandler<EventArgs<RecentItem>>(menuItem_RecentItemSelected);
			// The File menu is expected to end with a separator and Exit, so Count - 2 points just
			// before that separator. With the ten designer items, the new separator goes in at
			// index 8. The count then becomes 11, so the recent list goes in at index 9. The
			// result is Print Preview, new separator, recent list, separator, Exit. Swapping these
			// two inserts would put the recent list above its separator.
			m_FileToolStripMenuItem.DropDownItems.Insert(m_FileToolStripMenuItem.DropDownItems.Count - 2, new ToolStripSeparator());
			m_FileToolStripMenuItem.DropDownItems.Insert(m_FileToolStripMenuItem.DropDownItems.Count - 2, menuItem);

			ResumeLayout();
		}

		/// <summary>
		/// Both Add calls in this class pass the full path as the ID and as the text, so the ID
		/// converted to a string is expected to be that path. A path that no longer exists ends in
		/// the file-not-found message in LoadSimulation(string), and the view keeps what it showed.
		/// </summary>
		private void menuItem_RecentItemSelected(object sender, EventArgs<RecentItem> e)
		{
			// Reload the simulation...
			LoadSimulation(e.Data.ID.ToString());
		}

		/// <summary>
		/// Forwards to OnSimulationChanged, the same method the constructor calls directly, so the
		/// first setup and later changes share one code path.
		/// </summary>
		private void m_SimulationView_SimulationChanged(object sender, EventArgs<Simulation> e)
		{
			OnSimulationChanged();
		}

		/// <summary>
		/// Derives the title and both status labels from the view's current simulation only. It
		/// does not change which actions are enabled; LoadSimulation, OpenSimulationEditor and the
		/// Close handler set that.
		/// </summary>
		private void OnSimulationChanged()
		{
			// The view is shown only while it holds a simulation.
			m_SimulationView.Visible = m_SimulationView.Simulation != null;

			if (m_SimulationView.Simulation != null)
			{
				// The format receives the application title as its first argument and the
				// simulation name as its second. With a format such as "{0} - {1}", the window
				// would read the application title, a dash and the simulation name.
				Text = string.Format(
					Properties.Resources.FormTitleFormat, 
					Properties.Resources.ApplicationTitle, 
					m_SimulationView.Simulation.Name);
				// The start time is shown in local time. For example, a value that holds 12:00 UTC
				// shows as 07:00 on a machine whose local zone is UTC-5.
				m_StartDateTimeToolStripStatusLabel.Text = 
					string.Format(Properties.Resources.StartDateTimeLabel, 
					m_SimulationView.Simulation.StartDateTime.ToLocalTime());
				switch (m_SimulationView.Simulation.ObservationType)
				{
					case ObservationType.FixedEarth:
						m_ObservationTypeToolStripStatusLabel.Text = Properties.Resources.FixedEarthObservationTypeLabel;
						break;
					case ObservationType.RotatingEarth:
						m_ObservationTypeToolStripStatusLabel.Text = Properties.Resources.RotatingEarthObservationTypeLabel;
						break;
					default:
						// Observation types other than these two leave the label blank.
						m_ObservationTypeToolStripStatusLabel.Text = string.Empty;
						break;
				}
			}
			else
			{
				// With no simulation the title falls back to the plain application title and both
				// labels are blanked, so nothing from a closed simulation stays on screen.
				Text = Properties.Resources.ApplicationTitle;
				m_StartDateTimeToolStripStatusLabel.Text = string.Empty;
				m_ObservationTypeToolStripStatusLabel.Text = string.Empty;
			}
		}

		/// <summary>
		/// Handles the Execute event of the m_ExitAction object.
		/// </summary>
		private void m_ExitAction_Execute(object sender, System.EventArgs e)
		{
			// Nothing is saved here. Recent items and settings were already written to disk at
			// each load, so closing the form needs no extra step to keep them.
			Close();
		}

		/// <summary>
		/// Handles the Execute event of the m_AboutAction object.
		/// </summary>
		private void m_AboutAction_Execute(object sender, System.EventArgs e)
		{
			// Shown modally with this form as owner, so the main window takes no input until the
			// dialog closes.
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowDialog(this);
		}

		/// <summary>
		/// Handles the Execute event of the m_GeoCoderAction object.
		/// </summary>
		private void m_GeoCoderAction_Execute(object sender, EventArgs e)
		{
			// Modal like the About dialog. The dialog gets nothing from the current simulation.
			GeoCoderForm form = new GeoCoderForm();
			form.ShowDialog(this);
		}

		/// <summary>
		/// Handles the Execute event of the m_LoadSimulationAction object.
		/// </summary>
		private void m_LoadSimulationAction_Execute(object sender, EventArgs e)
		{
			// If the dialog is cancelled, the current simulation is left as it is.
			if (m_OpenFileDialog.ShowDialog() == DialogResult.OK)
				LoadSimulation(m_OpenFileDialog.FileName);
		}

		/// <summary>
		/// Handles the Execute event of the m_CloseAction object.
		/// </summary>
		private void m_CloseSimulationAction_Execute(object sender, EventArgs e)
		{
			// The timer is stopped before the simulation is removed from the view, and all four
			// simulation actions are disabled. After this, Edit stays off until a load succeeds.
			m_SimulationView.AstronomicalTimer.Stop();
			// Clearing the view is what triggers the empty-state update in OnSimulationChanged,
			// through the view's SimulationChanged event.
			m_SimulationView.Simulation = null;
			m_PrintAction.Enabled = m_PrintPreviewAction.Enabled = m_CloseSimulationAction.Enabled = m_EditSimulationAction.Enabled = false;
		}

		/// <summary>
		/// Handles the Execute event of the m_PrintAction object.
		/// </summary>
		private void m_PrintAction_Execute(object sender, EventArgs e)
		{
			// The Print action is enabled only while the view holds a simulation, so in normal use
			// this runs with one loaded.
			m_SimulationView.Print();
		}

		/// <summary>
		/// Handles the Execute event of the m_PrintPreviewAction object.
		/// </summary>
		private void m_PrintPreviewAction_Execute(object sender, EventArgs e)
		{
			// Guarded by the same enabled state as Print, set in LoadSimulation,
			// OpenSimulationEditor and the Close handler.
			m_SimulationView.PrintPreview();
		}

		/// <summary>
		/// Handles the Execute event of the m_NewSimulationAction object.
		/// </summary>
		private void m_NewSimulationAction_Execute(object sender, EventArgs e)
		{
			// A new simulation starts with no object and an empty file name. The editor supplies
			// both if the user confirms.
			OpenSimulationEditor(null, string.Empty);
		}

		/// <summary>
		/// Handles the Execute event of the m_EditSimulationAction object.
		/// </summary>
		private void m_EditSimulationAction_Execute(object sender, EventArgs e)
		{
			// The current file name is taken from settings. This relies on LoadSimulation and
			// OpenSimulationEditor keeping that setting in step with the simulation shown. The
			// editor works on a copy, so Cancel leaves the simulation shown as it was.
			OpenSimulationEditor(
				(Simulation)XmlSerializationBase.LoadFromString(m_SimulationView.Simulation.SaveToString(), typeof(Simulation)),
				Properties.Settings.Default.SimulationFileName);
		}

		/// <summary>
		/// Handles the Execute event of the m_HelpAction object.
		/// </summary>
		private void m_HelpAction_Execute(object sender, EventArgs e)
		{
			// The help file path comes from the HelpNamespace set on m_HelpProvider through
			// resources.
			Help.ShowHelp(this, m_HelpProvider.HelpNamespace);
		}

		/// <summary>
		/// Handles the Execute event of the m_CalculatorAction object.
		/// </summary>
		private void m_CalculatorAction_Execute(object sender, EventArgs e)
		{
			// Modal and owned by this form, like the other tool dialogs. The calculator gets
			// nothing from the current simulation.
			CalculatorForm calculator = new CalculatorForm();
			calculator.ShowDialog(this);
		}

		/// <summary>
		/// simulation is null for New and a deserialized copy for Edit. fileName is empty for New
		/// and the remembered path for Edit. Both are handed to the editor unchanged.
		/// </summary>
		private void OpenSimulationEditor(Simulation simulation, string fileName)
		{
			SimulationEditorForm form =
				new SimulationEditorForm(simulation, fileName);
			// On OK the editor's in-memory simulation is shown directly rather than re-read from
			// disk, and its file name becomes the recent item and the remembered file. On cancel
			// nothing changes.
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				// form.Simulation is shown as the editor returned it. If it came back null after
				// OK, the view would be emptied and the four actions below would be disabled.
				LoadSimulation(form.Simulation);
				// Print, preview, close and edit are enabled exactly when a simulation is shown.
				m_PrintAction.Enabled = m_PrintPreviewAction.Enabled = m_CloseSimulationAction.Enabled = m_EditSimulationAction.Enabled = m_SimulationView.Simulation != null;

				// Store this file to recent items...
				m_RecentItemManager.Add(typeof(Simulation), form.FileName, form.FileName);
				// Unlike LoadSimulation(string), the editor's file name is stored as given and is
				// not expanded to a full path first.
				m_RecentItemManager.Save(m_RecentItemsFileName);

				// Recording the name here lets OnLoad reopen the edited file at the next start,
				// and lets a later Edit pass it back to the editor.
				Properties.Settings.Default.SimulationFileName = form.FileName;
				// Saved straight away, so the recorded file survives even if the application ends
				// before the form closes.
				Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// Every known failure is reported in a message box and leaves the view as it was. The
		/// action states are set again at the end in every case that does not throw past the
		/// finally block.
		/// </summary>
		private void LoadSimulation(string fileName)
		{
			// success is set only after the view swap, so an exception from Load or from the swap
			// leaves it false when the finally block runs.
			bool success = false;
			// For example, with the current directory C:\Sims, the name orbit.xml becomes
			// C:\Sims\orbit.xml, and that full form is what the messages, the recent list and the
			// setting use.
			try
			{
				// The name is replaced by its full path before anything is stored. Recent items
				// and the saved setting then hold absolute paths that do not depend on the current
				// directory.
				fileName = new FileInfo(fileName).FullName;
				// An InvalidOperationException from this load is reported to the user as a file
				// that is not a simulation file.
				LoadSimulation(XmlSerializationBase.Load<Simulation>(fileName));
				success = true;
			}
			catch (IOException fnex) when (fnex is FileNotFoundException || fnex is DirectoryNotFoundException)
			{
				// Only a missing file or a missing folder reaches this branch. Other IOExceptions
				// are not caught here and pass through the finally block to the caller.
				Trace.TraceError(fnex.ToString());
				MessageBox.Show(
					this, 
					string.Format(Properties.Resources.FileNotFound, fileName), 
					Properties.Resources.ErrorTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			catch (InvalidOperationException ioex)
			{
				// The failure is written to the trace output before the user sees the message, so
				// the full exception text is kept even though the dialog shows only the path.
				Trace.TraceError(ioex.ToString());
				MessageBox.Show(
					this, 
					string.Format(Properties.Resources.FileIsNotSimulationFile, fileName), 
					Properties.Resources.ErrorTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			finally
			{
				// success becomes true only after the simulation was read and handed to the view.
				// On failure, the stored name is cleared only if it names this same file, so a
				// failed recent-item open does not forget a different last simulation. Any
				// exception other than the two caught above still passes through this finally
				// block before it escapes.
				if (success)
				{
					// Store this file to recent items...
					m_RecentItemManager.Add(typeof(Simulation), fileName, fileName);
					// The recent list is written to disk on every successful load, so it survives
					// a crash.
					m_RecentItemManager.Save(m_RecentItemsFileName);

					// Remember this as the last loaded simulation...
					Properties.Settings.Default.SimulationFileName = fileName;
				}
				else if (Properties.Settings.Default.SimulationFileName == fileName)
					Properties.Settings.Default.SimulationFileName = string.Empty;
				// The save runs on every path through this method. Example: with the setting
				// C:\a.xml, a failed open of C:\b.xml from the recent list keeps C:\a.xml. A
				// failed reopen of C:\a.xml at startup empties the setting, so OnLoad skips the
				// reopen at the next start.
				Properties.Settings.Default.Save();
			}
			// A failed load never reaches the view, so the previous simulation, if any, stays
			// shown. The action states below follow whatever the view now holds.
			m_PrintAction.Enabled = m_PrintPreviewAction.Enabled = m_CloseSimulationAction.Enabled = m_EditSimulationAction.Enabled = m_SimulationView.Simulation != null;
		}

		/// <summary>
		/// This only swaps what the view shows. It touches neither recent items nor settings, so
		/// callers that want those updated must do it themselves.
		/// </summary>
		private void LoadSimulation(Simulation simulation)
		{
			// Remove the simulation (this stops event handling and updates)...
			m_SimulationView.Simulation = null;

			// Load the new simulation...
			m_SimulationView.Simulation = simulation;
		}

		// For debugging/test purposes...
		private void SaveTestSimulation()
		{
			// These names are relative, so the files are written to the current directory.
			SaveTestSimulation("FixedObjectsRotatingEarth.xml");
			SaveTestSimulation("OrbitingObjectsRotatingEarth.xml");
			SaveTestSimulation("OrbitingObjectsFixedEarth.xml");
		}

		/// <summary>
		/// Builds one of three sample simulations in memory, each with the same fifteen
		/// astronomical objects and four observatories, and writes it to fileName with Save.
		/// </summary>
		private void SaveTestSimulation(string fileName)
		{
			Simulation simulation = null;
			// fileName must be one of the three names below. It selects the title, description and
			// observation type, and every object and observatory added afterwards is the same for
			// all three.
			switch (fileName)
			{
				// String case labels match exactly and with case, so a value with a folder in
				// front of one of these names, or with different capitals, matches no case.
				case "FixedObjectsRotatingEarth.xml":
					simulation = new Simulation("Fixed Objects and a Rotating Earth", ObservationType.RotatingEarth);
					simulation.Description = "A simulation of objects fixed in the sky around a rotating Earth.";
					break;
				case "OrbitingObjectsRotatingEarth.xml":
					simulation = new Simulation("Orbiting Objects and a Rotating Earth", ObservationType.RotatingEarth);
					simulation.Description = "A simulation of objects orbiting in the sky around a rotating Earth.";
					break;
				case "OrbitingObjectsFixedEarth.xml":
					simulation = new Simulation("Orbiting Objects and a Fixed Earth", ObservationType.FixedEarth);
					simulation.Description = "A simulation of objects orbiting in the sky around a fixed Earth.";
					break;
			}

			// The third constructor argument is a standard color name in every entry here, such as
			// Red, Blue, Gold or CornflowerBlue.
			AstronomicalObject astronomicalObject = new AstronomicalObject("M1 (NGC1952)", "Crab Nebula", "Red");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.SupernovaRemnant;
				astronomicalObject.Constellation = "Tau";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// The first value is right ascension in degrees and the second is declination in
				// degrees. For example, 83.5 / 15 = 5.567 h, which is about 5h34m.
				astronomicalObject.Position = new Position(83.5, 22); // 5h34.6m  22d 08'
				// Magnitude is set only on the objects placed by right ascension and declination.
				// None of the orbital objects below sets it.
				astronomicalObject.Magnitude = 8.40;
				astronomicalObject.DiameterInPixels = 3;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("M31 (NGC224)", "Andromeda Galaxy", "Blue");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Galaxy;
				astronomicalObject.Constellation = "And";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// 10.5 / 15 = 0.7 h, which is 00h42m. 0.2667 × 60 = 16', which gives +41°16'.
				astronomicalObject.Position = new Position(10.5, 41.2666666666667); // 00h 42.7m  +41d 16'
				astronomicalObject.Magnitude = 3.50;
				astronomicalObject.DiameterInPixels = 5;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("M45", "Pleiades", "Gold");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Galaxy;
				astronomicalObject.Constellation = "And";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// 56.5 / 15 = 3.767 h, which is 3h46m. 0.1167 × 60 = 7', which gives +24°07'.
				astronomicalObject.Position = new Position(56.5, 24.1166666666667);
				astronomicalObject.Magnitude = 3.50;
				astronomicalObject.DiameterInPixels = 6;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("M97 (NGC3587)", "Owl Nebula", "Yellow");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.PlanetaryNebula;
				astronomicalObject.Constellation = "UMa";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				astronomicalObject.Position = new Position(168.5, 55); // 11h 14.8m  +55d 01'
				astronomicalObject.Magnitude = 11.20;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);
	
			astronomicalObject = new AstronomicalObject("M104 (NGC4594) (H400)", "Sombrero Galaxy", "Green");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Galaxy;
				astronomicalObject.Constellation = "Vir";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// 190 / 15 = 12.667 h, which is 12h40m. 0.3833 × 60 = 23', which gives -10°23'.
				astronomicalObject.Position = new Position(190, -10.3833333333333); // 12h 40.0m  -10d 23'
				astronomicalObject.Magnitude = 8.30;
				astronomicalObject.DiameterInPixels = 6;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("M40 (Winnecke 4)", "Winnecke 4", "Magenta");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.DoubleStar;
				astronomicalObject.Constellation = "Uma";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// 185.5 / 15 = 12.367 h, which is 12h22m. 0.0833 × 60 = 5', which gives +58°05'.
				astronomicalObject.Position = new Position(185.5, 58.0833333333333); // 12h 22.4m  +58d 05'
				astronomicalObject.Magnitude = 9.10;
				astronomicalObject.DiameterInPixels = 3;
				simulation.AstronomicalObjects.Add(astronomicalObject);


			astronomicalObject = new AstronomicalObject("M43 (NGC1982)", "de Mairan's Nebula", "CornflowerBlue");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Nebula;
				astronomicalObject.Constellation = "Ori";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// 83.75 / 15 = 5.583 h, which is 5h35m. A declination of -4.75 gives -4°45'.
				astronomicalObject.Position = new Position(83.75, -4.75);
				astronomicalObject.Magnitude = 9.00;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("M13 (NGC6205)", "Great Cluster In Hercules", "Pink");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.GlobularCluster;
				astronomicalObject.Constellation = "Her";
				astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
				// 250.25 / 15 = 16.683 h, which is 16h41m. 0.45 × 60 = 27', which gives +36°27'.
				astronomicalObject.Position = new Position(250.25, 36.45);
				astronomicalObject.Magnitude = 5.90;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("TELSTAR", "TELSTAR Remnant", "Gold");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.ManmadeSatellite;
				astronomicalObject.Constellation = "";
				// From here on the objects use the Orbital position type and set Speed, and most
				// also set Distance in kilometers. Speeds have both signs, for example 20 here and
				// -20 in the next entry.
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(7, 6.2);
				astronomicalObject.Speed = 20;
				astronomicalObject.Distance = 200;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("ATT", "ATT CommSat", "PaleGreen");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.ManmadeSatellite;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(-12.5, 23.1);
				astronomicalObject.Speed = -20;
				astronomicalObject.Distance = 150;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("Sprint", "Sprint CommSat", "Orchid");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.ManmadeSatellite;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(75, 6.5);
				astronomicalObject.Speed = -20;
				astronomicalObject.Distance = 600;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("SpeedingBullet", "Speeding Bullet", "SteelBlue");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Asteroid;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				// This object sets no Distance or DistanceUnit, so it keeps whatever values
				// AstronomicalObject starts with.
				astronomicalObject.Position = new Position(-45, 8.4);
				astronomicalObject.Speed = 90;
				astronomicalObject.DiameterInPixels = 3;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("Scud", "Scud Missile", "DarkKhaki");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Asteroid;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(-1, 9);
				astronomicalObject.Speed = -120;
				astronomicalObject.Distance = 500;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 5;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("Apollo13", "Apollo 13", "Yellow");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Asteroid;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(0, 0);
				astronomicalObject.Speed = 10;
				astronomicalObject.Distance = 40;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("Friendship7", "Friendship7", "Peru");
				astronomicalObject.Description = "";
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.Asteroid;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(90, 12);
				astronomicalObject.Speed = 60;
				astronomicalObject.Distance = 900;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("Trouble", "Orbiting Asteroid", "Chocolate");
				astronomicalObject.Description = "";
				// This is the only CenterLock object. Among the orbital entries it has the
				// smallest speed magnitude, 0.55, and the largest distance, 8000 km.
				astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.CenterLock;
				astronomicalObject.Constellation = "";
				astronomicalObject.PositionType = PositionType.Orbital;
				astronomicalObject.Position = new Position(19, 7.39);
				astronomicalObject.Speed = -0.55;
				astronomicalObject.Distance = 8000;
				astronomicalObject.DistanceUnit = PELMEDEX.Measurement.MetricLengthUnit.Kilometers;
				astronomicalObject.DiameterInPixels = 4;
				simulation.AstronomicalObjects.Add(astronomicalObject);

			// Each observatory gives latitude and longitude in decimal degrees, negative to the
			// south and west, a whole-hour UTCOffset and a ViewAngle of 5.
			Observatory observatory = new Observatory("Arecibo", "Arecibo Observatory");
				observatory.Url = "http://www.naic.edu/";
				observatory.Description = "The Arecibo Observatory is part of the National Astronomy and Ionosphere Center (NAIC), a national research center operated by Cornell University under a cooperative agreement with the National Science Foundation (NSF).";
				observatory.Address.StreetAddress = @"Arecibo Observatory";
				observatory.Address.City = "Esperanza";
				observatory.Address.State = @"Puerto Rico";
				observatory.Address.Zip = "";
				observatory.Address.Country = "Puerto Rico";
				observatory.Coordinates.Latitude = 18.37834;
				observatory.Coordinates.Longitude = -66.75060;
				observatory.UTCOffset = -5;
				observatory.ViewAngle = 5;
				// Only this observatory sets IsPositionable. The other three keep the value
				// Observatory starts with.
				observatory.IsPositionable = false;
				simulation.Observatories.Add(observatory);

			observatory = new Observatory("Tucson", "Kitt Peak National Observatory");
				observatory.Url = "http://www.noao.edu/kpno/";
				observatory.Description = "Part of the National Optical Astronomy Observatory (NOAO), supports the most diverse collection of astronomical observatories on Earth for nighttime optical and infrared astronomy and daytime study of the Sun.";
				observatory.Address.StreetAddress = "950 N Cherry Ave";
				observatory.Address.City = "Tucson";
				observatory.Address.State = "AZ";
				observatory.Address.Zip = "85719";
				observatory.Address.Country = "United States";
				observatory.Coordinates.Latitude = 32.23331;
				observatory.Coordinates.Longitude = -110.9480930;
				observatory.UTCOffset = -7;
				observatory.ViewAngle = 5;
				simulation.Observatories.Add(observatory);

				observatory = new Observatory("LaSilla", "La Silla Observatory");
				observatory.Url = "http://www.ls.eso.org/index.html";
				observatory.Description = "La Silla Observatory is an astronomical observatory in Chile with eighteen telescopes. Nine of these telescopes were built by the European Southern Observatory (ESO) organisation, and several of the others are partly maintained by ESO. The observatory is one of the largest in the Southern Hemisphere. La Silla is a 2400-m mountain, bordering the southern extremity of the Atacama desert in Chile. It is located about 160 Km north of La Serena. Its geographical coordinates are: Latitude 29º 15' south & Longitude 70º 44' west.";
				observatory.Address.StreetAddress = @"Arecibo Observatory";
				observatory.Address.City = "La Silla";
				observatory.Address.State = @"Chile";
				observatory.Address.Zip = "";
				observatory.Address.Country = "Chile";
				observatory.Coordinates.Latitude = -35.675147;
				observatory.Coordinates.Longitude = -71.542969;
				observatory.UTCOffset = -5;
				observatory.ViewAngle = 5;
				simulation.Observatories.Add(observatory);

				observatory = new Observatory("Mopra", "Mopra Observatory");
				observatory.Url = "http://www.narrabri.atnf.csiro.au/mopra/";
				observatory.Description = "Part of CSIRO Australia Telescope National Facility. Mopra is a 22-m single-dish radio telescope located at the edge of the Warrumbungle Mountains near Coonabarabran, about 450 km north-west of Sydney. Mopra is situated at a latitude and longitude of -31:16:04, 149:05:59 and an elevation of 866 m. The telescope is primarily used for 3-mm spectroscopy and VLBI experiments. Mopra is operated remotely from a control desk at the Paul Wild Observatory near Narrabri, home of the CSIRO Australia Telescope Compact Array.";
				observatory.Address.StreetAddress = @"Mopra Observatory";
				observatory.Address.City = "Narrabri";
				observatory.Address.State = @"NSW";
				observatory.Address.Zip = "2390";
				observatory.Address.Country = "Australia";
				observatory.Coordinates.Latitude = -30.340642;
				observatory.Coordinates.Longitude = 149.841358;
				observatory.UTCOffset = 10;
				observatory.ViewAngle = 5;
				simulation.Observatories.Add(observatory);

			if (File.Exists(fileName))
				File.SetAttributes(fileName, ~FileAttributes.ReadOnly);
			// An existing file with this name is overwritten.
			simulation.Save(fileName);
		}
	}
}
