/*
 * Drives a Microsoft Word instance through COM interop to check single words and list suggestions
 * for them. Initialize creates or reuses the Word application and adds one document, and
 * IsInitialized depends on both being present; GetSpellingSuggestions refuses to look anything up
 * until then. The selected Language can only be one this checker itself listed, and it switches
 * the main dictionary used for lookups. Terminate and Dispose close the document, release the COM
 * references, and quit Word only when no other document remains open in that instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using PELMEDEX.Diagnostics;
using Microsoft.Office.Interop.Word;
using Language = Microsoft.Office.Interop.Word.Language;
using SpellingSuggestion = Microsoft.Office.Interop.Word.SpellingSuggestion;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public class MicrosoftWordSpellChecker : Disposable, ISpellChecker
    {
        private const string MICROSOFT_WORD = "Microsoft Word";

        /// <summary>
        /// Counts the instances created in this process. Each checker copies the next value into
        /// _checkerId, which only labels trace messages so that several checkers' Word instances
        /// can be told apart in the log.
        /// </summary>
        private static int _CheckerCount;
        private readonly int _checkerId = _CheckerCount++;

        /// <summary>
        /// COM references owned by this checker. Dispose releases each one with
        /// FinalReleaseComObject and then nulls it, and IsInitialized tests the application and the
        /// document for null.
        /// </summary>
        private _Application _wordApplication;
        private Documents _wordDocuments;
        private Document _wordDocument;
        /// <summary>
        /// Null means Word's defaults are used; otherwise its Id is passed as the main dictionary
        /// in GetSpellingSuggestions.
        /// </summary>
        private SpellCheckingLanguage _spellCheckingLanguage;

        /// <summary>
        /// Guards Dispose so the COM objects are released and Word is quit at most once.
        /// </summary>
        bool _isDisposed;

        public string Name
        {
            get { return MICROSOFT_WORD; }
        }

        public CultureInfo DefaultCulture { get; set; }

        /// <summary>
        /// Returns true at once if the checker is already initialized. Otherwise it reuses an
        /// application object if one is already held, then adds a document. Any exception is logged
        /// and Dispose releases whatever was created; that leaves the fields null, so the final
        /// IsInitialized check returns false.
        /// </summary>
        public bool Initialize()
        {
            TraceTopics.SpellCheck.status("Initializing Microsoft Word Spell Checker.");
            IsInitializing = true;

            try
            {
                if (IsInitialized)
                {
                    TraceTopics.SpellCheck.verbose("Spell checker ({}) is already initialized.", _checkerId);
                    return true;
                }

                if (_wordApplication == null)
                {
                    TraceTopics.SpellCheck.status("Creating Word application instance ({})", _checkerId);
                    _wordApplication = new ApplicationClass();
                }

                // The Word interop Add method takes ref object parameters. In order these fill
                // Template, NewTemplate, DocumentType and Visible.
                object oMissing = String.Empty;
                object oFalse = false;
                object oZero = 0; // Integer
                object oTrue = true;

                _wordDocuments = _wordApplication.Documents;
                _wordDocument = _wordDocuments.Add(ref oMissing, ref oFalse, ref oZero, ref oTrue);
            }
            catch (Exception ex)
            {
                TraceTopics.SpellCheck.exception(ex);
                Dispose();
            }

            IsInitializing = false;
            return IsInitialized;
        }

        /// <summary>
        /// Returns false only when Dispose(true) itself throws. Exceptions inside Dispose's release
        /// block are caught and logged there, so a failure while closing Word still yields true
        /// here.
        /// </summary>
        public bool Terminate()
        {
            TraceTopics.SpellCheck.status("Terminating the Microsoft Word spell checker.");

            try
            {
                Dispose(true);
            }
            catch (Exception ex)
            {
                TraceTopics.SpellCheck.exception(ex, "Caught an exception while exiting the word app");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs once; later calls return immediately. Only a disposing call touches the COM
        /// objects, while a finalizer-path call just marks the object disposed. An exception while
        /// closing is logged and the remaining release steps are skipped, but the object is still
        /// marked disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed) return;

            if (disposing)
            {
                try
                {
                    object oMissing = Type.Missing;
                    object oFalse = false;

                    if (_wordDocument != null)
                    {
                        // Marking the document as saved and passing false for SaveChanges closes
                        // it without a save prompt.
                        _wordDocument.Saved = true;
                        _wordDocument.Close(ref oFalse, ref oMissing, ref oMissing);

                        // The Documents collection is released together with the document, since
                        // both were obtained in Initialize.
                        Marshal.FinalReleaseComObject(_wordDocuments);
                        _wordDocuments = null;

                        Marshal.FinalReleaseComObject(_wordDocument);
                        _wordDocument = null;
                    }

                    if (_wordApplication != null)
                    {
                        TraceTopics.SpellCheck.status("Quitting and disposing the word application ({}).", _checkerId);
                        // Word is quit only when it has no open documents after ours was closed.
                        // The instance may be shared with documents opened elsewhere, and quitting
                        // would end those as well.
                        if (ShouldQuitWordInstance())
                        {
                            _wordApplication.Quit(ref oFalse, ref oMissing, ref oMissing);
                        }
                        else
                        {
                            TraceTopics.SpellCheck.status("Another application is using the word application ({}), cancelling quit.", _checkerId);
                        }

                        // The reference is released whether or not Word was quit, so this checker
                        // never keeps the instance alive.
                        Marshal.FinalReleaseComObject(_wordApplication);
                        _wordApplication = null;
                    }
                }
                catch (Exception ex)
                {
                    TraceTopics.SpellCheck.exception(ex);
                }
            }

            _isDisposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads Documents.Count through the application. For example, 0 after closing our only
        /// document means quit, while 1 means some other document is still open, so the instance is
        /// left running.
        /// </summary>
        private bool ShouldQuitWordInstance()
        {
            return _wordApplication != null && _wordApplication.Documents.Count == 0;
        }

        public bool IsInitializing { get; private set; }

        public bool IsInitialized
        {
            get { return _wordApplication != null && _wordDocument != null; }
        }

        /// <summary>
        /// Only checks whether the Word.Application ProgID is registered. It does not start Word,
        /// so Initialize can still fail when this returns true.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                using (TraceTopics.SpellCheck.scope())
                {
                    try
                    {
                        var   wordAppType =  Type.GetTypeFromProgID("Word.Application");
                        return wordAppType != null;
                    }
                    catch (Exception ex)
                    {
                        TraceTopics.SpellCheck.exception(ex);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// The return value means "spelled correctly". When the checker is not initialized, or the
        /// word is null or longer than 255 characters, the word is reported as correct with no
        /// suggestions, so callers flag nothing. A false result with empty suggestions means Word
        /// gave no result object. Otherwise correctness comes from Word's SpellingErrorType and
        /// suggestions are copied in Word's order. If an exception occurs during the copy, it is
        /// logged and the value computed so far is returned.
        /// </summary>
        public bool GetSpellingSuggestions(string word, out ISpellingSuggestion[] suggestions)
        {
            suggestions = new ISpellingSuggestion[] {};
            var correct = false;

            try
            {
                if (!IsInitialized)
                {
                    TraceTopics.SpellCheck.error("SpellChecker must be initialized before use.");
                    return true;
                }

                if (word == null)
                {
                    TraceTopics.SpellCheck.error("Unable to check a null word.");
                    return true;
                }

                // Risk of crashing word: http://support.microsoft.com/?scid=kb%3Ben-us%3B891038&x=7&y=18
                if (word.Length > 255)
                {
                    TraceTopics.SpellCheck.warning("Microsoft Word Spellchecker cannot handle words longer than 255 characters.  Word: '{}'", word);
                    return true;
                }

                // Type.Missing leaves each optional COM parameter at Word's default. When a
                // language is selected, the custom dictionary file custom.dic and the language Id
                // (Word's NameLocal from Languages) are passed instead.
                var optional = Type.Missing;
                var customDictionary = optional;
                var customLanguage = optional;
                if (_spellCheckingLanguage != null)
                {
                    TraceTopics.SpellCheck.verbose("Using a custom dictionary for language ({})", _spellCheckingLanguage);
                    customDictionary = "custom.dic";
                    customLanguage = _spellCheckingLanguage.Id;
                }

                TraceTopics.SpellCheck.verbose("Get spelling suggestions for word ({}) in language ({})", word, _spellCheckingLanguage);

                SpellingSuggestions wordResults = null;
                try
                {
                    wordResults = _wordApplication.GetSpellingSuggestions(
                        Word: word, CustomDictionary: customDictionary, IgnoreUppercase: optional,
                        MainDictionary: customLanguage, SuggestionMode: optional,
                        CustomDictionary2: optional, CustomDictionary3: optional,
                        CustomDictionary4: optional, CustomDictionary5: optional,
                        CustomDictionary6: optional, CustomDictionary7: optional,
                        CustomDictionary8: optional, CustomDictionary9: optional,
                        CustomDictionary10: optional
                        );
                }
                catch (Exception ex)
                {
                    TraceTopics.SpellCheck.exception(ex, "Unable to get Spelling Suggestions for word ({}) in language ({})", word, _spellCheckingLanguage);
                }

                // Reached when the call above threw, because the exception is swallowed there and
                // wordResults stays null.
                if (wordResults == null)
                {
                    TraceTopics.SpellCheck.error("Did not retrieve any suggestions for word ({}) in language ({})", word, _spellCheckingLanguage);
                    return false;
                }

                correct = (wordResults.SpellingErrorType == WdSpellingErrorType.wdSpellingCorrect);
                var count = wordResults.Count;
                // The array is typed to the concrete suggestion class. Storing it in the
                // ISpellingSuggestion[] out parameter works because of array covariance.
                suggestions = new WintertreeSpellingSuggestion[count];

                // Reason for wierd +1... http://msdn.microsoft.com/en-us/library/bb237573.aspx
                for (var i = 0; i < count; i++)
                {
                    // Word collections are indexed from 1, so for a Count of 3 the loop reads
                    // items 1, 2 and 3 into slots 0, 1 and 2.
                    SpellingSuggestion suggestion = wordResults[i + 1];
                    suggestions[i] = new WintertreeSpellingSuggestion(suggestion.Name);
                }
            }
            catch (Exception ex)
            {
                TraceTopics.SpellCheck.exception(ex);
            }

            return correct;
        }

        public override string ToString()
        {
            return "Microsoft Word Spellcheck Engine";
        }

        /// <summary>
        /// Empty until Initialize has created the application. Each entry's Id is Word's NameLocal,
        /// which GetSpellingSuggestions later passes as the main dictionary. SpellChecker is set to
        /// this checker's Name so that the Language setter accepts the entry.
        /// </summary>
        public IEnumerable<SpellCheckingLanguage> Languages
        {
            get
            {
                var languages = new List<SpellCheckingLanguage>();
                if (_wordApplication == null)
                {
                    return languages;
                }

                foreach (Language language in _wordApplication.Languages)
                {
                    // Only include distinct languages for which there IS a valid spelling dictionary
                    // Also ID 1024 is returned as a valid spelling dictionary... it is not valid, so do not return it
                    if (language.ActiveSpellingDictionary != null && language.ID != WdLanguageID.wdNoProofing &&
                        !languages.Any(l => String.Equals(l.Description, language.Name, StringComparison.Ordinal)))
                    {
                        languages.Add(new SpellCheckingLanguage
                        {
                            Description = language.Name,
                            Id = language.NameLocal,
                            SpellChecker = MICROSOFT_WORD
                        });
                    }
                }
                return languages;
            }
        }

        public SpellCheckingLanguage Language
        {
            get { return _spellCheckingLanguage; }
            set
            {
                // Null, and any language produced for another checker (SpellChecker compared
                // case-insensitively with Name), is silently ignored, so the current language is
                // kept rather than cleared. Assigning the same instance again does nothing. A
                // different instance, even with equal values, replaces the current one and raises
                // LanguageChanged.
                if (value == null ||
                    !String.Equals(value.SpellChecker, Name, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                if (_spellCheckingLanguage == value) return;
                _spellCheckingLanguage = value;

                var handler = LanguageChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler LanguageChanged;
    }
}
