/*
 * Checks words against Wintertree lexicon files through the SentrySpellingCheckerEngine session
 * API, running every engine call through an IWintertreeThreadMarshal. Initialize sets the license
 * key, opens a session and then applies any language requested earlier; a language set before that
 * point is only cached in _initLanguage. SetLanguage closes the previously opened lexicons and
 * opens the files that WintertreeInitialization maps the language to, tracking their ids in
 * _lexIds. Terminate closes the session and forgets the lexicon ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using PELMEDEX.Diagnostics;
using System.Linq;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public class WintertreeSpellChecker : ISpellChecker
    {
        // Thread marshalling
        public IWintertreeThreadMarshal WintertreeThreadMarshal { get; private set; }

        public const string DICTIONARY_FOLDER = "Dictionaries";

        // Sentry license key (placeholder)
        private const int SENTRY_LICENSE_KEY_PLACEHOLDER = 0;

        /// <summary>
        /// Ids of the lexicons opened for the current language. They are closed and replaced on
        /// each language change.
        /// </summary>
        private readonly IList<short> _lexIds;
        /// <summary>
        /// Session handle from OpenSession; a negative value signals that opening failed.
        /// </summary>
        private short _sessionId;

        private SpellCheckingLanguage _language;
        // This language is used at init time if we were asked to SetLanguage before initializing
        // happens when Microphone and CICProfile disagree on culture
        private SpellCheckingLanguage _initLanguage;

        public WintertreeSpellChecker(IWintertreeThreadMarshal threadMarshal, CultureInfo currentUiCulture) : this(threadMarshal, currentUiCulture, String.Empty) {}
        public WintertreeSpellChecker(IWintertreeThreadMarshal threadMarshal, CultureInfo defaultCulture, string installationPath)
        {
            DefaultCulture = defaultCulture;
            WintertreeThreadMarshal = threadMarshal;
            _lexIds = new List<short>();
            // With an empty installation path, Path.Combine yields the relative folder
            // "Dictionaries", which is resolved against the process working directory.
            DictionaryPath = Path.Combine(installationPath, DICTIONARY_FOLDER);
        }

        public string Name
        {
            get { return WintertreeInitialization.WINTERTREE_NAME; }
        }

        public CultureInfo DefaultCulture { get; set; }

        /// <summary>
        /// An already-initialized checker returns true without touching the engine. The steps
        /// inside the marshalled action must run in this order: the key before the session, and
        /// ReadyToSetLanguage before SetLanguage, otherwise SetLanguage would only cache the
        /// language again. A failure in any step sets shouldReturnFalse, because a lambda cannot
        /// return from the enclosing method. A null cached language still opens lexicons, chosen
        /// from DefaultCulture.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                if (IsInitialized)
                {
                    return true;
                }

                IsInitializing = true;

                var shouldReturnFalse = false;
                WintertreeThreadMarshal.MarshallAction(() =>
                {
                    // SetKey returns 0 on success; any other value is logged as an error code.
                    var returnValue = SentrySpellingCheckerEngine.SetKey(SENTRY_LICENSE_KEY_PLACEHOLDER);
                    if (returnValue != 0)
                    {
                        TraceTopics.SpellCheck.error("Unable to set the license key for Wintertree spell checking.  Error code:({})", returnValue);
                        shouldReturnFalse = true;
                        return;
                    }

                    _sessionId = SentrySpellingCheckerEngine.OpenSession();
                    if (_sessionId < 0)
                    {
                        TraceTopics.SpellCheck.error("Unable to start a Wintertree spell checking session. Error code:({})", _sessionId);
                        shouldReturnFalse = true;
                        return;
                    }
                    TraceTopics.SpellCheck.note("Started a Wintertree spellchecking session. ID:({}), language:({})", _sessionId, _language);
                    ReadyToSetLanguage = true;

                    // SetLanguage marshals its own engine calls, so this runs nested inside the
                    // current marshalled action.
                    if (!SetLanguage(_initLanguage))
                    {
                        TraceTopics.SpellCheck.error("Unable to set the default language.");
                        shouldReturnFalse = true;
                    }
                });

                if (shouldReturnFalse)
                {
                    return false;
                }
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                TraceTopics.SpellCheck.exception(ex);
            }

            IsInitializing = false;
            return IsInitialized;
        }

        /// <summary>
        /// Does not check IsInitialized; it closes whatever session _sessionId holds. A negative
        /// result leaves IsInitialized and the lexicon ids unchanged.
        /// </summary>
        public bool Terminate()
        {
            short returnValue = 0;
            WintertreeThreadMarshal.MarshallAction(() => returnValue = SentrySpellingCheckerEngine.CloseSession(_sessionId));

            if (returnValue < 0)
            {
                TraceTopics.SpellCheck.error("The SpellChecking session was not closed successfully.  Error code:({})", returnValue);
                return false;
            }

            TraceTopics.SpellCheck.note("Closed a Wintertree spellchecking session. ID:({})", _sessionId);

            _lexIds.Clear();

            IsInitialized = false;
            return true;
        }

        public bool IsInitializing { get; private set; }
        public bool IsInitialized { get; private set; }
        private bool ReadyToSetLanguage { get; set; }


        public string DictionaryPath { get; private set; }

        /// <summary>
        /// True means correct, and an uninitialized checker or a null word counts as correct.
        /// Otherwise CheckWord's code decides. A code of 0 is correct and a negative code is an
        /// engine error. A positive code is treated as a misspelling only when bit 0 is set, so 3
        /// gives suggestions while 2 is logged as unknown. The misspelled path fetches suggestions
        /// at the engine's minimum suggest depth and falls through to false; exceptions also end at
        /// false. Suggestions are staged in newSuggestions because an out parameter cannot be
        /// assigned inside a lambda.
        /// </summary>
        public bool GetSpellingSuggestions(string word, out ISpellingSuggestion[] suggestions)
        {
            var newSuggestions = new ISpellingSuggestion[] { };
            var returnValue = false;
            WintertreeThreadMarshal.MarshallAction(() =>
            {
                try
                {
                    if (!IsInitialized || word == null)
                    {
                        returnValue = true;
                        return;
                    }

                    var otherWord = new StringBuilder();
                    var code = SentrySpellingCheckerEngine.CheckWord(_sessionId, word, ref otherWord);

                    if (code == 0)
                    {
                        returnValue = true;
                        return; // Word checks out as spelled correctly
                    }

                    if (code < 0)
                    {
                        TraceTopics.SpellCheck.error("Received an error:({}) while checking a word:({})", code, word);
                        returnValue = false;
                        return;
                    }

                    if ((code & 1) <= 0)
                    {
                        TraceTopics.SpellCheck.warning("Unknown CheckWord result code:({}) for checked word:({}).  No suggestions will be returned.", code, word);
                        returnValue = false;
                        return; // Don't want suggestions for unknown flags
                    }

                    var suggestDepth = SentrySpellingCheckerEngine.GetMinSuggestDepth();
                    string[] suggestionResults;
                    short[] scores;
                    code = SentrySpellingCheckerEngine.Suggest(_sessionId, word, suggestDepth, out suggestionResults, out scores, 6);

                    // Any non-zero Suggest result is a failure, unlike CheckWord, where positive
                    // codes carry flags.
                    if (code != 0)
                    {
                        TraceTopics.SpellCheck.error("Unable to get spelling suggestions from Wintertree spell checking.  Error code:({}), checked word:({})", code, word);
                        returnValue = false;
                        return;
                    }

                    newSuggestions = suggestionResults.Select(s => new WintertreeSpellingSuggestion(s)).ToArray();
                }
                catch (Exception ex)
                {
                    TraceTopics.SpellCheck.exception(ex);
                }
                returnValue = false;
            });

            suggestions = newSuggestions;
            return returnValue;
        }

        public IEnumerable<SpellCheckingLanguage> Languages
        {
            get { return WintertreeInitialization.GetAvailableLanguages(); }
        }

        public SpellCheckingLanguage Language
        {
            get { return _language; }
            // A failure is visible only in the trace log, because the setter discards
            // SetLanguage's result.
            set { SetLanguage(value); }
        }

        /// <summary>
        /// Before the session is ready, the language is only cached for Initialize and true is
        /// returned. After that, a language whose Id equals the current one (ignoring case) changes
        /// nothing. Null is never treated as equal, so it reopens the UI-culture default each time.
        /// _language takes the new value before lexicons are opened, so it reflects the request
        /// even if opening fails. LanguageChanged fires only after every file has opened.
        /// </summary>
        private bool SetLanguage(SpellCheckingLanguage language)
        {
            if (!ReadyToSetLanguage)
            {
                TraceTopics.SpellCheck.verbose("Attempting to SetLanguage '{}' for WinterTree SpellChecker before it was initialized.  Caching desired language for the init process.", language);
                _initLanguage = language;
                return true;
            }

            _initLanguage = null; // so that it doesn't go through the "SetLanguage" from the Init method as well
            if (_language != null && language != null &&
                String.Equals(_language.Id, language.Id, StringComparison.OrdinalIgnoreCase))
            {
                TraceTopics.SpellCheck.verbose("The language ({}) was already set.  Returning.", language);
                return true;
            }

            // We allow the user to pass in 'null' as an option, which means the language of the current UI culture is used.
            _language = language;
            var languageId = String.Empty;

            if (language != null)
            {
                // A language from another engine is still stored in _language, but its Id is not
                // used. The empty languageId makes GetDictionaryFiles fall back to DefaultCulture.
                if (!String.Equals(language.SpellChecker, Name, StringComparison.OrdinalIgnoreCase))
                {
                    TraceTopics.SpellCheck.error("Unable to set a non-Wintertree language on the Wintertree dictionary.  Using the default language for the current UI culture.");
                }
                else
                {
                    TraceTopics.SpellCheck.verbose("Using language ({})", language);
                    languageId = language.Id;
                }
            }
            else
            {
                TraceTopics.SpellCheck.verbose("No language was specified.  Using the default language for the current UI culture.");
            }

            var couldntOpenLex = false;
            WintertreeThreadMarshal.MarshallAction(() =>
            {
                // Old lexicons are closed before the new ones open, so a failure below leaves only
                // the files opened so far in _lexIds.
                foreach (var oldLexId in _lexIds)
                {
                    if (oldLexId < 0)
                    {
                        continue; // Never found a lex file... not bad...
                    }
                    SentrySpellingCheckerEngine.CloseLex(_sessionId, oldLexId);
                }

                var dictionaryFiles = WintertreeInitialization.GetDictionaryFiles(languageId, DefaultCulture);
                var dictionaryList = dictionaryFiles.Split(',');
                _lexIds.Clear();
                foreach (var dictionary in dictionaryList)
                {
                    // Each comma-separated name is opened from DictionaryPath, and the first
                    // failure stops the loop. For example, if the second file of a pair is
                    // missing, the first stays open and the method returns false.
                    var lexId = SentrySpellingCheckerEngine.OpenLex(_sessionId, Path.Combine(DictionaryPath, dictionary), 0);
                    if (lexId < 0)
                    {
                        TraceTopics.SpellCheck.error("Unable to open lexicon file:({}). Error code:({})", dictionary, lexId);
                        couldntOpenLex = true;
                        break;
                    }
                    _lexIds.Add(lexId);
                }
            });

            if (couldntOpenLex)
            {
                return false;
            }

            var languageChanged = LanguageChanged;
            if (languageChanged != null)
            {
                languageChanged(this, EventArgs.Empty);
            }

            return true;
        }

        public event EventHandler LanguageChanged;

        public override string ToString()
        {
            return "Wintertree Spellcheck Engine";
        }

        /// <summary>
        /// Only checks that the dictionary folder exists, not that any lexicon file in it opens.
        /// </summary>
        public bool IsAvailable
        {
            get { return Directory.Exists(DictionaryPath); }
        }
    }
}
