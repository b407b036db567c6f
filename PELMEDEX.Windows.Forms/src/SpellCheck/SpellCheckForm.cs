#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CheckedWord = PELMEDEX.Windows.Forms.SpellCheck.SpellCheck.CheckedWord;

#endregion

namespace PELMEDEX.Windows.Forms.SpellCheck
{
	/// <summary>
	/// Dialog that presents one misspelled word at a time from a queue. Words arrive through
	/// SetMispelledWord; the first one is shown at once and later ones wait in _listWordsToCheck.
	/// Each action removes the current word, and after a replace the start positions of the queued
	/// words are shifted so they still point into the edited body text.
	/// </summary>
	public class SpellCheckForm : Form
	{
		#region Private Members

		// sync root for locking access to the collection of words to check
		private Object _SyncRoot = new Object();
		private readonly string SpellCheckNoSuggestions = Resources.SpellCheckNoSuggestions;
		private bool _displayCompletedMessage = true;
		private bool _haveModifiedSuggestion = false;
		private Button _buttonChangeAll;
		private Button _buttonChange;
		private Button _buttonIgnoreAll;
		private Button _buttonIgnore;
		private Label labelSuggestions;
		private ListBox _listBoxSuggestions;
		private Label labelMispelled;
		private Button _buttonCancel;
		private RichTextBox _richTextBoxMispelled;
		/// <summary>
		/// Pending words in the order they arrived. Index 0 is always the word shown next, and
		/// _SyncRoot guards most access to the list.
		/// </summary>
		private List<CheckedWord> _listWordsToCheck = new List<CheckedWord>();
		/// <summary>
		/// Holds the context snippet shown in the rich text box. Its iWordStart is the body offset
		/// where that snippet begins, so an edited snippet can replace that whole span.
		/// </summary>
		private MispelledWord _modifiedMispelledWord;
		/// <summary>
		/// Maximum number of characters of context shown before and after the misspelled word.
		/// </summary>
		private readonly int MispelledSubStringLength = 20;
		private readonly string TextLineFeed = "\n";
		private string _bodyText;
		private bool _wordChecked = false;
		/// <summary>
		/// Stored lowercased, so IsIgnoreAll matches words regardless of case.
		/// </summary>
		private List<string> _ignoreAllWords = new List<string>();
		private SpellCheck.CheckedWord _currentWord;

		#endregion

		#region Public Properties

		public string BodyText
		{
			get
			{
				return _bodyText;
			}
			set
			{
				_bodyText = value;
			}
		}

		public bool WordChecked
		{
			get
			{
				return _wordChecked;
			}
			set
			{
				_wordChecked = value;
			}
		}

		public bool DisplayCompletedMessage
		{
			get
			{
				return _displayCompletedMessage;
			}
			set
			{
				_displayCompletedMessage = value;
			}
		}

		#endregion

		#region Constructors

		#region SpellCheckForm()

		public SpellCheckForm()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		#endregion

		#region SpellCheckForm(string body)

		public SpellCheckForm(string body)
		{
			//
			// Required for Windows Form Designer support
			//
			_bodyText = body;
			this.InitializeComponent();
		}

		#endregion

		#endregion

		#region Event Overrides & Handlers

		#region OnLoad(EventArgs e)

		/// <summary>
		/// Raises the Load event.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// If the body is empty, the dialog closes with OK and base.OnLoad is never called, so
			// the Load event does not fire.
			if (!this.InitializeSpellChecking())
			{
				return;
			}

			base.OnLoad(e);
		}

		#endregion

		#region InitializeSpellChecking()

