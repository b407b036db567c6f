using System;
using System.IO;
using System.Xml;

namespace PELMEDEX.Xml
{
   /// <summary>
   /// Standard XML namespace reader with custom standard namespaces
   /// </summary>
   public class XmlNamespaceReader : XmlTextReader
   {
      /// <summary>
      /// Private class variables
      /// </summary>
      private string m_OldNamespaceUri;
      /// <summary>
      /// Both fields stay null under the first two constructors. base.NamespaceURI gives an empty
      /// string rather than null, so no substitution happens then.
      /// </summary>
      private string m_NewNamespaceUri;

      /// <summary>
      /// Default constructor
      /// </summary>
      public XmlNamespaceReader() : base()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="reader">TextReader containing XML data</param>
      public XmlNamespaceReader(TextReader reader) : base(reader)
      {
         // Clearing the resolver keeps the reader from fetching external DTDs or entities while
         // parsing.
         this.XmlResolver = null;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="reader">TextReader containing XML data</param>
      /// <param name="oldNamespaceUri">Old namespace URI to be replaced</param>
      /// <param name="newNamespaceUri">New namespace URI to replace with</param>
      public XmlNamespaceReader(TextReader reader, string oldNamespaceUri, string newNamespaceUri) : base(reader)
      {
         // Same resolver rule as the single-reader constructor.
         this.XmlResolver = null;
         // Matching is an exact string comparison, so the old URI must match character for
         // character, trailing slashes included.
         m_OldNamespaceUri = oldNamespaceUri;
         m_NewNamespaceUri = newNamespaceUri;
      }

      /// <summary>
      /// All reads are done from NamespaceUri, so this is the only way to override the
      /// namespace being used.
      /// </summary>
      /// <param name="prefix">Namespace prefix to look up namespace with</param>
      /// <returns>Namespace corresponding to passed prefix</returns>
      public override string LookupNamespace(string prefix)
      {
         // Check for standard xsi prefix (Seem to remeber this one didn't work for some documents)
         if (prefix == "xsi")
            return  "http://www.w3.org/2001/XMLSchema-instance";

         // Check for standard xsd prefix (Seem to remeber this one didn't work for some documents)
         if (prefix == "xsd")
            return  "http://www.w3.org/2001/XMLSchema";
         
         // Otherwise, let the base handle the lookup
         return base.LookupNamespace(prefix);
      }

      /// <summary>
      /// Gets the name of the namespace.
      /// </summary>
      /// <value>The name of the namespace.</value>
      public override string NamespaceURI
      {
         // Attribute nodes keep their namespace. With old "urn:a" and new "urn:b", an element in
         // urn:a reports urn:b, while its urn:a attributes still report urn:a.
         get
         {
            // Because of how some of the Microsoft 'magic' happens under the hood, these hacks
            // need to be in place to make sure stuff is casted properly. It was determined in
            // testing that the XmlSerializer doesn't do the check for these. If this behavior 
            // modification needs to be performed at a different point, see XmlReader.IsStartElement()
            // as this appears to be the underlying Microsoft routine that makes sure the namespace
            // is correct. If this fails, you see the famous <something xmlns=''>.
            if (this.NodeType != XmlNodeType.Attribute && base.NamespaceURI == m_OldNamespaceUri)
               return m_NewNamespaceUri;

            return base.NamespaceURI;
         }
      }
   }
}
