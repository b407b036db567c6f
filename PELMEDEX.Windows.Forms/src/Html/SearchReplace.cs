/*
 * Searches and replaces text in an MSHTML document. It walks from the document to its body
 * element, creates a text range over the body, finds matches with findText and overwrites them
 * with pasteHTML. ReplaceAll repeats this until no match remains, while Replace first skips a
 * character offset and replaces one match at most. Both get their findText flags and direction
 * from CreateSearchCriteria. Each failure in the chain is logged as a warning and returns early,
 * and any exception is logged and then rethrown.
 */
using System;
using PELMEDEX.Diagnostics;
using mshtml;



namespace PELMEDEX.Windows.Forms.Html
{
    public static class SearchReplace
    {
        public static void ReplaceAll(IHTMLDocument document, string stringToFind, bool matchWholeWord, bool matchCase, string replacementString)
        {
            Guard.ArgumentNotNull(document, "document");
            Guard.ArgumentNotNull(stringToFind, "stringToFind");
            Guard.ArgumentNotNull(replacementString, "replacementString");
            try
            {
                // The using block disposes the trace scope on every early return and on exception.
                using (TraceTopics.SearchReplace.scope())
                {
                    int searchCase;
                    int searchDirection;
                    // Passing true always gives a forward search.
                    CreateSearchCriteria(matchCase, matchWholeWord, true, out searchCase, out searchDirection);

                    var document2 = document as IHTMLDocument2;
                    if (document2 == null)
                    {
                        TraceTopics.SearchReplace.warning("IHTMLDocument2 was null, unable to perform search replace.");
                        return;
                    }
                    
                    var body = document2.body;
                    if (body == null)
                    {
                        TraceTopics.SearchReplace.warning("Unable to get document body from IHTMLDocument2");
                        return;
                    }

                    var bodyElement = body as IHTMLBodyElement;
                    if (bodyElement == null)
                    {
                        TraceTopics.SearchReplace.warning("Unable to get body element from document body.");
                        return;
                    }

                    var location = bodyElement.createTextRange();
                    if (location == null)
                    {
                        TraceTopics.SearchReplace.warning("Unable to create text range for search.");
                        return;
                    }

                    // Each successful findText narrows location to the matched text, so pasteHTML
                    // overwrites just that match as HTML; the loop ends only when findText reports
                    // no further match.
                    while (location.findText(stringToFind, searchDirection, searchCase))
                    {
                        TraceTopics.SearchReplace.note("Replacing '{}' with '{}'.", stringToFind, replacementString);
                        location.pasteHTML(replacementString);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceTopics.SearchReplace.exception(ex);
                // A bare throw rethrows after logging and keeps the original stack trace.
                throw;
            }                
        }

        /// <summary>
        /// The search count is positive when downward and negative otherwise. The flags combine by
        /// bitwise OR: with matchWholeWord and matchCase both true the result is FINDTEXT_WHOLEWORD
        /// | FINDTEXT_MATCHCASE, with only matchCase it is FINDTEXT_MATCHCASE, and with neither it
        /// stays 0 for a default search.
        /// </summary>
        static private void CreateSearchCriteria(bool matchCase, bool matchWholeWord, bool downward, out int searchCase, out int searchDir)
        {
            searchDir = (downward) ? 1000000 : -1000000;
            searchCase = 0;
            if (matchWholeWord && matchCase)
            {
                searchCase = (int)_FINDTEXT.FINDTEXT_WHOLEWORD | (int)_FINDTEXT.FINDTEXT_MATCHCASE;
            }
            else if (matchWholeWord)
            {
                searchCase = (int)_FINDTEXT.FINDTEXT_WHOLEWORD;
            }
            else if (matchCase)
            {
                searchCase = (int)_FINDTEXT.FINDTEXT_MATCHCASE;
            }
        }

        /// <summary>
        /// Replaces the first match at or after startPosition characters into the body text and
        /// returns true. It returns false on a negative position, a break in the document-to-range
        /// chain, a position past the end of the text, or no match.
        /// </summary>
        public static bool Replace(IHTMLDocument document, string stringToFind, bool matchWholeWord, bool matchCase, string replacementString, int startPosition)
        {
            Guard.ArgumentNotNull(document, "document");
            Guard.ArgumentNotNull(stringToFind, "stringToFind");
            Guard.ArgumentNotNull(replacementString, "replacementString");

            if (startPosition < 0)
            {
                TraceTopics.SpellCheck.error("Start position may not be negative.");
                return false;
            }

            // Declared outside the try so the final log line can show the searched text.
            IHTMLTxtRange location = null;
            try
            {
                using (TraceTopics.SearchReplace.scope())
                {
                    int searchCase;
                    int searchDirection;
                    CreateSearchCriteria(matchCase, matchWholeWord, true, out searchCase, out searchDirection);

                    var document2 = document as IHTMLDocument2;
                    if (document2 == null)
                    {
                        TraceTopics.SearchReplace.warning("IHTMLDocument2 was null.");
                        return false;
                    }
                    var body = document2.body;
                    if (body == null)
                    {
                        TraceTopics.SearchReplace.warning("IHTMLElement for document.body was null.");
                        return false;
                    }

                    var bodyElement = body as IHTMLBodyElement;
                    if (bodyElement == null)
                    {
                        TraceTopics.SearchReplace.warning("IHTMLBodyElement was null.");
                        return false;
                    }

                    location = bodyElement.createTextRange();
                    if (location == null)
                    {
                        TraceTopics.SearchReplace.warning("IHTMLTxtRange was null.");
                        return false;
                    }

                    // Example: with body text of length 10, startPosition 4 moves the range start
                    // past four characters, so the search begins at the fifth; startPosition 12
                    // skips the search and falls through to return false.
                    if (startPosition <= location.text.Length)
                    {
                        location.moveStart("character", startPosition);
                        if (location.findText(stringToFind, searchDirection, searchCase))
                        {
                            TraceTopics.SearchReplace.note("Replacing '{}' with '{}' ", stringToFind, replacementString);
                            location.pasteHTML(replacementString);
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceTopics.SearchReplace.exception(ex);
                throw;
            }

            // Reached only after location was created, because every null case returned earlier,
            // so reading its text here does not meet null.
            TraceTopics.SpellCheck.error("Did not find text ({}) in the range:({})", stringToFind, location.text);
            return false;
        }
    }
}