		private bool InitializeSpellChecking()
		{
			try
			{
				if (String.IsNullOrEmpty(_bodyText))
				{
					TraceTopics.SpellCheck.note("SpellCheckForm.InitializeSpellChecking - _bodyText null or empty; closing spellcheck dialog.");
					DialogResult = DialogResult.OK;
					Close();
					return false;
				}
				_richTextBoxMispelled.Text = String.Empty;

				//  Clear the mispelled words list
				lock (_SyncRoot)
				{
					if (_listWordsToCheck.Count > 0)
					{
						_listWordsToCheck.Clear();
					}
					if (_ignoreAllWords.Count > 0)
					{
						_ignoreAllWords.Clear();
					}
				}
			}
			catch (Exception e)
			{
				TraceTopics.SpellCheck.exception(e);
				return false;
			}
			return true;
		}

		#endregion

		#region _buttonCancel_Click(object sender, EventArgs e)

		private void _buttonCancel_Click(object sender, EventArgs e)
		{
			OnHandleSpellCheckAction(new SpellCheckActionArgs(SpellCheckAction.Canceled, null, null, null), false);
			Close();
		}

		#endregion

		#region _buttonIgnore_Click(object sender, EventArgs e)

		private void _buttonIgnore_Click(object sender, EventArgs e)
		{
			OnHandleSpellCheckAction(new SpellCheckActionArgs(SpellCheckAction.Ignore, _currentWord, null, _listBoxSuggestions.Text), true);
		}

		#endregion

		#region _buttonIgnoreAll_Click(object sender, EventArgs e)

		private void _buttonIgnoreAll_Click(object sender, EventArgs e)
		{
			OnHandleSpellCheckAction(new SpellCheckActionArgs(SpellCheckAction.IgnoreAll, _currentWord, null, _listBoxSuggestions.Text), true);
		}

		#endregion

		#region _buttonChange_Click(object sender, EventArgs e)

		private void _buttonChange_Click(object sender, EventArgs e)
		{
			// If the user typed in the context box, the whole edited snippet replaces the span
			// described by _modifiedMispelledWord. Otherwise only the word is replaced, using the
			// selected suggestion.
			OnHandleSpellCheckAction(new SpellCheckActionArgs(SpellCheckAction.Replace, _currentWord,
				_haveModifiedSuggestion ? _modifiedMispelledWord : null,
				_haveModifiedSuggestion ? _richTextBoxMispelled.Text : _listBoxSuggestions.Text), true);
		}

		#endregion

		#region _buttonChangeAll_Click(object sender, EventArgs e)

		private void _buttonChangeAll_Click(object sender, EventArgs e)
		{
			OnHandleSpellCheckAction(new SpellCheckActionArgs(SpellCheckAction.ReplaceAll, _currentWord,
				_haveModifiedSuggestion ? _modifiedMispelledWord : null,
				_haveModifiedSuggestion ? _richTextBoxMispelled.Text.Trim() : _listBoxSuggestions.Text), true);
		}

		#endregion

		#region _listBoxSuggestions_SelectedIndexChanged(object sender, EventArgs e)

