/*
 * A single spelling suggestion that exposes only its result text.
 */
using System.Collections.Generic;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public interface ISpellingSuggestion
    {
        string Result { get; }
    }
}
