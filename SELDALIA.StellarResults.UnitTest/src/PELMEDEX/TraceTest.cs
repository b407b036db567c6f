/*
 * Checks that the library's Trace calls produce LogEntry objects that reach
 * RecordingTraceListener's static Entries list. That list is shared by every test in the process,
 * so the first test finds its own entry by identity and the second counts only what was added
 * after it began.
 */
using System.Collections.Generic;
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
			Assert.AreEqual(new string[] { "Db" }, entry.Categories);
			Assert.AreEqual(TraceEventType.Error, entry.Severity);
		}

		/// <summary>
		/// MethodTrace names the method that creates it and writes Start then Stop.
		/// </summary>
		[Test()]
		public void MethodTraceNamesItsCaller()
		{
			// Noting the count first lets GetRange below take just the entries this using block
			// produced, whatever other tests logged before.
			int start = RecordingTraceListener.Entries.Count;
			using (MethodTrace trace = new MethodTrace())
			{
			}
			List<LogEntry> entries = RecordingTraceListener.Entries.GetRange(start, RecordingTraceListener.Entries.Count - start);

			Assert.AreEqual(2, entries.Count);
			Assert.AreEqual("TraceTest.MethodTraceNamesItsCaller", entries[0].Message);
			Assert.AreEqual(TraceEventType.Start, entries[0].Severity);
			Assert.AreEqual(TraceEventType.Stop, entries[1].Severity);
		}
	}
}
