namespace PELMEDEX.Windows.Forms.FilterDataGridView
{
	partial class ColumnsForm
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

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnsForm));
			this.m_TabControl = new System.Windows.Forms.TabControl();
			this.m_ColumnsTabPage = new System.Windows.Forms.TabPage();
			this.m_ColumnsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_ColumnsMiddlePanel = new System.Windows.Forms.Panel();
			this.m_ColumnsRemoveButton = new System.Windows.Forms.Button();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_ColumnsAddButton = new System.Windows.Forms.Button();
			this.m_ColumnsLeftPanel = new System.Windows.Forms.Panel();
			this.m_ColumnsAvailableColumnsListView = new System.Windows.Forms.ListView();
			this.m_ColumnsAvailalbeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_ColumnsAvailableColumnsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_ColumnsAvailableAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ColumnsAvailableColumnsLabel = new System.Windows.Forms.Label();
			this.m_ColumnsRightPanel = new System.Windows.Forms.Panel();
			this.m_DisplayIndexTextBox = new RestrictedTextBox();
			this.m_DisplayIndexLabel = new System.Windows.Forms.Label();
			this.m_ColumnsDownButton = new System.Windows.Forms.Button();
			this.m_ColumnsUpButton = new System.Windows.Forms.Button();
			this.m_ColumnsSelectedColumnsListView = new System.Windows.Forms.ListView();
			this.m_ColumnsSelectedColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_ColumnsSelectedColumnsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_ColumnsSelectedRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ColumnsSelectedSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_ColumnsSelectedUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ColumnsSelectedDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ColumnsSelectedColumnsLabel = new System.Windows.Forms.Label();
			this.m_SortingTabPage = new System.Windows.Forms.TabPage();
			this.m_SortingTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_SortingMiddlePanel = new System.Windows.Forms.Panel();
			this.m_SortingRemoveButton = new System.Windows.Forms.Button();
			this.m_SortingAddButton = new System.Windows.Forms.Button();
			this.m_SortingLeftPanel = new System.Windows.Forms.Panel();
			this.m_SortingSelectedColumnsListView = new System.Windows.Forms.ListView();
			this.m_SortingSelectedColumnsColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_SortingSelectedColumnsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_SortingSelectedAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SortingSelectedColumnsLabel = new System.Windows.Forms.Label();
			this.m_SortingRightPanel = new System.Windows.Forms.Panel();
			this.m_SortingDescButton = new System.Windows.Forms.Button();
			this.m_SortingAscButton = new System.Windows.Forms.Button();
			this.m_SortingDownButton = new System.Windows.Forms.Button();
			this.m_SortingUpButton = new System.Windows.Forms.Button();
			this.m_SortingSortedOnListView = new System.Windows.Forms.ListView();
			this.m_SortingOrderColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_SortingSortedOnColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_SortingSortedOnContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_SortingSortedOnRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SortingSortedOnSeperator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_SortingSortedOnUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SortingSortedOnDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SortingSortedOnSeperator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_SortingSortedOnSortAscMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SortingSortedOnSortDescMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_SortingSortedOnLabel = new System.Windows.Forms.Label();
			this.m_FormattingTabPage = new System.Windows.Forms.TabPage();
			this.m_FormattingTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_FormattingRightPanel = new System.Windows.Forms.Panel();
			this.m_ColumnControl = new ColumnControl();
			this.m_FormattingLeftPanel = new System.Windows.Forms.Panel();
			this.m_FormattingColumnsListView = new System.Windows.Forms.ListView();
			this.m_FormattingColumnsColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_FormattingColumnsLabel = new System.Windows.Forms.Label();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_DividerLabel = new System.Windows.Forms.Label();
			this.m_RealPosition = new RealPosition(this.components);
			this.m_TabControl.SuspendLayout();
			this.m_ColumnsTabPage.SuspendLayout();
			this.m_ColumnsTableLayoutPanel.SuspendLayout();
			this.m_ColumnsMiddlePanel.SuspendLayout();
			this.m_ColumnsLeftPanel.SuspendLayout();
			this.m_ColumnsAvailableColumnsContextMenuStrip.SuspendLayout();
			this.m_ColumnsRightPanel.SuspendLayout();
			this.m_ColumnsSelectedColumnsContextMenuStrip.SuspendLayout();
			this.m_SortingTabPage.SuspendLayout();
			this.m_SortingTableLayoutPanel.SuspendLayout();
			this.m_SortingMiddlePanel.SuspendLayout();
			this.m_SortingLeftPanel.SuspendLayout();
			this.m_SortingSelectedColumnsContextMenuStrip.SuspendLayout();
			this.m_SortingRightPanel.SuspendLayout();
			this.m_SortingSortedOnContextMenuStrip.SuspendLayout();
			this.m_FormattingTabPage.SuspendLayout();
			this.m_FormattingTableLayoutPanel.SuspendLayout();
			this.m_FormattingRightPanel.SuspendLayout();
			this.m_FormattingLeftPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TabControl
			// 
			resources.ApplyResources(this.m_TabControl, "m_TabControl");
			this.m_TabControl.Controls.Add(this.m_ColumnsTabPage);
			this.m_TabControl.Controls.Add(this.m_SortingTabPage);
			this.m_TabControl.Controls.Add(this.m_FormattingTabPage);
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.SelectedIndex = 0;
			// 
			// m_ColumnsTabPage
			// 
			this.m_ColumnsTabPage.Controls.Add(this.m_ColumnsTableLayoutPanel);
			resources.ApplyResources(this.m_ColumnsTabPage, "m_ColumnsTabPage");
			this.m_ColumnsTabPage.Name = "m_ColumnsTabPage";
			this.m_ColumnsTabPage.UseVisualStyleBackColor = true;
			// 
			// m_ColumnsTableLayoutPanel
			// 
			resources.ApplyResources(this.m_ColumnsTableLayoutPanel, "m_ColumnsTableLayoutPanel");
			this.m_ColumnsTableLayoutPanel.Controls.Add(this.m_ColumnsMiddlePanel, 1, 0);
			this.m_ColumnsTableLayoutPanel.Controls.Add(this.m_ColumnsLeftPanel, 0, 0);
			this.m_ColumnsTableLayoutPanel.Controls.Add(this.m_ColumnsRightPanel, 2, 0);
			this.m_ColumnsTableLayoutPanel.Name = "m_ColumnsTableLayoutPanel";
			// 
			// m_ColumnsMiddlePanel
			// 
			this.m_ColumnsMiddlePanel.Controls.Add(this.m_ColumnsRemoveButton);
			this.m_ColumnsMiddlePanel.Controls.Add(this.m_ColumnsAddButton);
			resources.ApplyResources(this.m_ColumnsMiddlePanel, "m_ColumnsMiddlePanel");
			this.m_ColumnsMiddlePanel.Name = "m_ColumnsMiddlePanel";
			// 
			// m_ColumnsRemoveButton
			// 
			resources.ApplyResources(this.m_ColumnsRemoveButton, "m_ColumnsRemoveButton");
			this.m_ColumnsRemoveButton.ImageList = this.m_ImageList;
			this.m_ColumnsRemoveButton.Name = "m_ColumnsRemoveButton";
			this.m_ColumnsRemoveButton.UseVisualStyleBackColor = true;
			this.m_ColumnsRemoveButton.Click += new System.EventHandler(this.OnColumnsRemove);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "Up.ico");
			this.m_ImageList.Images.SetKeyName(1, "Down.ico");
			this.m_ImageList.Images.SetKeyName(2, "SortAscending.ico");
			this.m_ImageList.Images.SetKeyName(3, "SortDescending.ico");
			// 
			// m_ColumnsAddButton
			// 
			resources.ApplyResources(this.m_ColumnsAddButton, "m_ColumnsAddButton");
			this.m_ColumnsAddButton.ImageList = this.m_ImageList;
			this.m_ColumnsAddButton.Name = "m_ColumnsAddButton";
			this.m_ColumnsAddButton.UseVisualStyleBackColor = true;
			this.m_ColumnsAddButton.Click += new System.EventHandler(this.OnColumnsAdd);
			// 
			// m_ColumnsLeftPanel
			// 
			this.m_ColumnsLeftPanel.Controls.Add(this.m_ColumnsAvailableColumnsListView);
			this.m_ColumnsLeftPanel.Controls.Add(this.m_ColumnsAvailableColumnsLabel);
			resources.ApplyResources(this.m_ColumnsLeftPanel, "m_ColumnsLeftPanel");
			this.m_ColumnsLeftPanel.Name = "m_ColumnsLeftPanel";
			// 
			// m_ColumnsAvailableColumnsListView
			// 
			this.m_ColumnsAvailableColumnsListView.AllowDrop = true;
			this.m_ColumnsAvailableColumnsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColumnsAvailalbeColumnHeader});
			this.m_ColumnsAvailableColumnsListView.ContextMenuStrip = this.m_ColumnsAvailableColumnsContextMenuStrip;
			resources.ApplyResources(this.m_ColumnsAvailableColumnsListView, "m_ColumnsAvailableColumnsListView");
			this.m_ColumnsAvailableColumnsListView.FullRowSelect = true;
			this.m_ColumnsAvailableColumnsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_ColumnsAvailableColumnsListView.HideSelection = false;
			this.m_ColumnsAvailableColumnsListView.Name = "m_ColumnsAvailableColumnsListView";
			this.m_ColumnsAvailableColumnsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_ColumnsAvailableColumnsListView.UseCompatibleStateImageBehavior = false;
			this.m_ColumnsAvailableColumnsListView.View = System.Windows.Forms.View.Details;
			this.m_ColumnsAvailableColumnsListView.SelectedIndexChanged += new System.EventHandler(this.m_ColumnsAvailableColumnsListView_SelectedIndexChanged);
			this.m_ColumnsAvailableColumnsListView.SizeChanged += new System.EventHandler(this.m_ColumnsAvailableColumnsListView_SizeChanged);
			this.m_ColumnsAvailableColumnsListView.DragLeave += new System.EventHandler(this.m_ColumnsAvailableColumnsListView_DragLeave);
			this.m_ColumnsAvailableColumnsListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ColumnsAvailableColumnsListView_MouseDown);
			// 
			// m_ColumnsAvailalbeColumnHeader
			// 
			resources.ApplyResources(this.m_ColumnsAvailalbeColumnHeader, "m_ColumnsAvailalbeColumnHeader");
			// 
			// m_ColumnsAvailableColumnsContextMenuStrip
			// 
			this.m_ColumnsAvailableColumnsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ColumnsAvailableAddMenuItem});
			this.m_ColumnsAvailableColumnsContextMenuStrip.Name = "m_ColumnsAvailableColumnsContextMenuStrip";
			resources.ApplyResources(this.m_ColumnsAvailableColumnsContextMenuStrip, "m_ColumnsAvailableColumnsContextMenuStrip");
			// 
			// m_ColumnsAvailableAddMenuItem
			// 
			resources.ApplyResources(this.m_ColumnsAvailableAddMenuItem, "m_ColumnsAvailableAddMenuItem");
			this.m_ColumnsAvailableAddMenuItem.Name = "m_ColumnsAvailableAddMenuItem";
			this.m_ColumnsAvailableAddMenuItem.Click += new System.EventHandler(this.OnColumnsAdd);
			// 
			// m_ColumnsAvailableColumnsLabel
			// 
			resources.ApplyResources(this.m_ColumnsAvailableColumnsLabel, "m_ColumnsAvailableColumnsLabel");
			this.m_ColumnsAvailableColumnsLabel.Name = "m_ColumnsAvailableColumnsLabel";
			// 
			// m_ColumnsRightPanel
			// 
			this.m_ColumnsRightPanel.Controls.Add(this.m_DisplayIndexTextBox);
			this.m_ColumnsRightPanel.Controls.Add(this.m_DisplayIndexLabel);
			this.m_ColumnsRightPanel.Controls.Add(this.m_ColumnsDownButton);
			this.m_ColumnsRightPanel.Controls.Add(this.m_ColumnsUpButton);
			this.m_ColumnsRightPanel.Controls.Add(this.m_ColumnsSelectedColumnsListView);
			this.m_ColumnsRightPanel.Controls.Add(this.m_ColumnsSelectedColumnsLabel);
			resources.ApplyResources(this.m_ColumnsRightPanel, "m_ColumnsRightPanel");
			this.m_ColumnsRightPanel.Name = "m_ColumnsRightPanel";
			// 
			// m_DisplayIndexTextBox
			// 
			resources.ApplyResources(this.m_DisplayIndexTextBox, "m_DisplayIndexTextBox");
			this.m_DisplayIndexTextBox.Name = "m_DisplayIndexTextBox";
			this.m_DisplayIndexTextBox.ReadOnly = true;
			this.m_DisplayIndexTextBox.RestrictedCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("m_DisplayIndexTextBox.RestrictedCharacters")));
			this.m_DisplayIndexTextBox.RestrictToCharacters = ((System.Collections.Generic.List<char>)(resources.GetObject("m_DisplayIndexTextBox.RestrictToCharacters")));
			// 
			// m_DisplayIndexLabel
			// 
			resources.ApplyResources(this.m_DisplayIndexLabel, "m_DisplayIndexLabel");
			this.m_DisplayIndexLabel.Name = "m_DisplayIndexLabel";
			// 
			// m_ColumnsDownButton
			// 
			resources.ApplyResources(this.m_ColumnsDownButton, "m_ColumnsDownButton");
			this.m_ColumnsDownButton.ImageList = this.m_ImageList;
			this.m_ColumnsDownButton.Name = "m_ColumnsDownButton";
			this.m_ToolTip.SetToolTip(this.m_ColumnsDownButton, resources.GetString("m_ColumnsDownButton.ToolTip"));
			this.m_ColumnsDownButton.UseVisualStyleBackColor = true;
			this.m_ColumnsDownButton.Click += new System.EventHandler(this.OnColumnsDown);
			// 
			// m_ColumnsUpButton
			// 
			resources.ApplyResources(this.m_ColumnsUpButton, "m_ColumnsUpButton");
			this.m_ColumnsUpButton.ImageList = this.m_ImageList;
			this.m_ColumnsUpButton.Name = "m_ColumnsUpButton";
			this.m_ToolTip.SetToolTip(this.m_ColumnsUpButton, resources.GetString("m_ColumnsUpButton.ToolTip"));
			this.m_ColumnsUpButton.UseVisualStyleBackColor = true;
			this.m_ColumnsUpButton.Click += new System.EventHandler(this.OnColumnsUp);
			// 
			// m_ColumnsSelectedColumnsListView
			// 
			this.m_ColumnsSelectedColumnsListView.AllowDrop = true;
			resources.ApplyResources(this.m_ColumnsSelectedColumnsListView, "m_ColumnsSelectedColumnsListView");
			this.m_ColumnsSelectedColumnsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColumnsSelectedColumnHeader});
			this.m_ColumnsSelectedColumnsListView.ContextMenuStrip = this.m_ColumnsSelectedColumnsContextMenuStrip;
			this.m_ColumnsSelectedColumnsListView.FullRowSelect = true;
			this.m_ColumnsSelectedColumnsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_ColumnsSelectedColumnsListView.HideSelection = false;
			this.m_ColumnsSelectedColumnsListView.Name = "m_ColumnsSelectedColumnsListView";
			this.m_ColumnsSelectedColumnsListView.UseCompatibleStateImageBehavior = false;
			this.m_ColumnsSelectedColumnsListView.View = System.Windows.Forms.View.Details;
			this.m_ColumnsSelectedColumnsListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_ColumnsSelectedColumnsListView_DragDrop);
			this.m_ColumnsSelectedColumnsListView.SelectedIndexChanged += new System.EventHandler(this.m_ColumnsSelectedColumnsListView_SelectedIndexChanged);
			this.m_ColumnsSelectedColumnsListView.SizeChanged += new System.EventHandler(this.m_ColumnsSelectedColumnsListView_SizeChanged);
			this.m_ColumnsSelectedColumnsListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ColumnsSelectedColumnsListView_MouseDown);
			// 
			// m_ColumnsSelectedColumnsContextMenuStrip
			// 
			this.m_ColumnsSelectedColumnsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ColumnsSelectedRemoveMenuItem,
            this.m_ColumnsSelectedSeparator1,
            this.m_ColumnsSelectedUpMenuItem,
            this.m_ColumnsSelectedDownMenuItem});
			this.m_ColumnsSelectedColumnsContextMenuStrip.Name = "m_ColumnsSelectedColumnsContextMenuStrip";
			resources.ApplyResources(this.m_ColumnsSelectedColumnsContextMenuStrip, "m_ColumnsSelectedColumnsContextMenuStrip");
			// 
			// m_ColumnsSelectedRemoveMenuItem
			// 
			resources.ApplyResources(this.m_ColumnsSelectedRemoveMenuItem, "m_ColumnsSelectedRemoveMenuItem");
			this.m_ColumnsSelectedRemoveMenuItem.Name = "m_ColumnsSelectedRemoveMenuItem";
			this.m_ColumnsSelectedRemoveMenuItem.Click += new System.EventHandler(this.OnColumnsRemove);
			// 
			// m_ColumnsSelectedSeparator1
			// 
			this.m_ColumnsSelectedSeparator1.Name = "m_ColumnsSelectedSeparator1";
			resources.ApplyResources(this.m_ColumnsSelectedSeparator1, "m_ColumnsSelectedSeparator1");
			// 
			// m_ColumnsSelectedUpMenuItem
			// 
			resources.ApplyResources(this.m_ColumnsSelectedUpMenuItem, "m_ColumnsSelectedUpMenuItem");
			this.m_ColumnsSelectedUpMenuItem.Name = "m_ColumnsSelectedUpMenuItem";
			this.m_ColumnsSelectedUpMenuItem.Click += new System.EventHandler(this.OnColumnsUp);
			// 
			// m_ColumnsSelectedDownMenuItem
			// 
			resources.ApplyResources(this.m_ColumnsSelectedDownMenuItem, "m_ColumnsSelectedDownMenuItem");
			this.m_ColumnsSelectedDownMenuItem.Name = "m_ColumnsSelectedDownMenuItem";
			this.m_ColumnsSelectedDownMenuItem.Click += new System.EventHandler(this.OnColumnsDown);
			// 
			// m_ColumnsSelectedColumnsLabel
			// 
			resources.ApplyResources(this.m_ColumnsSelectedColumnsLabel, "m_ColumnsSelectedColumnsLabel");
			this.m_ColumnsSelectedColumnsLabel.Name = "m_ColumnsSelectedColumnsLabel";
			// 
			// m_SortingTabPage
			// 
			this.m_SortingTabPage.Controls.Add(this.m_SortingTableLayoutPanel);
			resources.ApplyResources(this.m_SortingTabPage, "m_SortingTabPage");
			this.m_SortingTabPage.Name = "m_SortingTabPage";
			this.m_SortingTabPage.UseVisualStyleBackColor = true;
			// 
			// m_SortingTableLayoutPanel
			// 
			resources.ApplyResources(this.m_SortingTableLayoutPanel, "m_SortingTableLayoutPanel");
			this.m_SortingTableLayoutPanel.Controls.Add(this.m_SortingMiddlePanel, 1, 0);
			this.m_SortingTableLayoutPanel.Controls.Add(this.m_SortingLeftPanel, 0, 0);
			this.m_SortingTableLayoutPanel.Controls.Add(this.m_SortingRightPanel, 2, 0);
			this.m_SortingTableLayoutPanel.Name = "m_SortingTableLayoutPanel";
			// 
			// m_SortingMiddlePanel
			// 
			this.m_SortingMiddlePanel.Controls.Add(this.m_SortingRemoveButton);
			this.m_SortingMiddlePanel.Controls.Add(this.m_SortingAddButton);
			resources.ApplyResources(this.m_SortingMiddlePanel, "m_SortingMiddlePanel");
			this.m_SortingMiddlePanel.Name = "m_SortingMiddlePanel";
			// 
			// m_SortingRemoveButton
			// 
			resources.ApplyResources(this.m_SortingRemoveButton, "m_SortingRemoveButton");
			this.m_SortingRemoveButton.ImageList = this.m_ImageList;
			this.m_SortingRemoveButton.Name = "m_SortingRemoveButton";
			this.m_SortingRemoveButton.UseVisualStyleBackColor = true;
			this.m_SortingRemoveButton.Click += new System.EventHandler(this.OnSortingRemove);
			// 
			// m_SortingAddButton
			// 
			resources.ApplyResources(this.m_SortingAddButton, "m_SortingAddButton");
			this.m_SortingAddButton.ImageList = this.m_ImageList;
			this.m_SortingAddButton.Name = "m_SortingAddButton";
			this.m_SortingAddButton.UseVisualStyleBackColor = true;
			this.m_SortingAddButton.Click += new System.EventHandler(this.OnSortingAdd);
			// 
			// m_SortingLeftPanel
			// 
			this.m_SortingLeftPanel.Controls.Add(this.m_SortingSelectedColumnsListView);
			this.m_SortingLeftPanel.Controls.Add(this.m_SortingSelectedColumnsLabel);
			resources.ApplyResources(this.m_SortingLeftPanel, "m_SortingLeftPanel");
			this.m_SortingLeftPanel.Name = "m_SortingLeftPanel";
			// 
			// m_SortingSelectedColumnsListView
			// 
			this.m_SortingSelectedColumnsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_SortingSelectedColumnsColumnHeader});
			this.m_SortingSelectedColumnsListView.ContextMenuStrip = this.m_SortingSelectedColumnsContextMenuStrip;
			resources.ApplyResources(this.m_SortingSelectedColumnsListView, "m_SortingSelectedColumnsListView");
			this.m_SortingSelectedColumnsListView.FullRowSelect = true;
			this.m_SortingSelectedColumnsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_SortingSelectedColumnsListView.HideSelection = false;
			this.m_SortingSelectedColumnsListView.Name = "m_SortingSelectedColumnsListView";
			this.m_SortingSelectedColumnsListView.UseCompatibleStateImageBehavior = false;
			this.m_SortingSelectedColumnsListView.View = System.Windows.Forms.View.Details;
			this.m_SortingSelectedColumnsListView.SelectedIndexChanged += new System.EventHandler(this.m_SortingSelectedColumnsListView_SelectedIndexChanged);
			this.m_SortingSelectedColumnsListView.SizeChanged += new System.EventHandler(this.m_SortingSelectedColumnsListView_SizeChanged);
			// 
			// m_SortingSelectedColumnsContextMenuStrip
			// 
			this.m_SortingSelectedColumnsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_SortingSelectedAddMenuItem});
			this.m_SortingSelectedColumnsContextMenuStrip.Name = "m_SortingSelectedColumnsContextMenuStrip";
			resources.ApplyResources(this.m_SortingSelectedColumnsContextMenuStrip, "m_SortingSelectedColumnsContextMenuStrip");
			// 
			// m_SortingSelectedAddMenuItem
			// 
			resources.ApplyResources(this.m_SortingSelectedAddMenuItem, "m_SortingSelectedAddMenuItem");
			this.m_SortingSelectedAddMenuItem.Name = "m_SortingSelectedAddMenuItem";
			this.m_SortingSelectedAddMenuItem.Click += new System.EventHandler(this.OnSortingAdd);
			// 
			// m_SortingSelectedColumnsLabel
			// 
			resources.ApplyResources(this.m_SortingSelectedColumnsLabel, "m_SortingSelectedColumnsLabel");
			this.m_SortingSelectedColumnsLabel.Name = "m_SortingSelectedColumnsLabel";
			// 
			// m_SortingRightPanel
			// 
			this.m_SortingRightPanel.Controls.Add(this.m_SortingDescButton);
			this.m_SortingRightPanel.Controls.Add(this.m_SortingAscButton);
			this.m_SortingRightPanel.Controls.Add(this.m_SortingDownButton);
			this.m_SortingRightPanel.Controls.Add(this.m_SortingUpButton);
			this.m_SortingRightPanel.Controls.Add(this.m_SortingSortedOnListView);
			this.m_SortingRightPanel.Controls.Add(this.m_SortingSortedOnLabel);
			resources.ApplyResources(this.m_SortingRightPanel, "m_SortingRightPanel");
			this.m_SortingRightPanel.Name = "m_SortingRightPanel";
			// 
			// m_SortingDescButton
			// 
			resources.ApplyResources(this.m_SortingDescButton, "m_SortingDescButton");
			this.m_SortingDescButton.ImageList = this.m_ImageList;
			this.m_SortingDescButton.Name = "m_SortingDescButton";
			this.m_ToolTip.SetToolTip(this.m_SortingDescButton, resources.GetString("m_SortingDescButton.ToolTip"));
			this.m_SortingDescButton.UseVisualStyleBackColor = true;
			this.m_SortingDescButton.Click += new System.EventHandler(this.OnSortingDescending);
			// 
			// m_SortingAscButton
			// 
			resources.ApplyResources(this.m_SortingAscButton, "m_SortingAscButton");
			this.m_SortingAscButton.ImageList = this.m_ImageList;
			this.m_SortingAscButton.Name = "m_SortingAscButton";
			this.m_ToolTip.SetToolTip(this.m_SortingAscButton, resources.GetString("m_SortingAscButton.ToolTip"));
			this.m_SortingAscButton.UseVisualStyleBackColor = true;
			this.m_SortingAscButton.Click += new System.EventHandler(this.OnSortingAscending);
			// 
			// m_SortingDownButton
			// 
			resources.ApplyResources(this.m_SortingDownButton, "m_SortingDownButton");
			this.m_SortingDownButton.ImageList = this.m_ImageList;
			this.m_SortingDownButton.Name = "m_SortingDownButton";
			this.m_ToolTip.SetToolTip(this.m_SortingDownButton, resources.GetString("m_SortingDownButton.ToolTip"));
			this.m_SortingDownButton.UseVisualStyleBackColor = true;
			this.m_SortingDownButton.Click += new System.EventHandler(this.OnSortingDown);
			// 
			// m_SortingUpButton
			// 
			resources.ApplyResources(this.m_SortingUpButton, "m_SortingUpButton");
			this.m_SortingUpButton.ImageList = this.m_ImageList;
			this.m_SortingUpButton.Name = "m_SortingUpButton";
			this.m_ToolTip.SetToolTip(this.m_SortingUpButton, resources.GetString("m_SortingUpButton.ToolTip"));
			this.m_SortingUpButton.UseVisualStyleBackColor = true;
			this.m_SortingUpButton.Click += new System.EventHandler(this.OnSortingUp);
			// 
			// m_SortingSortedOnListView
			// 
			this.m_SortingSortedOnListView.AllowDrop = true;
			resources.ApplyResources(this.m_SortingSortedOnListView, "m_SortingSortedOnListView");
			this.m_SortingSortedOnListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_SortingOrderColumnHeader,
            this.m_SortingSortedOnColumnHeader});
			this.m_SortingSortedOnListView.ContextMenuStrip = this.m_SortingSortedOnContextMenuStrip;
			this.m_SortingSortedOnListView.FullRowSelect = true;
			this.m_SortingSortedOnListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_SortingSortedOnListView.HideSelection = false;
			this.m_SortingSortedOnListView.Name = "m_SortingSortedOnListView";
			this.m_SortingSortedOnListView.UseCompatibleStateImageBehavior = false;
			this.m_SortingSortedOnListView.View = System.Windows.Forms.View.Details;
			this.m_SortingSortedOnListView.SelectedIndexChanged += new System.EventHandler(this.m_SortingSortedOnListView_SelectedIndexChanged);
			this.m_SortingSortedOnListView.SizeChanged += new System.EventHandler(this.m_SortingSortedOnListView_SizeChanged);
			this.m_SortingSortedOnListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_SortingSortedOnListView_MouseDown);
			// 
			// m_SortingOrderColumnHeader
			// 
			resources.ApplyResources(this.m_SortingOrderColumnHeader, "m_SortingOrderColumnHeader");
			// 
			// m_SortingSortedOnContextMenuStrip
			// 
			this.m_SortingSortedOnContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_SortingSortedOnRemoveMenuItem,
            this.m_SortingSortedOnSeperator1,
            this.m_SortingSortedOnUpMenuItem,
            this.m_SortingSortedOnDownMenuItem,
            this.m_SortingSortedOnSeperator2,
            this.m_SortingSortedOnSortAscMenuItem,
            this.m_SortingSortedOnSortDescMenuItem});
			this.m_SortingSortedOnContextMenuStrip.Name = "m_SortingSortedOnContextMenuStrip";
			resources.ApplyResources(this.m_SortingSortedOnContextMenuStrip, "m_SortingSortedOnContextMenuStrip");
			// 
			// m_SortingSortedOnRemoveMenuItem
			// 
			resources.ApplyResources(this.m_SortingSortedOnRemoveMenuItem, "m_SortingSortedOnRemoveMenuItem");
			this.m_SortingSortedOnRemoveMenuItem.Name = "m_SortingSortedOnRemoveMenuItem";
			this.m_SortingSortedOnRemoveMenuItem.Click += new System.EventHandler(this.OnSortingRemove);
			// 
			// m_SortingSortedOnSeperator1
			// 
			this.m_SortingSortedOnSeperator1.Name = "m_SortingSortedOnSeperator1";
			resources.ApplyResources(this.m_SortingSortedOnSeperator1, "m_SortingSortedOnSeperator1");
			// 
			// m_SortingSortedOnUpMenuItem
			// 
			resources.ApplyResources(this.m_SortingSortedOnUpMenuItem, "m_SortingSortedOnUpMenuItem");
			this.m_SortingSortedOnUpMenuItem.Name = "m_SortingSortedOnUpMenuItem";
			this.m_SortingSortedOnUpMenuItem.Click += new System.EventHandler(this.OnSortingUp);
			// 
			// m_SortingSortedOnDownMenuItem
			// 
			resources.ApplyResources(this.m_SortingSortedOnDownMenuItem, "m_SortingSortedOnDownMenuItem");
			this.m_SortingSortedOnDownMenuItem.Name = "m_SortingSortedOnDownMenuItem";
			this.m_SortingSortedOnDownMenuItem.Click += new System.EventHandler(this.OnSortingDown);
			// 
			// m_SortingSortedOnSeperator2
			// 
			this.m_SortingSortedOnSeperator2.Name = "m_SortingSortedOnSeperator2";
			resources.ApplyResources(this.m_SortingSortedOnSeperator2, "m_SortingSortedOnSeperator2");
			// 
			// m_SortingSortedOnSortAscMenuItem
			// 
			resources.ApplyResources(this.m_SortingSortedOnSortAscMenuItem, "m_SortingSortedOnSortAscMenuItem");
			this.m_SortingSortedOnSortAscMenuItem.Name = "m_SortingSortedOnSortAscMenuItem";
			this.m_SortingSortedOnSortAscMenuItem.Click += new System.EventHandler(this.OnSortingAscending);
			// 
			// m_SortingSortedOnSortDescMenuItem
			// 
			resources.ApplyResources(this.m_SortingSortedOnSortDescMenuItem, "m_SortingSortedOnSortDescMenuItem");
			this.m_SortingSortedOnSortDescMenuItem.Name = "m_SortingSortedOnSortDescMenuItem";
			this.m_SortingSortedOnSortDescMenuItem.Click += new System.EventHandler(this.OnSortingDescending);
			// 
			// m_SortingSortedOnLabel
			// 
			resources.ApplyResources(this.m_SortingSortedOnLabel, "m_SortingSortedOnLabel");
			this.m_SortingSortedOnLabel.Name = "m_SortingSortedOnLabel";
			// 
			// m_FormattingTabPage
			// 
			this.m_FormattingTabPage.Controls.Add(this.m_FormattingTableLayoutPanel);
			resources.ApplyResources(this.m_FormattingTabPage, "m_FormattingTabPage");
			this.m_FormattingTabPage.Name = "m_FormattingTabPage";
			this.m_FormattingTabPage.UseVisualStyleBackColor = true;
			// 
			// m_FormattingTableLayoutPanel
			// 
			resources.ApplyResources(this.m_FormattingTableLayoutPanel, "m_FormattingTableLayoutPanel");
			this.m_FormattingTableLayoutPanel.Controls.Add(this.m_FormattingRightPanel, 1, 0);
			this.m_FormattingTableLayoutPanel.Controls.Add(this.m_FormattingLeftPanel, 0, 0);
			this.m_FormattingTableLayoutPanel.Name = "m_FormattingTableLayoutPanel";
			// 
			// m_FormattingRightPanel
			// 
			this.m_FormattingRightPanel.Controls.Add(this.m_ColumnControl);
			resources.ApplyResources(this.m_FormattingRightPanel, "m_FormattingRightPanel");
			this.m_FormattingRightPanel.Name = "m_FormattingRightPanel";
			// 
			// m_ColumnControl
			// 
			this.m_ColumnControl.Column = null;
			resources.ApplyResources(this.m_ColumnControl, "m_ColumnControl");
			this.m_ColumnControl.Name = "m_ColumnControl";
			// 
			// m_FormattingLeftPanel
			// 
			this.m_FormattingLeftPanel.Controls.Add(this.m_FormattingColumnsListView);
			this.m_FormattingLeftPanel.Controls.Add(this.m_FormattingColumnsLabel);
			resources.ApplyResources(this.m_FormattingLeftPanel, "m_FormattingLeftPanel");
			this.m_FormattingLeftPanel.Name = "m_FormattingLeftPanel";
			// 
			// m_FormattingColumnsListView
			// 
			this.m_FormattingColumnsListView.AllowDrop = true;
			this.m_FormattingColumnsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_FormattingColumnsColumnHeader});
			resources.ApplyResources(this.m_FormattingColumnsListView, "m_FormattingColumnsListView");
			this.m_FormattingColumnsListView.FullRowSelect = true;
			this.m_FormattingColumnsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_FormattingColumnsListView.HideSelection = false;
			this.m_FormattingColumnsListView.MultiSelect = false;
			this.m_FormattingColumnsListView.Name = "m_FormattingColumnsListView";
			this.m_FormattingColumnsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_FormattingColumnsListView.UseCompatibleStateImageBehavior = false;
			this.m_FormattingColumnsListView.View = System.Windows.Forms.View.Details;
			this.m_FormattingColumnsListView.SelectedIndexChanged += new System.EventHandler(this.m_FormattingColumnsListView_SelectedIndexChanged);
			this.m_FormattingColumnsListView.SizeChanged += new System.EventHandler(this.m_FormattingColumnsListView_SizeChanged);
			this.m_FormattingColumnsListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_FormattingColumnsListView_MouseDown);
			// 
			// m_FormattingColumnsLabel
			// 
			resources.ApplyResources(this.m_FormattingColumnsLabel, "m_FormattingColumnsLabel");
			this.m_FormattingColumnsLabel.Name = "m_FormattingColumnsLabel";
			// 
			// m_OKButton
			// 
			resources.ApplyResources(this.m_OKButton, "m_OKButton");
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.OnOK);
			// 
			// m_DividerLabel
			// 
			resources.ApplyResources(this.m_DividerLabel, "m_DividerLabel");
			this.m_DividerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_DividerLabel.Name = "m_DividerLabel";
			// 
			// m_RealPosition
			// 
			this.m_RealPosition.Parent = this;
			// 
			// ColumnsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_TabControl);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_DividerLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColumnsForm";
			this.m_RealPosition.SetRestoreLocation(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ColumnsForm_Load);
			this.m_TabControl.ResumeLayout(false);
			this.m_ColumnsTabPage.ResumeLayout(false);
			this.m_ColumnsTableLayoutPanel.ResumeLayout(false);
			this.m_ColumnsMiddlePanel.ResumeLayout(false);
			this.m_ColumnsLeftPanel.ResumeLayout(false);
			this.m_ColumnsLeftPanel.PerformLayout();
			this.m_ColumnsAvailableColumnsContextMenuStrip.ResumeLayout(false);
			this.m_ColumnsRightPanel.ResumeLayout(false);
			this.m_ColumnsRightPanel.PerformLayout();
			this.m_ColumnsSelectedColumnsContextMenuStrip.ResumeLayout(false);
			this.m_SortingTabPage.ResumeLayout(false);
			this.m_SortingTableLayoutPanel.ResumeLayout(false);
			this.m_SortingMiddlePanel.ResumeLayout(false);
			this.m_SortingLeftPanel.ResumeLayout(false);
			this.m_SortingLeftPanel.PerformLayout();
			this.m_SortingSelectedColumnsContextMenuStrip.ResumeLayout(false);
			this.m_SortingRightPanel.ResumeLayout(false);
			this.m_SortingRightPanel.PerformLayout();
			this.m_SortingSortedOnContextMenuStrip.ResumeLayout(false);
			this.m_FormattingTabPage.ResumeLayout(false);
			this.m_FormattingTableLayoutPanel.ResumeLayout(false);
			this.m_FormattingRightPanel.ResumeLayout(false);
			this.m_FormattingLeftPanel.ResumeLayout(false);
			this.m_FormattingLeftPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl m_TabControl;
		private System.Windows.Forms.TabPage m_ColumnsTabPage;
		private System.Windows.Forms.TabPage m_SortingTabPage;
		private System.Windows.Forms.Button m_OKButton;
		private System.Windows.Forms.TableLayoutPanel m_ColumnsTableLayoutPanel;
		private System.Windows.Forms.Panel m_ColumnsMiddlePanel;
		private System.Windows.Forms.Button m_ColumnsRemoveButton;
		private System.Windows.Forms.Button m_ColumnsAddButton;
		private System.Windows.Forms.Panel m_ColumnsLeftPanel;
		private System.Windows.Forms.Label m_ColumnsAvailableColumnsLabel;
		private System.Windows.Forms.ListView m_ColumnsAvailableColumnsListView;
		private System.Windows.Forms.Panel m_ColumnsRightPanel;
		private System.Windows.Forms.Label m_ColumnsSelectedColumnsLabel;
		private System.Windows.Forms.ListView m_ColumnsSelectedColumnsListView;
		private System.Windows.Forms.TabPage m_FormattingTabPage;
		private System.Windows.Forms.TableLayoutPanel m_FormattingTableLayoutPanel;
		private System.Windows.Forms.Panel m_FormattingLeftPanel;
		private System.Windows.Forms.ListView m_FormattingColumnsListView;
		private System.Windows.Forms.Label m_FormattingColumnsLabel;
		private System.Windows.Forms.Panel m_FormattingRightPanel;
		private System.Windows.Forms.Button m_ColumnsDownButton;
		private System.Windows.Forms.Button m_ColumnsUpButton;
		private System.Windows.Forms.TableLayoutPanel m_SortingTableLayoutPanel;
		private System.Windows.Forms.Panel m_SortingMiddlePanel;
		private System.Windows.Forms.Button m_SortingRemoveButton;
		private System.Windows.Forms.Button m_SortingAddButton;
		private System.Windows.Forms.Panel m_SortingLeftPanel;
		private System.Windows.Forms.Label m_SortingSelectedColumnsLabel;
		private System.Windows.Forms.Panel m_SortingRightPanel;
		private System.Windows.Forms.Button m_SortingDescButton;
		private System.Windows.Forms.Button m_SortingAscButton;
		private System.Windows.Forms.Button m_SortingDownButton;
		private System.Windows.Forms.Button m_SortingUpButton;
		private System.Windows.Forms.ListView m_SortingSortedOnListView;
		private System.Windows.Forms.Label m_SortingSortedOnLabel;
		private System.Windows.Forms.ImageList m_ImageList;
		private System.Windows.Forms.ToolTip m_ToolTip;
		private System.Windows.Forms.ContextMenuStrip m_SortingSortedOnContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_SortingSortedOnRemoveMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_SortingSortedOnSeperator1;
		private System.Windows.Forms.ToolStripMenuItem m_SortingSortedOnUpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_SortingSortedOnDownMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_SortingSortedOnSortAscMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_SortingSortedOnSortDescMenuItem;
		private System.Windows.Forms.ContextMenuStrip m_SortingSelectedColumnsContextMenuStrip;
		private System.Windows.Forms.ContextMenuStrip m_ColumnsAvailableColumnsContextMenuStrip;
		private System.Windows.Forms.ContextMenuStrip m_ColumnsSelectedColumnsContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_ColumnsAvailableAddMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_ColumnsSelectedRemoveMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_ColumnsSelectedSeparator1;
		private System.Windows.Forms.ToolStripMenuItem m_ColumnsSelectedUpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_ColumnsSelectedDownMenuItem;
		private System.Windows.Forms.Label m_DividerLabel;
		private System.Windows.Forms.ToolStripMenuItem m_SortingSelectedAddMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_SortingSortedOnSeperator2;
		private System.Windows.Forms.ColumnHeader m_ColumnsAvailalbeColumnHeader;
		private System.Windows.Forms.ColumnHeader m_ColumnsSelectedColumnHeader;
		private System.Windows.Forms.ColumnHeader m_SortingSortedOnColumnHeader;
		private System.Windows.Forms.ColumnHeader m_FormattingColumnsColumnHeader;
		private System.Windows.Forms.ListView m_SortingSelectedColumnsListView;
		private System.Windows.Forms.ColumnHeader m_SortingSelectedColumnsColumnHeader;
		private RealPosition m_RealPosition;
		private ColumnControl m_ColumnControl;
		private System.Windows.Forms.ColumnHeader m_SortingOrderColumnHeader;
		private RestrictedTextBox m_DisplayIndexTextBox;
		private System.Windows.Forms.Label m_DisplayIndexLabel;
	}
}
