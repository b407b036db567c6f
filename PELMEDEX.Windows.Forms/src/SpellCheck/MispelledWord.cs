using System;

namespace PELMEDEX.Windows.Forms.SpellCheck {
    /// <summary>
    /// This particular class is created to be shared between the UI and the 
    /// spell check
    /// </summary>
    public class MispelledWord {
        public int iSpellId;
        public int iWordStart;
        public int iWordLen;
        public SpellStatus eStatus;
        public string[] vecSuggestions;
        private string _word = string.Empty;

        public String Word {
            get { return _word; }
            set { _word = value; }
        }

        /// <summary>
        /// The -1 values and Pending status mark a record that no check has filled in yet.
        /// </summary>
        public MispelledWord()
        {
            iSpellId = -1;
            iWordStart = -1;
            iWordLen = -1;
            eStatus = SpellStatus.eSpellStatusPending;
        }

        public enum SpellStatus
        {
            eSpellStatusPending,
            eSpellStatusOk,
            eSpellStatusMisspelled
        }
    }
}
