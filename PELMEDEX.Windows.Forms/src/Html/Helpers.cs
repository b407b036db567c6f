/*
 * Static helpers over the MSHTML COM interfaces that an HTML editing control relies on: clipboard
 * and undo commands forwarded through InternalExecCommand, checks of selection and design mode,
 * anchor click handling, reading clipboard HTML bytes from a data object, inserting text or HTML
 * at the caret or at the start of the body, moving the caret, and reading or clearing words next
 * to it. The nested Squiggly class finds each occurrence of a word, wraps it in an EM element and
 * registers a red wavy underline highlight segment for it, or removes both again. Squiggle state
 * lives in one static list of segments that is not keyed by document, so a call with doSquiggle
 * false can only remove segments that an earlier call with true added. Most methods log through
 * TraceTopics.HtmlHelpersTopic and return quietly when a COM cast or lookup yields null, while the
 * Squiggly methods log and rethrow exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using PELMEDEX.Diagnostics;
using PELMEDEX.Windows.Forms.Html.Extensions;
using PELMEDEX.Windows.Forms.Html.InteropSupport;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
    /// <summary>
    /// Holds no state except _highLightedSegments; each method works only on the document or
    /// element passed to it.
    /// </summary>
    public static class Helpers
    {
        #region Constants

        /// <summary>
        /// buggers indenting, gets replaced by multiple spaces.
        /// </summary>
        private const string NON_BREAKING_SPACE = "&nbsp;";

        /// <summary>
        /// Equals four non breaking spaces
        /// </summary>
        private const string TAB = "&nbsp;&nbsp;&nbsp;&nbsp;";

        #endregion


        /// <summary>
        /// Registry of segments created by SquiggleFoundText; IsItemHighlighted searches it by
        /// comparing markup pointers, and FindWordInDocument removes entries when it clears a
        /// squiggle. It is static, so it outlives any single document and holds segments from all
        /// of them.
        /// </summary>
        private static readonly List<IHighlightSegment> _highLightedSegments = new List<IHighlightSegment>();

        #region Public Methods
        /// <summary>
        /// Copies the selected text from the html component to the clipboard.
        /// </summary>
        public static void Copy(IHTMLDocument2 document2)
        {
            // The numeric command id and an argument of 0 (Convert.ToUInt32(false) yields 0) are
            // passed unchanged to InternalExecCommand; nothing is returned, so a command that does
            // nothing is not reported.
            InternalExecCommand.Execute(document2, 15, Convert.ToUInt32(false));
        }

        /// <summary>
        /// Pastes the text from the clipboard into the html component.
        /// </summary>
        public static void Paste(IHTMLDocument2 document2)
        {
            // Same pattern as Copy; only the command id differs. CanPaste is the matching
            // availability check.
            InternalExecCommand.Execute(document2, 26, Convert.ToUInt32(false));
        }

        /// <summary>
        /// Cuts the selected text from the editor component.
        /// </summary>
        public static void Cut(IHTMLDocument2 document2)
        {
            InternalExecCommand.Execute(document2, 16, Convert.ToUInt32(false));
        }

        /// <summary>
        /// Selects all the text within the editor component.
        /// </summary>
        public static void SelectAll(IHTMLDocument2 document2)
        {
            InternalExecCommand.Execute(document2, 31, Convert.ToUInt32(false));
        }

        /// <summary>
        /// Undoes the last action.
        /// </summary>
        public static void Undo(IHTMLDocument2 document2)
        {
            InternalExecCommand.Execute(document2, 43, Convert.ToUInt32(false));
        }

        /// <summary>
        /// Any selection type other than "none", compared case-insensitively, counts, so both text
        /// and control selections allow copying; unlike CanCut, design mode is not required.
        /// </summary>
        public static bool CanCopy(IHTMLDocument2 document2)
        {
            if (document2 == null)
                return false;

            return document2.selection != null && !string.Equals(document2.selection.type, "none", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only design mode being "on" is checked; the clipboard contents are not inspected, so
        /// this can return true when there is nothing to paste.
        /// </summary>
        public static bool CanPaste(IHTMLDocument2 document2)
        {
            return document2 != null && string.Equals(document2.designMode, "on", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Combines the CanCopy selection test with the CanPaste design mode test; both must hold.
        /// </summary>
        public static bool CanCut(IHTMLDocument2 document2)
        {
            if (document2 == null)
                return false;

            return document2.selection != null && !string.Equals(document2.selection.type, "none", StringComparison.OrdinalIgnoreCase) && string.Equals(document2.designMode, "on", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Handles two cases: an "about:" link with a hash scrolls the window to the element whose
        /// id matches the hash, and any other link with an href is opened by the shell only if it
        /// is an absolute http, https, ftp or mailto URL. Exceptions are logged and not rethrown,
        /// and the finally block releases whatever COM references were obtained.
        /// </summary>
        public static void HandleAnchorElementClick(IHTMLAnchorElement anchorElement, HtmlDocument htmlDocument)
        {
            if (anchorElement == null)
                return;

            if (htmlDocument == null)
                return;

            // Starting every reference at null lets the finally block release only the objects
            // that were actually obtained, whichever early return is taken.
            IHTMLDocument3 htmlDocument3 = null;
            IHTMLDocument2 htmlDocument2 = null;
            IHTMLElement htmlElement = null;
            IHTMLWindow2 htmlWindow2 = null;

            try
            {
                if (string.Equals(anchorElement.protocol, "about:", StringComparison.InvariantCultureIgnoreCase) && anchorElement.hash != null)
                {
                    // The hash includes its leading '#', so "#intro" becomes the id "intro". An
                    // empty hash makes Substring throw, and the catch below logs it.
                    string href = anchorElement.hash.Substring(1);

                    htmlDocument3 = htmlDocument.DomDocument as IHTMLDocument3;
                    // Both interfaces come from the same DomDocument object, so the finally block
                    // releases that object only once.
                    htmlDocument2 = htmlDocument3 as IHTMLDocument2;
                    if (htmlDocument3 == null || htmlDocument2 == null)
                        return;

                    htmlElement = htmlDocument3.getElementById(href);
                    if (htmlElement == null)
                        return;

                    htmlWindow2 = htmlDocument2.parentWindow;
                    if (htmlWindow2 == null)
                        return;

                    // Horizontal scroll is reset to 0 and the vertical position is the element's
                    // offsetTop, so the target element lands at the top of the view when the page
                    // is tall enough.
                    htmlWindow2.scrollTo(0, htmlElement.offsetTop);
                }
                else if (anchorElement.href != null)
                {
                    Uri linkUri;
                    // Relative hrefs fail TryCreate with UriKind.Absolute and are only logged;
                    // schemes such as javascript: or file: are rejected by IsBrowsableScheme and
                    // logged the same way.
                    if (Uri.TryCreate(anchorElement.href, UriKind.Absolute, out linkUri) && IsBrowsableScheme(linkUri))
                        System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
                    else
                        TraceTopics.HtmlHelpersTopic.warning("Anchor link was not opened because its scheme is not a web or mail scheme.");
                }
            }
            catch (Exception e)
            {
                // Errors end here without rethrowing, so a failed click leaves the page as it was
                // and only produces a trace entry.
                TraceTopics.HtmlHelpersTopic.exception(e, "There was an error processing a click on an anchor tag");
            }
            finally
            {
                //* Free the COM! *//
                if (htmlDocument2 != null && !ReferenceEquals(htmlDocument2, htmlDocument3)) Marshal.ReleaseComObject(htmlDocument2);
                // htmlDocument3 is released in every case; htmlDocument2 is skipped when it is the
                // same reference, so the one underlying object is not released twice.
                if (htmlDocument3 != null) Marshal.ReleaseComObject(htmlDocument3);
                if (htmlElement != null) Marshal.ReleaseComObject(htmlElement);
                if (htmlWindow2 != null) Marshal.ReleaseComObject(htmlWindow2);
            }
        }

        private static bool IsBrowsableScheme(Uri uri)
        {
            // Uri.Scheme is normalized to lower case, so plain equality against the Uri.UriScheme
            // constants matches regardless of how the href was written.
            return uri.Scheme == Uri.UriSchemeHttp
                || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFtp
                || uri.Scheme == Uri.UriSchemeMailto;
        }

        /// <summary>
        /// Returns the element itself when it is an anchor, otherwise the nearest ancestor anchor
        /// found by walking parentElement up to the root, or null when there is none. If a COM call
        /// throws during the walk, the error is logged and null is returned, because anchorElement
        /// only keeps a non-null value when the loop breaks.
        /// </summary>
        public static IHTMLAnchorElement GetAnchorElement(IHTMLElement htmlElement)
        {
            using (TraceTopics.HtmlHelpersTopic.scope())
            {
                if (htmlElement == null)
                    return null;

                IHTMLAnchorElement anchorElement = null;
                IHTMLElement htmlParentElement = null;

                try
                {
                    anchorElement = htmlElement as IHTMLAnchorElement;
                    if (anchorElement != null)
                        return anchorElement;

                    htmlParentElement = htmlElement.parentElement;
                    while (htmlParentElement != null)
                    {
                        anchorElement = htmlParentElement as IHTMLAnchorElement;
                        if (anchorElement != null)
                            break;

                        htmlParentElement = htmlParentElement.parentElement;
                    }
                }
                catch (Exception e)
                {
                    TraceTopics.HtmlHelpersTopic.exception(e, "There was an error finding the anchor tag for the given element");
                }
                return anchorElement;
            }
        }

        /// <summary>
        /// Values are inserted exactly as given, with no escaping, so callers must pass text that
        /// is already valid inside a quoted attribute or element body. Example: address "page.htm",
        /// empty screenTip, useTargetFrame false and anchorText "Go" produce &lt;A href="page.htm"
        /// &gt;Go&lt;/A&gt;, with the space before '&gt;' left by the href segment.
        /// </summary>
        public static string CreateAnchorHtml(string address, string screenTip, string targetFrame, string anchorText, bool useTargetFrame)
        {
            StringBuilder htmlBuilder = new StringBuilder();
            htmlBuilder.Append(String.Format(CultureInfo.InvariantCulture, @"<A href=""{0}"" ", address));

            if (!String.IsNullOrEmpty(screenTip))
                htmlBuilder.Append(String.Format(CultureInfo.InvariantCulture, @"title=""{0}"" ", screenTip));

            // The target attribute is written whenever useTargetFrame is true; a null targetFrame
            // is formatted as an empty string, giving target="".
            if (useTargetFrame)
            htmlBuilder.Append(String.Format(CultureInfo.InvariantCulture, @"target=""{0}"" ", targetFrame));

            htmlBuilder.Append(String.Format(CultureInfo.InvariantCulture, @">{0}</A>", anchorText));

            return htmlBuilder.ToString();
        }

        /// <summary>
        /// Creates a Byte Array containing the HTML in the ClipBoard
        /// </summary>
        /// <param name="data">DataObject from an Event</param>
        public static byte[] GetHtml(System.Windows.Forms.IDataObject data)
        {
            // If the WinForms data object does not also implement the COM IDataObject, this is
            // null, QueryGetData is skipped and saveResult stays 0, and the GetData call then
            // throws and is caught, so the method returns null.
            var auxDataObject = data as System.Runtime.InteropServices.ComTypes.IDataObject;

            FORMATETC format = new FORMATETC();

            // The id comes from the registered "HTML Format" clipboard name; FORMATETC.cfFormat is
            // a short, so the cast keeps the bit pattern of the registered id even when it is
            // above short.MaxValue.
            format.cfFormat = (short)DataFormats.GetFormat(DataFormats.Html).Id;
            format.dwAspect = DVASPECT.DVASPECT_CONTENT;
            // lindex -1 asks for all of the data, and TYMED_HGLOBAL asks for a global memory
            // handle, which is how unionmember is read further down.
            format.lindex = -1;
            format.tymed = TYMED.TYMED_HGLOBAL;

            STGMEDIUM medium = new STGMEDIUM();
            medium.tymed = TYMED.TYMED_HGLOBAL;
            medium.pUnkForRelease = 0;

            int saveResult = 0;

            try
            {
                if (auxDataObject != null)
                {
                    // QueryGetData returns an HRESULT; only 0 means the format can be delivered,
                    // and any other value, including positive success codes, makes the method
                    // return null.
                    saveResult = auxDataObject.QueryGetData(ref format);
                }
            }
            catch (Exception e)
            {
                TraceTopics.HtmlHelpersTopic.exception(e, "HtmlFromIDataObject.GetHtml -> QueryGetData(ref format) threw an exception:", e.Message);
                return null;
            }

            if (saveResult != 0)
            {
                TraceTopics.HtmlHelpersTopic.error("HtmlFromIDataObject.GetHtml -> QueryGetData(ref format) returned a code != 0 code: ", saveResult.ToString());
                return null;
            }

            try
            {
                // On success medium.unionmember carries the HGLOBAL holding the clipboard HTML,
                // which is checked for zero next.
                auxDataObject.GetData(ref format, out medium);
            }
            catch (Exception e)
            {
                TraceTopics.HtmlHelpersTopic.exception(e, "HtmlFromIDataObject.GetHtml -> GetData(ref format, out stgmedium) threw an exception:", e.Message);
                return null;
            }

            if (medium.unionmember == IntPtr.Zero)
            {
                TraceTopics.HtmlHelpersTopic.error("HtmlFromIDataObject.GetHtml -> stgmedium.unionmember returned an IntPtr pointing to zero");
                return null;
            }

            //* Create a GlobalMemory Handle from the IntPtr *// 
            IntPtr glbHandle = medium.unionmember;
            // GlobalLock and GlobalSize take the handle wrapped in a HandleRef; the null wrapper
            // means no managed object is kept alive alongside the handle.
            HandleRef handleRef = new HandleRef(null, glbHandle);

            byte[] bytesOut = null;

            try
            {
                //* Lock and Get the Handle Size *// 
                IntPtr handlePointer = Win32Methods.GlobalLock(handleRef);
                // GlobalSize reports the size of the allocation rather than the length of the HTML
                // written into it, so the array can end with bytes beyond the content.
                int globalSize = Win32Methods.GlobalSize(handleRef);

                //* Prepare a Byte Array to be filled *// 
                bytesOut = new byte[globalSize];

                //* Copy from the GlobalHandlePointer to the ByteArray *// 
                Marshal.Copy(handlePointer, bytesOut, 0, globalSize);
            }
            catch (Exception e)
            {
                TraceTopics.HtmlHelpersTopic.exception(e, "HtmlFromIDataObject.GetHtml -> Html Import threw an exception: ", e.Message);
            }
            finally
            {
                //* Ensure GlobalHandle is released *// 
                Win32Methods.GlobalUnlock(handleRef);
            }

            // Returns the raw bytes without decoding; null when a step before the copy failed.
            return bytesOut;
        }

        /// <summary>
        /// Optionally turns line breaks into &lt;BR/&gt; tags and then hands off to the
        /// five-argument InsertText. Environment.NewLine is replaced first so that "\r\n" becomes
        /// one tag instead of leaving a stray "\r"; for example "a\r\nb\nc" becomes
        /// "a&lt;BR/&gt;b&lt;BR/&gt;c". A lone "\r" is left as it is.
        /// </summary>
        public static void InsertText(IHTMLDocument2 htmlDocument2, bool selectInsertedText, string textToInsert, bool replaceLineBreaks, string fontName, int fontPixelSize)
        {
            using (TraceTopics.HtmlHelpersTopic.scope())
            {

                // An empty string is treated like null here, so nothing is inserted and the
                // selection is left untouched.
                if (String.IsNullOrEmpty(textToInsert))
                {
                    TraceTopics.HtmlHelpersTopic.warning("TextToInsert is null, doing nothing.");
                    return;
                }

                string formattedText = textToInsert;
                if (replaceLineBreaks)
                {
                    formattedText = textToInsert.Replace(Environment.NewLine, "<BR/>")
                                                .Replace("\n", "<BR/>");
                }

                TraceTopics.HtmlHelpersTopic.note("before text:'{}', formatted text: '{}'", textToInsert, formattedText);

                InsertText(htmlDocument2, selectInsertedText, formattedText, fontName, fontPixelSize);
            }
        }

        /// <summary>
        /// Gets the location of the caret on the screen.
        /// </summary>
        /// <param name="htmlDocument2">The html document2.</param>
        /// <returns>A point represnting the X and Y location of the caret</returns>
        public static Point GetCaretLocation(IHTMLDocument2 htmlDocument2)
        {
            // Returns an empty Point (0,0) when the document lacks IDisplayServices or has no
            // caret, which cannot be told apart from a caret that really sits at the origin.
            var displayServices = htmlDocument2 as IDisplayServices;
            if (displayServices == null)
            {
                TraceTopics.HtmlHelpersTopic.warning("IDisplayServices is null, returning empty point");
                return new Point();
            }

            IHTMLCaret htmlCaret;
            displayServices.GetCaret(out htmlCaret);
            if (htmlCaret == null)
            {
                TraceTopics.HtmlHelpersTopic.warning("IHTMLCaret is null, returning empty point");
                return new Point();
            }

            tagPOINT currentPosition;
            htmlCaret.GetLocation(out currentPosition, 1);
            return new Point(currentPosition.x, currentPosition.y);
        }
        #endregion


        /// <summary>
        /// Builds a span holding a font element whose innerHTML is the given text, styled with the
        /// current foreground colour and either the given font name or the current one, puts it at
        /// the very start of the body, and then moves the caret to just before it. The
        /// selectInsertedText argument is not read. A return after the span has been added leaves
        /// the text in place with the caret unmoved.
        /// </summary>
        public static void InsertBodyText(IHTMLDocument2 htmlDocument2, bool selectInsertedText, string textToInsert, string fontName, int fontPixelSize)
        {
            using (TraceTopics.HtmlHelpersTopic.scope())
            {
                if (htmlDocument2 == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLDocument2 is null, no text will be inserted.");
                    return;
                }

                var htmlRange = htmlDocument2.createElement("<span>") as IHTMLElement2;
                if (htmlRange == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Span Element is null, no text will be inserted.");
                    return;
                }

                var htmlElement = htmlDocument2.createElement("<font>");
                if (htmlElement == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Font Element is null, no text will be inserted.");
                    return;
                }

                // innerHTML parses the string, so markup in textToInsert becomes real elements;
                // for example "<b>x</b>" is inserted as bold text.
                htmlElement.innerHTML = textToInsert;

                IHTMLFontElement htmlFontElement = htmlElement as IHTMLFontElement;
                if (htmlFontElement == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Font Html Element is null, no text will be inserted.");
                    return;
                }

                // queryCommandValue reads the formatting at the current selection; the as-cast
                // leaves the colour null when the returned value is not a string.
                htmlFontElement.color = htmlDocument2.queryCommandValue("ForeColor") as string;
                // A null fontName falls back to the font at the current selection.
                htmlFontElement.face = fontName ?? (htmlDocument2.queryCommandValue("FontName") as string);
                htmlFontElement.size = fontPixelSize;

                // The font element goes inside the span first, and the span then goes inside the
                // body, so the result is body > span > font > text at the start of the body.
                htmlRange.insertAdjacentElement("afterBegin", htmlFontElement as IHTMLElement);

                var htmlElement2 = htmlDocument2.body as IHTMLElement2;
                if (htmlElement2 == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLElement is null, no text will be inserted.");
                    return;
                }

                htmlElement2.insertAdjacentElement("afterBegin", htmlRange as IHTMLElement);

                var changeHtmlElement = htmlDocument2.body as IHTMLBodyElement;
                if (changeHtmlElement == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLBodyElement is null, no text will be inserted.");
                    return;
                }

                var markupService = htmlDocument2 as IMarkupServices;
                if (markupService == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IMarkupServices is null, cursor move failed.");
                    return;
                }
                var displayService = htmlDocument2 as IDisplayServices;
                if (displayService == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IDisplayServices is null, cursor move failed.");
                    return;
                }

                IHTMLCaret htmlCaret;
                displayService.GetCaret(out htmlCaret);
                if (htmlCaret == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLCaret is null, cursor move failed.");
                    return;
                }

                IMarkupPointer markupCaretPointer;
                markupService.CreateMarkupPointer(out markupCaretPointer);
                if (markupCaretPointer == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IMarkupPointer is null, cursor move failed.");
                    return;
                }
                // BeforeBegin places the pointer just outside the span, in front of it, which is
                // the start of the body once the span has been added there.
                markupCaretPointer.MoveAdjacentToElement(htmlRange as IHTMLElement, _ELEMENT_ADJACENCY.ELEM_ADJ_BeforeBegin);

                IDisplayPointer displayCaretPointer;
                displayService.CreateDisplayPointer(out displayCaretPointer);
                if (displayCaretPointer == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IDisplayPointer is null, cursor move failed.");
                    return;
                }
                // The markup position is converted to a display pointer because MoveCaretToPointer
                // works with rendered positions and not markup positions.
                displayCaretPointer.MoveToMarkupPointer(markupCaretPointer, null);
                htmlCaret.MoveCaretToPointer(displayCaretPointer, 1, _CARET_DIRECTION.CARET_DIRECTION_FORWARD);


                // Also selects the start of the span through a text range; its false result,
                // returned for example when the selection is a control selection, is ignored.
                SetCursorAtElementStart(htmlRange as IHTMLElement, htmlDocument2);
            }
        }

        /// <summary>
        /// Moves the cursor to the start of the provided range
        /// </summary>
        /// <param name="elem">The element, its outerText must not  be null</param>
        /// <param name="htmlDocument2"></param>
        /// <returns> true if success, false if not. In case of not, cursor remains where it was</returns>
        public static bool SetCursorAtElementStart(IHTMLElement elem, IHTMLDocument2 htmlDocument2)
        {
            // Thin wrapper; see SetCursorAtElement for the conditions under which nothing moves.
            return SetCursorAtElement(elem, htmlDocument2, true);
        }


        /// <summary>
        /// Moves the cursor to the end of the provided range
        /// </summary>
        /// <param name="elem">The element, its outerText must not  be null</param>
        /// <param name="htmlDocument2"></param>
        /// <returns> true if success, false if not. In case of not, cursor remains where it was</returns>
        public static bool SetCursorAtElementEnd(IHTMLElement elem, IHTMLDocument2 htmlDocument2)
        {
            return SetCursorAtElement(elem, htmlDocument2, false);
        }

        /// <summary>
        /// Moves the cursor to the start or the end of the provided range
        /// </summary>
        /// <param name="elem">The element, its outerText must not  be null</param>
        /// <param name="htmlDocument2"></param>
        /// <param name="moveToStart">if true, moves to the start, false moves to the end</param>
        /// <returns> true if success, false if not. In case of not, cursor remains where it was</returns>
        public static bool SetCursorAtElement(IHTMLElement elem, IHTMLDocument2 htmlDocument2, bool moveToStart)
        {
            //conditions to fail


            bool success = false;

            // Returns false, leaving the caret alone, when the document, the selection, the text
            // range, the element or the element's text is missing, or when the selection is a
            // control selection.
            if (htmlDocument2 == null)
                return success;

            //Grab the selection
            IHTMLSelectionObject sel = htmlDocument2.selection;
            if (sel == null)
                return success;
            // A caret-only selection has type "None", which is not empty, so it passes this check;
            // only empty types and control selections are rejected.
            if (string.IsNullOrEmpty(sel.type) || sel.type.ToLower() == "control")
                return success;

            //Grab the range (from the selection)
            var rng = sel.createRange() as IHTMLTxtRange;
            if (rng == null)
                return success;

            //Provided the element is visible and not null, calculate the length of the text. we will move the cursor end by that ammount
            int textLen = 0;
            if (elem == null)
                return success;
            // Repositions the range to cover exactly the element's text, so where the caret was
            // before no longer matters.
            rng.moveToElementText(elem);
            if (!string.IsNullOrEmpty(rng.text))
                textLen = rng.text.Length + 1; //looks like it also considers the space after the text

            //if no text, we are done, we need to avoid further actions otherwise the application will crash
            if (textLen == 0)
                return success;

            //now move cursor at start
            if (moveToStart)
                rng.moveEnd("character", -textLen);

            else
                rng.moveStart("character", textLen);
            // Display the cursor in the proper position
            rng.select();

            // rng.select() above makes the moved range the document's selection, which is what
            // actually shows the caret in its new place.
            success = true;
            return success;
        }


        //in general, insertin on a [element] with beforeBegin and Inbetween = true is the same as calling outerHTML
        //meaning that it replaces the actual element located by "elem" (including scripting code) with the new div based on the html
        //this is dangerous becuase once the element you are intersting is lost, you cannot call this method any longer
        public static void InsertHTML(IHTMLElement elem, string s_Html, bool b_AtBegin, bool b_Inside)
        {
            // The element must still be in the document when this is called. insertAdjacentHTML
            // parses s_Html as markup, and each combination of the two flags picks one of the four
            // insertion positions noted on the branches below.
            if (elem == null)
                return;
            string s_BeginOrEnd; //start or end
            if (b_Inside)
            {
                if (b_AtBegin)
                    s_BeginOrEnd = "afterBegin"; //just inside, after the opening tag
                else
                    s_BeginOrEnd = "beforeEnd"; //just inside before the closing tag
            }
            else
            { //outside
                if (b_AtBegin) s_BeginOrEnd = "beforeBegin"; //insert before the element declaration
                else s_BeginOrEnd = "afterEnd"; //insert after the element has ended
            }
            elem.insertAdjacentHTML(s_BeginOrEnd, s_Html);

        }

        /// <summary>
        /// Gets a list of strings representing the words directly preceding the cursor, in order from latest to earliest. 
        /// </summary>
        /// <param name="htmlDocument2">The html document2.</param>
        /// <param name="wordCount">How many words before the cursor to get.</param>
        public static List<string> GetWordsBeforeCursor(IHTMLDocument2 htmlDocument2, int wordCount)
        {
            // Returns an empty list when there is no document, no selection or no text range.
            // wordCount must not be negative, because the List capacity constructor throws for
            // negative values.
            if (htmlDocument2 == null || htmlDocument2.selection == null)
                return new List<string>();

            IHTMLTxtRange htmlRange = htmlDocument2.selection.createRange() as IHTMLTxtRange;
            if (htmlRange == null)
                return new List<string>();

            List<string> words = new List<string>(wordCount);

            // Each pass moves the collapsed range back one word, widens it to cover that word and
            // records it trimmed, so the list runs from the word nearest the caret outwards. For
            // "one two three" with the caret at the end and wordCount 2, the result is ["three",
            // "two"].
            for (int i = wordCount - 1; i >= 0; i--)
            {
                // move returns how many units it actually moved; anything other than -1 means the
                // start of the document was reached, so fewer than wordCount words may be
                // returned.
                int movedBy = htmlRange.move("word", -1);
                if (movedBy != -1)
                    break;

                htmlRange.expand("word");
                string newWord = htmlRange.text;

                if (string.IsNullOrEmpty(newWord))
                {
                    // Undoing the decrement means an empty result does not use up one of the
                    // requested words.
                    i++;
                    continue;
                }

                words.Add(newWord.Trim());
            }

            return words;
        }

        /// <summary>
        /// Gets the active word in the selected document.
        /// </summary>
        /// <param name="htmlDocument2">The html document2.</param>
        public static string GetActiveWord(IHTMLDocument2 htmlDocument2)
        {
            // The document and its selection must be non-null, and the selection must yield a text
            // range, since the direct cast throws otherwise. The range is first set to the single
            // character before the caret, and null is returned when the caret is at the start of
            // the document.
            IHTMLTxtRange htmlRange = (IHTMLTxtRange)htmlDocument2.selection.createRange();

            int movedBy = htmlRange.move("character", -1);
            htmlRange.expand("character");

            if (movedBy != -1)
                return null;

            string previousWord = String.Empty;

            // Each pass grows the range one character to the left until its first character is
            // whitespace or the document start is reached, keeping the last text that had no
            // leading whitespace. For "see foo" with the caret after "foo", the range grows "o",
            // "oo", "foo", " foo" and the method returns "foo"; if the character before the caret
            // is a space, it returns the empty string.
            while (true)
            {
                string toWardsStart = htmlRange.text;

                // An empty range means there is no character to examine, which returns null rather
                // than the text collected so far.
                if (String.IsNullOrEmpty(toWardsStart))
                    return null;

                if (char.IsWhiteSpace(toWardsStart[0]))
                    break;

                previousWord = toWardsStart;

                int result = htmlRange.moveStart("character", -1);

                if (result != -1)
                    break;
            }

            return previousWord;
        }

        /// <summary>
        /// Clears the active word. In this context a word is defined as a single word, no whitespace, with the cursor somewhere within the word. If there are no chars following the cursor, the previous word will be deleted.
        /// </summary>
        /// <param name="htmlDocument2">The html document2.</param>
        public static void ClearActiveWord(IHTMLDocument2 htmlDocument2)
        {
            // Uses the same backward scan as GetActiveWord, under the same preconditions on the
            // document and selection. The range end stays at the caret, so only the characters
            // before the caret are removed; for "see foo" with the caret after "foo", the result
            // is "see " with the caret after the space.
            IHTMLTxtRange htmlRange = (IHTMLTxtRange)htmlDocument2.selection.createRange();

            int movedBy = htmlRange.move("character", -1);
            htmlRange.expand("character");

            if (movedBy != -1)
                return;

            int result;

            while (true)
            {
                string toWardsStart = htmlRange.text;

                if (String.IsNullOrEmpty(toWardsStart))
                    return;

                if (char.IsWhiteSpace(toWardsStart[0]))
                {
                    // Moves the start forward past the whitespace that ended the scan, so the
                    // separating space is kept.
                    htmlRange.moveStart("character", 1);
                    break;
                }

                result = htmlRange.moveStart("character", -1);

                if (result != -1)
                    break;
            }

            // The range must become the document selection before clear() runs, since clear() acts
            // on the selection and not on the range object.
            htmlRange.select();
            htmlDocument2.selection.clear();
        }

        /// <summary>
        /// Builds the same span and font element as InsertBodyText, but puts them at the current
        /// selection instead of the start of the body, replacing what is selected. The document
        /// must have a selection, since its type is read without a null check.
        /// </summary>
        public static void InsertText(IHTMLDocument2 htmlDocument2, bool selectInsertedText, string textToInsert, string fontName, int fontPixelSize)
        {
            using (TraceTopics.HtmlHelpersTopic.scope())
            {
                if (htmlDocument2 == null)
                {
                    
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLDocument2 is null, no text will be inserted.");
                    return;
                }

                var span = htmlDocument2.createElement("<span>") as IHTMLElement2;
                if (span == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Span Element is null, no text will be inserted.");
                    return;
                }

                var element = htmlDocument2.createElement("<font>");
                if (element == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Font Element is null, no text will be inserted.");
                    return;
                }
                
                element.innerHTML = textToInsert;
                
                var htmlElement = element as IHTMLFontElement;
                if (htmlElement == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Font Html Element is null, no text will be inserted.");
                    return;
                }

                // IMarkupServices is not used for the insertion itself; it is only checked for
                // presence, and insertion stops when the document lacks it.
                var markupService = htmlDocument2 as IMarkupServices;

                htmlElement.color = htmlDocument2.queryCommandValue("ForeColor") as string;
                htmlElement.face = fontName ?? (htmlDocument2.queryCommandValue("FontName") as string);
                htmlElement.size = fontPixelSize;
                
                span.insertAdjacentElement("afterBegin", htmlElement as IHTMLElement);

                if (markupService == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IMarkupServices is null, no text will be inserted.");
                    return;
                }

                var selection = htmlDocument2.selection;

                IHTMLTxtRange range = null;

                // For a control selection, each selected element is removed along with its
                // children, and a fresh range is then taken from the selection. If that range is
                // still not a text range, the null check below stops the insertion.
                if (!String.IsNullOrEmpty(selection.type) && String.Equals(selection.type, "control", StringComparison.InvariantCultureIgnoreCase))
                {
                    IHTMLControlRange controlRange = selection.createRange() as IHTMLControlRange;

                    if (controlRange != null)
                    {
                        IHTMLElement selectedElement = null;

                        int length = controlRange.length;
                        
                        for (int i = 0; i < length; i++)
                        {
                            selectedElement = controlRange.item(i);

                            if (selectedElement != null)
                                RemoveNode(selectedElement, true);
                        }

                        range = selection.createRange() as IHTMLTxtRange;
                    }
                }
                else
                {
                    // Outside a control selection, createRange returns a text range, so the direct
                    // cast is expected to succeed here.
                    range = (IHTMLTxtRange)selection.createRange();
                }

                if (range == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLTxtRange is null, no text will be inserted.");
                    return;
                }

                var insertedSpan = span as IHTMLElement;
                if (insertedSpan != null)
                {
                    // pasteHTML receives only the span's markup as a string, so the detached span
                    // object stays readable for innerText afterwards; collapse(false) then puts
                    // the caret after the inserted text.
                    range.pasteHTML(insertedSpan.outerHTML);
                    range.collapse(false);

                    if (selectInsertedText && !String.IsNullOrEmpty(insertedSpan.innerText))
                    {
                        // Example: innerText "a\r\nb\r\nc" has length 7 and splits into 3 pieces,
                        // Ceiling(3 / 2.0) is 2, which is greater than 1, so the start moves back
                        // 5. For "a\r\nb" the pieces give Ceiling(1.0) = 1, so the start moves
                        // back the full length of 4.
                        int lineBreakCount = (int)Math.Ceiling(LineBreakCount(insertedSpan.innerText)/2.0);

                        //* Get the length of the text in the editor *// 
                        int moveStartBy = insertedSpan.innerText.Length - (lineBreakCount > 1 ? lineBreakCount : 0);

                        //* Move the range start back by that much *// 
                        range.moveStart("character", -moveStartBy);
                        // Makes the widened range the visible selection, so the inserted text
                        // appears selected.
                        range.select();
                        range.collapse(false);
                    }
                }
            }
        }

        /// <summary>
        /// Brackets are tracked as a running count of unmatched '&lt;', so spaces and tabs inside a
        /// tag stay as they are and keep attribute separators intact. For example, &lt;b
        /// class="x"&gt;a b&lt;/b&gt; followed by a tab becomes &lt;b
        /// class="x"&gt;a&amp;nbsp;b&lt;/b&gt;&amp;nbsp;&amp;nbsp;&amp;nbsp;&amp;nbsp;.
        /// </summary>
        private static string FormatWhitespace(string stringWithWhitespace)
        {
            if (String.IsNullOrEmpty(stringWithWhitespace))
                return NON_BREAKING_SPACE;

            int unMatchedLeftBrackets = 0;

            StringBuilder builderWithoutWhites = new StringBuilder();

            foreach (char c in stringWithWhitespace)
            {
                switch (c)
                {
                    case '<':
                        unMatchedLeftBrackets++;
                        builderWithoutWhites.Append(c);
                        break;
                    case '>':
                        // A stray '>' is logged and the count stays at zero rather than going
                        // negative.
                        if (unMatchedLeftBrackets > 0)
                            unMatchedLeftBrackets--;
                        else
                            TraceTopics.HtmlHelpersTopic.warning("Unmatched right angle bracket encountered");

                        builderWithoutWhites.Append(c);
                        break;
                    case ' ':
                        if (unMatchedLeftBrackets < 1)
                            builderWithoutWhites.Append(NON_BREAKING_SPACE);
                        else
                            builderWithoutWhites.Append(c);

                        break;
                    case '\t':
                        if (unMatchedLeftBrackets < 1)
                            builderWithoutWhites.Append(TAB);
                        else
                            builderWithoutWhites.Append(c);
                        break;
                    case '=':
                        builderWithoutWhites.Append(c);
                        break;
                    default:
                        builderWithoutWhites.Append(c);
                        break;
                }
            }

            return builderWithoutWhites.ToString();
        }

        private static int LineBreakCount(string textToCount)
        {
            Guard.ArgumentNotNullOrEmptyString(textToCount, "textToCount");
            // Splits on "\r\n" only, so lone "\n" breaks are not counted.
            return LineBreakCount(textToCount, "\r\n");
        }

        /// <summary>
        /// Returns the number of pieces after splitting, which is one more than the number of
        /// separators found; "a\r\nb" gives 2. Guard rejects null or empty text and a null patterns
        /// array.
        /// </summary>
        private static int LineBreakCount(string textToCount, params string[] patterns)
        {
            Guard.ArgumentNotNullOrEmptyString(textToCount, "textToCount");
            Guard.ArgumentNotNull(patterns, "patterns");
            string[] lines = textToCount.Split(patterns, StringSplitOptions.None);
            return lines.Length;
        }

        /// <summary>
        /// Returns the removed node, or null when the element does not expose IHTMLDOMNode. Passing
        /// true removes the element together with everything inside it.
        /// </summary>
        private static IHTMLDOMNode RemoveNode(IHTMLElement elem, bool RemoveAllChildren)
        {
            var autoNode = elem as IHTMLDOMNode;
            if (autoNode != null)
            {
                return autoNode.removeNode(RemoveAllChildren);
            }
            return null;
        }

        public delegate void ParseDocCallbackDelegate(IHTMLElement htmlElement);

        /// <summary>
        /// Guard throws for a null document. The callback runs once for each element in body.all,
        /// which includes every descendant of the body and not only its direct children, in the
        /// order the collection supplies them. A null body or collection is only logged.
        /// </summary>
        public static void ParseDocBody(IHTMLDocument2 htmlDocument2, ParseDocCallbackDelegate callback)
        {
            using (TraceTopics.HtmlHelpersTopic.scope())
            {
                Guard.ArgumentNotNull(htmlDocument2, "htmlDocument2");

                if (htmlDocument2.body != null)
                {
                    var tagElements = htmlDocument2.body.all as IHTMLElementCollection;
                    if (tagElements != null)
                    {
                        foreach (IHTMLElement htmlElement in tagElements)
                        {
                            callback(htmlElement);
                        }
                    }
                    else
                    {
                        TraceTopics.HtmlHelpersTopic.warning("Unable to create IHTMLElementCollection from IHTMLDocument.Body.All");
                    }
                }
                else
                {
                    TraceTopics.HtmlHelpersTopic.warning("IHTMLDocument2.Body was null, nothing to parse.");
                }
            }
        }

        #region Squiggly Nested Helper Clas

        /// <summary>
        /// All squiggle bookkeeping goes through the outer class's _highLightedSegments list, so
        /// segments added here can only be found and removed through this class.
        /// </summary>
        public static class Squiggly
        {


            #region Public Methods

            /// <summary>
            /// Guard throws for a null word or document, and an empty word returns at once. Each
            /// match is squiggled when doSquiggle is true and not already highlighted; when
            /// doSquiggle is false and a stored segment matches, its highlight, its list entry and
            /// its wrapping element are removed.
            /// </summary>
            public static void FindWordInDocument(IHTMLDocument document, string wordToFind, bool matchWholeWord, bool matchCase, bool doSquiggle)
            {
                using (TraceTopics.HtmlHelpersTopic.scope())
                {
                    Guard.ArgumentNotNull(wordToFind, "wordToFind");
                    Guard.ArgumentNotNull(document, "document");

                    if (wordToFind.Length == 0)
                        return;

                    IMarkupServices markupServices = null;
                    IMarkupPointer markupPointerStart = null;
                    IMarkupPointer markupPointerEnd = null;
                    IHTMLTxtRange htmlTextRange = null;

                    int findOptions = 0;
                    // The two flags are simply ORed together; passing false for both leaves
                    // findOptions at 0.
                    if (matchWholeWord && matchCase)
                        findOptions = (int)_FINDTEXT.FINDTEXT_WHOLEWORD | (int)_FINDTEXT.FINDTEXT_MATCHCASE;
                    else if (matchWholeWord)
                        findOptions = (int)_FINDTEXT.FINDTEXT_WHOLEWORD;
                    else if (matchCase)
                        findOptions = (int)_FINDTEXT.FINDTEXT_MATCHCASE;

                    try
                    {
                        var document2 = document as IHTMLDocument2;
                        markupServices = document as IMarkupServices;
                        if (markupServices == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IMarkupServices is null.");
                            return;
                        }

                        markupServices.CreateMarkupPointer(out markupPointerStart);
                        markupServices.CreateMarkupPointer(out markupPointerEnd);

                        if (document2 == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IHTMLDocument2 is null.");
                            return;
                        }

                        var body = document2.body;
                        if (body == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IHTMLElement (document.body) is null.");
                            return;
                        }

                        var changeBody = body as IHTMLBodyElement;
                        if (changeBody == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IHTMLBodyElement is null.");
                            return;
                        }

                        // The search range starts as the whole body text.
                        htmlTextRange = changeBody.createTextRange();

                        // On success findText moves htmlTextRange onto the match; false means no
                        // further match and ends the loop.
                        while (htmlTextRange.findText(wordToFind, 1000000, findOptions))
                        {
                            // get markup pointers from htmlTextRange
                            markupServices.MovePointersToRange(htmlTextRange, markupPointerStart, markupPointerEnd);

                            // decide whether pointed item is already squiggled
                            bool isHighlighted;
                            IHighlightSegment segment;
                            // A match counts as highlighted only when a stored segment's start and
                            // end pointers both equal the match pointers exactly.
                            IsItemHighlighted(document, markupPointerStart, markupPointerEnd, out isHighlighted, out segment);

                            if (doSquiggle)
                            {
                                // add squiggling if item was not  already highlighted

                                if (!isHighlighted)
                                    SquiggleFoundText(document, markupPointerStart, markupPointerEnd);
                            }
                            else
                            {
                                // remove squiggle if needed
                                if (isHighlighted && segment != null)
                                {
                                    var renderingServices = document as IHighlightRenderingServices;
                                    // remove squiggle
                                    if (renderingServices != null)
                                    {
                                        UndoSquiggle(document, segment);

                                        // remove element reference in underlined words' list
                                        _highLightedSegments.Remove(segment);
                                    }

                                    // remove markup that's been added around found word for squiggle
                                    RemoveSquiggleMarkup(document, markupPointerStart, markupPointerEnd);
                                }
                            }

                            // The next search starts one character after the current match start
                            // and runs to the end of the text. Without whole-word matching,
                            // overlapping hits are therefore found: "aa" is matched twice in
                            // "aaa", at offsets 0 and 1.
                            htmlTextRange.moveStart("character", 1);
                            htmlTextRange.moveEnd("textedit", 1);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceTopics.HtmlHelpersTopic.exception(ex);
                        // Unlike the outer helpers, failures are logged and then rethrown to the
                        // caller.
                        throw;
                    }
                }
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Linear scan of the shared list that reuses two scratch pointers, which GetPointers
            /// moves to each segment's bounds in turn. IsEqualTo reports equality as a non-zero
            /// int. Both outputs stay false/null when the document has no IMarkupServices.
            /// </summary>
            private static void IsItemHighlighted(IHTMLDocument document, IMarkupPointer _MarkupPointerStart,
                                                  IMarkupPointer _MarkupPointerEnd,
                                                  out bool isHighlighted, out IHighlightSegment segment)
            {
                segment = null;
                isHighlighted = false;

                var markupServices = document as IMarkupServices;
                IMarkupPointer markupPointerStart = null;
                IMarkupPointer markupPointerEnd = null;
                if (markupServices == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IMarkupServices is null.");
                    return;
                }

                markupServices.CreateMarkupPointer(out markupPointerStart);
                markupServices.CreateMarkupPointer(out markupPointerEnd);

                // loop through markupPointerStart/End to find segment that's located between 
                // _MarkupPointerStart/End pointers
                for (int i = 0; i <= _highLightedSegments.Count - 1; i++)
                {
                    IHighlightSegment tempSegment = _highLightedSegments[i];
                    tempSegment.GetPointers(markupPointerStart, markupPointerEnd);

                    int startsEqual;
                    markupPointerStart.IsEqualTo(_MarkupPointerStart, out startsEqual);

                    int endsEqual;
                    markupPointerEnd.IsEqualTo(_MarkupPointerEnd, out endsEqual);

                    if (Convert.ToBoolean(startsEqual) && Convert.ToBoolean(endsEqual))
                    {
                        isHighlighted = true;
                        segment = tempSegment;
                        break;
                    }
                }
            }

            /// <summary>
            /// Wraps the match in a new EM element placed between the two pointers, then underlines
            /// that element's content and stores the resulting segment for later lookups.
            /// </summary>
            private static void SquiggleFoundText(IHTMLDocument document, IMarkupPointer _MarkupPointerStart,
                                                  IMarkupPointer _MarkupPointerEnd)
            {
                ushort sourceIndex = 0;
                IHTMLElement htmlElement = null;

                var markupServices = document as IMarkupServices;
                if (markupServices == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("IMarkupServices is null.");
                    return;
                }

                markupServices.createElement(_ELEMENT_TAG_ID.TAGID_EM, ref sourceIndex, out htmlElement);
                markupServices.InsertElement(htmlElement, _MarkupPointerStart, _MarkupPointerEnd);

                _highLightedSegments.Add(Underline(htmlElement, document));
            }

            /// <summary>
            /// Guard throws for null arguments. CurrentScope yields the element that contains the
            /// start pointer, and that element is the one removed.
            /// </summary>
            private static void RemoveSquiggleMarkup(IHTMLDocument document, IMarkupPointer _MarkupPointerStart,
                                                     IMarkupPointer _MarkupPointerEnd)
            {
                using (TraceTopics.HtmlHelpersTopic.scope())
                {
                    Guard.ArgumentNotNull(document, "document");
                    Guard.ArgumentNotNull(_MarkupPointerEnd, "_MarkupPointerEnd");
                    Guard.ArgumentNotNull(_MarkupPointerStart, "_MarkupPointerStart");


                    IMarkupServices markupServices = document as IMarkupServices;
                    if (markupServices == null)
                        return;

                    IHTMLElement htmlElement;
                    // After SquiggleFoundText has run, the match sits inside its EM wrapper, so
                    // that wrapper is expected to be the scope found here.
                    _MarkupPointerStart.CurrentScope(out htmlElement);

                    if (htmlElement == null)
                        return;

                    markupServices.RemoveElement(htmlElement);
                }
            }

            /// <summary>
            /// Only removes the rendered highlight; it does not touch _highLightedSegments or the
            /// EM element, which FindWordInDocument handles itself.
            /// </summary>
            public static void UndoSquiggle(IHTMLDocument document, IHighlightSegment segment)
            {
                Guard.ArgumentNotNull(document, "document");
                Guard.ArgumentNotNull(segment, "segment");


                IHighlightRenderingServices renderingServices = document as IHighlightRenderingServices;
                if (renderingServices == null)
                    return;

                try
                {
                    renderingServices.RemoveSegment(segment);
                }
                catch (Exception ex)
                {
                    TraceTopics.HtmlHelpersTopic.exception(ex);
                    throw;
                }
            }

            /// <summary>
            /// Each interface is taken from the same document object, and null is returned as soon
            /// as one is missing. A red wavy underline style is then created and applied over the
            /// element's content.
            /// </summary>
            public static IHighlightSegment Underline(IHTMLElement element, IHTMLDocument document)
            {
                Guard.ArgumentNotNull(element, "element");
                Guard.ArgumentNotNull(document, "document");

                var document4 = document as IHTMLDocument4;
                if (document4 == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Failed cast from IHTMLDocument to IHTMLDocument4.");
                    return null;
                }
                IDisplayServices displayServices = document4 as IDisplayServices;
                if (displayServices == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Failed cast from IHTMLDocument4 to IDisplayServices.");
                    return null;
                }
                IMarkupServices markupServices = document4 as IMarkupServices;
                if (markupServices == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Failed cast from IHTMLDocument4 to IMarkupServices");
                    return null;
                }
                IMarkupContainer container = document4 as IMarkupContainer;
                if (container == null)
                {
                    TraceTopics.HtmlHelpersTopic.warning("Failed cast from IHTMLDocument4 to IMarkupContainer");
                    return null;
                }

                IHTMLRenderStyle renderStyle = CreateRenderStyle(document4, true);

                return SquiggleOn(document4, displayServices, markupServices, container, element, renderStyle);
            }

            /// <summary>
            /// Guard throws for any null argument, which includes a null render style. The start
            /// and end pointers go just inside the element's opening and closing tags, so the
            /// segment covers exactly its content.
            /// </summary>
            private static IHighlightSegment SquiggleOn(IHTMLDocument4 document4, IDisplayServices displayServices, IMarkupServices markupServices, IMarkupContainer container, IHTMLElement element, IHTMLRenderStyle renderstyle)
            {
                using (TraceTopics.HtmlHelpersTopic.scope())
                {
                    Guard.ArgumentNotNull(document4, "document4");
                    Guard.ArgumentNotNull(displayServices, "displayServices");
                    Guard.ArgumentNotNull(markupServices, "markupServices");
                    Guard.ArgumentNotNull(container, "container");
                    Guard.ArgumentNotNull(element, "element");
                    Guard.ArgumentNotNull(renderstyle, "renderStyle");

                    IMarkupPointer markupPointerStart;
                    IMarkupPointer markupPointerEnd;
                    IDisplayPointer displayPointerStart;
                    IDisplayPointer displayPointerEnd;
                    IHighlightSegment highlightSegment;

                    try
                    {
                        markupServices.CreateMarkupPointer(out markupPointerStart);

                        if (markupPointerStart == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IMarkupPointerStart is null.");
                            return null;
                        }

                        markupPointerStart.MoveAdjacentToElement(element, _ELEMENT_ADJACENCY.ELEM_ADJ_AfterBegin);

                        displayServices.CreateDisplayPointer(out displayPointerStart);
                        if (displayPointerStart == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IDisplayPointerStart is null.");
                            return null;
                        }
                        // AddSegment works with display pointers, so each markup position is
                        // converted before the segment is created.
                        displayPointerStart.MoveToMarkupPointer(markupPointerStart, null);

                        markupServices.CreateMarkupPointer(out markupPointerEnd);
                        if (markupPointerEnd == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IMarkupPointerEnd is null.");
                            return null;
                        }
                        markupPointerEnd.MoveAdjacentToElement(element, _ELEMENT_ADJACENCY.ELEM_ADJ_BeforeEnd);

                        displayServices.CreateDisplayPointer(out displayPointerEnd);
                        if (displayPointerEnd == null)
                        {
                            TraceTopics.HtmlHelpersTopic.warning("IDisplayPointerEnd is null");
                            return null;
                        }
                        displayPointerEnd.MoveToMarkupPointer(markupPointerEnd, null);

                        highlightSegment = HighlightSegment(document4, renderstyle, displayPointerStart, displayPointerEnd);
                        return highlightSegment;
                    }
                    catch (Exception ex)
                    {
                        TraceTopics.HtmlHelpersTopic.exception(ex);
                        throw;
                    }

                }
            }

            /// <summary>
            /// Returns null when the document has no IHighlightRenderingServices. The returned
            /// segment is the handle that UndoSquiggle later passes to RemoveSegment.
            /// </summary>
            private static IHighlightSegment HighlightSegment(IHTMLDocument4 document, IHTMLRenderStyle renderstyle,
                                                              IDisplayPointer _DisplayPointerStart,
                                                              IDisplayPointer _DisplayPointerEnd)
            {
                using (TraceTopics.HtmlHelpersTopic.scope())
                {
                    Guard.ArgumentNotNull(document, "document");
                    Guard.ArgumentNotNull(renderstyle, "renderStyle");
                    Guard.ArgumentNotNull(_DisplayPointerStart, "_DisplayPointerStart");
                    Guard.ArgumentNotNull(_DisplayPointerEnd, "DisplayPointerEnd");

                    IHighlightSegment highlightSegment = null;
                    IHighlightRenderingServices renderingServices = document as IHighlightRenderingServices;

                    if (renderingServices == null)
                        return null;

                    try
                    {
                        renderingServices.AddSegment(_DisplayPointerStart, _DisplayPointerEnd, renderstyle,
                                                     out highlightSegment);
                        return highlightSegment;
                    }
                    catch (Exception ex)
                    {
                        TraceTopics.HtmlHelpersTopic.exception(ex);
                        throw;
                    }
                }
            }

            /// <summary>
            /// With squiggly true the style is black text on white with a red wavy underline; with
            /// false it has no decoration. Returns null when the document cannot create a style.
            /// </summary>
            private static IHTMLRenderStyle CreateRenderStyle(IHTMLDocument4 document4, bool squiggly)
            {
                Guard.ArgumentNotNull(document4, "document4");


                IHTMLRenderStyle renderStyle = document4.createRenderStyle(null);
                if (renderStyle == null)
                    return null;

                renderStyle.defaultTextSelection = "false";
                renderStyle.textBackgroundColor = "White";
                renderStyle.textColor = "Black";
                renderStyle.textDecoration = squiggly ? "underline" : "none";
                renderStyle.textDecorationColor = squiggly ? "Red" : "auto";
                renderStyle.textUnderlineStyle = squiggly ? "wave" : "undefined";
                return renderStyle;
            }

            #endregion
        }
        #endregion
    }
}
