/*
 * Contract for a named spell-check engine with an Initialize/Terminate lifecycle, status flags, a
 * selectable language with a change event, and word suggestion lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public interface ISpellChecker
    {
        string Name { get; }
        CultureInfo DefaultCulture { get; set; }

        bool Initialize();
        bool Terminate();

        bool IsInitializing { get; }
        bool IsInitialized { get; }
        bool IsAvailable { get; }

        /// <summary>
        /// Returns a bool and passes the suggestions back through the out array.
        /// </summary>
        bool GetSpellingSuggestions(string strWord, out ISpellingSuggestion[] suggestions);
        IEnumerable<SpellCheckingLanguage> Languages { get; }
        SpellCheckingLanguage Language { get; set; }
        event EventHandler LanguageChanged;
    }
}
