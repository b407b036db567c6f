/*
 * Spell-check plumbing made of a hook that hands actions off for marshalling, a factory that
 * builds checker engines from an install directory and culture, and the actions a check can end
 * with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PELMEDEX.Windows.Forms.SpellCheck
{
    public interface IWintertreeThreadMarshal
    {
        void MarshallAction(Action action);
    }

    public interface ISpellCheckEngineFactory
    {
        /// <summary>
        /// The Use methods return a factory, so the engine choice can be chained before Create.
        /// </summary>
        ISpellCheckEngineFactory UseWintertree();
        ISpellCheckEngineFactory UseDefault();
        Dictionary.ISpellChecker Create(string installDirectory, string engineName, CultureInfo defaultCulture);
        Dictionary.ISpellChecker Create(string installDirectory, CultureInfo defaultCulture);
        List<Dictionary.ISpellChecker> GetSpellCheckEngines(string installDirectory, CultureInfo defaultCulture);    
    }

    public enum SpellCheckAction
    {
        Unknown,
        Ignore,
        IgnoreAll,
        Replace,
        ReplaceAll,
        Canceled
    }
}
