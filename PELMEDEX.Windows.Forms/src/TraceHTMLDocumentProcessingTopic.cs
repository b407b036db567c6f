using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    ///<summary>
    ///A TopicTracer for the PELMEDEXWindowForms.Html.DocumentContentProcessing context
    ///<remarks>Prevents collisions with the existing TopicTracer directly off
    ///PELMEDEXWindowsForms and introduces a more understandable method of categorizing trace output from the
    /// Libraries</remarks>
    ///</summary>
    public class TraceHTMLDocumentProcessingTopic : TopicTracer
    {
        /// <summary>
        /// The topic handle is created once per process, when the class is first used, and every
        /// instance shares it.
        /// </summary>
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowForms.Html.DocumentContentProcessing");
        public override int get_handle() { return hdl; }
    }
}
