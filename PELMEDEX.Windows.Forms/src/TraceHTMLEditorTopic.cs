using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    ///<summary>
    ///A TopicTracer for the PELMEDEXWindowForms.Html.HtmlEditor context
    ///<remarks>Prevents collisions with the existing TopicTracer directly off
    ///PELMEDEXWindowsForms and introduces a more understandable method of categorizing trace output from the
    /// Libraries</remarks>
    ///</summary>
    public class TraceHTMLEditorTopic : TopicTracer
    {
        /// <summary>
        /// The topic name is the key that trace output is grouped under.
        /// </summary>
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowForms.Html.HtmlEditor");
        public override int get_handle() { return hdl; }
    }
}
