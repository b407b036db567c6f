using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace PELMEDEX.Windows.Forms.SpellCheck {
    /// <summary>
    /// Splits the text into words on the calling thread, then checks them one at a time on a
    /// BackgroundWorker. Results and completion are raised on the worker thread, and some
    /// completion paths raise on the caller's thread.
    /// </summary>
    public class SpellCheck {
        private const int SSCE_MAX_WORD_LEN = 400; // max # of character that can be checked on for word boundary
        private readonly ManualResetEvent _StopCheckThread = new ManualResetEvent(false);
        /// <summary>
        /// Ids start at 1 and wrap back to 1 near int.MaxValue. The constructor default of -1
        /// therefore marks a word that never got an id.
        /// </summary>
        private int _NextCheckId = 1;

        private BackgroundWorker _SpellingWorkThread = null;

        private List<CheckedWord> _ListOfWordsToCheck = new List<CheckedWord>();
        private readonly MisspellingList _MissSpellingsList = new MisspellingList();
        private bool _IsTerminated = false;
        private bool _IsMispelledWordFound = false;
        private ISpellChecker _SpellChecker = null;
        private string _SpellcheckText = null;

        public ISpellChecker SpellChecker {
            get { return _SpellChecker; }
        }

        public string SpellcheckText {
            get { return _SpellcheckText; }
            set { _SpellcheckText = value; }
        }



        public SpellCheck(ISpellChecker spellChecker, string spellcheckText) {
            Guard.ArgumentNotNull(spellChecker, "spellChecker");
            _SpellChecker = spellChecker;
            // Null is stored as empty text. ParseText then returns false, so StartChecking starts
            // no worker.
            _SpellcheckText = String.IsNullOrEmpty(spellcheckText) ? String.Empty : spellcheckText;
        }

        #region events
        /// <summary>
        /// Raised after each word is checked
        /// </summary>
        public event EventHandler<SpellResultArgs> SpellCheckResults;
        /// <summary>
        /// Raised when a spell check is completed
        /// </summary>
        public event EventHandler<SpellCompletedArgs> SpellCheckCompleted;

        private void OnSpellCheckResults(SpellResultArgs args) {
            using (TraceTopics.SpellCheck.scope()) {
                try {
                    var invoker = SpellCheckResults;
                    if(invoker != null) {
                        invoker(this, args);
                    } else {
                        TraceTopics.SpellCheck.note("Event handler was not set by anything");
                    }
                } catch(Exception ex) {
                    TraceTopics.SpellCheck.exception(ex, "Problem raising SpellCheckResults event");
                }
            }
        }


        private void OnSpellCheckCompleted(SpellCompletedArgs args) {
            using(TraceTopics.SpellCheck.scope()) {
                try {
                    var invoker = SpellCheckCompleted;
                    if(invoker != null) {
                        TraceTopics.SpellCheck.note("Calling event handler");
                        // Each handler is called on its own, so an exception in one subscriber
                        // cannot stop the later ones from hearing about completion.
                        var handlers = invoker.GetInvocationList();
                        foreach(var handler in handlers) {
                            var p = (EventHandler<SpellCompletedArgs>)handler;
                            try {
                                p(this, args);
                            } catch (Exception ex) {
                                TraceTopics.SpellCheck.exception(ex, "Ignoring exception in event handler.");
                            }
                        }
                    } else {
                        TraceTopics.SpellCheck.note("Event handler was not set by anything");
                    }

                } catch (Exception ex) {
                    TraceTopics.SpellCheck.exception(ex, "Problem raising SpellCheckResults event");
                }
            }
        }



        #endregion events

        #region spell check and termination

        public bool StartChecking() {
            using(TraceTopics.SpellCheck.scope()) {
                try {
                    // A still-running check is stopped first, and its listeners get
                    // CanceledRunningThread before the new run begins.
                    if (_SpellingWorkThread != null && _SpellingWorkThread.IsBusy) {
                        InternalStopChecking(true, SpellCompletedReason.CanceledRunningThread);
                        lock(_ListOfWordsToCheck) {
                            _SpellingWorkThread = null;
                        }
                    }

                    //we use this list to hold all the words that were found with spelling errors, it's our strongly
                    //type array and we can pass it up and back, if we desire
                    lock(_MissSpellingsList) {
                        if(_MissSpellingsList.Count > 0) {
                            _MissSpellingsList.Clear();
                        }
                    }

                    // The flags are reset only after the stop above, because StopSpellCheckThread
                    // sets _IsTerminated and the new run must start with it false.
                    _IsTerminated = false;
                    _IsMispelledWordFound = false;

                    if(_SpellChecker == null) {
                        return false;
                    }

                    //initialize the engine
                    if(!_SpellChecker.Initialize()) {
                        TraceTopics.SpellCheck.warning("WARNING!: Failed to initialize the spell checking engine!  No words will be checked at this time");
                        // The engine is dropped after a failed initialize, so every later
                        // StartChecking returns false straight away.
                        _SpellChecker = null;
                        return false;
                    }
                    TraceTopics.SpellCheck.note("The spelling engine {} was initialized properly, good.", _SpellChecker.ToString());
                    //parse out the words
                    if(ParseText(_SpellcheckText)) {
                        //No sense starting any threads if you don't have any work to do
                        _StopCheckThread.Reset();
                        // With no words queued, no worker starts and no further completion is
                        // raised from here.
                        if(_ListOfWordsToCheck.Any()) {
                            _SpellingWorkThread = new BackgroundWorker();
                            _SpellingWorkThread.DoWork += SpellCheckWorker;
                            // The worker gets its own copy of the text reference at start, so a
                            // later change to SpellcheckText does not affect the running check.
                            _SpellingWorkThread.RunWorkerAsync(_SpellcheckText);
                        }
                    } else {
                        return false;
                    }

                } catch (Exception ex) {
                    TraceTopics.SpellCheck.exception(ex);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// This method stops the background work thread and then notifies any
        /// listeners.
        /// </summary>
        private void InternalStopChecking(bool canceled, SpellCompletedReason reason) {
            // Completion is raised only when this call actually stopped the run, so listeners hear
            // of each run ending at most once.
            bool shouldNotifyCancel = StopSpellCheckThread();
            if(shouldNotifyCancel) {
                OnSpellCheckCompleted(new SpellCompletedArgs(canceled, reason));
            }
        }

        /// <summary>
        /// This thread is called from outside of the control (to make it
        /// easier on consumers).  This method will call the async method
        /// in order to stop checking, normally all calls to this are
        /// initiated by the user
        /// </summary>
        public void StopChecking() {
            using(TraceTopics.SpellCheck.scope()) {
                try {
                    bool shouldNotifyCancel = StopSpellCheckThread();
                    if(shouldNotifyCancel) {
                        OnSpellCheckCompleted(new SpellCompletedArgs(true, SpellCompletedReason.CanceledByUser));
                    }
                } catch (Exception ex) {
                    TraceTopics.SpellCheck.exception(ex, "Catching exception in Terminate of the spell check control");
                }
            }
        }
        /// <summary>
        /// This method is created so that we can clean up the thread no matter
        /// what code path the application is exiting through.
        /// </summary>
        /// <returns>Whether or not we actually stopped the thread.</returns>
        private bool StopSpellCheckThread() {
            // This is idempotent. Only the first call after a start signals the worker and clears
            // the queue; later calls return false and raise nothing.
            if(!_IsTerminated) {
                _IsTerminated = true;
                _StopCheckThread.Set();

                //clean out the list of words to check
                lock(_ListOfWordsToCheck) {
                    if(_ListOfWordsToCheck.Count > 0) {
                            _ListOfWordsToCheck.Clear();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// This the actual method that is called within the background thread.  
        /// We never want to go back up to the UI again, we just need to stop 
        /// the spell checker altogether if we happen to encounter an exception.
        /// </summary>
        private void SpellCheckWorker(object sender, DoWorkEventArgs e) {
            using (TraceTopics.SpellCheck.scope()) {
                try {
                    var bodyText = e.Argument as string;
                    if(string.IsNullOrEmpty(bodyText)) {
                        TraceTopics.SpellCheck.always("body text is null or empty; aborting spellcheck");
                        return;
                    }
                    //here we have the main loop, as long as we're not signalled to shut
                    // down via the _StopCheckThread, we're fine.  Once we're signaled, we'll 
                    // stop
                    while(_SpellChecker != null && _SpellChecker.IsInitialized) {
                        //this event stop is the only thing allowed to break us out of the loop
                        if(_StopCheckThread.WaitOne(700, false)) {
                            TraceTopics.SpellCheck.verbose("The stop event was signaled, exit the spelling thread now");
                            break;
                        }

                        //continue to check each word that's in our list, 
                        bool bContinue;
                        do {
                            //by default, assume any errors will break our loop, and have us check the list_of_words_to_check
                            //again
                            bContinue = false;
                            //get the next word from our list of words to check
                            CheckedWord curWord = null;
                            // The queue is shared with the parsing and stopping code, so every
                            // read and removal happens under its lock.
                            lock(_ListOfWordsToCheck) {
                                if(sender != _SpellingWorkThread) {
                                    return;
                                }
                                if(_ListOfWordsToCheck.Count > 0) {
                                    curWord = _ListOfWordsToCheck[0];
                                    _ListOfWordsToCheck.RemoveAt(0);
                                    bContinue = true;
                                }
                            }

                            if(curWord != null) {
                                TraceTopics.SpellCheck.note("Spelling thread is ready to check word '{}' [id={}]", curWord.Word, curWord.SpellId);
                                // The word is marked not OK before the call. If the engine throws,
                                // the word is logged and no result is raised for it.
                                curWord.IsWordOK = false;
                                try {
                                    ISpellingSuggestion[] suggestions;
                                    var ok = _SpellChecker.GetSpellingSuggestions(curWord.Word, out suggestions);
                                    curWord.IsWordOK = ok;
                                    if(!ok) {
                                        if(suggestions != null && suggestions.Length > 0) {
                                            curWord.Suggestions = new string[suggestions.Length];
                                            for(int iSugg = 0; iSugg < suggestions.Length; ++iSugg) {
                                                curWord.Suggestions[iSugg] = suggestions[iSugg].Result;
                                            }
                                        }
                                        // Results that arrive after a stop are dropped, so
                                        // listeners see nothing once they have been told the run
                                        // ended.
                                        if(!_IsTerminated && sender == _SpellingWorkThread) {
                                            OnSpellCheckResults(new SpellResultArgs(curWord));
                                        }
                                    } else {
                                        TraceTopics.SpellCheck.verbose("Word '{}' [id={}] is correct", curWord.Word, curWord.SpellId);
                                    }
                                } catch (Exception ex) {
                                    TraceTopics.SpellCheck.warning("Catching exception while checking word '{}' [id={}] so we don't have any suggestions for it: {}",
                                        curWord.Word, curWord.SpellId, ex.ToString());
                                }
                            }
                            //once there are no more words to check, the spell check is completed
                            int mylistOfWordsToCheckCount = 0;
                            lock(_ListOfWordsToCheck) {
                                mylistOfWordsToCheckCount = _ListOfWordsToCheck.Count;
                            }
                            // An empty queue ends the run with SpellCheckCompleted. The method
                            // returns on that path without reaching the Terminate call below.
                            if (mylistOfWordsToCheckCount == 0 && sender == _SpellingWorkThread)
                            {
                                InternalStopChecking(false,SpellCompletedReason.SpellCheckCompleted);
                                return;
                            }

                        } while(bContinue);
                    }

                    TraceTopics.SpellCheck.status("Getting ready to stop the spell checking thread.  Shut down the engine now");
                    // This is reached only after a stop signal or after the engine reports it is
                    // no longer initialized. A worker replaced by a new run leaves the engine to it.
                    if (sender == _SpellingWorkThread) {
                        _SpellChecker.Terminate();
                    }

                } catch (Exception ex) {
                    TraceTopics.SpellCheck.exception(ex, "Catching exception in the spell checking thread");
                }
            }
        }
        #endregion spell check and termination


        #region parse routines
        /// <summary>
        /// This method gets the word at the specified location.
        /// The word is defined as the text between the next whitespace
        /// after the specified position and the previous whitespace
        /// before the specified position.
        /// </summary>
        /// <param name="pos">The 0-based index at which to seek the word.</param>
        /// <param name="strWord">The word found at the specified location.</param>
        /// <param name="nStartPos">The position in the body of the message
        /// at which the word begins.</param>
        /// <returns>The number of characters in the word, 0 if we are
        /// unable to find a word at the requested location.</returns>
        private int GetWordAt(int pos, ref String strWord, ref int nStartPos) {
            //initialize the word to empty
            strWord = String.Empty;

            // Bounds the search window. A word longer than 400 characters on one side of pos is
            // cut at the window edge.
            string strCurrSubstr = String.Empty;   // sub-string that holds the buffer within which we check for spelling
            
            //record the current selection.
            SpellCharRange currSelection = new SpellCharRange();

            //set the range for the search for a word, we search the selected text and a bit
            // more on before and after the selection
            currSelection.cpMin = Math.Max(0, pos - SSCE_MAX_WORD_LEN);
            // Example: with pos 10 in 1000 characters of text, the window is [0, 410), and nStart
            // below starts at 10.
            currSelection.cpMax = Math.Min(pos + SSCE_MAX_WORD_LEN, _SpellcheckText.Length);

            //Get the text surrounding the insertion point.
            int nSubstrLength = currSelection.cpMax - currSelection.cpMin;
            strCurrSubstr = _SpellcheckText.Substring(currSelection.cpMin, nSubstrLength);
            pos = Math.Min(pos, currSelection.cpMin + nSubstrLength);
            //Begin processing the words the go backwards from the insertion point until we find some white space
            int nStart = Math.Min(pos, SSCE_MAX_WORD_LEN);
            while(nStart > 0 && IsWordChar(strCurrSubstr[nStart-1])) {
                nStart--;
            }
            //If we've reached the end of the word marked by the insertion point.  Just return a zero word length
            if(nStart >= strCurrSubstr.Length || !IsWordChar(strCurrSubstr[nStart])) {
                nStartPos = -1;
                return 0;
            }
            //Otherwise store the starting position of the word and go forward to find the end.
            nStartPos = currSelection.cpMin + nStart;
            // The word is built forward from its start. Example: in "it's ok", pos 2 gives the
            // word "it's", start 0, length 4.
            for (;nStart < strCurrSubstr.Length;nStart++) {
                if (!IsWordChar(strCurrSubstr[nStart])) {
                    break;
                }
                strWord += strCurrSubstr[nStart];
            }
            return strWord.Length;
        }

        /// <summary>
        /// This method indicates whether a character is "allowed"
        /// within a word by the current settings in the system.
        /// </summary>
        private bool IsWordChar(char c) { 
            // Letters, digits, the ASCII apostrophe and two further character codes count as word
            // characters, so contractions stay one word.
            return Char.IsLetterOrDigit(c) || '\'' == c || 146 == c || 8217 == c;
        }


        /// <summary>
        /// This method parses the words from the text area and takes
        /// all the detected words and places them into the list of words to check.
        /// </summary>
        private bool ParseText(String bodyText) {
            using (TraceTopics.SpellCheck.scope("Parsing text [{}]", bodyText)) {
                try {
                    if (string.IsNullOrEmpty(bodyText)) {
                        TraceTopics.SpellCheck.note("bodyText is null or empty; no text to parse");
                        return false;
                    }
                    _IsMispelledWordFound = false;

                    // The text is trimmed only for its length, which sets the end cursor. Word
                    // lookups below index the untrimmed _SpellcheckText.
                    string strText = bodyText.TrimEnd();

                    //first time in we'll start searching from the beginning of the message
                    //setting specicially that we want to start at the beginning of the body
                    // each time we're called here, otherwise we'll miss text at the beginning
                    // of the message we don't check
                    string strCurWord = String.Empty;
                    int iWordStart = 0;
                    int iWordEnd = strText.Length;

                    // Two cursors scan toward each other, one from the front and one from the
                    // back. The loop stops when neither cursor moved on a pass.
                    bool bStartBreak = false, bEndBreak = false, bContinue = true;
                    while (bContinue) {
                        // A stop during parsing raises a cancelled completion with reason Uknown
                        // and returns false, so no worker starts.
                        if(_IsTerminated) {
                            OnSpellCheckCompleted(new SpellCompletedArgs(true));
                            return false;
                        }

                        bContinue = false;
                        if (iWordStart < iWordEnd && !bStartBreak) {
                            int nStartPos = -1;

                            //so we first try to get any word to the right of the
                            // last bookmarked position
                            int nLengthOfWordFromCurPos = GetWordAt(iWordStart, ref strCurWord, ref nStartPos);

                            //then if we didn't get anything, then advance the bookmark position and try again
                            if (nLengthOfWordFromCurPos == 0) {
                                //see if the whitespace is because the next thing is another whitespace
                                bContinue = true;
                                iWordStart++;
                            } else {

                                //if we did get a word, then we want to save that and keep on using it
                                CheckWordAt(iWordStart, nLengthOfWordFromCurPos);

                                //then try again at the new position
                                bContinue = true;
                                // The +1 skips the character after the word, which is known not to
                                // be a word character.
                                iWordStart += nLengthOfWordFromCurPos + 1;
                            }
                        }

                        //now try this whole approach from the end
                        if (iWordEnd > iWordStart && !bEndBreak) {
                            int nEndPos = -1;
                            //again look for a word to the right of the word end char
                            int nLengthOfWordFromCurPos = GetWordAt(iWordEnd, ref strCurWord, ref nEndPos);
                            if (nLengthOfWordFromCurPos == 0) {
                                //keep on going, try again
                                bContinue = true;
                                iWordEnd--;
                            } else {
                                //again try again
                                bContinue = true;
                                // Passing -1 makes CheckWordAt look the word up again from nEndPos
                                // rather than trust a length.
                                CheckWordAt(nEndPos, -1);
                                // The end cursor jumps to just before the word found, so that word
                                // is not found again.
                                iWordEnd = nEndPos - 1;
                            }
                        }
                    }

                    // The two scans add words out of order. Sorting by start position makes the
                    // worker check them front to back.
                    _ListOfWordsToCheck.Sort(new SpellingCheckListComplarer());
                    // The flag is set whenever any word is queued. Completion is raised here only
                    // when the text has no words at all.
                    if (!_IsMispelledWordFound) {
                        OnSpellCheckCompleted(new SpellCompletedArgs(false));
                    }
                    return true;
                } catch (Exception ex) {
                    TraceTopics.SpellCheck.exception(ex);
                    return false;
                }
            }
        }


        /// <summary>
        /// This method checks the word at a specific position, or with a specific length, at either
        /// the position or the beginning of the word we figure that out.
        /// We use the structure "MISSPELLINGS" to store all the information about
        /// the mispelled words that are now scattered amongst the list. We do this
        /// so that the list can be clean modified and pared down without the
        /// interaction of the UI.
        /// </summary>
        /// <param name="iPos"></param>
        /// <param name="iWordLen"></param>
        private void CheckWordAt(int iPos, int iWordLen) {
            MispelledWord newMispelledWord = null;
            try
            {
            string currentWordToCheck = String.Empty;
            int checkPosition = 0;
            int wordLength = -1;
            //if you didn't give a word length, then we assume you want
            // to find the word within the text, only then is checkPosition
            // set
            if (iWordLen == -1) //do the default thing and get the word to check
            {
                wordLength = GetWordAt(iPos, ref currentWordToCheck, ref checkPosition);
            } else //use the word that was passed to us, don't change to word's edges on an exact request
              {
                wordLength = iWordLen;
                currentWordToCheck = _SpellcheckText.Substring(iPos, iWordLen);
                checkPosition = iPos;
            }

            //Only do the spell check if we actually have a word to check...
            if(wordLength > 0) {
                TraceTopics.SpellCheck.verbose("CHECKING WORD '{}' AT {}-{}", currentWordToCheck, checkPosition, checkPosition + wordLength);
                //Device the result to alert the spell checker when the word
                //has not been found.
                CheckedWord newCheck = new CheckedWord();
                newCheck.SpellId = _NextCheckId++;
                // The counter wraps before it can overflow int, so ids stay positive.
                if (_NextCheckId > 2147483392)//Max int with (400 len * 2) subtracted off
                {
                    _NextCheckId = 1;
                }
                newCheck.Word = currentWordToCheck;

                newMispelledWord = new MispelledWord();
                newMispelledWord.iSpellId = newCheck.SpellId;
                newMispelledWord.iWordStart = checkPosition;
                newMispelledWord.iWordLen = wordLength;
                newMispelledWord.eStatus = MispelledWord.SpellStatus.eSpellStatusPending;
                newMispelledWord.Word = currentWordToCheck;
                newCheck.MispelledWord = newMispelledWord;

                lock(_ListOfWordsToCheck) {
                    _ListOfWordsToCheck.Add(newCheck);
                    // The flag is set under the queue lock together with the add, so the parser
                    // sees it only when the queue is non-empty.
                    _IsMispelledWordFound = true;
                }
                // Every queued word is recorded here while still pending. The list is cleared at
                // the next StartChecking.
                _MissSpellingsList.Add(newMispelledWord);
            }
            }
            catch (Exception ex) {
               TraceTopics.SpellCheck.exception(ex);
            }
        }

        /// <summary>
        /// One unit of work for the worker. It carries the word, the engine's verdict and
        /// suggestions, and the linked MispelledWord record.
        /// </summary>
        public class CheckedWord {
            //the actual word itself
            private string _word = string.Empty;
            //an id given to this word to check so that when we get it back
            //from the thread we look it up faster in our list of stuff to check
            private int _SpellId = -1;
            //bool flag to indicate whether or not the word was ok as given to
            //us from the spell checker
            private bool _isWordOK = false;
            //the text of the suggestions passed in from the dictionary, we store
            //these so that we can use them in our suggestion menu, we don't have 
            //access to the dictionary for the suggestions all the time
            private string[] _vecSuggestions;

            //We also store all the results of the spell check within this structure
            // so that we may in-turn update the ui with the results of the spell check
            // see the MispelledWord decl for more info.
            private MispelledWord _mispelledWord;

            #region properties
            public string Word {
                get { return _word; }
                set { _word = value; }
            }
            public int SpellId {
                get { return _SpellId; }
                set { _SpellId = value; }
            }
            public bool IsWordOK {
                get { return _isWordOK; }
                set { _isWordOK = value; }
            }
            public string[] Suggestions {
                get { return _vecSuggestions; }
                set { _vecSuggestions = value; }
            }
            public MispelledWord MispelledWord {
                get { return _mispelledWord; }
                set { _mispelledWord = value; }
            }

            #endregion properties
        }


        /// <summary>
        /// Spell check
        /// </summary>
        public class SpellResultArgs : EventArgs {
            private CheckedWord _ToCheck;
            public CheckedWord ToCheck {
                get { return _ToCheck; }
                set { _ToCheck = value; }
            }

            public SpellResultArgs(CheckedWord toCheck) {
                _ToCheck = toCheck;
            }
        }

        /// <summary>
        /// Spellcheck completed
        /// </summary>
        public class SpellCompletedArgs : EventArgs {
            private bool _canceled;


            private SpellCompletedReason _reason = SpellCompletedReason.Uknown;
            public bool WasCanceled {
                get { return _canceled; }
                set { _canceled = value; }
            }

            public SpellCompletedReason Reason {
                get { return _reason; }
                set { _reason = value; }
            }
            

            public SpellCompletedArgs(bool canceled, SpellCompletedReason reason) {
                _canceled = canceled;
                _reason = reason;
            }

            /// <summary>
            /// A non-cancelled completion gets reason None. A cancelled one keeps the default,
            /// Uknown.
            /// </summary>
            public SpellCompletedArgs(bool canceled) {
                _canceled = canceled;
                if(!_canceled) {
                    Reason = SpellCompletedReason.None;
                }
            }
        }
        #endregion received events


        /// <summary>
        /// This structure is used internal to the spell check to rep the 
        /// part of the emails body that is being checked, we do this for performance
        /// enhancement purposes, see GetWordAt above for more details.
        /// </summary>
        private class SpellCharRange {
            public int cpMin;
            public int cpMax;
            public SpellCharRange() { }
            public SpellCharRange(int Min, int Max) {
                cpMin = Min;
                cpMax = Max;
            }
        }

        #region enums
        //Spell check completed reasons enum.
        public enum SpellCompletedReason {
            CanceledByUser,
            CanceledRunningThread,
            SpellCheckCompleted,
            None,
            Uknown
        }

        #endregion enums
    }
}
