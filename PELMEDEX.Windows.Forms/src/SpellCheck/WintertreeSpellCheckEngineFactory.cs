/*
 * Leaves out the Word-based checker, so only the Wintertree checker is offered, and only when it
 * reports itself available.
 */
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace PELMEDEX.Windows.Forms.SpellCheck
{
    public class WintertreeSpellCheckEngineFactory : BaseSpellCheckEngineFactory
    {
        public override List<ISpellChecker> GetSpellCheckEngines(string installDirectory, CultureInfo defaultCulture)
        {
            return GetSpellCheckEnginesHelper(installDirectory, defaultCulture, true);
        }
    }
}
