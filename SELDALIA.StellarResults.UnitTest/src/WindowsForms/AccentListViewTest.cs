using System;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.AccentListViewControl;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class AccentListViewTest
	{
		/// <summary>
		/// Lets the list paint what it has asked to, then clicks it through its own handler at the
		/// middle of the given row (rows count the open item's subitems too).
		/// </summary>
		private static void ClickRow(AccentListView view, int row)
		{
			Panel content = (Panel)typeof(AccentListView).GetField("pnlContent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
			Application.DoEvents();
			MethodInfo click = typeof(AccentListView).GetMethod("pnlContent_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
			click.Invoke(view, new object[] { content, new MouseEventArgs(MouseButtons.Left, 1, 30, row * view.ItemHeight + view.ItemHeight / 2, 0) });
		}

		[Test()]
		public void ClickingItemsSelectsThemAndRaisesTheEvent()
		{
			using (Form form = new Form())
			{
				AccentListView view = new AccentListView();
				AccentListViewItem mauna = view.Items.Add(new AccentListViewItem("Mauna Kea", new string[] { "Keck I", "Keck II" }));
				AccentListViewItem silla = view.Items.Add("La Silla");
				form.Controls.Add(view);
				form.Show();
				int raised = 0;
				view.SelectedItemChanged += (s, e) => raised++;

				// An item added after the list is shown is drawn and can be clicked (row 4, below
				// Mauna Kea's subitems, as the first item paints open).
				Application.DoEvents();
				AccentListViewItem paranal = view.Items.Add("Paranal");
				ClickRow(view, 4);
				Assert.AreSame(paranal, view.Items.SelectedItem);

				// The first item opens with its first subitem selected.
				ClickRow(view, 0);
				Assert.AreSame(mauna, view.Items.SelectedItem);
				Assert.IsTrue(view.IsSubItemSelected);
				Assert.AreEqual("Keck I", mauna.SubItems.SelectedItem.Text);

				// Rows 1 and 2 are its subitems, row 3 is La Silla.
				ClickRow(view, 3);
				Assert.AreSame(silla, view.Items.SelectedItem);
				Assert.IsTrue(silla.Selected);
				Assert.IsFalse(mauna.Selected);
				Assert.IsFalse(view.IsSubItemSelected);
				Assert.Greater(raised, 1);

				// Mauna Kea closed again: reopen it and pick its second subitem.
				ClickRow(view, 0);
				ClickRow(view, 2);
				Assert.AreSame(mauna, view.Items.SelectedItem);
				Assert.AreEqual("Keck II", mauna.SubItems.SelectedItem.Text);
				Assert.IsTrue(view.IsSubItemSelected);

				// Removing the selected La Silla does not pass the selection to Paranal, which moves into its place.
				ClickRow(view, 3);
				view.Items.Remove(silla);
				Assert.AreNotSame(paranal, view.Items.SelectedItem);
				form.Close();
			}
		}

		[Test()]
		public void RemovingRenumbersAndUniqueNamesSkipTakenOnes()
		{
			using (AccentListView view = new AccentListView())
			{
				AccentListViewItem first = view.Items.Add("A");
				AccentListViewItem second = view.Items.Add("B");
				AccentListViewItem third = view.Items.Add("C");
				// Selecting another item clears the first, which was selected on adding.
				view.Items.SelectedItem = second;
				Assert.IsFalse(first.Selected);
				third.Name = "AccentListViewItem4";
				Assert.AreEqual("AccentListViewItem5", view.GetUniqueName());

				view.Items.Remove(first);
				Assert.AreEqual(0, second.Index);
				Assert.AreEqual(1, third.Index);
				Assert.IsNull(first.Parent);
				Assert.AreEqual("AccentListViewItem3", view.GetUniqueName());

				// An item put in place through the indexer takes that place and reports its selection.
				AccentListViewItem replacement = new AccentListViewItem("D", new string[] { "D1" });
				view.Items[1] = replacement;
				Assert.AreEqual(1, replacement.Index);
				Assert.AreSame(view, replacement.Parent);
				replacement.SubItems[0].Selected = true;
				Assert.AreSame(replacement, view.Items.SelectedItem);
			}
		}

		[Test()]
		public void SubItemSelectionFollowsRemovalsClearAndReplacement()
		{
			AccentListViewSubItemCollection subItems = new AccentListViewItem("Mauna Kea", new string[] { "Keck I", "Keck II", "Subaru" }).SubItems;
			subItems[2].Selected = true;
			subItems.RemoveAt(0);
			Assert.AreEqual("Subaru", subItems.SelectedItem.Text);
			subItems.Remove(subItems[1]);
			Assert.IsNull(subItems.SelectedItem);

			subItems[0].Selected = true;
			subItems.Clear();
			Assert.IsNull(subItems.SelectedItem);

			subItems.Add("Keck I");
			AccentListViewSubItem gemini = new AccentListViewSubItem("Gemini");
			subItems[0] = gemini;
			gemini.Selected = true;
			Assert.AreSame(gemini, subItems.SelectedItem);
		}
	}
}
