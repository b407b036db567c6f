/*
 * Static entry point that forwards Create and GetSpellCheckEngines to one shared
 * DefaultSpellCheckEngineFactory, so Word is tried before Wintertree. UseWintertree and UseDefault
 * hand out new factory instances for callers who want a specific policy.
 */
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace PELMEDEX.Windows.Forms.SpellCheck {
    public static class SpellcheckEngineFactory {
        /// <summary>
        /// Created once with the class and reused by every forwarding call.
        /// </summary>
        static private DefaultSpellCheckEngineFactory _Default = new DefaultSpellCheckEngineFactory();

        public static ISpellChecker Create(string installDirectory, string engineName, CultureInfo defaultCulture) {
            return _Default.Create(installDirectory, engineName, defaultCulture);
        }

        public static ISpellChecker Create(string installDirectory, CultureInfo defaultCulture) {
            return _Default.Create(installDirectory, defaultCulture);
        }

        public static List<ISpellChecker> GetSpellCheckEngines(string installDirectory, CultureInfo defaultCulture) {
            return _Default.GetSpellCheckEngines(installDirectory, defaultCulture);
        }

        public static WintertreeSpellCheckEngineFactory UseWintertree() {
            return new WintertreeSpellCheckEngineFactory();
        }

        public static DefaultSpellCheckEngineFactory UseDefault() {
            return new DefaultSpellCheckEngineFactory();
        }
    }
}
