using System;
using System.Collections;
using System.Security.AccessControl;
using System.Windows.Forms;
using PELMEDEX.Interop.Windows;
using Microsoft.Win32;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
    /// <summary>
    /// Prints MSHTML documents; the message print also rewrites the Internet Explorer page setup
    /// header and footer under the current user's registry while it runs.
    /// </summary>
    internal class PrintSupport
    {
        private const string _IE_PAGESETUP_REG = @"Software\Microsoft\Internet Explorer\PageSetup";

        /// <summary>
        /// Gets the value stored for the specified value name and clears it.
        /// </summary>
        /// <param name="valueName">Name in the registry form which the value will be read from.</param>
        /// <returns>The current value of the registry value name.</returns>
        private static string RegistryClearAndGet(string valueName)
        {
            // The value is cleared as it is read, so the caller must write it back afterwards.
            Guard.ArgumentNotNull(valueName, "valueName");

            string currentValue = string.Empty;

            //Open IE Printsettings key and backup the PageSetup so that it uses the MailMessage Footer
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(_IE_PAGESETUP_REG, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
            {
                if (regKey != null)
                {
                    // Returns an empty string when the key or value is missing, and null when the
                    // stored value is not a string.
                    currentValue = regKey.GetValue(valueName, string.Empty) as string;
                    //Clear out footer settings."&u&b&d" is the default for footer
                    regKey.SetValue(valueName, string.Empty, RegistryValueKind.String);
                    regKey.Flush();
                }
            }

            return currentValue;
        }

        /// <summary>
        /// Writes both values; when the key does not exist, nothing is written.
        /// </summary>
        private static void SetPageHeaderAndFooterSettings(string headerSettings, string footerSettings)
        {
            //Open IE Print settings and reset Print Settings (PageSetup)
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(_IE_PAGESETUP_REG, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
            {
                if (regKey != null)
                {
                    //Restore the Page Setup settings (Header and footers)
                    regKey.SetValue(@"footer", footerSettings, RegistryValueKind.String);
                    regKey.SetValue(@"header", headerSettings, RegistryValueKind.String);
                    regKey.Flush();
                }
            }
        }

        /// <summary>
        /// Prints the Mshtml document
        /// </summary>
        /// <param name="htmlDomDocument">IHTMLDocument2 - object the html document to print</param>
        /// <param name="showPrintDialog">the print dialog to display</param>
        /// <param name="showPreview">whether to show the print preview</param>
        public static void Print(object htmlDomDocument, bool showPrintDialog, bool showPreview)
        {
            // This overload adds no header or footer and leaves the registry untouched.
            IssuePrintCommand(htmlDomDocument, showPrintDialog, showPreview, null, null);
        }

        /// <summary>
        /// Prints MSHTML document from a webbrowser control
        /// </summary>
        /// <param name="htmlDomDocument">the webbrowser control to print</param>
        /// <param name="emailHeaderText">additional text to appear inside the body before any other text of the document</param>
        /// <param name="emailFooterText">additional text to appear inside the body after any other text of the document</param>
        /// <param name="emailToPerson">additional text to appear inside the body after any other text of the document</param>
        /// <param name="showPrintDialog">the print dialog to display</param>
        /// <param name="showPreview">whether to show the print preview</param>
        /// <param name="readOnlyMode">determines if the contents are editable; if true, then the contents are read-only</param>
		public static void Print(WebBrowser htmlDomDocument, Hashtable emailHeaderText, Hashtable emailFooterText, string emailToPerson, bool showPrintDialog, bool showPreview, Boolean readOnlyMode)
        {
            using (ScopeTrace scope = TraceTopics.HTMLEditor.scope("Print() - using Print Template"))
            {
                Guard.ArgumentNotNull(htmlDomDocument, "htmlDomDocument");
                Guard.ArgumentNotNull(emailHeaderText, "emailHeaderText");
                Guard.ArgumentNotNull(emailFooterText, "emailFooterText");

                object Variant = null; //Native Variant Pointer to store "Call Back".
                string laststoredHeaderValue = string.Empty;
                string laststoredFooterValue = string.Empty; //temporarily store registry values for headers and footers
                 
                // Returns before any registry change when there is no document or body.
                if (htmlDomDocument.Document == null)
                {
                    return;
                }
                if(htmlDomDocument.Document.Body == null){
                    return;
                }

                // Only the body markup is copied, into a separate document, so the added fields
                // never change the message in the editor, and anything outside the body is not
                // carried over.
                IHTMLDocument2 documentForPrinting = new HTMLDocumentClass();
                documentForPrinting.write(htmlDomDocument.Document.Body.OuterHtml);
                documentForPrinting.close();
                
                try
                {
                    if (documentForPrinting != null && documentForPrinting.body != null)
                    {
                        // Both values are read and cleared before the temporary settings are
                        // written; the finally block writes them back.
                        laststoredFooterValue = RegistryClearAndGet("footer");
                        laststoredHeaderValue = RegistryClearAndGet("header");
                        // While this print runs, the page header is empty and the footer is "&p".
                        SetPageHeaderAndFooterSettings(string.Empty, "&p");

                        if (string.IsNullOrEmpty(documentForPrinting.title))
                        {
                            // The copied markup has no head of its own, so the print title falls
                            // back to a resource string when it is empty.
                            documentForPrinting.title = PELMEDEX.Windows.Forms.Resources.HTML_DOCUMENT_TITLE;
                        }

                        // Each "beforeBegin" insert lands directly before the body and after
                        // earlier inserts, so the page reads: recipient, rule, header fields, then
                        // the message.
                        if (!string.IsNullOrEmpty(emailToPerson))
                        {
                            IHTMLElement textToElement = documentForPrinting.createElement("DIV");
                            if (textToElement != null)
                            {
                                textToElement.innerText = emailToPerson;
                                IHTMLElement2 appendToElement = (IHTMLElement2)documentForPrinting.body;
                                appendToElement.insertAdjacentElement("beforeBegin", textToElement);
                            }
                        }
                        IHTMLElement hrLine = documentForPrinting.createElement("HR");
                        if (hrLine != null)
                        {
                            // A 7-unit unshaded rule separates the recipient line from the header
                            // fields.
                            hrLine.setAttribute("size", "7", 0); // 0: case insensitive, 1: case sensitive
                            hrLine.setAttribute("noshade", "true", 0);
                            IHTMLElement2 appendToBodyElement = (IHTMLElement2)documentForPrinting.body;
                            appendToBodyElement.insertAdjacentElement("beforeBegin", hrLine);
                        }

                        foreach (DictionaryEntry entry in emailHeaderText)
                        {
                            IHTMLElement headerElement = documentForPrinting.createElement("DIV");
                            if (headerElement != null)
                            {
                                // An entry keyed "banner", in any case, prints its value alone;
                                // any other entry prints as "Key: Value", e.g. Subject and Hello
                                // give "Subject: Hello".
                                headerElement.innerText = string.Equals(entry.Key.ToString(), "banner", System.StringComparison.OrdinalIgnoreCase)
                                    ? string.Format("{0}", entry.Value)
                                    : string.Format("{0}: {1}", entry.Key, entry.Value);
                                IHTMLElement2 appendToBodyElement = (IHTMLElement2)documentForPrinting.body;
                                appendToBodyElement.insertAdjacentElement("beforeBegin", headerElement);
                            }
                        }

                        IHTMLElement newLine = documentForPrinting.createElement("BR");
                        if (newLine != null)
                        {
                            IHTMLElement2 appendToElement = (IHTMLElement2)documentForPrinting.body;
                            appendToElement.insertAdjacentElement("beforeEnd", newLine);
                            appendToElement.insertAdjacentElement("beforeEnd", newLine);
                        }

                        // Each "afterEnd" insert goes directly after the body, ahead of earlier
                        // footers, so footers print in reverse enumeration order; Hashtable
                        // enumeration order is not insertion order either.
                        foreach (DictionaryEntry entry in emailFooterText)
                        {
                            IHTMLElement footerElement = documentForPrinting.createElement("DIV");
                            if (footerElement != null)
                            {
                                footerElement.innerText = string.Format("{0}: {1}", entry.Key, entry.Value);
                                IHTMLElement2 appendToBodyElement = (IHTMLElement2)documentForPrinting.body;
                                appendToBodyElement.insertAdjacentElement("afterEnd", footerElement);
                            }
                        }

                        IssuePrintCommand(documentForPrinting, showPrintDialog, showPreview, null, Variant);
                    }
                }
                finally
                {
                    if (documentForPrinting != null)
                    {
                        documentForPrinting = null;
                    }
                    // The saved page setup is written back after a 1.5-second pause, on every path
                    // including exceptions.
                    System.Threading.Thread.Sleep(1500);
                    SetPageHeaderAndFooterSettings(laststoredHeaderValue, laststoredFooterValue);
                }
            }
        }
        
        private static void IssuePrintCommand(object htmlDomDocument, bool showPrintDialog, bool preview, object _VariantIn, object _VariantOut)
        {
            Guard.ArgumentNotNull(htmlDomDocument, "htmlDocument");

            //Command ids are issued in the MSHTML command group: 2003 shows the print preview, 27 prints.
            uint promptOption = showPrintDialog ? (uint)1 : (uint)2;
            uint commandId = preview ? (uint)2003 : (uint)27;

            InternalExecCommand.Execute(htmlDomDocument, commandId, promptOption, _VariantIn, _VariantOut);

        }
    }
}
