/*
 * Registers the catch-all trace topic once and returns its handle from get_handle.
 */
namespace PELMEDEX.Windows.Forms
{
    public class TracePELMEDEXWindowsFormsTopic : TopicTracer
    {
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowsForms");
        public override int get_handle() { return hdl; }
    }
}
