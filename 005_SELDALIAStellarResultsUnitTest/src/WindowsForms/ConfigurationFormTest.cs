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
		/// A settings node that counts its commits and can refuse its settings.
		/// </summary>
		private class Provider : IPropertyProvider, IPropertyPageValidator
		{
			public int Commits;
			public bool Valid = true;
			private readonly string m_Name;
			private readonly PropertyPage m_Page = new PropertyPage();
			private readonly List<IPropertyProvider> m_Children = new List<IPropertyProvider>();

			public Provider(string name, params Provider[] children)
			{
				m_Name = name;
				m_Children.AddRange(children);
			}

			public string Name { get { return m_Name; } }
			public Image Image { get { return null; } }
			public IEnumerable<IPropertyProvider> Children { get { return m_Children; } }
			public PropertyPage Page { get { return m_Page; } }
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
			using (ConfigurationForm form = new ConfigurationForm())
			{
				form.Register(network);
				form.Register(display);
				form.Show();

				TreeView tree = Tree(form);
				Assert.AreEqual("Display", tree.Nodes[0].Text);
				Assert.AreEqual("Colours", tree.Nodes[0].Nodes[0].Text);
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Assert.AreSame(child.Page, form.Controls["m_Panel"].Controls[0]);

				((Button)form.Controls["_ButtonOk"]).PerformClick();
				Assert.AreEqual(1, display.Commits);
				Assert.AreEqual(1, network.Commits);
				Assert.AreEqual(DialogResult.OK, form.DialogResult);
			}
		}

		[Test()]
		public void AnInvalidPageStopsTheCommitAndIsSelected()
		{
			Provider display = new Provider("Display");
			Provider network = new Provider("Network");
			network.Valid = false;
			using (ConfigurationForm form = new ConfigurationForm())
			{
				form.Register(display);
				form.Register(network);
				form.Show();

				((Button)form.Controls["_ButtonOk"]).PerformClick();
				Assert.AreEqual(1, display.Commits);
				Assert.AreEqual(0, network.Commits);
				Assert.AreSame(network, Tree(form).SelectedNode.Tag);
				Assert.AreEqual(DialogResult.None, form.DialogResult);
			}
		}
	}
}
