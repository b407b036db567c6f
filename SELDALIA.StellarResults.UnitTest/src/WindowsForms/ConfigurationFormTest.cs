/*
 * Drives a ConfigurationForm through its named child controls. Provider pages, each its own tree
 * node, are added with AddPage or Register, and the form is shown. The tests then select nodes and
 * click OK, and check the node order, which page the panel holds, each page's commit count and the
 * dialog result. The assertions expect Display and Extra as the first two top-level nodes, even
 * though Network was registered before Display.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class ConfigurationFormTest
	{
		/// <summary>
		/// A settings page, its own node, that counts its commits and can refuse its settings.
		/// </summary>
		private class Provider : PropertyPage, IPropertyProvider, IPropertyPageValidator
		{
			/// <summary>
			/// Counts CommitChanges calls: one OK click should make it 1, and a page stopped by
			/// validation stays at 0.
			/// </summary>
			public int Commits;
			/// <summary>
			/// Returned by PropertySettingsValid; setting it to false makes this page refuse its
			/// settings.
			/// </summary>
			public bool Valid = true;
			private readonly List<IPropertyProvider> m_Children = new List<IPropertyProvider>();

			public Provider(string name, params Provider[] children)
			{
				Text = name;
				m_Children.AddRange(children);
			}

			/// <summary>
			/// Implemented explicitly, so the node name is the page's Text as set in the
			/// constructor.
			/// </summary>
			string IPropertyProvider.Name { get { return Text; } }
			public Image Image { get { return null; } }
			public IEnumerable<IPropertyProvider> Children { get { return m_Children; } }
			/// <summary>
			/// The provider is its own page, which is why the tests compare the panel's shown
			/// control with the provider itself.
			/// </summary>
			public PropertyPage Page { get { return this; } }
			public void CommitChanges() { Commits++; }
			public bool PropertySettingsValid() { return Valid; }
		}

		private static TreeView Tree(Form form)
		{
			return (TreeView)form.Controls["m_TreeView"];
		}

		[Test()]
		public void OkCommitsEveryPageAndSelectingANodeShowsItsPage()
		{
			Provider child = new Provider("Colours");
			Provider display = new Provider("Display", child);
			Provider network = new Provider("Network");
			Provider added = new Provider("Extra");
			using (ConfigurationForm form = new ConfigurationForm())
			{
				form.AddPage(added);
				form.Register(network);
				form.Register(display);
				form.Show();

				TreeView tree = Tree(form);
				Assert.AreEqual("Display", tree.Nodes[0].Text);
				Assert.AreEqual("Colours", tree.Nodes[0].Nodes[0].Text);
				// Selecting a node puts that node's page into m_Panel as its first control.
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Assert.AreSame(child.Page, form.Controls["m_Panel"].Controls[0]);
				Assert.AreEqual("Extra", tree.Nodes[1].Text);
				tree.SelectedNode = tree.Nodes[1];
				Assert.AreSame(added, form.Controls["m_Panel"].Controls[0]);

				((Button)form.Controls["_ButtonOk"]).PerformClick();
				// Each of the four pages is committed once: the registered ones, the nested child
				// and the page given to AddPage.
				Assert.AreEqual(1, display.Commits);
				Assert.AreEqual(1, child.Commits);
				Assert.AreEqual(1, added.Commits);
				Assert.AreEqual(1, network.Commits);
				Assert.AreEqual(DialogResult.OK, form.DialogResult);
			}
		}

		[Test()]
		public void AnInvalidPageStopsTheCommitAndIsSelected()
		{
			Provider display = new Provider("Display");
			Provider proxy = new Provider("Proxy");
			Provider network = new Provider("Network", proxy);
			// The invalid page sits one level down, under Network.
			proxy.Valid = false;
			using (ConfigurationForm form = new ConfigurationForm())
			{
				form.Register(display);
				form.Register(network);
				form.Show();

				((Button)form.Controls["_ButtonOk"]).PerformClick();
				// Display still commits, while the invalid Proxy does not; the form stays open
				// with DialogResult None and Proxy's node selected.
				Assert.AreEqual(1, display.Commits);
				Assert.AreEqual(0, proxy.Commits);
				Assert.AreSame(proxy, Tree(form).SelectedNode.Tag);
				Assert.AreEqual(DialogResult.None, form.DialogResult);
			}
		}
	}
}
