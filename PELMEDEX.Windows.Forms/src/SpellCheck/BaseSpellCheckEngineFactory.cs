/*
 * Chooses a spell-check engine for an install directory and culture. Subclasses supply the
 * candidate list through GetSpellCheckEngines, usually via GetSpellCheckEnginesHelper. That helper
 * builds the list in preference order, Word checker first unless Wintertree is forced, then
 * Wintertree, and keeps only available engines. Both Create overloads search this list and return
 * a NullSpellcheckEngine when nothing fits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PELMEDEX.Components;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace PELMEDEX.Windows.Forms.SpellCheck
{
    public abstract class BaseSpellCheckEngineFactory : ISpellCheckEngineFactory {
        public abstract List<ISpellChecker> GetSpellCheckEngines(string installDirectory, CultureInfo defaultCulture);

        public ISpellChecker Create(string installDirectory, string engineName, CultureInfo defaultCulture) {
            Guard.ArgumentNotNullOrEmptyString(installDirectory, "installDirectory");
            // An engine must be available and named exactly engineName, compared ordinally and
            // case-sensitively, so "abc" does not match "Abc".
            List<ISpellChecker> spellCheckers = new List<ISpellChecker>(GetSpellCheckEngines(installDirectory, defaultCulture));
            foreach(ISpellChecker s in spellCheckers) {
                if(s.IsAvailable && string.Equals(s.Name, engineName, StringComparison.Ordinal)) {
                    return s;
                }
            }

            return new NullSpellcheckEngine();
        }

        public ISpellChecker Create(string installDirectory, CultureInfo defaultCulture) {
            Guard.ArgumentNotNullOrEmptyString(installDirectory, "installDirectory");
            return GetAvailableSpellCheckEngine(installDirectory, defaultCulture);
        }

        protected ISpellChecker GetAvailableSpellCheckEngine(string installDirectory, CultureInfo defaultCulture) {
            // The first available engine in list order wins, so Word beats Wintertree when both
            // are offered.
            ISpellChecker spellChecker = GetSpellCheckEngines(installDirectory, defaultCulture).Find(delegate(ISpellChecker spellCheck) {
                return spellCheck.IsAvailable;
            });
            // The log shows null here when nothing was found, because it runs before the fallback.
            TraceTopics.SpellCheck.status("Using {} as our spell check engine", spellChecker);
            return spellChecker ?? new NullSpellcheckEngine();
        }

        protected List<ISpellChecker> GetSpellCheckEnginesHelper(string installDirectory, CultureInfo defaultCulture, bool forceWintertree) {
            // A marshal registered in the root container is reused; otherwise a fresh one is made
            // for this list only.
            IWintertreeThreadMarshal marshal = ComponentContainerLocator.RootComponentContainer.IsRegistered<IWintertreeThreadMarshal>() ? ComponentContainerLocator.RootComponentContainer.Resolve<IWintertreeThreadMarshal>() : new WintertreeThreadMarshal();

            List<ISpellChecker> spellCheckers = new List<ISpellChecker>();
            if(!forceWintertree) {
                spellCheckers.Add(new MicrosoftWordSpellChecker());
            }
            spellCheckers.Add(new WintertreeSpellChecker(marshal, defaultCulture, installDirectory));
            // FindAll keeps insertion order, which the no-name Create relies on for preference.
            return spellCheckers.FindAll(delegate(ISpellChecker engine) {
                return engine.IsAvailable;
            });
        }

        /// <summary>
        /// These return new factories and leave this instance unchanged.
        /// </summary>
        public ISpellCheckEngineFactory UseWintertree() {
            return new WintertreeSpellCheckEngineFactory();
        }

        public ISpellCheckEngineFactory UseDefault() {
            return new DefaultSpellCheckEngineFactory();
        }
    }
}
