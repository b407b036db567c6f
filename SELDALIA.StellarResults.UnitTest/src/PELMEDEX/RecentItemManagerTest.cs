using System.IO;
using NUnit.Framework;
using PELMEDEX.ComponentModel.RecentItems;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class RecentItemManagerTest
	{
		/// <summary>
		/// Opening a file again puts it first without a second entry, and the list survives a
		/// save and load as the client does it.
		/// </summary>
		[Test()]
		public void AddSaveLoad()
		{
			RecentItemManager manager = new RecentItemManager();
			manager.Add(typeof(FileInfo), "/a.xml", "a");
			manager.Add(typeof(FileInfo), "/b.xml", "b");
			manager.Add(typeof(DirectoryInfo), "/a.xml", "a");
			manager.Add(typeof(FileInfo), "/a.xml", "a");

			string fileName = Path.GetTempFileName();
			try
			{
				manager.Save(fileName);
				RecentItemManager loaded = XmlSerializationBase.Load<RecentItemManager>(fileName);

				Assert.AreEqual(3, loaded.Items.Count);
				Assert.AreEqual("/a.xml", loaded.Items[0].ID);
				Assert.AreEqual(typeof(FileInfo).FullName, loaded.Items[0].TypeName);
				Assert.AreEqual(typeof(DirectoryInfo).FullName, loaded.Items[1].TypeName);
				Assert.AreEqual("b", loaded.Items[2].Name);
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}
