/*
 * Maps language identifiers to the pair of Wintertree lexicon file names that make up each
 * dictionary, and exposes that map as a list of selectable languages. GetDictionaryFiles resolves
 * an explicit language Id and falls back to the default entry if it is unknown. A missing Id is
 * instead resolved from the UI culture: first by full name, then by two-letter name, then the
 * default. The result is a comma-separated list that WintertreeSpellChecker splits and opens one
 * file at a time from its dictionary folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Diagnostics;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public static class WintertreeInitialization
    {
        // Options System.Globalization.CultureInfo.TwoLetterISOLanguageName or CultureInfo.Name
        private const string DEFAULT_LANGUAGE = "en";  // should match a dictionary file

        /// <summary>
        /// Used as the checker's Name and stamped into each language's SpellChecker field.
        /// WintertreeSpellChecker compares the two to reject languages that came from other
        /// engines.
        /// </summary>
        public static readonly string WINTERTREE_NAME = "Wintertree";
        
        /// <summary>
        /// The order for languages to match against
        /// [CultureInfo, TwoLetterISOLanguageName, First Language from languages array]
        /// </summary>
        private static readonly Dictionary<String, string> _WintertreeDictionariesMap = 
            new Dictionary<string, string>
                {
                    // http://msdn.microsoft.com/en-us/library/ms533052(vs.85).aspx
                    // http://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx
                    // http://msdn.microsoft.com/en-us/library/ms776260(v=VS.90).aspx
                    // http://msdn.microsoft.com/en-us/library/8hyw4sy7(v=vs.110).aspx

                    // http://www.wintertree-software.com/support/spell-checker/other/iso-dictionaries-list.html
                    { DEFAULT_LANGUAGE, "ssceam2.clx,ssceam.tlx" }, // English (American) -- en-US
                    { "en-US", "ssceam2.clx,ssceam.tlx" }, // English (American) -- en-US
                    { "en-GB", "sscebr2.clx,sscebr.tlx" }, // English (Great Britain)
                    { "en-CA", "ssceca2.clx,ssceca.tlx" }, // English (Canadian)
                    { "da", "ssceda2.clx,ssceda.tlx" }, // Danish
                    { "nl", "sscedu2.clx,sscedu.tlx" }, // Dutch
                    { "fi", "sscefi2.clx,sscefi.tlx" }, // Finnish
                    { "fr", "sscefr2.clx,sscefr.tlx" }, // French
                    { "de", "sscegn2.clx,sscege.tlx" }, // German
                    { "it", "ssceit2.clx,ssceit.tlx" }, // Italian
                    { "no", "sscenb2.clx,sscenb.tlx" }, // Norwegian
                    { "pt", "sscepb2.clx,sscepb.tlx" }, // Portuguese
                    { "pt-BR", "sscepb2.clx,sscepb.tlx" }, // Portuguese (Brazilian)
                    { "pt-PT", "sscepo2.clx,sscepo.tlx" }, // Portuguese (Portugal)
                    { "es", "sscesp2.clx,sscesp.tlx" }, // Spanish
                    { "sv", "sscesw2.clx,sscesw.tlx" }, // Swedish
                };

        // http://msdn.microsoft.com/en-us/library/system.globalization.cultureinfo.aspx
        public static IEnumerable<SpellCheckingLanguage> GetAvailableLanguages()
        {
            // Builds one language per map key, with the culture's native name as Description and
            // the key itself as Id, so the Id maps back to the same files through
            // GetDictionaryFiles. The keys "en" and "en-US" appear as two entries that open
            // identical files. Every key added to the map must be a valid culture name, because
            // the CultureInfo constructor throws on unknown names.
            var languages = new List<SpellCheckingLanguage>();
            foreach (var dictionary in _WintertreeDictionariesMap.Keys)
            {
                var culture = new CultureInfo(dictionary);
                var language = new SpellCheckingLanguage
                                   {
                                       Description = culture.NativeName,
                                       Id = dictionary,
                                       SpellChecker = WINTERTREE_NAME
                                   };

                languages.Add(language);
            }

            return languages;
        }

        /// <summary>
        /// An explicit Id must match a map key exactly, since the map uses the default
        /// case-sensitive comparer. An unknown Id goes straight to the default "en" files without
        /// consulting the UI culture. For example, "fr-CA" passed here yields the English files,
        /// while the same culture reached through the UI-culture path finds "fr". A null or empty
        /// Id requires a non-null currentUiCulture.
        /// </summary>
        public static string GetDictionaryFiles(string languageId, CultureInfo currentUiCulture)
        {
            if (String.IsNullOrEmpty(languageId))
            {
                TraceTopics.SpellCheck.status("No language was specified.");
                return GetDictionaryFilesFromUiCulture(currentUiCulture);
            }

            TraceTopics.SpellCheck.status("Getting dictionaries for languageId:({})", languageId);
            string dictionaryFile;
            if (!_WintertreeDictionariesMap.TryGetValue(languageId, out dictionaryFile))
            {
                TraceTopics.SpellCheck.error("There is no spellcheck dictionary for language:({}).  Using the default:({})", languageId, DEFAULT_LANGUAGE);
                dictionaryFile = _WintertreeDictionariesMap[DEFAULT_LANGUAGE];
            }

            return dictionaryFile;
        }

        /// <summary>
        /// Tries the culture's full name, then its two-letter ISO name, then the default. With UI
        /// culture de-AT, "de-AT" is not a key but "de" is, so the German files are returned. With
        /// ja-JP both lookups miss and the English files are returned.
        /// </summary>
        private static string GetDictionaryFilesFromUiCulture(CultureInfo currentUiCulture)
        {
            string dictionaryFile;
            var languageId = currentUiCulture.Name;

            TraceTopics.SpellCheck.status("Trying the CurrentUICulture Name:({})", languageId);
            if (_WintertreeDictionariesMap.TryGetValue(languageId, out dictionaryFile))
            {
                return dictionaryFile;
            }

            // Try TwoLetterISOLanguageName (if not, it gets the first language for this language name -- matches "en-us" to "en")

            var shortLanguageId = currentUiCulture.TwoLetterISOLanguageName;
            TraceTopics.SpellCheck.status("No dictionary was found for:({}). Trying the CurrentUICulture TwoLetterISOLanguageName:({})", languageId, shortLanguageId);
            if (_WintertreeDictionariesMap.TryGetValue(shortLanguageId, out dictionaryFile))
            {
                return dictionaryFile;
            }

            TraceTopics.SpellCheck.status("No dictionary was found for:({}). Using the default language:({})", shortLanguageId, DEFAULT_LANGUAGE);
            return _WintertreeDictionariesMap[DEFAULT_LANGUAGE];
        }
    }
}
