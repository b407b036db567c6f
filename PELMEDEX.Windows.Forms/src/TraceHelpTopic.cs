using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// A TopicTracer for the PELMEDEXWindowForms.Help context
    /// <remarks>Prevents collisions with the existing TopicTracer directly off
    /// PELMEDEXWindowsForms and introduces a more understandable method of categorizing trace output from the
    /// Libraries</remarks>
    ///</summary>
    public class TraceHelpTopic : TopicTracer 
    {
        /// <summary>
        /// This topic name uses the "PELMEDEXWindowsForms" prefix, while its sibling topics use
        /// "PELMEDEXWindowForms".
        /// </summary>
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowsForms.Help");
        public override int get_handle() { return hdl; }
    }
}
