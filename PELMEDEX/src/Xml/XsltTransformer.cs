using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace PELMEDEX.Xml
{
   /// <summary>
   /// Transforms raw XML to something else using XSLT.
   /// </summary>
   public static class XsltTransformer
   {
      /// <summary>
      /// Transforms the specified XML with the XSLT and returns a string representation
      /// of the output document.
      /// </summary>
      /// <param name="xml">The XML.</param>
      /// <param name="xslt">The XSLT.</param>
      /// <returns>The transformed XML in string format</returns>
      public static string Transform(string xml, string xslt)
      {
         // Overwritten on success; a parse or transform failure throws instead of returning this
         // empty value.
         string result = String.Empty;

         StringWriter stringWriter = null;
         XmlTextWriter xmlTextWriter = null;
         XmlDocument xmlDocument = new XmlDocument();
         XmlDocument xslDocument = new XmlDocument();
         XslCompiledTransform xslCompiledTransform = null;

         // Without resolvers, loading does not fetch external DTDs or entities named by the input
         // or the stylesheet.
         xmlDocument.XmlResolver = null;
         xslDocument.XmlResolver = null;

         try
         {
            // Load data into document
            xmlDocument.LoadXml(xml);
            xslDocument.LoadXml(xslt);

            // Setup output for transformation
            stringWriter = new StringWriter();
            xmlTextWriter = new XmlTextWriter(stringWriter);

            // Setup transformation settings
            xslCompiledTransform = new XslCompiledTransform(false);
            // Default XsltSettings apply here, so document() and embedded script are off.
            xslCompiledTransform.Load(xslDocument);
            xslCompiledTransform.Transform(xmlDocument, xmlTextWriter);

            result = stringWriter.GetStringBuilder().ToString();
         }
         finally
         {
            // Close output writers
            if (xmlTextWriter != null)
               xmlTextWriter.Close();

            // Closing the XmlTextWriter already closes this StringWriter, so disposing it again
            // has no effect.
            if (stringWriter != null)
               stringWriter.Dispose();

            // Clean up transformation settings
            if (xslCompiledTransform != null)
               xslCompiledTransform.TemporaryFiles.Delete();
         }

         return result;
      }
   }
}
