/*
 * Implements the spell checker contract with no engine behind it. It never initializes, reports
 * itself unavailable, offers no languages, and treats every word as correctly spelled with no
 * suggestions, logging a warning on each check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Diagnostics;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public class NullSpellcheckEngine : ISpellChecker
    {
        private SpellCheckingLanguage _language;

        public bool Initialize()
        {
            return false;
        }

        public string Name
        {
            get { return String.Empty; }
        }

        public CultureInfo DefaultCulture { get; set; }

        public bool Terminate()
        {
            return false;
        }

        public bool IsInitializing
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return false; }
        }

        public bool IsAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Returning true means "correct", so text checked with this engine is never marked as
        /// misspelled.
        /// </summary>
        public bool GetSpellingSuggestions(string strWord, out ISpellingSuggestion[] suggestions)
        {
            TraceTopics.SpellCheck.warning("Attempted to check a word using the NullSpellcheckEngine.");

            suggestions = new NullSpellingSuggestions[] {};
            return true;
        }

        public IEnumerable<SpellCheckingLanguage> Languages
        {
            get { return new List<SpellCheckingLanguage>(); }
        }

        public SpellCheckingLanguage Language
        {
            get { return _language; }
            // Unlike the other checkers, every assignment raises LanguageChanged, including null
            // or the same value.
            set
            {
                _language = value;
                OnLanguageChanged();
            }
        }

        public event EventHandler LanguageChanged;

        private void OnLanguageChanged()
        {
            var handler = LanguageChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