		private void _listBoxSuggestions_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Enter applies the selected suggestion. After the context text is edited, Enter
			// switches to Ignore (see _richTextBoxMispelled_TextChanged).
			AcceptButton = _buttonChange;
		}

		#endregion

		#region _richTextBoxMispelled_TextChanged(object sender, EventArgs e)

		private void _richTextBoxMispelled_TextChanged(object sender, EventArgs e)
		{
			AcceptButton = _buttonIgnore;
			// Setting the text in code also raises this event, which disables the buttons. For
			// that reason SetMispelledText calls ResetMispelledTextChanged afterwards.
			this.ProcessMisspelledTextChanged();
		}

		#endregion

		#region _listBoxSuggestions_DoubleClick(object sender, EventArgs e)

		private void _listBoxSuggestions_DoubleClick(object sender, EventArgs e)
		{
			OnHandleSpellCheckAction(new SpellCheckActionArgs(SpellCheckAction.Replace, _currentWord,
				_haveModifiedSuggestion ? _modifiedMispelledWord : null,
				_haveModifiedSuggestion ? _richTextBoxMispelled.Text.Trim() : _listBoxSuggestions.Text), false);

			// processNextWord is false, so OnHandleSpellCheckAction does not advance; this line
			// advances to the next word.
			this.ProcessNextWord();
		}

		#endregion

		#endregion

		#region Private Methods

		#region ProcessNextWord()

		/// <summary>
		/// Shows the head of the queue, or hides and closes the dialog with OK when the queue is
		/// empty. The word is only read here, not removed; the action handlers remove it.
		/// </summary>
		private void ProcessNextWord()
		{
			try
			{
				if (_listWordsToCheck.Count > 0)
				{
					// lock the collection and take the next word to process
					lock (_SyncRoot)
					{
						_currentWord = _listWordsToCheck[0];
					}

					// set the current word on the SpellCheckForm
					if (!this.SetMispelledText())
					{
						return;
					}

					// set the current list of suggestions from the CheckedWord instance
					if (_listBoxSuggestions.Items.Count > 0)
					{
						_listBoxSuggestions.Items.Clear();
					}

					if (_currentWord.Suggestions != null && _currentWord.Suggestions.Length > 0)
					{
						TraceTopics.SpellCheck.note("{} suggestions for wordChecked={}", _currentWord.Suggestions.Length.ToString(), _currentWord.Word);
						_listBoxSuggestions.Items.AddRange(_currentWord.Suggestions);
						_listBoxSuggestions.SelectedIndex = 0;
						_listBoxSuggestions.Enabled = true;
					}
					else
					{
						TraceTopics.SpellCheck.note("No suggestions for wordChecked={}", _currentWord.Word);
						_listBoxSuggestions.Items.Add(SpellCheckNoSuggestions);
						_listBoxSuggestions.Enabled = false;
						_buttonChange.Enabled = false;
						_buttonChangeAll.Enabled = false;
					}
					
					// always set the yes button as teh accept button
					AcceptButton = _buttonIgnore;

					// make sure the suggestion control has focus
					_richTextBoxMispelled.Focus();
				}
				else
				{
					//  if we processed the entire list, close out the spell check form!
					this.Visible = false;

					// only display messagebox if necessary
					if (_displayCompletedMessage)
					{
						LocalizedMessageBox.Show(Resources.SpellCheckComplete, Resources.SpellCheckTitle);
					}

					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception e)
			{
				TraceTopics.SpellCheck.exception(e);
			}
		}

		#endregion

		#region SetMispelledText()

		private bool SetMispelledText()
		{
			try
			{
				if (_currentWord == null || _currentWord.MispelledWord == null)
				{
					TraceTopics.SpellCheck.status("_currentWord or mispelledWord is null; cannot set a mispelled word");
					return false;
				}

				/**
				 * Perform the following logic to get the spell check text to display
				 * 1)  Get 20 chars (or less) prior and after the mispelled word (not going past '\n' or '\0')
				 * 2)  Selelct the view of the mispelled word and format its appearance for boldness (that way it will be easily found)
				 */
				
				StringBuilder body = new StringBuilder();

				int iStart = 0;
				int iEnd = 0;
				{
					// Takes up to 20 characters before the word. Example: with iWordStart 35, it
					// takes Substring(15, 20). With iWordStart 8, it takes Substring(0, 8).
					if (_currentWord.MispelledWord.iWordStart > MispelledSubStringLength)
					{
						iStart = _currentWord.MispelledWord.iWordStart - MispelledSubStringLength;
						iEnd = MispelledSubStringLength;
					}
					else
					{
						iEnd = _currentWord.MispelledWord.iWordStart;
					}
				}
				var strPrevText = _bodyText.Substring(iStart, iEnd);

				// check for line break and just get text beyond the linebreak
				int start = strPrevText.LastIndexOf(TextLineFeed);
				if (start == -1)
				{
					// line feed not found
					body.Append(strPrevText);
				}
				else
				{
					// Keeps only the text after the last line feed, so the context never reaches
					// back into the previous line.
					body.Append(strPrevText.Substring(start + TextLineFeed.Length));
					iStart += start + TextLineFeed.Length;
				}

				// The misspelled word begins at this offset in the displayed snippet, and this is
				// where it is made bold.
				int highlightStart = body.Length;

				// Trailing context is limited by what remains of the body. Example: with body
				// length 50, start 40 and length 5, only 5 characters follow the word.
				int iNewEnd = Math.Min(MispelledSubStringLength, _bodyText.Length - (_currentWord.MispelledWord.iWordStart + _currentWord.MispelledWord.iWordLen));
				int iMispelledLen = _currentWord.MispelledWord.iWordLen + iNewEnd;
				string strNextText = _bodyText.Substring(_currentWord.MispelledWord.iWordStart, iMispelledLen);

				// check for line break and just get text prior to the linebreak
				int idx = strNextText.IndexOf(TextLineFeed);
				if (idx == -1)
				{
					// line feed not found
					body.Append(strNextText);
				}
				else
				{
					// subtract length of carriage return
					int CRTextLength = (idx > 0 && strNextText[idx - 1] == '\r') ? 1 : 0;

					// Cuts the snippet at the line feed and also drops a preceding '\r', so CRLF
					// line endings leave no stray character.
					body.Append(strNextText.Substring(0, idx - CRTextLength));
				}

				/**
				 * Create a new MispelledWord instance to define the position of the new Mispelled Text to display
				 */
				_modifiedMispelledWord = new MispelledWord();
				_modifiedMispelledWord.Word = body.ToString();
				_modifiedMispelledWord.iWordLen = body.Length;
				// Records the body offset where the displayed snippet begins, after any text is
				// trimmed at a line feed.
				_modifiedMispelledWord.iWordStart = iStart;
				_modifiedMispelledWord.eStatus = MispelledWord.SpellStatus.eSpellStatusMisspelled;

				// set the text into the spellcheck form
				_richTextBoxMispelled.SuspendLayout();
				_richTextBoxMispelled.Text = _modifiedMispelledWord.Word;
				_richTextBoxMispelled.Select(highlightStart, _currentWord.MispelledWord.iWordLen);
				Font newFont = new Font(_richTextBoxMispelled.SelectionFont, FontStyle.Bold);
				_richTextBoxMispelled.SelectionFont = newFont;
				_richTextBoxMispelled.ResumeLayout();
				this.ResetMispelledTextChanged();
			}
			catch (Exception e)
			{
				TraceTopics.SpellCheck.exception(e, "Setting the mispelled word into the spellCheck form");
				// Fallback: shows the bare word without context, and still returns true.
				_modifiedMispelledWord = _currentWord.MispelledWord;
				_richTextBoxMispelled.Text = _currentWord.MispelledWord.Word;
				this.ResetMispelledTextChanged();
			}
			return true;
		}

		#endregion

		#region ProcessIgnoreAll(string word)

		private void ProcessIgnoreAll(string word)
		{
			try
			{
				// Lowercased so that later IsIgnoreAll calls, which also lowercase their input,
				// can find the word.
				word = word.ToLower();
				_ignoreAllWords.Add(word);

				// now lock the words to check collection and attempt to remove all words
				lock (_SyncRoot)
				{
					// Drops every queued occurrence of the word, compared without regard to case,
					// including the current one.
					_listWordsToCheck.RemoveAll(delegate (CheckedWord removeObj)
						{
							if (String.Compare(removeObj.Word, word, true) != 0)
							{
								return false;
							}
							return true;
						});
				}
			}
			catch (Exception e)
			{
				TraceTopics.SpellCheck.exception(e);
			}
		}

		#endregion

		#region IsIgnoreAll(string word)

		private bool IsIgnoreAll(string word)
		{
			try
			{
				string wordLower = word.ToLower();

				return (_ignoreAllWords != null && _ignoreAllWords.Count > 0 && _ignoreAllWords.Contains(wordLower));
			}
			catch (Exception e)
			{
				TraceTopics.SpellCheck.exception(e);
				return false;
			}
		}

		#endregion

		#region AddMispelledWord(CheckedWord wordChecked)

		private void AddMispelledWord(CheckedWord wordChecked)
		{
			if (wordChecked != null)
			{
				lock (_SyncRoot)
				{
					_listWordsToCheck.Add(wordChecked);
				}
			}
		}

		#endregion

		#endregion

		#region Public Methods

		#region SetMispelledWord(CheckedWord wordChecked

		private delegate void SetMispelledWordDel(SpellCheck.CheckedWord wordChecked);

		public void SetMispelledWord(SpellCheck.CheckedWord wordChecked)
		{
			using (TraceTopics.SpellCheck.scope())
			{
				if (this.InvokeRequired)
				{
					TraceTopics.SpellCheck.status("SetMispelledWord - invokeRequired; calling Invoke now...");
					// Marshals the call to the UI thread, which then goes through the same checks
					// again.
					SetMispelledWordDel setMispelledWordDel = delegate(SpellCheck.CheckedWord aWordChecked)
						{
							SetMispelledWord(aWordChecked);
						};
					this.Invoke(setMispelledWordDel, new object[] { wordChecked });
					return;
				}
				try
				{
					if (wordChecked == null)
					{
						TraceTopics.SpellCheck.note("wordChecked==null; nothing to process");
						return;
					}

					if (this.IsIgnoreAll(wordChecked.Word))
					{
						TraceTopics.SpellCheck.note("wordChecked={} has been marked for IgnoreAll; skip the word", wordChecked.Word);
						return;
					}

					//  If the current word is NOT NULL, assume the current form may not be setup, so just add the word to check
					//      to the list of words
					if (_currentWord != null)
					{
						TraceTopics.SpellCheck.note("adding wordChecked={} to pending ToCheck list...", wordChecked.Word);
						//  within a lock, update the latest
						lock (_SyncRoot)
						{
							_listWordsToCheck.Add(wordChecked);
						}
						return;
					}
					//  otherwise, since this is the first spellcheck word, display that word and suggestions!
					this._currentWord = wordChecked;

					if (wordChecked == null)
					{
						return;
					}

					// set the current word on the SpellCheckForm
					if (!this.SetMispelledText())
					{
						return;
					}

					// set the current list of suggestions from the CheckedWord instance
					if (_listBoxSuggestions.Items.Count > 0)
					{
						_listBoxSuggestions.Items.Clear();
					}

					if (wordChecked.Suggestions != null && wordChecked.Suggestions.Length > 0)
					{
						TraceTopics.SpellCheck.note("{} suggestions for wordChecked={}", wordChecked.Suggestions.Length.ToString(), wordChecked.Word);
						_listBoxSuggestions.Items.AddRange(wordChecked.Suggestions);
						_listBoxSuggestions.SelectedIndex = 0;
						_listBoxSuggestions.Enabled = true;
					}
					else
					{
						TraceTopics.SpellCheck.note("No suggestions for wordChecked={}", wordChecked.Word);
						_listBoxSuggestions.Items.Add(SpellCheckNoSuggestions);
						_listBoxSuggestions.Enabled = false;
						_buttonChange.Enabled = false;
						_buttonChangeAll.Enabled = false;
					}

					
					//  while processing the suggestions, always make sure the cursor is waiting.
					this.Cursor = Cursors.WaitCursor;

					// always set the yes button as the accept button
					AcceptButton = _buttonIgnore;

					//  make sure the suggestion control has focus
					_richTextBoxMispelled.Focus();
				}
				catch(Exception e)
				{
					TraceTopics.SpellCheck.exception(e);
				}
				finally
				{
					//  reset the cursor
					this.Cursor = Cursors.Default;
				}
			}
		}
		#endregion

		#region ProcessMisspelledTextChanged()

		private void ProcessMisspelledTextChanged()
		{
			_listBoxSuggestions.Enabled = false;
			_buttonIgnore.Enabled = false;
			_buttonIgnoreAll.Enabled = false;
			_buttonChangeAll.Enabled = false;
			_buttonChange.Enabled = true;
			this._haveModifiedSuggestion = true;
		}
		#endregion

		#region ResetMispelledTextChanged()

		private void ResetMispelledTextChanged()
		{
			_listBoxSuggestions.Enabled = true;
			_buttonIgnore.Enabled = true;
			_buttonIgnoreAll.Enabled = true;
			_buttonChangeAll.Enabled = true;
			_buttonChange.Enabled = true;
			this._haveModifiedSuggestion = false;
		}
		#endregion

		#endregion

		#region SpellCheckResults/Action Event

		/// <summary>
		/// event handle for SpellCheckAction events
		/// </summary>
		public event EventHandler<SpellCheckActionArgs> HandleSpellCheckReplace;

		#region OnHandleSpellCheckAction(SpellCheckReplaceArgs args)

		/// <summary>
		/// Nothing is done, not even Ignore, unless HandleSpellCheckReplace has a subscriber.
		/// Returns false when the subscriber cancels a replace or when an exception is thrown.
		/// ProcessReplaceAll uses that false result to stop.
		/// </summary>
		private bool OnHandleSpellCheckAction(SpellCheckActionArgs args, bool processNextWord)
		{
			using (TraceTopics.SpellCheck.scope())
			{
				try
				{
					// just eventhandle the HandleSpellCheckResults
					if (HandleSpellCheckReplace != null)
					{
						TraceTopics.SpellCheck.note("Calling event handler");

						// set the will check flag
						_wordChecked = true;
						switch (args.Action)
						{
							case SpellCheckAction.Canceled:
								{
									break;
								}
							case SpellCheckAction.Ignore:
								{
									// This Remove is not done under _SyncRoot, unlike most other
									// list access.
									this._listWordsToCheck.Remove(args.CheckedWord);
									if (processNextWord)
									{
										this.ProcessNextWord();
									}
									break;
								}
							case SpellCheckAction.IgnoreAll:
								{
									this.ProcessIgnoreAll(args.CheckedWord.Word);
									if (processNextWord)
									{
										this.ProcessNextWord();
									}
									break;
								}
							case SpellCheckAction.Replace:
								{
									this.HandleSpellCheckReplace(this, args);
									if (args.Cancel)
									{
										TraceTopics.SpellCheck.note("user canceled spellCheck action event; not adjusting word positioning");
										return false;
									}

									//  otherwise, perform the neccessary positional adjustments on the list of words
									this.ProcessReplace(args);
									if (processNextWord)
									{
										this.ProcessNextWord();
									}
									break;
								}
							case SpellCheckAction.ReplaceAll:
							{
								// The subscriber only ever receives Replace. ReplaceAll is carried
								// out here by repeating Replace for each matching word.
								args.Action = SpellCheckAction.Replace;
								this.HandleSpellCheckReplace(this, args);
								if (args.Cancel)
								{
									TraceTopics.SpellCheck.note("user canceled spellCheck action event; not adjusting word positioning");
									return false;
								}

								//  otherwise, perform the neccessary positional adjustments on the list of words
								this.ProcessReplaceAll(args);
								if (processNextWord)
								{
									this.ProcessNextWord();
								}
								break;
							}
						}
					}
					else
					{
						TraceTopics.SpellCheck.note("Event handler was not set by anything");
					}
				}
				catch (Exception err)
				{
					TraceTopics.SpellCheck.exception(err, "Problem raising HandleSpellCheckAction event");
					return false;
				}
			}
			return true;
		}

		#endregion

		/// <summary>
		/// The host is expected to call this after applying a replacement to its text, so that the
		/// next context snippet is taken from the updated body.
		/// </summary>
		public void UpdateBodyTextAndProcessNextWord(string latestBodyText)
		{
			// take the latest string given to process
			this.BodyText = latestBodyText;

			// and process the next word
			this.ProcessNextWord();
		}

		#region ProcessReplace(SpellCheckActionArgs args)

		private void ProcessReplace(SpellCheckActionArgs args)
		{
			try
			{
				if (args == null)
				{
					TraceTopics.SpellCheck.always("SpellCheckForm.ProcessReplace - args param is null; cannot process Replace action");
					return;
				}

				int positionAdjustment = 0;
				int wordStart = 0;
				if (args.MispelledSuggestionWord == null)
				{
					// no mispelled suggestion was set on this word, so use the checked.iWordStart to determine the positional adjustment
					wordStart = args.CheckedWord.MispelledWord.iWordStart;
					// figure out if the replacement is longer or shorter than the original word to determine the word position adjustments
					positionAdjustment = args.Suggestion.Length - args.CheckedWord.Word.Length;

					// remove the word from the collection, since we already have the suggestion modifications
					_listWordsToCheck.Remove(args.CheckedWord);
				}
				else
				{
					// otherwise, use the misspelled.iWordStart position to update the positioning adjustments
					wordStart = args.MispelledSuggestionWord.iWordStart;

					// figure out if the replacement is longer or shorter than the original word to determine the word position adjustments
					positionAdjustment = args.Suggestion.Length - args.MispelledSuggestionWord.Word.Length;

					// remove the word from the collection, since we already have the suggestion modifications
					_listWordsToCheck.Remove(args.CheckedWord);
				}

				if (positionAdjustment != 0)
				{
					// iterate the word positions, and adjust them accordingly, based upon the length of the string compared to the suggestion
					lock (_SyncRoot)
					{
						foreach (CheckedWord word in _listWordsToCheck)
						{
							// Shifts only the queued words that lie after the replaced text.
							if (word.MispelledWord.iWordStart > wordStart)
								word.MispelledWord.iWordStart = word.MispelledWord.iWordStart + positionAdjustment;
						}
					}
				}
			}
			catch (Exception err)
			{
				TraceTopics.SpellCheck.exception(err, "Problem raising SpellCheckResults event");
			}
		}

		#endregion

		#region ProcessReplaceAll(SpellCheckActionArgs args)

		private void ProcessReplaceAll(SpellCheckActionArgs args)
		{
			try
			{
				// sanity check the args
				if (args == null)
				{
					TraceTopics.SpellCheck.always("SpellCheckForm.ProcessReplace - args param is null; cannot process Replace action");
					return;
				}

				// sanity check there is no misspelled suggestion
				if (args.MispelledSuggestionWord != null)
				{
					TraceTopics.SpellCheck.warning("ReplaceAll action is not valid when the mispelled suggestion phrase has been modified; warning user");
					LocalizedMessageBox.Show(Resources.InvalidSuggestionTextReplaceAll, Resources.SpellCheckTitle);
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				// first replace the actual word (this call will remove the word from being checked, since it has been replaced!
				this.ProcessReplace(args);

				// lock the collection and find all instances of the same word to prepare to process all instances by 
				//  simply calling our event handler for those elements that returned out of the lock
				List<CheckedWord> matchingWords;
				lock (_SyncRoot)
				{
					matchingWords = this._listWordsToCheck.FindAll(delegate(CheckedWord replaceObj) {
						if (String.Compare(replaceObj.Word, args.CheckedWord.Word, true) != 0)
						{
							return false;
						}
						return true;
					});

					// now loop through the matching words and process each word accordingly.
					//  Note that when we call the event handler again, our event handler will remove that same word from
					//  this collection that we are iterator.  so make sure to remove this item as well
					foreach (CheckedWord chkWord in matchingWords)
					{
						SpellCheckActionArgs chkArgs = new SpellCheckActionArgs(SpellCheckAction.Replace, chkWord, args.MispelledSuggestionWord, args.Suggestion);

						// each call will remove the item from the list within this collection; make sure there are no more words to process,
						//  and break out of if nothing has been found
						if (!this.OnHandleSpellCheckAction(chkArgs, false))
						{
							// most likely the the event handler canceled here
							break;
						}

						// now remove the same words from the list
						this._listWordsToCheck.Remove(chkWord);
					}
				}

			}
			catch (Exception err)
			{
				TraceTopics.SpellCheck.exception(err);
			}
			finally
			{
				//  make sure to set the cursor back to default
				this.Cursor = Cursors.Default;
			}
			
		}

		#endregion

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent()

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpellCheckForm));
			this._buttonChangeAll = new System.Windows.Forms.Button();
			this._buttonChange = new System.Windows.Forms.Button();
			this._buttonIgnoreAll = new System.Windows.Forms.Button();
			this._buttonIgnore = new System.Windows.Forms.Button();
			this.labelSuggestions = new System.Windows.Forms.Label();
			this._listBoxSuggestions = new System.Windows.Forms.ListBox();
			this.labelMispelled = new System.Windows.Forms.Label();
			this._buttonCancel = new System.Windows.Forms.Button();
			this._richTextBoxMispelled = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _buttonChangeAll
			// 
			resources.ApplyResources(this._buttonChangeAll, "_buttonChangeAll");
			this._buttonChangeAll.Name = "_buttonChangeAll";
			this._buttonChangeAll.Click += new System.EventHandler(this._buttonChangeAll_Click);
			// 
			// _buttonChange
			// 
			resources.ApplyResources(this._buttonChange, "_buttonChange");
			this._buttonChange.Name = "_buttonChange";
			this._buttonChange.Click += new System.EventHandler(this._buttonChange_Click);
			// 
			// _buttonIgnoreAll
			// 
			resources.ApplyResources(this._buttonIgnoreAll, "_buttonIgnoreAll");
			this._buttonIgnoreAll.Name = "_buttonIgnoreAll";
			this._buttonIgnoreAll.Click += new System.EventHandler(this._buttonIgnoreAll_Click);
			// 
			// _buttonIgnore
			// 
			resources.ApplyResources(this._buttonIgnore, "_buttonIgnore");
			this._buttonIgnore.Name = "_buttonIgnore";
			this._buttonIgnore.Click += new System.EventHandler(this._buttonIgnore_Click);
			// 
			// labelSuggestions
			// 
			resources.ApplyResources(this.labelSuggestions, "labelSuggestions");
			this.labelSuggestions.Name = "labelSuggestions";
			// 
			// _listBoxSuggestions
			// 
			this._listBoxSuggestions.AllowDrop = true;
			resources.ApplyResources(this._listBoxSuggestions, "_listBoxSuggestions");
			this._listBoxSuggestions.Name = "_listBoxSuggestions";
			this._listBoxSuggestions.Sorted = true;
			this._listBoxSuggestions.SelectedIndexChanged += new System.EventHandler(this._listBoxSuggestions_SelectedIndexChanged);
			this._listBoxSuggestions.DoubleClick += new System.EventHandler(this._listBoxSuggestions_DoubleClick);
			// 
			// labelMispelled
			// 
			resources.ApplyResources(this.labelMispelled, "labelMispelled");
			this.labelMispelled.Name = "labelMispelled";
			// 
			// _buttonCancel
			// 
			resources.ApplyResources(this._buttonCancel, "_buttonCancel");
			this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.UseVisualStyleBackColor = true;
			this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
			// 
			// _richTextBoxMispelled
			// 
			resources.ApplyResources(this._richTextBoxMispelled, "_richTextBoxMispelled");
			this._richTextBoxMispelled.Name = "_richTextBoxMispelled";
			this._richTextBoxMispelled.TextChanged += new System.EventHandler(this._richTextBoxMispelled_TextChanged);
			// 
			// SpellCheckForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._richTextBoxMispelled);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this.labelMispelled);
			this.Controls.Add(this.labelSuggestions);
			this.Controls.Add(this._listBoxSuggestions);
			this.Controls.Add(this._buttonChangeAll);
			this.Controls.Add(this._buttonChange);
			this.Controls.Add(this._buttonIgnoreAll);
			this.Controls.Add(this._buttonIgnore);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SpellCheckForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion
	}
}
