using System.Diagnostics;
using System.IO;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class TraceTopicTest
	{
		[Test()]
		public void TopicWritesMessagesAtOrAboveItsLevel()
		{
			StringWriter output = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(output);
			Trace.Listeners.Add(listener);
			TracerHelper.TopicLevels.Set("PELMEDEXWindowsForms", I3Trace.TraceLevel_Warning);
			try
			{
				TracePELMEDEXWindowsFormsTopic topic = TraceTopics.PELMEDEXWindowsForms;
				topic.warning("Swap {} of {} failed", 2, 3);
				topic.error("Swap failed");
				topic.note("Not written");
				using (topic.scope())
				{
				}
				Assert.IsTrue(topic.should_trace(I3Trace.TraceLevel_Error));
				Assert.IsFalse(topic.should_trace(I3Trace.TraceLevel_Status));
			}
			finally
			{
				TracerHelper.TopicLevels.Set("PELMEDEXWindowsForms", I3Trace.TraceLevel_Status);
				Trace.Listeners.Remove(listener);
			}
			string text = output.ToString();
			StringAssert.Contains("PELMEDEXWindowsForms Warning: Swap 2 of 3 failed", text);
			StringAssert.Contains("Swap failed", text);
			StringAssert.DoesNotContain("Not written", text);
			StringAssert.DoesNotContain("Enter", text);
		}
	}
}
