using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;
using PELMEDEX.Diagnostics;
using PELMEDEX.Reflection.InterfacePluginModel;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// The interface of the plugins that PluginManager finds in the tests' own folder.
	/// </summary>
	public interface IUnitTestPlugin { }

	public class UnitTestPlugin : IUnitTestPlugin { }

	[TestFixture()]
	public class ServicesTest
	{
		/// <summary>
		/// The App.config's I3TraceLibListener sets up the log folder in the registry and hands
		/// each entry to the native trace library once per category, an empty category under the
		/// default one.
		/// </summary>
		[Test()]
		public void TraceLinesReachNativeLog()
		{
			string message = "Located " + Guid.NewGuid();
			PELMEDEX.Logging.Trace.TraceWarning(new string[] { "Rendezvous", "" }, message);

			string log = File.ReadAllText(Path.Combine("I3TraceLogs", "UnitTest_" + Process.GetCurrentProcess().Id + ".log"));
			StringAssert.Contains(" Rendezvous 40 warning " + message + "\n", log);
			StringAssert.Contains(" " + PELMEDEX.Logging.Trace.DefaultCategory + " 40 warning " + message + "\n", log);
		}

		[Test()]
		public void PluginFoundInApplicationFolderAndRemoved()
		{
			PluginManager manager = new PluginManager(typeof(IUnitTestPlugin));
			manager.FindPlugins();

			Plugin plugin = manager.Plugins.Find(typeof(UnitTestPlugin).Assembly.Location);
			Assert.IsInstanceOf<UnitTestPlugin>(plugin.Instances[0]);
			Assert.AreEqual(1, manager.Plugins.Count);

			plugin.ID = 7;
			Assert.IsTrue(manager.Plugins.Remove(7));
			Assert.AreEqual(0, manager.Plugins.Count);
		}

		[Test()]
		public void EventWrittenToEventLog()
		{
			string folder = Path.Combine(MachineStateSetUp.Folder, "eventlog");
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
			try
			{
				string message = "Simulation stopped " + Guid.NewGuid();
				EventLogUtilities.WriteEvent("SELDALIA.UnitTest", message, EventLogEntryType.Warning);

				EventLogEntry found = null;
				foreach (EventLogEntry entry in new EventLog("Application").Entries)
				{
					if (entry.Message == message) found = entry;
				}
				Assert.AreEqual("SELDALIA.UnitTest", found.Source);
				Assert.AreEqual(EventLogEntryType.Warning, found.EntryType);
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
			}
		}
	}
}
