/*
 * Stores StatePersistenceData records in one XML file. The root element "state" holds one element
 * per parent name, and each of those holds one element per control name. Saving serializes a
 * record with SaveToString and moves the children of its top element under the control's element;
 * loading wraps those children in an element named after the record's type and deserializes them
 * with LoadFromString. Both methods reload the whole file on each call and create it with an empty
 * root when it is missing. Errors are traced and swallowed, so a failed load returns false, and a
 * save that throws before the final write leaves the file as it was.
 */
using System;
using System.IO;
using System.Xml;
using PELMEDEX.Logging;
using PELMEDEX.Xml.Serialization;

namespace PELMEDEX.Windows.Forms.Providers.Persistence
{
    
    public class XmlPersistenceProvider: PersistenceProviderBase 
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPersistenceProvider"/> class.
        /// </summary>
        public XmlPersistenceProvider()
        {
            // The base field initializer sets m_Path to an empty string before this body runs, so
            // the default is always applied here; a relative path resolves against the current
            // working directory.
            if(string.IsNullOrEmpty(m_Path))
            {
                m_Path = "StatePersistence.xml";
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPersistenceProvider"/> class.
        /// </summary>
        /// <param name="path">Path to xml file.</param>
        public XmlPersistenceProvider(string path) : this()
        {
            // The given path replaces the default without checks; Initialize can later override it
            // with a non-empty "path" configuration value.
            m_Path = path;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Loads the state of the window from the state persistance manager. 
        /// The state may not be saved in components(controls). This method must be 
        /// called before the window has initialized.
        /// </summary>
        public override bool LoadState(string parentName, ref StatePersistenceData data)
        {
            using (MethodTrace trace = new MethodTrace(m_TraceTopic, "XmlPersistenceProvider.LoadState"))
            {
                bool success = false;
                try
                {
                    trace.TraceNote("Loading state for '{0}'.", parentName);

                    // A missing file is created with an empty "state" root, and the load reports
                    // false.
                    if (!File.Exists(m_Path))
                    {
                        XmlDocument doc = new XmlDocument();
                        XmlNode root = doc.CreateElement("state");
                        doc.AppendChild(root);
                        doc.Save(m_Path);
                    }
                    else
                    {
                        XmlDocument doc = new XmlDocument();
                        // With the resolver cleared, loading the file does not fetch external DTDs
                        // or entities.
                        doc.XmlResolver = null;
                        doc.Load(m_Path);
                        // if form is not persisted
                        XmlNodeList elementNodes = doc.GetElementsByTagName(parentName);
                        // GetElementsByTagName searches at any depth, and only the first element
                        // with the parent name is used.
                        if (elementNodes != null && elementNodes.Count != 0)
                        {
                            XmlNode elementNode = elementNodes[0];
                            XmlNode dataElement = null;
                            // get particular data element   
                            foreach (XmlNode node in elementNode.ChildNodes)
                            {
                                // if element for particular control is found
                                if (node.Name == data.ControlName)
                                {
                                    dataElement = node;
                                    break;
                                }
                            }
                            if (dataElement != null)
                            {
                                // The wrapper name is chosen from the runtime type of the record
                                // passed in; for example, a grid record stored as
                                // <state><MainForm><grid1>…</grid1></MainForm></state> is rebuilt
                                // from
                                // <FilterDataGridPersistenceData>…</FilterDataGridPersistenceData>.
                                if (data is FormPersistenceData)
                                {
                                    XmlNode formDataEl = doc.CreateElement("FormPersistenceData");
                                    formDataEl.InnerXml = dataElement.InnerXml;
                                    data = (FormPersistenceData)XmlSerializationBase.LoadFromString(formDataEl.OuterXml, typeof(FormPersistenceData));
                                }
                                else if (data is FilterDataGridPersistenceData)
                                {
                                    XmlNode filterGridEl = doc.CreateElement("FilterDataGridPersistenceData");
                                    filterGridEl.InnerXml = dataElement.InnerXml;
                                    data = (FilterDataGridPersistenceData)XmlSerializationBase.LoadFromString(filterGridEl.OuterXml, typeof(FilterDataGridPersistenceData));
                                }
                                else
                                {
                                    XmlNode dataGridEl = doc.CreateElement("ControlPersistenceData");
                                    dataGridEl.InnerXml = dataElement.InnerXml;
                                    data = (ControlPersistenceData)XmlSerializationBase.LoadFromString(dataGridEl.OuterXml, typeof(ControlPersistenceData));
                                }
                                // True only when both the parent and control elements were found
                                // and deserialization did not throw; otherwise data keeps its
                                // original instance.
                                success = true;

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a malformed file or a record that does not
                    // deserialize, is traced here and the method returns false.
                    trace.TraceException(ex);
                }
                return success;
            }
        }

        /// <summary>
        /// Saves the state.
        /// </summary>
        public override void SaveState(string parentName,StatePersistenceData data)
        {
            using (MethodTrace trace = new MethodTrace(m_TraceTopic, "XmlPersistenceProvider.SaveState"))
            {
                try
                {

                    trace.TraceNote("Saving state for '{0}'.", parentName);

                    // The file is created first so the Load below always has a root element to
                    // read.
                    if (!File.Exists(m_Path))
                    {
                        XmlDocument tdoc = new XmlDocument();
                        XmlNode root = tdoc.CreateElement("state");
                        tdoc.AppendChild(root);
                        tdoc.Save(m_Path);
                    }
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(m_Path);
                    // Serializing into a separate document lets the children of the record's top
                    // element be copied under the control's element.
                    XmlDocument dataDoc = new XmlDocument();
                    dataDoc.XmlResolver = null;
                    // build xml from StatePersistenceData
                    dataDoc.LoadXml(data.SaveToString());
                    // CreateElement throws for an empty or invalid control name; the catch below
                    // traces it, and the file is not written.
                    XmlNode dataEl = doc.CreateElement(data.ControlName);
                    // The serialized top element is looked up by type name, which mirrors the
                    // wrapper that LoadState builds.
                    if (data is FormPersistenceData)
                        dataEl.InnerXml = dataDoc.GetElementsByTagName("FormPersistenceData")[0].InnerXml;
                    else if (data is FilterDataGridPersistenceData)
                        dataEl.InnerXml = dataDoc.GetElementsByTagName("FilterDataGridPersistenceData")[0].InnerXml;
                    else
                        dataEl.InnerXml = dataDoc.GetElementsByTagName("ControlPersistenceData")[0].InnerXml;
                    XmlNode parentElement = null;
                    XmlNode replacedNode = null;
                    // Like the load, this searches at any depth and uses the first element with
                    // the parent name.
                    XmlNodeList elementNodes = doc.GetElementsByTagName(parentName);
                    if (elementNodes != null)
                    {
                        if (elementNodes.Count == 0)
                        {
                            // A new parent element is added under doc.FirstChild, which in a file
                            // created here is the "state" root.
                            parentElement = doc.CreateElement(parentName);
                            parentElement.AppendChild(dataEl);
                            // append data to root element
                            doc.FirstChild.AppendChild(parentElement);
                        }
                        else
                        {
                            parentElement = elementNodes[0];
                            foreach (XmlNode node in parentElement.ChildNodes)
                            {
                                if (node.Name == data.ControlName)
                                {
                                    replacedNode = node;
                                    break;
                                }
                            }
                            // ReplaceChild keeps an existing control element in its position; a
                            // new control is appended at the end.
                            if (replacedNode == null)
                                parentElement.AppendChild(dataEl);
                            else
                                parentElement.ReplaceChild(dataEl, replacedNode);
                        }
                    }
                    // The whole document is written back on each save.
                    doc.Save(m_Path);
                }
                catch (Exception ex)
                {
                    trace.TraceException(ex);
                }
            }
        }
        #endregion
        }
}
