using System;
using NUnit.Framework;
using PELMEDEX.Collections;
using PELMEDEX.Reflection.InterfacePluginModel;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class XmlSerializationTest
	{
		/// <summary>
		/// A class that derives from XmlSerializationBase comes back from its XML text with its
		/// values, as the persistence provider stores state.
		/// </summary>
		[Test()]
		public void SaveToStringAndLoadFromString()
		{
			Plugin plugin = new Plugin("plugins/a.dll", "first");
			plugin.Instances.Add("instance");

			Plugin loaded = (Plugin) XmlSerializationBase.LoadFromString(plugin.SaveToString(), typeof(Plugin));

			Assert.AreEqual("plugins/a.dll", loaded.AssemblyPath);
			Assert.AreEqual("first", loaded.ID);
			Assert.AreEqual("instance", loaded.Instances[0]);
		}

		[Test()]
		public void NotifyingListRaisesModified()
		{
			NotifyingList<string> list = new NotifyingList<string>();
			int modified = 0;
			list.Modified += delegate(object sender, EventArgs e) { modified++; };

			list.Add("a");
			list.Add("b");
			list[0] = "c";
			list.Remove("b");
			list.Clear();

			Assert.AreEqual(5, modified);
		}

		/// <summary>
		/// A string ID binds Find(string) and a plugin binds Remove(object): both still reach the
		/// plugin.
		/// </summary>
		[Test()]
		public void PluginCollectionFindAndRemove()
		{
			PluginCollection plugins = new PluginCollection();
			Plugin first = new Plugin("a.dll", "first");
			Plugin second = new Plugin("b.dll", "second");
			plugins.Add(first);
			plugins.Add(second);

			Assert.AreSame(second, plugins.Find("second"));
			Assert.AreSame(first, plugins.Find("a.dll"));
			Assert.IsNull(plugins.Find("c.dll"));

			Assert.IsTrue(plugins.Remove(first));
			Assert.IsFalse(plugins.Remove((object) "first"));
			Assert.AreEqual(1, plugins.Count);
		}
	}
}
