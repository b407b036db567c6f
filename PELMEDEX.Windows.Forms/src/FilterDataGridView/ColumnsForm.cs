/*
 * Builds a dialog for editing a DataGridView's columns across three tabs: which columns are
 * visible and in what order, how the bound data is sorted, and per-column formatting through
 * ColumnControl. Setting DataGridView runs BindToDataGridView, which sorts the grid's named
 * columns by DisplayIndex and spreads them over the list views, keeping each column object in the
 * item's Tag. Edits on the Columns tab write Visible and DisplayIndex straight to the grid columns
 * as they happen. Sort edits only change the list views and m_SortColumns, and OnOK turns the
 * Sorted On list into a BindingSource.Sort string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PELMEDEX.Windows.Forms;

namespace PELMEDEX.Windows.Forms.FilterDataGridView
{
	/// <summary>
	/// Displays the Indigo Filter Data Grid View columns UI.
	/// </summary>
	public partial class ColumnsForm : Form
	{
		#region Class: ColumnsListViewItem

		/// <summary>
		/// List item whose text is the column name and whose Tag is the column itself; every
		/// handler casts Tag back to DataGridViewColumn, so Tag must always hold one.
		/// </summary>
		private class ColumnsListViewItem : ListViewItem
		{
			public ColumnsListViewItem(DataGridViewColumn column)
				: base(column.Name)
			{
				this.Tag = column;

				// The grid column's tooltip is reused, so it shows when the list view has item
				// tooltips turned on.
				this.ToolTipText = column.ToolTipText;
			}
		}

		#endregion

		#region Class: SortedColumnsListViewItem

		/// <summary>
		/// List item for the Sorted On list that carries the sort direction ("ASC" or "DESC") as
		/// well as the column name; the direction is read and rewritten through SubItems[0].
		/// </summary>
		private class SortedColumnsListViewItem : ListViewItem
		{
			public SortedColumnsListViewItem(string order, DataGridViewColumn column)
			{
				// Index 0 lines up with the order column header; OnSortingAscending,
				// OnSortingDescending and OnOK all use SubItems[0] as the direction text.
				this.SubItems.Insert(0, new ListViewSubItem(this, order));
				this.SubItems.Insert(1, new ListViewSubItem(this, column.Name));
				this.Tag = column;

				this.ToolTipText = column.ToolTipText;
			}
		}

		#endregion

		/// <summary>
		/// Grid being configured; changing it through the property triggers a rebind.
		/// </summary>
		private DataGridView m_DataGridView = null;
		/// <summary>
		/// Column to preselect in the Formatting tab; BindToDataGridView reads it only while
		/// binding, so it has to be set before DataGridView.
		/// </summary>
		private DataGridViewColumn m_SelectedColumn = null;
		/// <summary>
		/// Set only when the grid's DataSource is a BindingSource; OnOK writes the new sort string
		/// to it.
		/// </summary>
		private BindingSource m_BindingSource = null;
		/// <summary>
		/// Maps column name to "ASC" or "DESC". BindToDataGridView fills it from
		/// BindingSource.Sort, and the sorting handlers keep it current as columns are added,
		/// removed or have their direction changed.
		/// </summary>
		private Dictionary<string, string> m_SortColumns = new Dictionary<string, string>();

		/// <summary>
		/// Gets or sets the <see cref="DataGridView"/> to configure.
		/// </summary>
		[Category("Design")]
		public DataGridView DataGridView
		{
			get
			{
				return m_DataGridView;
			}
			set
			{
				// Assigning the same grid again does nothing, so the list views are bound once per
				// distinct grid.
				if (m_DataGridView != value)
				{
					m_DataGridView = value;
					BindToDataGridView();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected <see cref="DataGridViewColumn"/>.
		/// </summary>
		[Category("Design")]
		public DataGridViewColumn SelectedColumn
		{
			get
			{
				return m_SelectedColumn;
			}
			set
			{
				if (m_SelectedColumn != value)
				{
					// Only stores the column; no list view selection changes here, because the
					// Formatting list is built in BindToDataGridView.
					m_SelectedColumn = value;
				}
			}
		}

		/// <summary>
		/// Creates a new <see cref="ColumnsForm"/> instance.
		/// </summary>
		public ColumnsForm()
		{
			InitializeComponent();

			// Set up the column widths.
			m_ColumnsAvailalbeColumnHeader.Width = m_ColumnsAvailableColumnsListView.Width - 15;
			// Each header is made 15 pixels narrower than its list view, so a single column fills
			// the view without a horizontal scroll bar; the SizeChanged handlers apply the same
			// rule on resize.
			m_ColumnsSelectedColumnHeader.Width = m_ColumnsSelectedColumnsListView.Width - 15;
			m_SortingSelectedColumnsColumnHeader.Width = m_SortingSelectedColumnsListView.Width - 15;
			m_SortingSortedOnColumnHeader.Width = m_SortingSortedOnListView.Width - 15;
			m_FormattingColumnsColumnHeader.Width = m_FormattingColumnsListView.Width - 15;

			// Load the images.
			GetImages();
		}

		/// <summary>
		/// Creates a new <see cref="ColumnsForm"/> instance with the given <paramref name="dataGridView"/>.
		/// </summary>
		/// <param name="dataGridView"></param>
		public ColumnsForm(DataGridView dataGridView)
			: this()
		{
			// Goes through the property so that binding runs; the parameterless constructor has
			// already built the controls the binding fills.
			this.DataGridView = dataGridView;
		}

		private void ColumnsForm_Load(object sender, EventArgs e)
		{
		}

		private void GetImages()
		{
			// Indexes follow the key names set on m_ImageList: 0 Up, 1 Down, 2 SortAscending, 3
			// SortDescending. This must run after InitializeComponent, which loads the image
			// stream.
			m_ColumnsSelectedUpMenuItem.Image = m_ImageList.Images[0];
			m_ColumnsSelectedDownMenuItem.Image = m_ImageList.Images[1];
			m_SortingSortedOnUpMenuItem.Image = m_ImageList.Images[0];
			m_SortingSortedOnDownMenuItem.Image = m_ImageList.Images[1];
			m_SortingSortedOnSortAscMenuItem.Image = m_ImageList.Images[2];
			m_SortingSortedOnSortDescMenuItem.Image = m_ImageList.Images[3];
		}

		private void BindToDataGridView()
		{
			if (m_DataGridView != null)
			{
				// Sorting is offered only for a BindingSource; any other DataSource, or none,
				// leaves m_BindingSource null and removes the Sorting tab.
				m_BindingSource = m_DataGridView.DataSource as BindingSource;
				if (m_BindingSource != null && m_BindingSource.SupportsSorting)
				{
					if (m_TabControl.TabPages.Contains(m_SortingTabPage) == false)
					{
						// Inserted at index 1 so the tab order stays Columns, Sorting, Formatting
						// when the tab comes back after being removed.
						m_TabControl.TabPages.Insert(1, m_SortingTabPage);
					}

					m_SortColumns.Clear();
					if (string.IsNullOrEmpty(m_BindingSource.Sort) == false)
					{
						// Normalizes the separator so that "Name, Age DESC" and "Name,Age DESC"
						// both split into "Name" and "Age DESC".
						string sort = m_BindingSource.Sort.Replace(", ", ",");
						string[] sorts = sort.Split(new char[] { ',' });
						foreach (string s in sorts)
						{
							
							// "Age DESC" splits into {"Age","DESC"} and is stored with its
							// direction; a bare "Name" gets "ASC". A column named twice in the
							// sort string would make Add throw.
							string[] dir = s.Split(new char[] { ' ' });
							if (dir.Length > 1)
							{
								m_SortColumns.Add(dir[0], dir[1]);
							}
							else
							{
								m_SortColumns.Add(dir[0], "ASC");
							}
							
						}
					}
				}
				else
				{
					if (m_TabControl.TabPages.Contains(m_SortingTabPage) == true)
					{
						m_TabControl.TabPages.Remove(m_SortingTabPage);
					}
				}

				// Bind the columns to the controls.
				if (m_DataGridView.Columns.Count > 0)
				{
					// Keyed by DisplayIndex so the lists come out in on-screen order, e.g. columns
					// with indexes 2,0,1 are added as 0,1,2. Add throws if two columns share a
					// DisplayIndex.
					SortedDictionary<int, DataGridViewColumn> columns = new SortedDictionary<int,DataGridViewColumn>();
					foreach (DataGridViewColumn column in m_DataGridView.Columns)
					{
						columns.Add(column.DisplayIndex, column);
					}
					foreach (DataGridViewColumn column in columns.Values)
					{
						// Unnamed columns are left out of every list, since items display and
						// m_SortColumns is keyed by the column name.
						if (string.IsNullOrEmpty(column.Name) == false)
						{
							// Every named column can be formatted, whether it is visible or not.
							ListViewItem formattingColumn = m_FormattingColumnsListView.Items.Add(new ColumnsListViewItem(column));
							if (object.ReferenceEquals(m_SelectedColumn, column) == true)
							{
								formattingColumn.Selected = true;
							}

							if (column.Visible == true)
							{
								// Visible columns go to the Selected list in display order; only
								// they can take part in sorting, split between already sorted and
								// still available.
								m_ColumnsSelectedColumnsListView.Items.Add(new ColumnsListViewItem(column));

								if (m_SortColumns.ContainsKey(column.Name) == true)
								{
									m_SortingSortedOnListView.Items.Add(new SortedColumnsListViewItem(m_SortColumns[column.Name], column));
								}
								else
								{
									m_SortingSelectedColumnsListView.Items.Add(new ColumnsListViewItem(column));
								}
							}
							else
							{
								// Hidden columns go to the Available list, which that list view
								// keeps in alphabetical order.
								m_ColumnsAvailableColumnsListView.Items.Add(new ColumnsListViewItem(column));
							}
						}
					}

					// Select an item in the formatting tab.
					if (m_FormattingColumnsListView.SelectedItems.Count == 0 && m_FormattingColumnsListView.Items.Count > 0)
					{
						// Falls back to the first column so the ColumnControl always has something
						// to show when the grid has named columns.
						m_FormattingColumnsListView.Items[0].Selected = true;
					}
				}
			}
		}

		private void m_ColumnsAvailableColumnsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the other list keeps a selection in only one of the two Columns lists, so
			// Add and Remove never both act.
			m_ColumnsSelectedColumnsListView.SelectedItems.Clear();
			m_DisplayIndexTextBox.Text = string.Empty;
			m_ColumnsAddButton.Enabled = m_ColumnsAvailableAddMenuItem.Enabled = (m_ColumnsAvailableColumnsListView.SelectedItems.Count > 0);
		}

		private void m_ColumnsSelectedColumnsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_ColumnsAvailableColumnsListView.SelectedItems.Clear();
			m_DisplayIndexTextBox.Text = string.Empty;
			// Remove is enabled only while something in the Selected list is selected.
			m_ColumnsRemoveButton.Enabled = m_ColumnsSelectedRemoveMenuItem.Enabled = m_ColumnsSelectedColumnsListView.SelectedItems.Count > 0;
			
			// Starts with all move commands off, then turns each on if at least one selected item
			// can move that way.
			m_ColumnsSelectedUpMenuItem.Enabled = m_ColumnsUpButton.Enabled = m_ColumnsDownButton.Enabled = m_ColumnsSelectedDownMenuItem.Enabled = false;
			if (m_ColumnsSelectedColumnsListView.SelectedItems.Count > 0)
			{
				// The display index box shows the first selected column's current DisplayIndex.
				m_DisplayIndexTextBox.Text = ((DataGridViewColumn)m_ColumnsSelectedColumnsListView.SelectedItems[0].Tag).DisplayIndex.ToString();

				foreach (ListViewItem item in m_ColumnsSelectedColumnsListView.SelectedItems)
				{
					if (item.Index > 0)
					{
						m_ColumnsSelectedUpMenuItem.Enabled = m_ColumnsUpButton.Enabled = true;
					}
					if (item.Index < m_ColumnsSelectedColumnsListView.Items.Count - 1)
					{
						m_ColumnsDownButton.Enabled = m_ColumnsSelectedDownMenuItem.Enabled = true;
					}

					// Once both directions are enabled nothing more can change, so the loop stops
					// early.
					if (m_ColumnsDownButton.Enabled == true && m_ColumnsUpButton.Enabled == true)
					{
						break;
					}
				}
			}
		}

		private void OnColumnsAdd(object sender, EventArgs e)
		{
			if (m_ColumnsAvailableColumnsListView.SelectedItems.Count > 0)
			{
				m_ColumnsAvailableColumnsListView.SuspendLayout();
				foreach (ListViewItem item in m_ColumnsAvailableColumnsListView.SelectedItems)
				{
					m_ColumnsAvailableColumnsListView.Items.Remove(item);
					// The same item object moves between the two lists; the Sorting tab gets a new
					// item because one ListViewItem can belong to only one list.
					m_ColumnsSelectedColumnsListView.Items.Add(item);
					m_SortingSelectedColumnsListView.Items.Add(new ColumnsListViewItem(item.Tag as DataGridViewColumn));

					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					// The added column goes to the end of the visible order; with three columns
					// already shown, it gets DisplayIndex 3.
					column.DisplayIndex = m_ColumnsSelectedColumnsListView.Items.Count - 1;
					column.Visible = true;
				}
				m_ColumnsAvailableColumnsListView.ResumeLayout();
			}
		}

		private void OnColumnsRemove(object sender, EventArgs e)
		{
			if (m_ColumnsSelectedColumnsListView.SelectedItems.Count > 0)
			{
				m_ColumnsSelectedColumnsListView.SuspendLayout();
				foreach (ListViewItem item in m_ColumnsSelectedColumnsListView.SelectedItems)
				{
					// The column may be in either sorting list, so both are searched by the column
					// reference held in Tag, and at most one entry is removed from each.
					foreach (ColumnsListViewItem i in m_SortingSelectedColumnsListView.Items)
					{
						if (i.Tag == item.Tag)
						{
							m_SortingSelectedColumnsListView.Items.Remove(i);
							break;
						}
					}
					foreach (SortedColumnsListViewItem i in m_SortingSortedOnListView.Items)
					{
						if (i.Tag == item.Tag)
						{
							m_SortingSortedOnListView.Items.Remove(i);
							break;
						}
					}
					m_ColumnsSelectedColumnsListView.Items.Remove(item);
					m_ColumnsAvailableColumnsListView.Items.Add(item);

					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					// Hiding is applied to the grid right away; the column's DisplayIndex is kept.
					column.Visible = false;
				}
				m_ColumnsSelectedColumnsListView.ResumeLayout();
			}
		}

		private void OnColumnsUp(object sender, EventArgs e)
		{
			if (m_ColumnsSelectedColumnsListView.SelectedItems.Count > 0)
			{
				m_ColumnsSelectedColumnsListView.SuspendLayout();

				// Update the TextBox control that holds the single selected item's display index.
				int displayIndex = ((DataGridViewColumn)m_ColumnsSelectedColumnsListView.SelectedItems[0].Tag).DisplayIndex - 1;
				if (displayIndex <= m_ColumnsSelectedColumnsListView.Columns.Count - 1)
				{
					m_DisplayIndexTextBox.Text = displayIndex.ToString();
				}
				else
				{
					m_DisplayIndexTextBox.Text = (m_ColumnsSelectedColumnsListView.Columns.Count - 1).ToString();
				}

				// Move the current item up.
				foreach (ListViewItem item in m_ColumnsSelectedColumnsListView.SelectedItems)
				{
					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					// Each selected item moves up one place; an item already at the top is put
					// back at index 0.
					int i = item.Index - 1;
					if (i >= 0)
					{
						m_ColumnsSelectedColumnsListView.Items.Remove(item);
						m_ColumnsSelectedColumnsListView.Items.Insert(i, item);
					}
					else
					{
						m_ColumnsSelectedColumnsListView.Items.Remove(item);
						m_ColumnsSelectedColumnsListView.Items.Insert(0, item);
					}
					// Removing and reinserting drops the selection, so it is restored to keep the
					// items selected for the next click.
					item.Selected = true;
				}

				// Now set all the display properties.
				for (int i = 0; i < m_ColumnsSelectedColumnsListView.Items.Count; i++)
				{
					DataGridViewColumn column = m_ColumnsSelectedColumnsListView.Items[i].Tag as DataGridViewColumn;
					// DisplayIndex is rewritten for every item from list order, so the grid
					// matches the list. A,B,C with C moved up becomes A,C,B with display indexes
					// 0,1,2.
					column.DisplayIndex = i;
				}

				m_ColumnsSelectedColumnsListView.ResumeLayout();
			}
		}

		private void OnColumnsDown(object sender, EventArgs e)
		{
			if (m_ColumnsSelectedColumnsListView.SelectedItems.Count > 0)
			{
				m_ColumnsSelectedColumnsListView.SuspendLayout();

				// Update the TextBox control that holds the single selected item's display index.
				int displayIndex = ((DataGridViewColumn)m_ColumnsSelectedColumnsListView.SelectedItems[0].Tag).DisplayIndex + 1;
				if (displayIndex >= 0)
				{
					m_DisplayIndexTextBox.Text = displayIndex.ToString();
				}
				else
				{
					m_DisplayIndexTextBox.Text = "0";
				}

				// Move the item down.
				// Go through the listview in reverse order so that all items can move down.
				for (int i = m_ColumnsSelectedColumnsListView.SelectedItems.Count - 1; i >= 0; i--)
				{
					// Walking the selection from the bottom stops a moved item from landing on a
					// selected item that has not moved yet. For A,B,C,D with B and C selected, C
					// moves first (A,B,D,C) and then B (A,D,B,C).
					ListViewItem item = m_ColumnsSelectedColumnsListView.SelectedItems[i];
					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					int j = item.Index + 1;
					if (j <= m_ColumnsSelectedColumnsListView.Items.Count - 1)
					{
						m_ColumnsSelectedColumnsListView.Items.Remove(item);
						m_ColumnsSelectedColumnsListView.Items.Insert(j, item);
					}
					else
					{
						m_ColumnsSelectedColumnsListView.Items.Remove(item);
						m_ColumnsSelectedColumnsListView.Items.Insert(m_ColumnsSelectedColumnsListView.Items.Count - 1, item);
					}
					item.Selected = true;
				}

				// Now set all the display properties.
				for (int i = 0; i < m_ColumnsSelectedColumnsListView.Items.Count; i++)
				{
					DataGridViewColumn column = m_ColumnsSelectedColumnsListView.Items[i].Tag as DataGridViewColumn;
					// Same renumbering as in OnColumnsUp, so DisplayIndex always follows the list
					// order.
					column.DisplayIndex = i;
				}

				m_ColumnsSelectedColumnsListView.ResumeLayout();
			}
		}

		private void m_ColumnsAvailableColumnsListView_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo item = m_ColumnsAvailableColumnsListView.HitTest(e.X, e.Y);
			// A right-click on an unselected item makes it the only selection, so the context menu
			// acts on what was clicked; a right-click on empty space clears the selection, which
			// disables the menu items through SelectedIndexChanged.
			if (e.Button == MouseButtons.Right)
			{
				if (item.Item != null)
				{
					if (item.Item.Selected == false)
					{
						m_ColumnsAvailableColumnsListView.SelectedItems.Clear();
						item.Item.Selected = true;
					}
				}
				else
				{
					m_ColumnsAvailableColumnsListView.SelectedItems.Clear();
				}
			}
		}

		private void m_ColumnsSelectedColumnsListView_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo item = m_ColumnsSelectedColumnsListView.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Right)
			{
				if (item.Item != null)
				{
					if (item.Item.Selected == false)
					{
						m_ColumnsSelectedColumnsListView.SelectedItems.Clear();
						item.Item.Selected = true;
					}
				}
				else
				{
					m_ColumnsSelectedColumnsListView.SelectedItems.Clear();
				}
			}
		}

		private void m_ColumnsAvailableColumnsListView_SizeChanged(object sender, EventArgs e)
		{
			m_ColumnsAvailalbeColumnHeader.Width = m_ColumnsAvailableColumnsListView.Width - 15;
		}

		private void m_ColumnsSelectedColumnsListView_SizeChanged(object sender, EventArgs e)
		{
			m_ColumnsSelectedColumnHeader.Width = m_ColumnsSelectedColumnsListView.Width - 15;
		}

		private void m_SortingSelectedColumnsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same one-list-at-a-time rule as the Columns tab: selecting a column to add clears
			// the Sorted On selection.
			m_SortingSortedOnListView.SelectedItems.Clear();
			m_SortingAddButton.Enabled = m_SortingSelectedAddMenuItem.Enabled = m_SortingSelectedColumnsListView.SelectedItems.Count > 0;
		}

		private void m_SortingSortedOnListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_SortingSelectedColumnsListView.SelectedItems.Clear();
			// Remove and both direction commands share one rule: they are enabled whenever any
			// sorted column is selected.
			m_SortingRemoveButton.Enabled =
				m_SortingSortedOnRemoveMenuItem.Enabled =
				m_SortingAscButton.Enabled =
				m_SortingSortedOnSortAscMenuItem.Enabled =
				m_SortingDescButton.Enabled =
				m_SortingSortedOnSortDescMenuItem.Enabled = m_SortingSortedOnListView.SelectedItems.Count > 0;
			
			m_SortingSortedOnUpMenuItem.Enabled = m_SortingUpButton.Enabled = m_SortingDownButton.Enabled = m_SortingSortedOnDownMenuItem.Enabled = false;
			if (m_SortingSortedOnListView.SelectedItems.Count > 0)
			{
				foreach (ListViewItem item in m_SortingSortedOnListView.SelectedItems)
				{
					if (item.Index > 0)
					{
						m_SortingSortedOnUpMenuItem.Enabled = m_SortingUpButton.Enabled = true;
					}
					if (item.Index < m_SortingSortedOnListView.Items.Count - 1)
					{
						m_SortingDownButton.Enabled = m_SortingSortedOnDownMenuItem.Enabled = true;
					}

					if (m_SortingDownButton.Enabled == true && m_SortingUpButton.Enabled == true)
					{
						break;
					}
				}
			}
		}

		private void OnSortingUp(object sender, EventArgs e)
		{
			if (m_SortingSortedOnListView.SelectedItems.Count > 0)
			{
				m_SortingSortedOnListView.SuspendLayout();
				// Moves selected sort keys up one place. Only the list order changes here; OnOK
				// reads priority from that order, and m_SortColumns does not record it.
				foreach (ListViewItem item in m_SortingSortedOnListView.SelectedItems)
				{
					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					int i = item.Index - 1;
					if (i >= 0)
					{
						m_SortingSortedOnListView.Items.Remove(item);
						m_SortingSortedOnListView.Items.Insert(i, item);
					}
					else
					{
						m_SortingSortedOnListView.Items.Remove(item);
						m_SortingSortedOnListView.Items.Insert(0, item);
					}
					item.Selected = true;
				}
				m_SortingSortedOnListView.ResumeLayout();
			}
		}

		private void OnSortingDown(object sender, EventArgs e)
		{
			if (m_SortingSortedOnListView.SelectedItems.Count > 0)
			{
				m_SortingSortedOnListView.SuspendLayout();

				// Reverse walk for the same reason as OnColumnsDown; inserting at Items.Count
				// after removal places an item at the end.
				for (int count = m_SortingSortedOnListView.SelectedItems.Count - 1; count >= 0; count--)
				{
					ListViewItem item = m_SortingSortedOnListView.SelectedItems[count];
					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					int i = item.Index + 1;
					if (i < m_SortingSortedOnListView.Items.Count)
					{
						m_SortingSortedOnListView.Items.Remove(item);
						m_SortingSortedOnListView.Items.Insert(i, item);
					}
					else
					{
						m_SortingSortedOnListView.Items.Remove(item);
						m_SortingSortedOnListView.Items.Insert(m_SortingSortedOnListView.Items.Count, item);
					}
					item.Selected = true;
				}

				m_SortingSortedOnListView.ResumeLayout();
			}
		}

		private void OnSortingAscending(object sender, EventArgs e)
		{			
			m_SortingSortedOnListView.SuspendLayout();
			DataGridViewColumn column;
			foreach (SortedColumnsListViewItem c in m_SortingSortedOnListView.SelectedItems)
			{
				column = c.Tag as DataGridViewColumn;
				if (column != null)
				{
					// The dictionary and the visible direction text are updated together; OnOK
					// builds the sort from the text in SubItems[0].
					m_SortColumns[column.Name] = "ASC";
					c.SubItems[0].Text = "ASC";
				}
				// Reselects the item so the selection stays in place across repeated clicks.
				c.Selected = true;
			}
			m_SortingSortedOnListView.ResumeLayout();
		}

		private void OnSortingDescending(object sender, EventArgs e)
		{
			m_SortingSortedOnListView.SuspendLayout();
			DataGridViewColumn column;
			foreach (SortedColumnsListViewItem c in m_SortingSortedOnListView.SelectedItems)
			{
				column = c.Tag as DataGridViewColumn;
				if (column != null)
				{
					m_SortColumns[column.Name] = "DESC";
					c.SubItems[0].Text = "DESC";
				}
				c.Selected = true;
			}
			m_SortingSortedOnListView.ResumeLayout();
		}

		private void OnSortingAdd(object sender, EventArgs e)
		{
			if (m_SortingSelectedColumnsListView.SelectedItems.Count > 0)
			{
				m_SortingSortedOnListView.SuspendLayout();

				foreach (ListViewItem item in m_SortingSelectedColumnsListView.SelectedItems)
				{
					m_SortingSelectedColumnsListView.Items.Remove(item);
					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					// A newly added sort column always starts ascending and goes last, so it has
					// the lowest sort priority.
					m_SortingSortedOnListView.Items.Add(new SortedColumnsListViewItem("ASC", column));
					m_SortColumns[column.Name] = "ASC";
				}

				m_SortingSortedOnListView.ResumeLayout();
			}

		}

		private void OnSortingRemove(object sender, EventArgs e)
		{
			if (m_SortingSortedOnListView.SelectedItems.Count > 0)
			{
				m_SortingSelectedColumnsListView.SuspendLayout();

				foreach (ListViewItem item in m_SortingSortedOnListView.SelectedItems)
				{
					m_SortingSortedOnListView.Items.Remove(item);
					DataGridViewColumn column = item.Tag as DataGridViewColumn;
					// The column goes back to the list of columns that can be sorted, and its
					// direction is dropped from m_SortColumns.
					m_SortingSelectedColumnsListView.Items.Add(new ColumnsListViewItem(column));
					m_SortColumns.Remove(column.Name);
				}

				m_SortingSelectedColumnsListView.ResumeLayout();
			}
		}

		private void m_SortingSortedOnListView_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo item = m_SortingSortedOnListView.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Right)
			{
				if (item.Item != null)
				{
					if (item.Item.Selected == false)
					{
						m_SortingSortedOnListView.SelectedItems.Clear();
						item.Item.Selected = true;
					}
				}
				else
				{
					m_SortingSortedOnListView.SelectedItems.Clear();
				}
			}
		}

		private void m_SortingSelectedColumnsListView_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo item = m_SortingSelectedColumnsListView.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Right)
			{
				if (item.Item != null)
				{
					if (item.Item.Selected == false)
					{
						m_SortingSelectedColumnsListView.SelectedItems.Clear();
						item.Item.Selected = true;
					}
				}
				else
				{
					m_SortingSelectedColumnsListView.SelectedItems.Clear();
				}
			}
		}

		private void m_SortingSelectedColumnsListView_SizeChanged(object sender, EventArgs e)
		{
			m_SortingSelectedColumnsColumnHeader.Width = m_SortingSelectedColumnsListView.Width - 15;
		}

		private void m_SortingSortedOnListView_SizeChanged(object sender, EventArgs e)
		{
			m_SortingSortedOnColumnHeader.Width = m_SortingSortedOnListView.Width - 15;
		}

		private void m_FormattingColumnsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_FormattingColumnsListView.SelectedItems.Count > 0)
			{
				// The Formatting list allows only one selection, so the first selected item is the
				// column being edited; with no selection the ColumnControl is given null.
				m_ColumnControl.Column = m_FormattingColumnsListView.SelectedItems[0].Tag as DataGridViewColumn;
			}
			else
			{
				m_ColumnControl.Column = null;
			}
		}

		private void m_FormattingColumnsListView_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo item = m_FormattingColumnsListView.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Right)
			{
				if (item.Item != null)
				{
					// Unlike the other lists, the selection is not cleared first; with MultiSelect
					// off, selecting the clicked item replaces the old one.
					if (item.Item.Selected == false)
					{
						item.Item.Selected = true;
					}
				}
				else
				{
					m_FormattingColumnsListView.SelectedItems.Clear();
				}
			}
		}

		private void m_FormattingColumnsListView_SizeChanged(object sender, EventArgs e)
		{
			m_FormattingColumnsColumnHeader.Width = m_FormattingColumnsListView.Width - 15;
		}

		private void m_ColumnsSelectedColumnsListView_DragDrop(object sender, DragEventArgs e)
		{
		}

		private void m_ColumnsAvailableColumnsListView_DragLeave(object sender, EventArgs e)
		{
		}

		private void OnOK(object sender, EventArgs e)
		{
			// Only the sort is applied here; visibility and order changes reached the grid while
			// they were being made.
			if (m_BindingSource != null && m_BindingSource.SupportsSorting == true)
			{
				this.Cursor = Cursors.WaitCursor;

				string sort = string.Empty;
				DataGridViewColumn column;
				
				string dir = string.Empty;
				// Builds the sort string in Sorted On list order, e.g. items Name (ASC) and Age
				// (DESC) give "Name ASC,Age DESC".
				foreach (ListViewItem item in m_SortingSortedOnListView.Items)
				{
					column = item.Tag as DataGridViewColumn;
					if (column != null)
					{
						if (string.IsNullOrEmpty(sort) == false)
						{
							sort += ",";
						}
						sort += column.Name;

						// Needed to handle sort direction changes.
						if (item.SubItems[0] != null)
						{
							dir = item.SubItems[0].Text;
							// The comparison ignores case, and any text other than "DESC" is
							// written as ASC.
							if (dir.ToUpper() == "DESC")
							{
								sort += " DESC";
							}
							else
							{
								sort += " ASC";
							}
						}
					}
				}

				// An empty string is never assigned, so when the Sorted On list is empty
				// BindingSource.Sort keeps its previous value.
				if (string.IsNullOrEmpty(sort) == false)
				{
					m_BindingSource.Sort = sort;
				}

				this.Cursor = Cursors.Default;
			}
		}
	}
}
