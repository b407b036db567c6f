using System;
using System.Runtime.InteropServices;
using PELMEDEX.Windows.Forms.Html.Interfaces;

namespace PELMEDEX.Windows.Forms.Html
{
    /// <summary>
    /// Utility class for showing an HTML Popup window.
    /// </summary>
    public static class HtmlPopup
    {
        /// <summary>
        /// One popup is shared by every caller and reused across calls until ReleaseHtmlPopup
        /// clears it.
        /// </summary>
        private static IHTMLPopup _currentPopup;


        /// <summary>
        /// Hides the popup window if it is showing.
        /// </summary>
        public static void HidePopup()
        {
            // Hiding keeps the COM object, so the next ShowPopup reuses it instead of creating a
            // new one.
            if (_currentPopup != null)
            {
                _currentPopup.hide();
            }
        }

        /// <summary>
        /// Releases the HTML Popup window if it is allocated in memory.
        /// </summary>
        public static void ReleaseHtmlPopup()
        {
            if (_currentPopup != null)
            {
                try
                {
                    // FinalReleaseComObject drops every wrapper reference at once, so the object
                    // must not be used afterwards; the field is cleared even when the release
                    // throws.
                    Marshal.FinalReleaseComObject(_currentPopup);
                }

                catch (Exception ex)
                {
                    TraceTopics.HTMLEditor.exception(ex, "There was an error releasing the current popup window.");
                }

                _currentPopup = null;
            }
        }

        /// <summary>
        /// Shows a popup window at the specified location.
        /// </summary>
        /// <param name="domDocument">The current DOM Document object being used by the
        /// WebBrowser control.</param>
        /// <param name="displayHtml">The HTML that will go into the popup window.</param>
        /// <param name="location">The location where the window will be displayed.</param>
        public static void ShowPopup(object domDocument, string displayHtml, PopupLocation location)
        {
            try
            {
                mshtml.IHTMLDocument2 webBrowserDoc = domDocument as mshtml.IHTMLDocument2;
                mshtml.IHTMLWindow4 webBrowserWindow = null;

                // A document that is not an MSHTML document, or whose window lacks IHTMLWindow4,
                // shows nothing.
                if (webBrowserDoc == null)
                {
                    return;
                }

                webBrowserWindow = webBrowserDoc.parentWindow as mshtml.IHTMLWindow4;
                if (webBrowserWindow == null)
                {
                    return;
                }

                // The popup is created only on first use, from the window of whichever document is
                // passed at that time.
                if (_currentPopup == null)
                {
                    object o = null;
                    _currentPopup = (IHTMLPopup)webBrowserWindow.createPopup(ref o);
                }

                if (_currentPopup == null)
                {
                    return;
                }

                mshtml.IHTMLDocument2 popupDocument = _currentPopup.document as mshtml.IHTMLDocument2;
                
                // Styles and content are set only when the popup document has a body; otherwise
                // the popup is still shown with whatever it held before.
                if (popupDocument != null && popupDocument.body != null)
                {
                    popupDocument.body.style.backgroundColor = "Aqua";
                    popupDocument.body.style.border = "1pt solid skyblue";
                    popupDocument.body.style.fontFamily = "tahoma";
                    popupDocument.body.style.fontSize = "12pt";
                    popupDocument.body.style.filter = "progid:DXImageTransform.Microsoft.Gradient(GradientType=1, StartColorStr='skyblue', EndColorStr='white')";
                    popupDocument.body.style.height = "auto";
                    popupDocument.body.style.width = "auto";
                    popupDocument.body.innerHTML = displayHtml;
                }

                // The popup is placed relative to the editor body, 10 pixels right and 20 down
                // from the given point, e.g. a point at (100, 50) opens it at (110, 70).
                _currentPopup.show(location.ClientX + 10, location.ClientY + 20, location.Width, location.Height, webBrowserDoc.body);

            }

            catch (Exception ex)
            {
                // All exceptions are logged and swallowed, so a failed popup never reaches the
                // caller.
                TraceTopics.HTMLEditor.exception(ex, "There was an error trying to show the popup window.");
            }
        }
    }
}
