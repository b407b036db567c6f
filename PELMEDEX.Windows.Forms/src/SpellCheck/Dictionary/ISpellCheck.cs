/*
 * Defines a spelling suggestion as a single result string, plus a variant whose result is always
 * empty.
 */
using System;
using System.Collections.Generic;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public interface ISpellingSuggestion
    {
        string Result { get; }
    }

    public class NullSpellingSuggestions : ISpellingSuggestion
    {
        public string Result
        {
            get { return String.Empty; }
        }
    }
}
