/*
 * Wraps a read-only list grid with a filter panel, a dockable filter side bar, a binding-navigator
 * toolbar and context menus, and turns user actions (open, new, copy, delete, refresh, export)
 * into public events. The AllowUserTo* properties control which actions are visible. ReadOnly, the
 * grid selection and the loading overlay control which ones are enabled. A BindingSource assigned
 * as the grid's data source drives the navigator and the unfiltered-count label, and filter
 * changes show or hide that label. Side-bar state and context-menu wiring take effect only after
 * the DotNetBarManager raises DefinitionLoaded; before that, ShowSidePanel and AutoOpenSidePanel
 * only store their values. Right-clicks record the clicked header column, which the sort, remove
 * and column-chooser handlers then use.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PELMEDEX.ThirdParty.ActionList;

#endregion

namespace PELMEDEX.Windows.Forms.FilterDataGridView
{
    #region ComplexBindingProperties Attribute
    // Marks DataSource and DataMember as the designer's complex-binding pair; both properties
    // forward straight to the inner grid.
    [System.ComponentModel.ComplexBindingProperties("DataSource", "DataMember")]
    #endregion
    public partial class FilterDataGridView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created in Load only at run time. It is handed to the dock container named
        /// "m_FilterDocContainter" when the DotNetBarManager loads that container's control, and it
        /// stays null in design mode.
        /// </summary>
        FilterSummary m_FilterSummary;
        /// <summary>
        /// The "FilterDockWindow" bar, captured in DefinitionLoaded when the definition contains
        /// it. While it is null, the ShowSidePanel and AutoOpenSidePanel setters store their values
        /// without touching any bar.
        /// </summary>
        Bar m_FilterSideBar;
        /// <summary>
        /// List count taken when a BindingSource is bound, before any filtering. Zero or less means
        /// it is not yet known, so the next ListChanged takes it again.
        /// </summary>
        int m_UnfilteredCount;

        #region Designer Properties

        /// <summary>
        /// Requested side-bar state. It is applied to the bar in DefinitionLoaded, and also by the
        /// setters once the definition is loaded.
        /// </summary>
        bool m_ShowSidePanel = true;
        bool m_AutoOpenSidePanel = true;
        /// <summary>
        /// Backing flags for the AllowUserTo* properties. Each setter also copies its flag into the
        /// matching action's Visible.
        /// </summary>
        bool m_AllowUserToOpen = false;
        bool m_AllowUserToAddNew = false;
        bool m_AllowUserToCopy = false;
        bool m_AllowUserToDelete = false;
        bool m_AllowUserToRefresh = false;
        bool m_AllowUserToExport = false;
        /// <summary>
        /// Menu names used by the right-click handler. The row menu name can be replaced by a
        /// custom menu that was set on the grid from outside.
        /// </summary>
        string m_ListDataGridViewContextMenu = "cmDefaultDataGridView";
        string m_ListDataGridViewHeaderContextMenu = "cmDataGridViewHeader";
        /// <summary>
        /// Column index of the last right-clicked column header, or -1 after a right-click anywhere
        /// else. The sort and remove handlers do nothing while it is negative.
        /// </summary>
        int m_ColumnIndex = -1;

        [System.ComponentModel.Category("Data")]
        public object DataSource
        {
            get { return this.DataGridView.DataSource; }
            set { this.DataGridView.DataSource = value; }
        }

        [System.ComponentModel.Category("Data")]
        public string DataMember
        {
            get { return this.DataGridView.DataMember; }
            set { this.DataGridView.DataMember = value; }
        }

        [System.ComponentModel.Category("Design")]
        public BindingNavigator BindingNavigator
        {
            get { return m_BindingNavigator; }
        }

        [System.ComponentModel.Category("Design")]
        public bool IsLoading
        {
            get
            {
                // The loading overlay's visibility. Changing it raises
                // m_LoadingControl_VisibleChanged, which disables refresh and export while the
                // overlay is shown.
                return m_LoadingControl.Visible;
            }
            set 
            {
                m_LoadingControl.Visible = value;
            }
        }

        [System.ComponentModel.Category("Design")]
        public PELMEDEX.Windows.Forms.FilterDataGridView.ListDataGridView DataGridView
        {
            get { return m_ListDataGridView; }
        }

        [System.ComponentModel.Category("Design")]
        public PELMEDEX.Windows.Forms.FilterDataGridView.FilterPanel FilterPanel
        {
            get { return m_FilterPanel; }
        }

        [System.ComponentModel.Category("Design")]
        public DevComponents.DotNetBar.ExpandableSplitter ExpandableSplitter
        {
            get { return m_ExpandableSplitter; }
        }

        [System.ComponentModel.Category("Design")]
        public DotNetBarManager DotNetBarManager
        {
            get { return m_DotNetBarManager; }
        }

        [System.ComponentModel.Description("Whether or not to auto open the side panel."),
        System.ComponentModel.Category("Design")]
        public bool AutoOpenSidePanel
        {
            get
            {
                return m_AutoOpenSidePanel;
            }
            set
            {
                // The value is always stored, but it reaches the bar only after the definition is
                // loaded. AutoHide is set to the inverse, so true means the bar is pinned open
                // rather than auto-hidden.
                m_AutoOpenSidePanel = value;

                if (m_DotNetBarManager.IsDefinitionLoaded)
                {
                    if (m_FilterSideBar != null)
                    {
                        m_FilterSideBar.AutoHide = !m_AutoOpenSidePanel;
                    }
                }
            }
        }

        [System.ComponentModel.Description("Whether or not to show the side panel."),
        System.ComponentModel.Category("Design")]
        public bool ShowSidePanel
        {
            get
            {
                return m_ShowSidePanel;
            }
            set
            {
                // Setting the same value again does nothing, so repeated sets do not re-apply the
                // bar state.
                if (m_ShowSidePanel != value)
                {
                    m_ShowSidePanel = value;

                    if (m_DotNetBarManager.IsDefinitionLoaded)
                    {
                        if (m_FilterSideBar != null)
                        {
                            if(m_ShowSidePanel)
                            {                                
                                m_FilterSideBar.Visible = true;
                                m_FilterSideBar.AutoHide = !m_AutoOpenSidePanel;
                            }
                            else
                            {
                                // Before hiding, the current pinned state is saved into
                                // m_AutoOpenSidePanel, so showing the bar again restores it. For
                                // example, a pinned bar (AutoHide false) gives true, and showing
                                // it later sets AutoHide back to false.
                                m_AutoOpenSidePanel = !m_FilterSideBar.AutoHide;
                                m_FilterSideBar.AutoHide = false;
                                m_FilterSideBar.Visible = false;
                            }
                        }
                    }
                }
            }
        }

        [System.ComponentModel.Category("Design")]
        public bool AllowUserToOpen
        {
            get { return m_AllowUserToOpen; }
            set
            {
                // Only visibility follows the flag here; enabled state comes from ReadOnly,
                // selection and loading. ActionsChanged then recomputes the toolbar separators.
                m_OpenAction.Visible = m_AllowUserToOpen = value;
                this.ActionsChanged();
            }
        }

        [System.ComponentModel.Category("Design")]
        public bool AllowUserToAddNew
        {
            get { return m_AllowUserToAddNew; }
            set
            {
                m_NewAction.Visible = m_AllowUserToAddNew = value;
                this.ActionsChanged();
            }
        }

        [System.ComponentModel.Category("Design")]
        public bool AllowUserToCopy
        {
            get { return m_AllowUserToCopy; }
            set
            {
                m_CopyAction.Visible = m_AllowUserToCopy = value;
                this.ActionsChanged();
            }
        }

        [System.ComponentModel.Category("Design")]
        public bool AllowUserToDelete
        {
            get { return m_AllowUserToDelete; }
            set
            {
                m_DeleteAction.Visible = m_AllowUserToDelete = value;
                this.ActionsChanged();
            }
        }
        
        [System.ComponentModel.Category("Design")]
        public bool AllowUserToRefresh
        {
            get { return m_AllowUserToRefresh; }
            set
            {
                m_RefreshAction.Visible = m_AllowUserToRefresh = value;
                this.ActionsChanged();
            }
        }

        [System.ComponentModel.Category("Design")]
        public bool AllowUserToExport
        {
            get { return m_AllowUserToExport; }
            set
            {
                m_ExportAction.Visible = m_AllowUserToExport = value;
                this.ActionsChanged();
            }
        }

        public bool ReadOnly
        {
            get
            {
                return DataGridView.ReadOnly;
            }
            set
            {                
                DataGridView.ReadOnly = value;
                // Each action is enabled only when its flag allows it and the grid is writable.
                // For example, AllowUserToDelete true with ReadOnly true leaves delete disabled. A
                // later selection change recomputes these three from ReadOnly and the selection
                // count alone.
                m_NewAction.Enabled = this.AllowUserToAddNew && !value;
                m_DeleteAction.Enabled = this.AllowUserToDelete && !value;
                m_CopyAction.Enabled = this.AllowUserToCopy && !value;
            }
        }
        #endregion
        
        public FilterDataGridView()
        {
            // Must run first, because every field used below is created inside it.
            this.InitializeComponent();

            this.m_ShowSidePanel = true;

            m_FilterPanel.FilterChanged += new FilterControlHandler(this.OnFilterChanged);
            this.DataGridView.DataSourceChanged += new EventHandler(this.DataGridView_DataSourceChanged);
            this.DataGridView.SelectionChanged += new EventHandler(this.DataGridView_SelectionChanged);
            this.m_LoadingControl.VisibleChanged += new EventHandler(m_LoadingControl_VisibleChanged);
            // The control subscribes to its own export event, so an export writes the grid to
            // Excel in addition to running any outside handlers. OnExport still raises the event
            // only when AllowUserToExport is true.
            this.ExportItems += new EventHandler(this.FilterDataGridView_ExportItems);

            // Resource icons are converted to 16x16 bitmaps. DefinitionLoaded later copies these
            // images onto the matching context-menu items.
            this.openToolStripButton.Image = this.GetImageFromIcon(PELMEDEX.Windows.Forms.Properties.Resources.View);
            this.newToolStripButton.Image = this.GetImageFromIcon(PELMEDEX.Windows.Forms.Properties.Resources.Add);
            this.copyToolStripButton.Image = this.GetImageFromIcon(PELMEDEX.Windows.Forms.Properties.Resources.Copy);
            this.deleteToolStripButton.Image = this.GetImageFromIcon(PELMEDEX.Windows.Forms.Properties.Resources.Delete);
            this.refreshToolStripButton.Image = this.GetImageFromIcon(PELMEDEX.Windows.Forms.Properties.Resources.Refresh);
            this.exportToolStripButton.Image = this.GetImageFromIcon(PELMEDEX.Windows.Forms.Properties.Resources.Excel);

        }

        private void FilterDataGridView_Load(object sender, EventArgs e)
        {
            //create Filter for database table.
            if (!DesignMode)
            {
                // Runs only at run time: the filter summary is created and the filter panel is
                // bound to the grid's columns.
                m_FilterSummary = new FilterSummary(this.m_FilterPanel);
                m_FilterPanel.BindToDataGridView();
            }
            // Repeats the button-to-action pairs from InitializeComponent, so each toolbar button
            // follows its action's Visible, Enabled and Execute.
            m_ActionList.SetAction(openToolStripButton, m_OpenAction);
            m_ActionList.SetAction(newToolStripButton, m_NewAction);
            m_ActionList.SetAction(copyToolStripButton, m_CopyAction);
            m_ActionList.SetAction(deleteToolStripButton, m_DeleteAction);
            m_ActionList.SetAction(refreshToolStripButton, m_RefreshAction);
            m_ActionList.SetAction(exportToolStripButton, m_ExportAction);
        }

        private void FilterDataGridView_ExportItems(object sender, EventArgs e)
        {
            DataGridView.ExportToExcel();
        }

        Bitmap GetImageFromIcon(Icon icon)
        {
            // Asks the icon for its 16x16 size, then copies that icon handle into a new Bitmap.
            return Bitmap.FromHicon(new Icon(icon, 16, 16).Handle);
        }

        private void ActionsChanged()
        {
            // A separator is shown when any action in its group is visible. For example, if only
            // Export is visible, the refresh separator stays visible and the actions separator is
            // hidden.
            this.actionsToolStripSeparator.Visible = m_NewAction.Visible | m_CopyAction.Visible | m_DeleteAction.Visible | m_OpenAction.Visible;
            this.refreshToolStripSeparator.Visible = m_RefreshAction.Visible | m_ExportAction.Visible;
        }

        private void m_LoadingControl_VisibleChanged(object sender, EventArgs e)
        {
            // Refresh and export are enabled only when allowed and while no loading overlay is
            // shown.
            m_RefreshAction.Enabled = this.AllowUserToRefresh && !m_LoadingControl.Visible;
            m_ExportAction.Enabled = this.AllowUserToExport && !m_LoadingControl.Visible;
        }

        #region Event Handlers

        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Writes the number of selected rows into the label through the format string held in
            // the resources.
            m_SelectedToolStripLabel.Text = string.Format(FilterDataGridViewResources.SelectedToolStripLabel, this.DataGridView.SelectedRows.Count.ToString());
        }

        BindingSource m_BindingSource = null;
        private void DataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            // Only a BindingSource data source updates the navigator and the unfiltered count. Any
            // other data source leaves the navigator's binding unchanged, and only the action
            // states below are refreshed.
            m_BindingSource = this.DataGridView.DataSource as BindingSource;
            if (m_BindingSource != null)
            {
                m_BindingSource.ListChanged += new ListChangedEventHandler(m_BindingSource_ListChanged);
                // The count is taken at binding time, so it reflects the whole list. For example,
                // 250 bound rows keep showing 250 even after a filter narrows the view to 10.
                m_UnfilteredCount = m_BindingSource.List.Count;
                m_UnfilteredToolStripLabel.Text = string.Format(FilterDataGridViewResources.UnfilteredToolStripLabel, m_UnfilteredCount.ToString());
                m_BindingNavigator.BindingSource = m_BindingSource;
            }
            m_RefreshAction.Enabled = this.AllowUserToRefresh && !m_LoadingControl.Visible;
            m_ExportAction.Enabled = this.AllowUserToExport && !m_LoadingControl.Visible;
        }

        void m_BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Covers a list that was empty when bound. For example, the count starts at 0, a
            // ListChanged arrives after 120 rows are loaded, and the label then shows 120. Once
            // the count is positive it is never taken again.
            if (m_UnfilteredCount <= 0)
            {
                m_UnfilteredCount = m_BindingSource.List.Count;
                m_UnfilteredToolStripLabel.Text = string.Format(FilterDataGridViewResources.UnfilteredToolStripLabel, m_UnfilteredCount.ToString());
            }
        }

        void OnFilterChanged(FilterPanel filterPanel, IFilterControl control)
        {
            // The unfiltered-count label is shown only while at least one filter control is in
            // use.
            if (filterPanel.UsedFilterControls.Count > 0)
            {
                m_UnfilteredToolStripLabel.Visible = true;
            }
            else
            {
                m_UnfilteredToolStripLabel.Visible = false;
            }
        }

        private void m_ExpandableSplitter_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The designer sets ExpandActionClick to false, so this left-click handler is what
                // toggles the filter panel open and closed.
                this.m_ExpandableSplitter.Expanded = !this.m_ExpandableSplitter.Expanded;
            }
        }

        private void m_DotNetBarManager_DefinitionLoaded(object sender, EventArgs e)
        {
            // Menu items are looked up by name in the loaded definition, so these names must match
            // the entries in the definition file.
            this.m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiClearFilters"].Click += new EventHandler(this.OnClearFilters);
            this.m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiSidePanel"].Click += new EventHandler(this.OnSidePanel);
            this.m_DotNetBarManager.ContextMenus["cmDataGridViewHeader"].SubItems["cmiSortAscending"].Click += new EventHandler(this.OnSortAscending);
            this.m_DotNetBarManager.ContextMenus["cmDataGridViewHeader"].SubItems["cmiSortDescending"].Click += new EventHandler(this.OnSortDescending);
            this.m_DotNetBarManager.ContextMenus["cmDataGridViewHeader"].SubItems["cmiRemoveColumn"].Click += new EventHandler(this.OnRemoveColumn);
            this.m_DotNetBarManager.ContextMenus["cmDataGridViewHeader"].SubItems["cmiColumns"].Click += new EventHandler(this.OnColumns);

            //Action lists.
            m_ActionList.SetAction(this.m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiOpen"], m_OpenAction);
            m_ActionList.SetAction(this.m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiNew"], m_NewAction);
            m_ActionList.SetAction(this.m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiCopy"], m_CopyAction);
            m_ActionList.SetAction(this.m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiDelete"], m_DeleteAction);
            m_ActionList.SetAction(this.m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiRefresh"], m_RefreshAction);
            m_ActionList.SetAction(this.m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiExport"], m_ExportAction);

            ((ButtonItem)m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiOpen"]).Image = this.openToolStripButton.Image;
            ((ButtonItem)m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiNew"]).Image = this.newToolStripButton.Image;
            ((ButtonItem)m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiCopy"]).Image = this.copyToolStripButton.Image;
            ((ButtonItem)m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiDelete"]).Image = this.deleteToolStripButton.Image;
            ((ButtonItem)m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiRefresh"]).Image = this.refreshToolStripButton.Image;
            ((ButtonItem)m_DotNetBarManager.ContextMenus["cmDefaultDataGridView"].SubItems["cmiExport"]).Image = this.exportToolStripButton.Image;

            //Side Bar
            if (m_DotNetBarManager.Bars.Contains("FilterDockWindow"))
            {
                // Subscribing here keeps m_ShowSidePanel and the side-panel menu text in step when
                // the user docks, hides or pins the bar.
                m_FilterSideBar = m_DotNetBarManager.Bars["FilterDockWindow"];
                m_FilterSideBar.VisibleChanged += new EventHandler(this.m_FilterSideBar_VisibleChanged);
                m_FilterSideBar.AutoHideChanged += new EventHandler(m_FilterSideBar_AutoHideChanged);
            }

            //Show the Side Panel.
            if (m_ShowSidePanel)
            {                
                // Applies the stored state the same way the ShowSidePanel setter does. When the
                // panel is hidden, the current pinned state is saved into m_AutoOpenSidePanel.
                m_FilterSideBar.Visible = true;
                m_FilterSideBar.AutoHide = !m_AutoOpenSidePanel;
            }
            else
            {
                m_AutoOpenSidePanel = !m_FilterSideBar.AutoHide;
                m_FilterSideBar.AutoHide = false;
                m_FilterSideBar.Visible = false;
            }                            
        }

        void m_FilterSideBar_AutoHideChanged(object sender, EventArgs e)
        {
            // The menu reads "hide" while the bar is visible or auto-hidden, and "show" otherwise.
            if(m_FilterSideBar.Visible || m_FilterSideBar.AutoHide)
            {
                m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiSidePanel"].Text = Properties.Resources.HideSidePanel;
            }
            else
            {
                m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiSidePanel"].Text = Properties.Resources.ShowSidePanel;
            }
        }

        void m_FilterSideBar_VisibleChanged(object sender, EventArgs e)
        {

            if (this.m_FilterSideBar != null) 
            {
                try
                {
                    // Copies visibility changes made by the user back into m_ShowSidePanel.
                    // Subscribers are told true only when the bar is both visible and auto-hidden.
                    this.m_ShowSidePanel = m_FilterSideBar.Visible;
                    this.OnSideBarVisibilityChanged(m_FilterSideBar.Visible && m_FilterSideBar.AutoHide);
                    // The event can fire while menus are not yet available, so the menu text is
                    // updated only after the definition is loaded and both the menu and its item
                    // exist.
                    if(this.m_DotNetBarManager != null && this.m_DotNetBarManager.IsDefinitionLoaded == true && this.m_DotNetBarManager.ContextMenus["cmFilters"] != null &&
                       this.m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiSidePanel"] != null)
                    {
                        if (m_FilterSideBar.Visible)
                        {
                            m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiSidePanel"].Text = Properties.Resources.HideSidePanel;
                        }
                        else
                        {
                            m_DotNetBarManager.ContextMenus["cmFilters"].SubItems["cmiSidePanel"].Text = Properties.Resources.ShowSidePanel;
                        }
                    }
                }
                catch 
                { 
                    // Any exception raised while handling the visibility change is discarded here.
                    ;
                }
            }
        }

        #region DotNetBar Menu Handlers

        private void OnClearFilters(object sender, EventArgs e)
        {

            m_FilterPanel.ClearFilters();
          
        }

        private void OnSidePanel(object sender, EventArgs e)
        {
            // Goes through the property so its setter shows or hides the bar and keeps the pinned
            // state.
            this.ShowSidePanel = !this.ShowSidePanel;
        }

        private void OnSortAscending(object sender, EventArgs e)
        {
            if (m_ColumnIndex >= 0 && m_BindingSource != null)
            {
                this.Cursor = Cursors.WaitCursor;
                // Builds a BindingSource sort string from the column's Name. For example, a column
                // named "Price" gives "Price ASC", so the name must match a sortable property of
                // the bound list.
                m_BindingSource.Sort = this.DataGridView.Columns[m_ColumnIndex].Name + " ASC";
                this.Cursor = Cursors.Default;
            }
        }

        private void OnSortDescending(object sender, EventArgs e)
        {
            if (m_ColumnIndex >= 0 && m_BindingSource != null )
            {
                this.Cursor = Cursors.WaitCursor;
                m_BindingSource.Sort = this.DataGridView.Columns[m_ColumnIndex].Name + " DESC";
                this.Cursor = Cursors.Default;
            }
        }

        private void OnRemoveColumn(object sender, EventArgs e)
        {
            if (m_ColumnIndex >= 0)
            {
                // The column is hidden but stays in the grid's Columns collection.
                this.DataGridView.Columns[m_ColumnIndex].Visible = false;
            }
        }

        private void OnColumns(object sender, EventArgs e)
        {
            // Opens the column chooser for this grid, preselecting the right-clicked column when
            // one was recorded.
            ColumnsForm f = new ColumnsForm(this.DataGridView);

            if (m_ColumnIndex >= 0)
            {
                f.SelectedColumn = this.DataGridView.Columns[this.m_ColumnIndex];
            }

            f.ShowDialog();
        }

        #endregion

        private void m_DotNetBarManager_ContainerLoadControl(object sender, EventArgs e)
        {
            var item = sender as BaseItem;
            if (item == null) return;

            // The container is matched by its name, which must equal the item name in the loaded
            // definition, and it receives the summary created in Load.
            if (item.Name == "m_FilterDocContainter")
            {
                DockContainerItem container = item as DockContainerItem;                
                container.Control = m_FilterSummary;                                                
            }
        }

        

        #endregion Event Handlers

        #region ToolStrip Action Event Handlers

        void m_ListDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // Finds what lies under the click point: a cell, a column header or another area.
            DataGridView.HitTestInfo hti = this.m_ListDataGridView.HitTest(e.X,e.Y);

            //Set RightClick ContextMenu
            if (e.Button == MouseButtons.Right)
            {
                //Row
                m_ColumnIndex = -1;
                //Header
                string currentContextMenu = this.m_DotNetBarManager.GetContextMenuEx(this.m_ListDataGridView);
                // A menu set on the grid from outside, neither the default nor the header menu, is
                // kept as the row menu for later clicks. For example, a caller-set "cmOrders" is
                // stored here and restored for cell clicks.
                if (!string.IsNullOrEmpty(currentContextMenu) && currentContextMenu != m_ListDataGridViewContextMenu && currentContextMenu != m_ListDataGridViewHeaderContextMenu)
                {
                    m_ListDataGridViewContextMenu = currentContextMenu;
                }
                // The menu is cleared first so that exactly one of the branches below chooses it.
                m_DotNetBarManager.SetContextMenuEx(this.m_ListDataGridView, null);

                // A right-click on an unselected row replaces the selection with that row. A
                // right-click on an already selected row keeps a multi-row selection.
                if (hti.Type == DataGridViewHitTestType.Cell && hti.RowIndex >= 0 && DataGridView.Rows[hti.RowIndex].Selected == false)
                {
                    foreach (DataGridViewRow r in DataGridView.SelectedRows)
                    {
                        r.Selected = false;
                    }
                    BindingSource bs = this.DataGridView.DataSource as BindingSource;
                    if (bs != null)
                    {
                        // With a BindingSource, moving Position changes the current row, which
                        // also selects it in full-row mode.
                        bs.Position = hti.RowIndex;
                    }
                    else
                    {
                        DataGridView.Rows[hti.RowIndex].Selected = true;
                    }
                }
                // A header click records the column for the sort and remove handlers and shows the
                // header menu; every other right-click shows the row menu.
                if (hti.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    m_ColumnIndex = hti.ColumnIndex;
                    m_DotNetBarManager.SetContextMenuEx(this.m_ListDataGridView, m_ListDataGridViewHeaderContextMenu);
                }
                else if (!String.IsNullOrEmpty(m_ListDataGridViewContextMenu))
                {
                    m_DotNetBarManager.SetContextMenuEx(this.m_ListDataGridView, m_ListDataGridViewContextMenu);
                }
                else
                {
                    // Falls back to the default row menu when no row menu name is stored.
                    m_DotNetBarManager.SetContextMenuEx(this.m_ListDataGridView, "cmDefaultDataGridView");
                }
                
            }            
        }

        void m_ListDataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hti = this.m_ListDataGridView.HitTest(e.X, e.Y);

            //LeftDouble click == OnOpen()
            if (e.Button == MouseButtons.Left && hti.Type == DataGridViewHitTestType.Cell && hti.RowIndex >= 0)
            {
                foreach (DataGridViewRow r in DataGridView.SelectedRows)
                {
                    r.Selected = false;
                }
                // A double-click on a cell selects only that row, then runs the open action.
                // OnOpen still needs AllowUserToOpen and a subscriber to raise the event.
                DataGridView.Rows[hti.RowIndex].Selected = true;
                this.OnOpen(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised by the On* methods below, which the actions call on Execute. Handlers receive the
        /// sender the action passed in.
        /// </summary>
        public event EventHandler OpenItem;
        public event EventHandler NewItem;
        public event EventHandler CopyItem;
        public event EventHandler DeleteItem;
        public event EventHandler RefreshItems;
        public event EventHandler ExportItems;
        /// <summary>
        /// Carries true only when the side bar is visible and auto-hidden.
        /// </summary>
        public event VisibilityChangeHandler SideBarVisibilityChanged;

        protected virtual void OnOpen(object sender, EventArgs e)
        {
            // Raised only when there is a subscriber and the matching AllowUserTo* flag is set, so
            // an action that is enabled but not allowed does nothing.
            if (OpenItem != null && this.AllowUserToOpen)
            {
                OpenItem(sender, e);
            }
        }

        protected virtual void OnNew(object sender, EventArgs e)
        {
            if (NewItem != null && this.AllowUserToAddNew)
            {
                NewItem(sender, e);
            }
        }

        protected virtual void OnCopy(object sender, EventArgs e)
        {
            if (CopyItem != null && this.AllowUserToCopy)
            {
                CopyItem(sender, e);
            }
        }

        protected virtual void OnDelete(object sender, EventArgs e)
        {
            if (DeleteItem != null && this.AllowUserToDelete)
            {
                DeleteItem(sender, e);
            }
        }

        protected virtual void OnRefresh(object sender, EventArgs e)
        {
            if (RefreshItems != null && this.AllowUserToRefresh)
            {
                RefreshItems(sender, e);
            }
        }

        protected virtual void OnExport(object sender, EventArgs e)
        {
            if (ExportItems != null && this.AllowUserToExport)
            {
                ExportItems(sender, e);
            }
        }

        /// <summary>
        /// Not virtual. It is called from the side bar's VisibleChanged handler.
        /// </summary>
        protected void OnSideBarVisibilityChanged(bool visible)
        {
            if (SideBarVisibilityChanged != null)
            {
                SideBarVisibilityChanged(this, visible);
            }
        }

        #endregion

        //Update the status of the buttons in the BindingNavigatior
        private void m_ListDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // The chained assignment gives copy, new and delete the same value, so "new" also
            // needs a selected row. Open depends only on the selection count, not on ReadOnly.
            m_CopyAction.Enabled = m_NewAction.Enabled = m_DeleteAction.Enabled = !this.DataGridView.ReadOnly && m_ListDataGridView.SelectedRows.Count > 0;
            m_OpenAction.Enabled = m_ListDataGridView.SelectedRows.Count > 0;
        }
        


    }
}
