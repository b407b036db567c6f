using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// The trace listener the tests' App.config names: keeps each entry it receives.
	/// </summary>
	public class RecordingTraceListener : CustomTraceListener
	{
		public static readonly List<LogEntry> Entries = new List<LogEntry>();

		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
		{
			Entries.Add((LogEntry) data);
		}

		public override void Write(string message) { }

		public override void WriteLine(string message) { }
	}
}
