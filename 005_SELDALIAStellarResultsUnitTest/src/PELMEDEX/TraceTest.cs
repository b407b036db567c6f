using System.Diagnostics;
using NUnit.Framework;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using PELMEDEX.Logging;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class TraceTest
	{
		[Test()]
		public void TraceErrorReachesConfiguredListener()
		{
			LogEntry entry = PELMEDEX.Logging.Trace.TraceError("Db", "Failed {0}", 7);
			Assert.IsTrue(RecordingTraceListener.Entries.Contains(entry));
			Assert.AreEqual("Failed 7", entry.Message);
			Assert.AreEqual(TraceEventType.Error, entry.Severity);
			Assert.AreEqual("unit", RecordingTraceListener.Label);
		}
	}
}
