using System;
using System.IO;
using NUnit.Framework;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// Before any test traces, points Mono's registry at a folder of its own, so that the
	/// configured native trace listener writes its log key there and not to the machine's
	/// registry; removes that folder and the trace logs after the run.
	/// </summary>
	[SetUpFixture()]
	public class MachineStateSetUp
	{
		public static readonly string Folder = Path.Combine(Path.GetTempPath(), "UnitTest-" + Guid.NewGuid().ToString("N"));

		[OneTimeSetUp()]
		public void RedirectRegistry()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
		}

		[OneTimeTearDown()]
		public void RemoveFolders()
		{
			if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
			if (Directory.Exists("I3TraceLogs")) Directory.Delete("I3TraceLogs", true);
		}
	}
}
