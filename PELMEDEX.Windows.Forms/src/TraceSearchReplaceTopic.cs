/*
 * Registers the HTML search-and-replace trace topic once and returns its handle from get_handle.
 */
namespace PELMEDEX.Windows.Forms
{
    public class TraceSearchReplaceTopic : TopicTracer
    {
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowForms.Html.SearchReplace");
        public override int get_handle() { return hdl; }
    }
}
