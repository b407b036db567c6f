/*
 * Registers the spell-check trace topic once and returns its handle from get_handle.
 */
namespace PELMEDEX.Windows.Forms
{
    public class TraceSpellCheckTopic : TopicTracer
    {
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowForms.SpellCheck");
        public override int get_handle() { return hdl; }
    }
}
