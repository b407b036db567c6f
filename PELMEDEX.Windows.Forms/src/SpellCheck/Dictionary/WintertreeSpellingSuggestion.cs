/*
 * Holds one suggestion string given at construction; both spell checkers wrap their engine results
 * in it.
 */
using System.Collections.Generic;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public class WintertreeSpellingSuggestion : ISpellingSuggestion
    {
        public string Result { get; private set; }

        public WintertreeSpellingSuggestion(string name)
        {
            Result = name;
        }
    }
}
