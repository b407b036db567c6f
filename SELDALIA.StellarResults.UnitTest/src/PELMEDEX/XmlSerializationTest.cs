using NUnit.Framework;
using PELMEDEX.Reflection.InterfacePluginModel;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class XmlSerializationTest
	{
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
