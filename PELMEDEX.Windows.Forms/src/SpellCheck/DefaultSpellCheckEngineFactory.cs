/*
 * Offers the Word-based checker and the Wintertree checker, whichever are available, with Word
 * first, so the no-name Create prefers it.
 */
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace PELMEDEX.Windows.Forms.SpellCheck
{
    public class DefaultSpellCheckEngineFactory : BaseSpellCheckEngineFactory
    {
        public override List<ISpellChecker> GetSpellCheckEngines(string installDirectory, CultureInfo defaultCulture)
        {
            return GetSpellCheckEnginesHelper(installDirectory, defaultCulture, false);
        }
    }
}
