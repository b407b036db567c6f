namespace PELMEDEX.Windows.Forms
{
    ///<summary>
    ///A TopicTracer for the PELMEDEXWindowForms.Html.Helpers context
    ///<remarks>Prevents collisions with the existing TopicTracer directly off
    ///PELMEDEXWindowsForms and introduces a more understandable method of categorizing trace output from the
    /// Windows Forms</remarks>
    ///</summary>
    public class TraceHTMLHelpers : TopicTracer
    {
        /// <summary>
        /// The handle is static, so all instances report under the same topic.
        /// </summary>
        public static int hdl = I3Trace.initialize_topic("PELMEDEXWindowForms.Html.Helpers");
        public override int get_handle() { return hdl; }
    }
}
