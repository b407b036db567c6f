using System.ComponentModel;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.ComponentModel.RecentItems;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class RecentItemsToolStripMenuItemTest
	{
		/// <summary>
		/// The recent menu as MainForm joins it: it lists the manager's items of its type, the
		/// most recent first, follows later additions, and clicking one raises RecentItemSelected
		/// with that item.
		/// </summary>
		[Test()]
		public void SelectingAnItemRaisesTheEventWithIt()
		{
			using (Container components = new Container())
			{
				RecentItemManager manager = new RecentItemManager();
				manager.Add(typeof(Form), "first.sim", "first.sim");
				RecentItemsToolStripMenuItem menuItem = new RecentItemsToolStripMenuItem(components, "Recent");
				menuItem.RecentItemsTypeName = typeof(Form).FullName;
				menuItem.RecentItemManager = manager;
				RecentItem selected = null;
				menuItem.RecentItemSelected += delegate(object sender, PELMEDEX.EventArgs<RecentItem> e) { selected = e.Data; };

				manager.Add(typeof(Form), "second.sim", "second.sim");
				manager.Add(typeof(Control), "other", "other");
				Assert.AreEqual(2, menuItem.DropDownItems.Count);
				Assert.AreEqual("second.sim", menuItem.DropDownItems[0].Text);

				menuItem.DropDownItems[1].PerformClick();
				Assert.AreEqual("first.sim", selected.ID);
			}
		}
	}
}
