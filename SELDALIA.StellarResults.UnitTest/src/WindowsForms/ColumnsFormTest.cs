/*
 * Tests ColumnsForm against a DataGridView bound through a BindingSource to a two-row DataTable
 * and shown on a host form. Each test opens the dialog over that grid and reaches its private
 * lists, buttons and tab control by reflection. Before using a control it switches to the tab that
 * holds it, as a user would. The checks read the grid's columns and the source's Sort string
 * afterwards. SetUp builds a fresh grid and source for every test, and TearDown closes and
 * disposes the host.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.FilterDataGridView;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class ColumnsFormTest
	{
		private Form m_Host;
		private DataGridView m_Grid;
		private BindingSource m_Source;

		[SetUp()]
		public void ShowGrid()
		{
			DataTable stars = new DataTable();
			stars.Columns.Add("Name");
			stars.Columns.Add("Magnitude", typeof(double));
			stars.Columns.Add("Distance", typeof(double));
			stars.Rows.Add("Vega", 0.03, 25.0);
			stars.Rows.Add("Sirius", -1.46, 8.6);
			m_Source = new BindingSource(stars, null);
			// Sorting by magnitude descending puts Vega (0.03) before Sirius (-1.46), so a later
			// switch to ascending shows in which row comes first.
			m_Source.Sort = "Magnitude DESC";
			m_Host = new Form();
			m_Grid = new DataGridView();
			m_Host.Controls.Add(m_Grid);
			m_Grid.DataSource = m_Source;
			m_Host.Show();
			// Hiding Distance makes it the one column the dialog should list as available.
			m_Grid.Columns["Distance"].Visible = false;
		}

		[TearDown()]
		public void CloseGrid()
		{
			m_Host.Close();
			m_Host.Dispose();
		}

		private static T Field<T>(ColumnsForm form, string name)
		{
			// GetField returns null for an unknown name, and the GetValue call on it then throws,
			// so a misspelt field name fails the test at once.
			return (T)typeof(ColumnsForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>
		/// Brings up the tab that holds the control, as the user would before using it.
		/// </summary>
		private static T OnItsTab<T>(ColumnsForm form, string name) where T : Control
		{
			T control = Field<T>(form, name);
			Control page = control;
			// Climbs the parent chain until it reaches a TabPage. A control on no tab page would
			// climb past the form to null and throw.
			while (!(page is TabPage))
			{
				page = page.Parent;
			}
			Field<TabControl>(form, "m_TabControl").SelectedTab = (TabPage)page;
			// DoEvents lets the tab switch be processed before the control is used.
			Application.DoEvents();
			return control;
		}

		/// <summary>
		/// Selects the named column in one of the dialog's lists, and only it.
		/// </summary>
		private static void Select(ColumnsForm form, string list, string column)
		{
			ListView view = OnItsTab<ListView>(form, list);
			foreach (ListViewItem item in view.Items)
			{
				// An item matches on its own text or on its second column's text, so lists that
				// show the column name in either place still match. Every other item is
				// deselected.
				item.Selected = item.Text == column || (item.SubItems.Count > 1 && item.SubItems[1].Text == column);
			}
		}

		private static void Click(ColumnsForm form, string button)
		{
			Button control = Field<Button>(form, button);
			// Buttons whose parent is the form itself lie on no tab, so OnItsTab would climb past
			// the form to null. These are clicked directly.
			if (control.Parent is Form)
			{
				control.PerformClick();
			}
			else
			{
				OnItsTab<Button>(form, button).PerformClick();
			}
		}

		[Test()]
		public void ChoicesAreAppliedToTheGrid()
		{
			using (ColumnsForm form = new ColumnsForm(m_Grid))
			{
				form.Show(m_Host);
				Assert.AreEqual(1, Field<ListView>(form, "m_ColumnsAvailableColumnsListView").Items.Count);

				Select(form, "m_ColumnsAvailableColumnsListView", "Distance");
				Click(form, "m_ColumnsAddButton");
				Assert.IsTrue(m_Grid.Columns["Distance"].Visible);

				Select(form, "m_SortingSelectedColumnsListView", "Name");
				Click(form, "m_SortingAddButton");
				Select(form, "m_SortingSortedOnListView", "Magnitude");
				Click(form, "m_SortingAscButton");
				Click(form, "m_OKButton");
				// Switching Magnitude to ascending and appending Name gives "Magnitude ASC,Name
				// ASC", so Sirius (-1.46) now sorts first.
				Assert.AreEqual("Magnitude ASC,Name ASC", m_Source.Sort);
				Assert.AreEqual("Sirius", ((DataRowView)m_Source[0])["Name"]);
				form.Close();
			}
		}

		[Test()]
		public void ASortOnSeveralColumnsIsListedWhole()
		{
			// With two sort keys already on the source, the dialog must list both of them on the
			// sorting tab.
			m_Source.Sort = "Magnitude DESC, Name ASC";
			using (ColumnsForm form = new ColumnsForm(m_Grid))
			{
				form.Show(m_Host);
				Assert.AreEqual(2, Field<ListView>(form, "m_SortingSortedOnListView").Items.Count);
				form.Close();
			}
		}

		[Test()]
		public void HidingAndMovingColumnsChangesTheGridAtOnce()
		{
			using (ColumnsForm form = new ColumnsForm(m_Grid))
			{
				form.Show(m_Host);
				Select(form, "m_ColumnsSelectedColumnsListView", "Magnitude");
				Click(form, "m_ColumnsUpButton");
				// (Mono's DataGridView keeps its own column order, so only the list is checked.)
				Assert.AreEqual("Magnitude", Field<ListView>(form, "m_ColumnsSelectedColumnsListView").Items[0].Text);

				// A hidden column leaves the sort, which then keeps its old order on OK.
				Click(form, "m_ColumnsRemoveButton");
				Assert.IsFalse(m_Grid.Columns["Magnitude"].Visible);
				Assert.AreEqual(0, Field<ListView>(form, "m_SortingSortedOnListView").Items.Count);
				Click(form, "m_OKButton");
				Assert.AreEqual("Magnitude DESC", m_Source.Sort);
				form.Close();
			}
		}

		[Test()]
		public void WithoutSortableSourceThereIsNoSortingTab()
		{
			using (DataGridView grid = new DataGridView())
			{
				grid.Columns.Add("Name", "Name");
				using (ColumnsForm form = new ColumnsForm(grid))
				{
					TabControl tabs = Field<TabControl>(form, "m_TabControl");
					// A grid with no BindingSource behind it gets no sorting page, and two pages
					// remain.
					Assert.IsFalse(tabs.TabPages.Contains(Field<TabPage>(form, "m_SortingTabPage")));
					Assert.AreEqual(2, tabs.TabPages.Count);
				}
			}
		}

		[Test()]
		public void FormattingEditsTheSelectedColumn()
		{
			m_Grid.Columns["Magnitude"].DefaultCellStyle.Format = "N1";
			using (ColumnsForm form = new ColumnsForm(m_Grid))
			{
				form.Show(m_Host);
				Select(form, "m_FormattingColumnsListView", "Magnitude");
				ColumnControl control = Field<ColumnControl>(form, "m_ColumnControl");
				Assert.AreSame(m_Grid.Columns["Magnitude"], control.Column);
				// Selecting the column leaves its format and alignment as they were.
				Assert.AreEqual("N1", m_Grid.Columns["Magnitude"].DefaultCellStyle.Format);
				// NotSet is the default alignment, so selecting the column must not write an
				// alignment into its style.
				Assert.AreEqual(DataGridViewContentAlignment.NotSet, m_Grid.Columns["Magnitude"].DefaultCellStyle.Alignment);
				((TextBox)typeof(ColumnControl).GetField("m_TextTextBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control)).Text = "Mag";
				Assert.AreEqual("Mag", m_Grid.Columns["Magnitude"].HeaderText);

				// The width box takes digits only.
				TextBox width = (TextBox)typeof(ColumnControl).GetField("m_WidthRestrictedTextBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
				// OnKeyPress is protected, so it is invoked by reflection to run the box's key
				// filtering without a real keystroke.
				MethodInfo press = typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
				KeyPressEventArgs letter = new KeyPressEventArgs('x');
				KeyPressEventArgs digit = new KeyPressEventArgs('7');
				press.Invoke(width, new object[] { letter });
				press.Invoke(width, new object[] { digit });
				// Handled set to true means the box rejected the letter, while the digit is let
				// through.
				Assert.IsTrue(letter.Handled);
				Assert.IsFalse(digit.Handled);
				width.Text = "150";
				// Setting the text alone changes the column width, with no OK click needed.
				Assert.AreEqual(150, m_Grid.Columns["Magnitude"].Width);
				form.Close();
			}
		}
	}
}
