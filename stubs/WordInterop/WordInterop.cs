// Stand-in for the Microsoft Office Word interop types (Microsoft.Office.Interop.Word), which are
// not served here: Word is a host program and is not rebuilt. Creating the application throws the
// COMException that a machine without Word gives, so MicrosoftWordSpellChecker reports Word
// unavailable and the spell check falls back to the bundled engine.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// The Word application.
    /// </summary>
    public interface _Application
    {
        Documents Documents { get; }
        Languages Languages { get; }
        SpellingSuggestions GetSpellingSuggestions(string Word, object CustomDictionary, object IgnoreUppercase,
            object MainDictionary, object SuggestionMode, object CustomDictionary2, object CustomDictionary3,
            object CustomDictionary4, object CustomDictionary5, object CustomDictionary6, object CustomDictionary7,
            object CustomDictionary8, object CustomDictionary9, object CustomDictionary10);
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>
    /// Starts Word. Word is not installed here, so construction fails as it does on such a machine.
    /// </summary>
    public class ApplicationClass : _Application
    {
        /// <summary>
        /// The HRESULT of a COM class that is not registered.
        /// </summary>
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw new COMException("Microsoft Word is not installed on this machine.", REGDB_E_CLASSNOTREG);
        }

        public Documents Documents { get { throw new InvalidOperationException(); } }
        public Languages Languages { get { throw new InvalidOperationException(); } }

        public SpellingSuggestions GetSpellingSuggestions(string Word, object CustomDictionary, object IgnoreUppercase,
            object MainDictionary, object SuggestionMode, object CustomDictionary2, object CustomDictionary3,
            object CustomDictionary4, object CustomDictionary5, object CustomDictionary6, object CustomDictionary7,
            object CustomDictionary8, object CustomDictionary9, object CustomDictionary10)
        {
            throw new InvalidOperationException();
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// The open documents.
    /// </summary>
    public interface Documents
    {
        int Count { get; }
        Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible);
    }

    /// <summary>
    /// One document.
    /// </summary>
    public interface Document
    {
        bool Saved { get; set; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>
    /// The suggestions for one word; items are numbered from 1.
    /// </summary>
    public interface SpellingSuggestions
    {
        int Count { get; }
        WdSpellingErrorType SpellingErrorType { get; }
        SpellingSuggestion this[int Index] { get; }
    }

    /// <summary>
    /// One suggested word.
    /// </summary>
    public interface SpellingSuggestion
    {
        string Name { get; }
    }

    /// <summary>
    /// The languages Word knows.
    /// </summary>
    public interface Languages : IEnumerable
    {
    }

    /// <summary>
    /// One language and its proofing dictionary.
    /// </summary>
    public interface Language
    {
        object ActiveSpellingDictionary { get; }
        WdLanguageID ID { get; }
        string Name { get; }
        string NameLocal { get; }
    }

    public enum WdLanguageID
    {
        wdNoProofing = 1024
    }

    public enum WdSpellingErrorType
    {
        wdSpellingCorrect = 0
    }
}
