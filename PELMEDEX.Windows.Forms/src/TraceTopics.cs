namespace PELMEDEX.Windows.Forms
{
    ///<summary>
    /// Class to get access to named topics
    ///</summary>
    static public class TraceTopics
    {
        /// <summary>
        /// This guard makes Init idempotent, so repeated calls do not set up the default sinks
        /// again.
        /// </summary>
        private static bool _Init = false;

        private static readonly TracePELMEDEXWindowsFormsTopic _PELMEDEXWindowsForms;
        private static readonly TraceHelpTopic _Help;
        private static readonly TraceHTMLEditorTopic _HTMLEditor;
        private static readonly TraceHTMLDocumentProcessingTopic _HtmlDocProcessingTopic;
        private static readonly TraceHTMLHelpers _HtmlHelpersTopic;
        private static readonly TraceSpellCheckTopic _SpellCheckTopic;
        private static readonly TraceSearchReplaceTopic _SearchReplaceTopic;


        /// <summary>
        /// All topics are created here, so the properties below never return null after the class
        /// has been touched.
        /// </summary>
        static TraceTopics()
        {
            _PELMEDEXWindowsForms = new TracePELMEDEXWindowsFormsTopic();
            _Help = new TraceHelpTopic();
            _HTMLEditor = new TraceHTMLEditorTopic();
            _HtmlDocProcessingTopic = new TraceHTMLDocumentProcessingTopic();
            _HtmlHelpersTopic = new TraceHTMLHelpers();
            _SpellCheckTopic = new TraceSpellCheckTopic();
            _SearchReplaceTopic = new TraceSearchReplaceTopic();
            

            // Sink setup runs after the topics are constructed, so it follows their static handle
            // initialisation.
            Init();
        }

        /// <summary>
        /// Ensures that the I3 trace system has been initialized so that topics can be obtained
        /// </summary>
        public static void Init()
        {
            // This check is not synchronised. Concurrent first calls from outside the static
            // constructor could both run the setup.
            if (!_Init)
            {
                I3Trace.initialize_default_sinks();
                _Init = true;
            }
        }

        /// <summary>
        /// Gets the trace topic for the PELMEDEXWindowsForms context
        /// Catch-all handle PELMEDEXWindowsForms
        /// </summary>
        public static TracePELMEDEXWindowsFormsTopic PELMEDEXWindowsForms
        {
            get { return _PELMEDEXWindowsForms; }
        }

        /// <summary>
        /// The trace topic for the PELMEDEXWindowsForms.Help context
        /// </summary>
        public static TraceHelpTopic Help
        {
            get { return _Help; }
        }

        /// <summary>
        /// The trace topic for the PELMEDEXWindowsForms.HTMLEditor context
        /// </summary>
        public static TraceHTMLEditorTopic HTMLEditor
        {
            get { return _HTMLEditor; }
        }

        /// <summary>
        /// The trace topic for the PELMEDEXWindowsForms.HTMLEditor.HtmlDocumentProcessing context
        /// </summary>
        public static TraceHTMLDocumentProcessingTopic HtmlDocProcessingTopic
        {
            get { return _HtmlDocProcessingTopic; }
        }

        /// <summary>
        /// The trace topic for the PELMEDEXWindowsForms.HTMLEditor.HtmlHelpers context
        /// </summary>
        public static TraceHTMLHelpers HtmlHelpersTopic
        {
            get { return _HtmlHelpersTopic; }
        }

        public static TraceSpellCheckTopic SpellCheck
        {
            get { return _SpellCheckTopic; }
        }

        public static TraceSearchReplaceTopic SearchReplace
        {
            get { return _SearchReplaceTopic; }

        }



    }
}
