/*
 * Orders queued words by their start offset in the text. ParseText sorts with it and the worker
 * takes index 0 first, so words are checked front to back even though parsing collects them from
 * both ends.
 */
using System;
using System.Collections.Generic;

namespace PELMEDEX.Windows.Forms.SpellCheck {
    public class SpellingCheckListComplarer : IComparer<SpellCheck.CheckedWord> {
        #region IComparer Members
        int IComparer<SpellCheck.CheckedWord>.Compare(SpellCheck.CheckedWord xWord, SpellCheck.CheckedWord yWord) {

            try
            {
            // Null or unlinked words sort first and compare as equal to each other.
            if(xWord == null || xWord.MispelledWord == null) {
                // Null words, and words with no MispelledWord, go first and count as equal.
                return (yWord == null || yWord.MispelledWord == null) ? 0 : -1;
            }

            if(yWord == null || yWord.MispelledWord == null) {
                return 1;
            }

            if(xWord.MispelledWord.iWordStart < yWord.MispelledWord.iWordStart) {
                return -1;
            }

            // Equal starts return 0, and List.Sort is not stable, so such words keep no set order.
            if(xWord.MispelledWord.iWordStart == yWord.MispelledWord.iWordStart) {
                return 0;
            }

            if(xWord.MispelledWord.iWordStart > yWord.MispelledWord.iWordStart) {
                return 1;
            }

            } catch (Exception ex) {
                TraceTopics.SpellCheck.exception(ex);
                // Any failure is logged and treated as equal, so one bad item does not abort the
                // sort.
                return 0;
            }

            return 0;
        }
        #endregion IComparer Members
    }

}
