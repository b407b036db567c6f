using System.ComponentModel;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.ThirdParty.ActionList;
using Action = PELMEDEX.ThirdParty.ActionList.Action;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class ActionListTest
	{
		/// <summary>
		/// A menu item bound the way MainForm binds its File menu: clicking it raises Execute
		/// while the action is enabled, and the item follows the action's text and state.
		/// </summary>
		[Test()]
		public void BoundMenuItemExecutesAndFollowsTheAction()
		{
			using (Container components = new Container())
			{
				ActionList actionList = new ActionList(components);
				Action action = new Action(components);
				ToolStripMenuItem item = new ToolStripMenuItem();
				actionList.SetAction(item, action);
				actionList.Actions.AddRange(new Action[] { action });
				action.Text = "&Open...";
				int executed = 0;
				action.Execute += delegate { executed++; };

				item.PerformClick();
				Assert.AreEqual(1, executed);
				Assert.AreEqual("&Open...", item.Text);

				action.Enabled = false;
				Assert.IsFalse(item.Enabled);
				item.PerformClick();
				Assert.AreEqual(1, executed);
			}
		}
	}
}
