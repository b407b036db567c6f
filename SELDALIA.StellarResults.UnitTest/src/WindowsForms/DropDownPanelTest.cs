/*
 * Tests collapsing and expanding a DropDownPanel on a shown form, and the range check on
 * HeaderHeight. SwitchAndWait flips the panel's status, then pumps the message loop until
 * StatusChanged delivers its arguments, because the test does not take the switch as finished when
 * SwitchStatus returns. If no event comes within ten seconds, the helper fails the test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class DropDownPanelTest
	{
		/// <summary>
		/// Switches the panel and pumps messages until its StatusChanged event reports the result.
		/// </summary>
		private static DropDownPanelEventArgs SwitchAndWait(DropDownPanel panel)
		{
			DropDownPanelEventArgs result = null;
			// The handler stores the event arguments; a null result means the event has not been
			// raised yet.
			EventHandler<DropDownPanelEventArgs> handler = (s, e) => result = e;
			panel.StatusChanged += handler;
			panel.SwitchStatus();
			// The ten-second limit stops a missing event from hanging the test; the assertion
			// below then reports it.
			DateTime end = DateTime.Now.AddSeconds(10);
			while (result == null && DateTime.Now < end)
			{
				Application.DoEvents();
			}
			// The handler is removed so that a later switch is not caught by it.
			panel.StatusChanged -= handler;
			Assert.IsNotNull(result, "StatusChanged was not raised");
			return result;
		}

		[Test()]
		public void CollapsesToItsHeaderAndExpandsBack()
		{
			using (Form form = new Form())
			{
				DropDownPanel panel = new DropDownPanel();
				panel.Name = "details";
				Label label = new Label();
				label.Location = new Point(10, 50);
				panel.Controls.Add(label);
				form.Controls.Add(panel);
				form.Show();
				Assert.AreEqual("DropDownPanel", panel.HeaderText);
				int fullHeight = panel.Height;
				int labelY = label.Location.Y;

				DropDownPanelEventArgs collapsed = SwitchAndWait(panel);
				Assert.IsFalse(collapsed.Expanded);
				Assert.AreEqual("details", collapsed.Name);
				// Collapsed, the height drops to HeaderHeight and the content shifts up by the
				// lost height. For example, with a full height of 100 and a header of 20, the
				// label at Y 50 ends at 50 - 100 + 20 = -30.
				Assert.AreEqual(panel.HeaderHeight, panel.Height);
				// The content moves up out of sight with the collapse.
				Assert.AreEqual(labelY - fullHeight + panel.HeaderHeight, label.Location.Y);

				DropDownPanelEventArgs expanded = SwitchAndWait(panel);
				Assert.IsTrue(expanded.Expanded);
				Assert.AreEqual(fullHeight, panel.Height);
				Assert.AreEqual(labelY, label.Location.Y);
				form.Close();
			}
		}

		[Test()]
		public void HeaderHeightOutsideItsRangeIsRefused()
		{
			using (DropDownPanel panel = new DropDownPanel())
			{
				// Both 15 and 49 throw while 48 is taken, so 48 is the top of the allowed range.
				Assert.Throws<ArgumentException>(() => panel.HeaderHeight = 15);
				Assert.Throws<ArgumentException>(() => panel.HeaderHeight = 49);
				panel.HeaderHeight = 48;
				Assert.AreEqual(48, panel.HeaderHeight);
			}
		}
	}
}
