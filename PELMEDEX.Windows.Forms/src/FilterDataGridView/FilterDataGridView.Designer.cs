namespace PELMEDEX.Windows.Forms.FilterDataGridView
{
    partial class FilterDataGridView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDataGridView));
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_ExpandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.m_FilterPanel = new PELMEDEX.Windows.Forms.FilterDataGridView.FilterPanel();
            this.m_ListDataGridView = new PELMEDEX.Windows.Forms.FilterDataGridView.ListDataGridView();
            this.barLeftDockSite = new DevComponents.DotNetBar.DockSite();
            this.barRightDockSite = new DevComponents.DotNetBar.DockSite();
            this.barTopDockSite = new DevComponents.DotNetBar.DockSite();
            this.barBottomDockSite = new DevComponents.DotNetBar.DockSite();
            this.m_DotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.m_BindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.m_UnfilteredToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.actionsToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.refreshToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.endToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_SelectedToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_ActionList = new PELMEDEX.ThirdParty.ActionList.ActionList(this.components);
            this.m_OpenAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_NewAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_CopyAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_DeleteAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_RefreshAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_ExportAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_ClearFiltersAction = new PELMEDEX.ThirdParty.ActionList.Action(this.components);
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_LoadingControl = new PELMEDEX.Windows.Forms.FilterDataGridView.LoadingControl();
            this.fillerColumn1 = new PELMEDEX.Windows.Forms.FilterDataGridView.FillerColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_ListDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_BindingNavigator)).BeginInit();
            this.m_BindingNavigator.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ExpandableSplitter
            // 
            this.m_ExpandableSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.m_ExpandableSplitter.BackColor2 = System.Drawing.SystemColors.ControlDarkDark;
            this.m_ExpandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_ExpandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.m_ExpandableSplitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_DotNetBarManager.SetContextMenuEx(this.m_ExpandableSplitter, "cmFilters");
            this.m_ExpandableSplitter.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.m_ExpandableSplitter, "m_ExpandableSplitter");
            this.m_ExpandableSplitter.ExpandableControl = this.m_FilterPanel;
            this.m_ExpandableSplitter.ExpandActionClick = false;
            this.m_ExpandableSplitter.Expanded = false;
            this.m_ExpandableSplitter.ExpandFillColor = System.Drawing.SystemColors.ControlDarkDark;
            this.m_ExpandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_ExpandableSplitter.ExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.m_ExpandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.m_ExpandableSplitter.GripDarkColor = System.Drawing.SystemColors.ControlText;
            this.m_ExpandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.m_ExpandableSplitter.GripLightColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_ExpandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.m_ExpandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(160, 180, 208);
            this.m_ExpandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(232, 236, 240);
            this.m_ExpandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.m_ExpandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            this.m_ExpandableSplitter.HotExpandFillColor = System.Drawing.SystemColors.ControlDarkDark;
            this.m_ExpandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_ExpandableSplitter.HotExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.m_ExpandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.m_ExpandableSplitter.HotGripDarkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.m_ExpandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_ExpandableSplitter.HotGripLightColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_ExpandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.m_ExpandableSplitter.Name = "m_ExpandableSplitter";
            this.m_ExpandableSplitter.TabStop = false;
            this.m_ToolTip.SetToolTip(this.m_ExpandableSplitter, resources.GetString("m_ExpandableSplitter.ToolTip"));
            this.m_ExpandableSplitter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_ExpandableSplitter_MouseClick);
            // 
            // m_FilterPanel
            // 
            this.m_FilterPanel.DataGridView = this.m_ListDataGridView;
            resources.ApplyResources(this.m_FilterPanel, "m_FilterPanel");
            this.m_FilterPanel.FilterChangeTimerInterval = 500;
            this.m_FilterPanel.Name = "m_FilterPanel";
            this.m_FilterPanel.UnusedFilterBackGroundColor = System.Drawing.SystemColors.Info;
            this.m_FilterPanel.UsedFilterBackGroundColor = System.Drawing.Color.LightSkyBlue;
            // 
            // m_ListDataGridView
            // 
            this.m_ListDataGridView.AllowUserToAddRows = false;
            this.m_ListDataGridView.AllowUserToDeleteRows = false;
            this.m_ListDataGridView.AllowUserToOrderColumns = true;
            this.m_ListDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_ListDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_ListDataGridView.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_ListDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_ListDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_DotNetBarManager.SetContextMenuEx(this.m_ListDataGridView, "cmDefaultDataGridView");
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_ListDataGridView.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.m_ListDataGridView, "m_ListDataGridView");
            this.m_ListDataGridView.Name = "m_ListDataGridView";
            this.m_ListDataGridView.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_ListDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.m_ListDataGridView.RowHeadersVisible = false;
            this.m_ListDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.m_ListDataGridView.RowTemplate.Height = 18;
            this.m_ListDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_ListDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_ListDataGridView_MouseClick);
            this.m_ListDataGridView.SelectionChanged += new System.EventHandler(this.m_ListDataGridView_SelectionChanged);
            this.m_ListDataGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_ListDataGridView_MouseDoubleClick);
            // 
            // barLeftDockSite
            // 
            this.barLeftDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.barLeftDockSite, "barLeftDockSite");
            this.barLeftDockSite.Name = "barLeftDockSite";
            this.barLeftDockSite.NeedsLayout = false;
            this.barLeftDockSite.TabStop = false;
            // 
            // barRightDockSite
            // 
            this.barRightDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.barRightDockSite, "barRightDockSite");
            this.barRightDockSite.Name = "barRightDockSite";
            this.barRightDockSite.NeedsLayout = false;
            this.barRightDockSite.TabStop = false;
            // 
            // barTopDockSite
            // 
            this.barTopDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.barTopDockSite, "barTopDockSite");
            this.barTopDockSite.Name = "barTopDockSite";
            this.barTopDockSite.NeedsLayout = false;
            this.barTopDockSite.TabStop = false;
            // 
            // barBottomDockSite
            // 
            this.barBottomDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.barBottomDockSite, "barBottomDockSite");
            this.barBottomDockSite.Name = "barBottomDockSite";
            this.barBottomDockSite.NeedsLayout = false;
            this.barBottomDockSite.TabStop = false;
            // 
            // m_DotNetBarManager
            // 
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.m_DotNetBarManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.m_DotNetBarManager.BottomDockSite = this.barBottomDockSite;
            this.m_DotNetBarManager.DefinitionName = "FilterDataGridView.m_DotNetBarManager.xml";
            this.m_DotNetBarManager.LeftDockSite = this.barLeftDockSite;
            this.m_DotNetBarManager.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.m_DotNetBarManager.ParentForm = null;
            this.m_DotNetBarManager.RightDockSite = this.barRightDockSite;
            this.m_DotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.m_DotNetBarManager.ThemeAware = false;
            this.m_DotNetBarManager.TopDockSite = this.barTopDockSite;
            this.m_DotNetBarManager.ContainerLoadControl += new System.EventHandler(this.m_DotNetBarManager_ContainerLoadControl);
            this.m_DotNetBarManager.DefinitionLoaded += new System.EventHandler(this.m_DotNetBarManager_DefinitionLoaded);
            // 
            // m_BindingNavigator
            // 
            this.m_BindingNavigator.AddNewItem = null;
            this.m_BindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.m_BindingNavigator.DeleteItem = null;
            this.m_BindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.m_UnfilteredToolStripLabel,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.actionsToolStripSeparator,
            this.openToolStripButton,
            this.newToolStripButton,
            this.copyToolStripButton,
            this.deleteToolStripButton,
            this.refreshToolStripSeparator,
            this.refreshToolStripButton,
            this.exportToolStripButton,
            this.endToolStripSeparator,
            this.m_SelectedToolStripLabel});
            resources.ApplyResources(this.m_BindingNavigator, "m_BindingNavigator");
            this.m_BindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.m_BindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.m_BindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.m_BindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.m_BindingNavigator.Name = "m_BindingNavigator";
            this.m_BindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            resources.ApplyResources(this.bindingNavigatorCountItem, "bindingNavigatorCountItem");
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem, "bindingNavigatorMoveFirstItem");
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem, "bindingNavigatorMovePreviousItem");
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            resources.ApplyResources(this.bindingNavigatorSeparator, "bindingNavigatorSeparator");
            // 
            // bindingNavigatorPositionItem
            // 
            resources.ApplyResources(this.bindingNavigatorPositionItem, "bindingNavigatorPositionItem");
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            // 
            // m_UnfilteredToolStripLabel
            // 
            this.m_UnfilteredToolStripLabel.ForeColor = System.Drawing.Color.Red;
            this.m_UnfilteredToolStripLabel.Name = "m_UnfilteredToolStripLabel";
            resources.ApplyResources(this.m_UnfilteredToolStripLabel, "m_UnfilteredToolStripLabel");
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            resources.ApplyResources(this.bindingNavigatorSeparator1, "bindingNavigatorSeparator1");
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveNextItem, "bindingNavigatorMoveNextItem");
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveLastItem, "bindingNavigatorMoveLastItem");
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            // 
            // actionsToolStripSeparator
            // 
            this.actionsToolStripSeparator.Name = "actionsToolStripSeparator";
            resources.ApplyResources(this.actionsToolStripSeparator, "actionsToolStripSeparator");
            // 
            // openToolStripButton
            // 
            this.m_ActionList.SetAction(this.openToolStripButton, this.m_OpenAction);
            resources.ApplyResources(this.openToolStripButton, "openToolStripButton");
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.openToolStripButton.Name = "openToolStripButton";
            // 
            // newToolStripButton
            // 
            this.m_ActionList.SetAction(this.newToolStripButton, this.m_NewAction);
            resources.ApplyResources(this.newToolStripButton, "newToolStripButton");
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.newToolStripButton.Name = "newToolStripButton";
            // 
            // copyToolStripButton
            // 
            this.m_ActionList.SetAction(this.copyToolStripButton, this.m_CopyAction);
            resources.ApplyResources(this.copyToolStripButton, "copyToolStripButton");
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.copyToolStripButton.Name = "copyToolStripButton";
            // 
            // deleteToolStripButton
            // 
            this.m_ActionList.SetAction(this.deleteToolStripButton, this.m_DeleteAction);
            resources.ApplyResources(this.deleteToolStripButton, "deleteToolStripButton");
            this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteToolStripButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteToolStripButton.Name = "deleteToolStripButton";
            // 
            // refreshToolStripSeparator
            // 
            this.refreshToolStripSeparator.Name = "refreshToolStripSeparator";
            resources.ApplyResources(this.refreshToolStripSeparator, "refreshToolStripSeparator");
            // 
            // refreshToolStripButton
            // 
            this.m_ActionList.SetAction(this.refreshToolStripButton, this.m_RefreshAction);
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.refreshToolStripButton, "refreshToolStripButton");
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            // 
            // exportToolStripButton
            // 
            this.m_ActionList.SetAction(this.exportToolStripButton, this.m_ExportAction);
            this.exportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.exportToolStripButton, "exportToolStripButton");
            this.exportToolStripButton.Name = "exportToolStripButton";
            // 
            // endToolStripSeparator
            // 
            this.endToolStripSeparator.Name = "endToolStripSeparator";
            resources.ApplyResources(this.endToolStripSeparator, "endToolStripSeparator");
            // 
            // m_SelectedToolStripLabel
            // 
            this.m_SelectedToolStripLabel.Name = "m_SelectedToolStripLabel";
            resources.ApplyResources(this.m_SelectedToolStripLabel, "m_SelectedToolStripLabel");
            // 
            // m_ActionList
            // 
            this.m_ActionList.Actions.AddRange(new PELMEDEX.ThirdParty.ActionList.Action[] {
            this.m_OpenAction,
            this.m_NewAction,
            this.m_CopyAction,
            this.m_DeleteAction,
            this.m_RefreshAction,
            this.m_ExportAction,
            this.m_ClearFiltersAction});
            this.m_ActionList.ImageList = this.m_ImageList;
            this.m_ActionList.ShowTextOnToolBar = false;
            this.m_ActionList.Tag = null;
            // 
            // m_OpenAction
            // 
            this.m_OpenAction.Checked = false;
            this.m_OpenAction.Enabled = true;
            this.m_OpenAction.Hint = null;
            this.m_OpenAction.Icon = null;
            this.m_OpenAction.InternalName = "";
            this.m_OpenAction.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.m_OpenAction.Tag = null;
            resources.ApplyResources(this.m_OpenAction, "m_OpenAction");
            this.m_OpenAction.Visible = true;
            this.m_OpenAction.Execute += new System.EventHandler(OnOpen);
            // 
            // m_NewAction
            // 
            this.m_NewAction.Checked = false;
            this.m_NewAction.Enabled = false;
            this.m_NewAction.Hint = null;
            this.m_NewAction.Icon = null;
            this.m_NewAction.InternalName = "";
            this.m_NewAction.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.m_NewAction.Tag = null;
            resources.ApplyResources(this.m_NewAction, "m_NewAction");
            this.m_NewAction.Visible = true;
            this.m_NewAction.Execute += new System.EventHandler(OnNew);
            // 
            // m_CopyAction
            // 
            this.m_CopyAction.Checked = false;
            this.m_CopyAction.Enabled = false;
            this.m_CopyAction.Hint = null;
            this.m_CopyAction.Icon = null;
            this.m_CopyAction.InternalName = "";
            this.m_CopyAction.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.m_CopyAction.Tag = null;
            resources.ApplyResources(this.m_CopyAction, "m_CopyAction");
            this.m_CopyAction.Visible = true;
            this.m_CopyAction.Execute += new System.EventHandler(OnCopy);
            // 
            // m_DeleteAction
            // 
            this.m_DeleteAction.Checked = false;
            this.m_DeleteAction.Enabled = false;
            this.m_DeleteAction.Hint = null;
            this.m_DeleteAction.Icon = null;
            this.m_DeleteAction.InternalName = "";
            this.m_DeleteAction.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.m_DeleteAction.Tag = null;
            resources.ApplyResources(this.m_DeleteAction, "m_DeleteAction");
            this.m_DeleteAction.Visible = true;
            this.m_DeleteAction.Execute += new System.EventHandler(OnDelete);
            // 
            // m_RefreshAction
            // 
            this.m_RefreshAction.Checked = false;
            this.m_RefreshAction.Enabled = false;
            this.m_RefreshAction.Hint = null;
            this.m_RefreshAction.Icon = null;
            this.m_RefreshAction.InternalName = "";
            this.m_RefreshAction.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.m_RefreshAction.Tag = null;
            resources.ApplyResources(this.m_RefreshAction, "m_RefreshAction");
            this.m_RefreshAction.Visible = true;
            this.m_RefreshAction.Execute += new System.EventHandler(OnRefresh);
            // 
            // m_ExportAction
            // 
            this.m_ExportAction.Checked = false;
            this.m_ExportAction.Enabled = true;
            this.m_ExportAction.Hint = null;
            this.m_ExportAction.Icon = null;
            this.m_ExportAction.InternalName = "";
            this.m_ExportAction.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_ExportAction.Tag = null;
            resources.ApplyResources(this.m_ExportAction, "m_ExportAction");
            this.m_ExportAction.Visible = true;
            this.m_ExportAction.Execute += new System.EventHandler(OnExport);
            // 
            // m_ClearFiltersAction
            // 
            this.m_ClearFiltersAction.Checked = false;
            this.m_ClearFiltersAction.Enabled = true;
            this.m_ClearFiltersAction.Hint = null;
            this.m_ClearFiltersAction.Icon = null;
            this.m_ClearFiltersAction.InternalName = "";
            this.m_ClearFiltersAction.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_ClearFiltersAction.Tag = null;
            resources.ApplyResources(this.m_ClearFiltersAction, "m_ClearFiltersAction");
            this.m_ClearFiltersAction.Visible = true;
            this.m_ClearFiltersAction.Execute += new System.EventHandler(OnClearFilters);
            // 
            // m_ImageList
            // 
            this.m_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_ImageList, "m_ImageList");
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_LoadingControl
            // 
            resources.ApplyResources(this.m_LoadingControl, "m_LoadingControl");
            this.m_LoadingControl.BackColor = System.Drawing.Color.White;
            this.m_LoadingControl.LoadingMessage = "Loading...";
            this.m_LoadingControl.Name = "m_LoadingControl";
            this.m_LoadingControl.ShowTimer = true;
            // 
            // fillerColumn1
            // 
            resources.ApplyResources(this.fillerColumn1, "fillerColumn1");
            this.fillerColumn1.Name = "fillerColumn1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_LoadingControl);
            this.Controls.Add(this.m_ListDataGridView);
            this.Controls.Add(this.m_FilterPanel);
            this.Controls.Add(this.m_ExpandableSplitter);
            this.Controls.Add(this.barLeftDockSite);
            this.Controls.Add(this.barRightDockSite);
            this.Controls.Add(this.barTopDockSite);
            this.Controls.Add(this.barBottomDockSite);
            this.Controls.Add(this.m_BindingNavigator);
            this.Name = "FilterDataGridView";
            this.Load += new System.EventHandler(this.FilterDataGridView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_ListDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_BindingNavigator)).EndInit();
            this.m_BindingNavigator.ResumeLayout(false);
            this.m_BindingNavigator.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.BindingNavigator m_BindingNavigator;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator actionsToolStripSeparator;
        private System.Windows.Forms.ToolStripLabel m_UnfilteredToolStripLabel;
        private System.Windows.Forms.ToolStripLabel m_SelectedToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator endToolStripSeparator;
        private LoadingControl m_LoadingControl;
        private PELMEDEX.ThirdParty.ActionList.ActionList m_ActionList;
        private PELMEDEX.ThirdParty.ActionList.Action m_NewAction;
        private PELMEDEX.ThirdParty.ActionList.Action m_CopyAction;
        private PELMEDEX.ThirdParty.ActionList.Action m_DeleteAction;
        private PELMEDEX.ThirdParty.ActionList.Action m_OpenAction;
        private System.Windows.Forms.ImageList m_ImageList;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private PELMEDEX.ThirdParty.ActionList.Action m_RefreshAction;
        private System.Windows.Forms.ToolStripButton refreshToolStripButton;
        private System.Windows.Forms.ToolStripSeparator refreshToolStripSeparator;
        private System.Windows.Forms.ToolStripButton exportToolStripButton;
        private PELMEDEX.ThirdParty.ActionList.Action m_ExportAction;

        private DevComponents.DotNetBar.ExpandableSplitter m_ExpandableSplitter;
        private PELMEDEX.Windows.Forms.FilterDataGridView.ListDataGridView m_ListDataGridView;
        private PELMEDEX.Windows.Forms.FilterDataGridView.FilterPanel m_FilterPanel;
        private DevComponents.DotNetBar.DotNetBarManager m_DotNetBarManager;
        private DevComponents.DotNetBar.DockSite barBottomDockSite;
        private DevComponents.DotNetBar.DockSite barLeftDockSite;
        private DevComponents.DotNetBar.DockSite barRightDockSite;
        private DevComponents.DotNetBar.DockSite barTopDockSite;
        public System.Windows.Forms.ToolTip m_ToolTip;
        private PELMEDEX.ThirdParty.ActionList.Action m_ClearFiltersAction;
        private FillerColumn fillerColumn1;		
    }
}
