using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// EXAMPLE SIMPLE MOCK IMPLEMENTATION OF IAutoComleteProvider;
    /// mockAutoCompleteProvider mp = new mockAutoCompleteProvider();
    /// this.autoCompleteSquiggleRichTextBox1.SetProvider(mp, this);
    /// </summary>
    public class AutoCompleteSquiggleRichTextBox : SquiggleRichTextBox
    {
        private char _TokenSeparator = ';';
        private IAutoCompleteProvider _autoCompleteProvider;
        public event EventHandler<TokenItemClickEventArgs> TokenItemClicked;
        private readonly object _TokenItemsSyncObject = new object();

        #region Semi-colon Tokenizer Section

        /// <summary>
        /// Bounds are inclusive. The caret directly after a token's last character (EndPosition +
        /// 1) does not match it.
        /// </summary>
        private bool IsTokenItem(TokenItem token)
        {
            if (SelectionStart >= token.StartPosition && SelectionStart <= token.EndPosition)
                return true;

            return false;
        }

        /// <summary>
        /// Token separator character.  Default is ';'.
        /// </summary>
        public char TokenSeparator
        {
            get { return _TokenSeparator; }
            set { _TokenSeparator = value; }
        }

        private bool _TokenizeTextbox;
        /// <summary>
        /// Set to true to enable displaying rich text controls as tokens.  
        /// </summary>
        public bool TokenizeTextbox
        {
            get { return _TokenizeTextbox; }
            set { _TokenizeTextbox = value; }
        }

        #endregion

        private readonly Font _UnderlineFont;
        private readonly Font _RegularFont;

        /// <summary>
        /// Gets or sets the currrent Provider.
        /// </summary>
        public IAutoCompleteProvider AutoCompleteProvider
        {
            get { return _autoCompleteProvider; }
            set
            {
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted -= LookupCompleted;
                _autoCompleteProvider = value;
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted += LookupCompleted;
            }
        }

        private readonly List<TokenItem> _TokenItems;
        private readonly List<string> _NonTokenItems;
        private List<TokenItem> _CachedTokenEntries;

        #region INTERNAL

        private bool _bFromTextBoxKeyDown;
        private bool _bFromListViewKeyUp;
        private readonly ToolStripControlHost _toolstriphostListView;
        private ToolStripDropDown _toolstripdropdown;
        private readonly ListView _lvAutoComplete;
        private bool _dropdownDisplayed;
        /// <summary>
        /// At most this many rows are visible before scrolling.
        /// </summary>
        private int _dropDownMaxItems = 15;
        /// <summary>
        /// Passed to the provider as the result limit for each lookup.
        /// </summary>
        private int _maxQueryLookupEntries = 50;
        /// <summary>
        /// Milliseconds after the last key before a lookup runs.
        /// </summary>
        private int _keyTimerDelay = 150;
        private Timer _keyTimer;

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether [drop down displayed].
        /// </summary>
        /// <value><c>true</c> if [drop down displayed]; otherwise, <c>false</c>.</value>
        public bool DropDownDisplayed
        {
            get { return _dropdownDisplayed; }
        }

        /// <summary>
        /// Gets or sets the maximum number of autocomplete entries to display.
        /// </summary>
        /// <value>The maximum number of items.</value>
        public int DropDownMaxItems
        {
            get { return _dropDownMaxItems; }
            set { _dropDownMaxItems = value; }
        }

        /// <summary>
        /// Gets or sets the max query lookup entries.
        /// </summary>
        /// <value>The max query lookup entries.</value>
        public int MaxQueryLookupEntries
        {
            get { return _maxQueryLookupEntries; }
            set { _maxQueryLookupEntries = value; }
        }

        /// <summary>
        /// Gets or sets the key timer delay.
        /// </summary>
        /// <value>The key timer delay.</value>
        public int KeyTimerDelay
        {
            get { return _keyTimerDelay; }
            set { _keyTimerDelay = value; }
        }

        /// <summary>
        /// Gets the position of the last token separator in the text.
        /// </summary>
        private int TokenPosition
        {
            // -1 when the text has no separator.
            get { return Text.LastIndexOf(TokenSeparator); }
        }

        /// <summary>
        /// Gets the parsed token items.
        /// </summary>
        public List<TokenItem> TokenItems
        {
            get { return _TokenItems; }
        }

        #region CONSTRUCTORS

        public AutoCompleteSquiggleRichTextBox()
        {
            _TokenItems = new List<TokenItem>();
            _NonTokenItems = new List<string>();
            _CachedTokenEntries = new List<TokenItem>();

            //setup Milky Chips font resources
            _UnderlineFont = new Font(Font.FontFamily, Font.Size, FontStyle.Underline);
            _RegularFont = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);

            Multiline = false;
            ScrollBars = RichTextBoxScrollBars.None;

            _lvAutoComplete = new ListView();
            _lvAutoComplete.Columns.Insert(0, "header1", -1, HorizontalAlignment.Left);
            _lvAutoComplete.MultiSelect = false;
            _lvAutoComplete.Width = 0;
            _lvAutoComplete.Height = 0; //don't set this to anything greater than zero or else standard focus will go to this lv
            _lvAutoComplete.View = View.Details;
            _lvAutoComplete.FullRowSelect = true;
            _lvAutoComplete.MultiSelect = false;
            _lvAutoComplete.GridLines = false;
            _lvAutoComplete.BorderStyle = BorderStyle.None;
            _lvAutoComplete.Scrollable = false;
            _lvAutoComplete.HeaderStyle = ColumnHeaderStyle.None;
            _lvAutoComplete.LabelWrap = false;
            _lvAutoComplete.Dock = DockStyle.Fill;
            _lvAutoComplete.HideSelection = false;
            _lvAutoComplete.Sorting = SortOrder.Ascending;

            _toolstriphostListView = new ToolStripControlHost(_lvAutoComplete);
            _toolstriphostListView.AutoSize = true;
            _toolstripdropdown = new ToolStripDropDown();
            _toolstripdropdown.Items.Add(_toolstriphostListView);
            // AutoClose is off, so the drop-down stays open until HideDropDown runs: on Escape, a
            // commit, lost focus, or a click on or move of the parent form.
            _toolstripdropdown.AutoClose = false;
            _toolstripdropdown.Closed += _toolstripdropdown_Closed;

            _lvAutoComplete.TabStop = true;
            _lvAutoComplete.TabIndex = 50;
            _toolstripdropdown.TabStop = true;
            _toolstripdropdown.TabIndex = 51;

            LostFocus += AutoCompleteTextBox_LostFocus;
            KeyDown += AutoCompleteTextBox_KeyDown;
            _lvAutoComplete.KeyDown += _lvAutoComplete_KeyDown;
            _lvAutoComplete.Click += _lvAutoComplete_Click;
            _lvAutoComplete.DoubleClick += _lvAutoComplete_Click;
            _lvAutoComplete.LostFocus += _lvAutoComplete_LostFocus;

            _keyTimer = new Timer();
        }

        void _lvAutoComplete_LostFocus(object sender, EventArgs e)
        {
            HideDropDown();
        }

        /// <summary>
        /// While the drop-down is shown, Tab and the other key checked here are treated as input
        /// keys, so KeyDown receives them instead of the form moving focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            //note: if the drop down is displayed, then we want the tab key processed 
            //instead of passed to the main tab controller
            if (!_dropdownDisplayed)
                return base.IsInputKey(keyData);

            if (keyData == Keys.Tab || keyData == (Keys.LButton | Keys.Back | Keys.Shift))
                return true;

            return base.IsInputKey(keyData);
        }


        public string GetSelectedTokenizedString(Point point)
        {
            if (!TokenizeTextbox)
                throw new NotSupportedException(
                  "GetSelectedTokenizedString is not supported since the TokenizeTextbox propert is set to false.");

            int selectionIndex = GetCharIndexFromPosition(point);

            if (selectionIndex != -1)
            {
                // Example for "ab;cd;" at char index 4: the previous separator is at 2, so start
                // is 3, the next is at 5, and the result is "cd". The last entry has no following
                // separator and runs to the end of the text.
                int startIndex = Text.LastIndexOf(TokenSeparator, selectionIndex);
                int endIndex = Text.IndexOf(TokenSeparator, selectionIndex);

                // No separator before the point means the entry starts at 0. A separator at index
                // 0 itself is not skipped.
                if (startIndex == -1)
                    startIndex = 0;
                else if (startIndex != 0)
                    ++startIndex;

                if (endIndex >= startIndex)
                    return Text.Substring(startIndex, endIndex - startIndex).Trim();

                return endIndex == -1 ? Text.Substring(startIndex).Trim() : string.Empty;
            }

            return string.Empty;
        }

        
        /// <summary>
        /// Sets the provider.
        /// </summary>
        /// <param name="prov">The v.</param>
        /// <param name="parentForm">The parent form.</param>
        public void SetProvider(IAutoCompleteProvider prov, Control parentForm)
        {
            // A null provider is ignored and the current provider and parent form are kept.
            if (prov == null)
                return;

            _autoCompleteProvider = prov;

            //need to add event
            _autoCompleteProvider.LookupEntryCompleted -= LookupCompleted;
            _autoCompleteProvider.LookupEntryCompleted += LookupCompleted;

            //add event handlers to the parent form to unfocus the control
            UnSubscribeFromParentForm();
            _parentForm = parentForm;
            SubscribeToParentForm();
        }

        private Control _parentForm;

        #region SUBSCRIPTIONS

        private void SubscribeToParentForm()
        {
            if (_parentForm == null)
                return;

            _parentForm.Click += AutoCompleteTextBox_LostFocus;
            _parentForm.Move += AutoCompleteTextBox_LostFocus;
        }


        private void UnSubscribeFromParentForm()
        {
            if (_parentForm == null)
                return;

            _parentForm.Click -= AutoCompleteTextBox_LostFocus;
            _parentForm.Move -= AutoCompleteTextBox_LostFocus;
        }

        #endregion



        #region Tokenization Code

        public void SetTokenText(List<TokenItem> tokenList, bool clearCachedTokens)
        {
            if (tokenList == null)
                return;

            if (_CachedTokenEntries != null)
            {
                // Cache changes happen under the list's SyncRoot. clearCachedTokens decides
                // whether earlier entries survive.
                lock (((ICollection)_CachedTokenEntries).SyncRoot)
                {
                    if (clearCachedTokens)
                        _CachedTokenEntries.Clear();

                    _CachedTokenEntries.AddRange(tokenList);

                    // Positions are computed as if the cached items were joined with the separator
                    // in list order, and each trimmed entry keeps its Tag.
                    _CachedTokenEntries = GetTokenPositions(_CachedTokenEntries);

                    // The display text is built from tokenList alone, not from the whole cache.
                    string displayText = Join(TokenSeparator.ToString(), tokenList,
                                               token => token.Text);

                    // Reading Handle creates the native window if it does not exist yet, so the
                    // Text assignment and the font changes ParseText makes on it act on a real
                    // control.
                    IntPtr h = Handle;
                    Text = displayText;
                }
            }
        }

        /// <summary>
        /// Joins the converted items using the delimiter.
        /// </summary>
        private static string Join<T>(string delimiter, IEnumerable<T> items, Converter<T, string> converter)
        {
            StringBuilder builder = new StringBuilder();
            foreach (T item in items)
            {
                builder.Append(converter(item));
                builder.Append(delimiter);
            }

            // The trailing delimiter is cut, so "a;b;" becomes "a;b". An empty sequence gives an
            // empty string.
            if (builder.Length > 0)
                builder.Length = builder.Length - delimiter.Length;

            return builder.ToString();
        }

        protected override void OnClick(EventArgs e)
        {
            if (TokenizeTextbox)
            {
                if (ShowLink)
                {
                    MouseEventArgs mouseArgs = e as MouseEventArgs;
                    if (mouseArgs != null && !string.IsNullOrEmpty(Text))
                    {
                        int charIndex = GetCharIndexFromPosition(mouseArgs.Location);
                        // A click resolving to the last character index is ignored and raises no
                        // event.
                        if (charIndex == Text.Length - 1)
                            return;

                        SelectionStart = charIndex;
                        RaiseTokenItemClickedEvent();
                    }
                }
            }
            else
                base.OnClick(e);
        }

        private void RaiseTokenItemClickedEvent()
        {
            TokenItem tokenItem = GetSelectedToken();
            // Only tagged tokens raise TokenItemClicked. Plain text is ignored.
            if (tokenItem == null || tokenItem.Tag == null)
                return;

            EventHandler<TokenItemClickEventArgs> handler = TokenItemClicked;
            EventsHelper.Raise(handler, this, new TokenItemClickEventArgs(tokenItem));
        }

        /// <summary>
        /// Gets the selected token.
        /// </summary>
        /// <returns></returns>
        public TokenItem GetSelectedToken()
        {
            TokenItem tokenItem = TokenItems.Find(IsTokenItem);

            if (tokenItem == null)
                return null;

            // Selecting the token highlights it and moves the caret to its start.
            SelectionStart = tokenItem.StartPosition;
            Select(tokenItem.StartPosition, tokenItem.Text.Length);
            return tokenItem;
        }


        /// <summary>
        /// Parses the text.
        /// </summary>
        private void ParseText()
        {
            int currentSelectionStart = SelectionStart;
            if (TokenizeTextbox)
            {
                // First, clear the tokens.
                lock (_TokenItemsSyncObject)
                {
                    _NonTokenItems.Clear();
                    _TokenItems.Clear();

                    // Second, extract the tokens using the token separator.
                    _NonTokenItems.AddRange(Text.Split(TokenSeparator));
                    if (_autoCompleteProvider != null)
                    {
                        //we need to know the resultant coordinates of the token if we're going to tag it so figure it out now.

                        int position = 0;
                        foreach (string tokenText in _NonTokenItems)
                        {
                            string tokenTextTrimmed = tokenText.Trim();
                            if (string.IsNullOrEmpty(tokenTextTrimmed))
                            {
                                // Adding one accounts for the separator that Split removed, so
                                // positions stay aligned with Text even for blank entries.
                                position += tokenText.Length + 1;
                                continue;
                            }

                            #region GET NON-WHITESPACE-ADJUSTED INDEXES

                            //1. character walk to the right
                            int startingWhiteSpaces = 0;
                            while (startingWhiteSpaces < tokenText.Length)
                            {
                                if (!char.IsWhiteSpace(tokenText[startingWhiteSpaces]))
                                    break;
                                ++startingWhiteSpaces;
                            }

                            //2. character walk to the left
                            int endWhiteSpaces = 0;
                            while (endWhiteSpaces < tokenText.Length)
                            {
                                if (!char.IsWhiteSpace(tokenText[tokenText.Length - 1 - endWhiteSpaces]))
                                    break;
                                ++endWhiteSpaces;
                            }

                            //4. calc positions
                            int startPosition = position + startingWhiteSpaces;
                            // startPosition holds the first non-blank index and endPosition the
                            // inclusive last index. For "ab; cd" the entries are (0,1,"ab") and
                            // (4,5,"cd"), because " cd" starts at 3 and has one leading blank.
                            int endPosition = startPosition + tokenTextTrimmed.Length - 1;

                            //5. make a new TokenItem object
                            TokenItem newTokenItem = new TokenItem(
                              startPosition, endPosition, tokenTextTrimmed);

                            #endregion

                            //only look up non-cached items
                            object tokenTagValue;
                            // A cache hit reuses the stored Tag without asking the provider. Only
                            // entries the provider resolves to a non-null object are cached, so
                            // unrecognized text is looked up again on every parse.
                            if (!_CachedTokenEntries.Contains(newTokenItem))
                            {
                                tokenTagValue = _autoCompleteProvider.GetObjectForEntry(tokenTextTrimmed);

                                if (tokenTagValue != null)
                                {
                                    newTokenItem.Tag = tokenTagValue;
                                    _CachedTokenEntries.Add(newTokenItem);
                                }
                            }
                            else
                                tokenTagValue = _CachedTokenEntries[_CachedTokenEntries.IndexOf(newTokenItem)].Tag;

                            // Text and Tag are set again here so that cached and freshly looked-up
                            // tokens end in the same state.
                            newTokenItem.Text = tokenTextTrimmed;
                            newTokenItem.Tag = tokenTagValue;
                            _TokenItems.Add(newTokenItem);

                            position += tokenText.Length + 1;
                        }

                        #region SHOW CHIPS
                        //now that we've figured out the token boundaries we can determine if we need to perform chip operations
                        Select(0, Text.Length);
                        SelectionFont = _RegularFont;

                        // Only tokens with a Tag are underlined. Untagged text is kept as a token
                        // but shown plain.
                        foreach (TokenItem tokenItem in _TokenItems)
                            UpdateTokenDisplay(tokenItem);
                        #endregion
                    }
                }
            }
            // Select calls above move the caret, so the caret from before parsing is restored with
            // an empty selection and the regular typing font.
            SelectionStart = currentSelectionStart;
            SelectionLength = 0;
            SelectionFont = _RegularFont;
        }


        /// <summary>
        /// Used to figure out where the token should be placed so we can flag it as a token later.
        /// </summary>
        /// <param name="nonTokenItems"></param>
        /// <returns></returns>
        private List<TokenItem> GetTokenPositions(List<TokenItem> nonTokenItems)
        {
            List<TokenItem> newTokenItems = new List<TokenItem>();
            int position = 0;
            foreach (TokenItem tokenItem in nonTokenItems)
            {
                string tokenTextTrimmed = tokenItem.Text.Trim();
                if (string.IsNullOrEmpty(tokenTextTrimmed))
                {
                    position += tokenItem.Text.Length + 1;
                    continue;
                }

                #region GET NON-WHITESPACE-ADJUSTED INDEXES

                //1. character walk to the right
                int startingWhiteSpaces = 0;
                while (startingWhiteSpaces < tokenItem.Text.Length)
                {
                    if (!char.IsWhiteSpace(tokenItem.Text[startingWhiteSpaces]))
                        break;
                    ++startingWhiteSpaces;
                }

                //2. character walk to the left
                int endWhiteSpaces = 0;
                while (endWhiteSpaces < tokenItem.Text.Length)
                {
                    if (!char.IsWhiteSpace(tokenItem.Text[tokenItem.Text.Length - 1 - endWhiteSpaces]))
                        break;
                    ++endWhiteSpaces;
                }

                //4. calc positions
                int startPosition = position + startingWhiteSpaces;
                int endPosition = startPosition + tokenTextTrimmed.Length - 1;

                //5. make a new TokenItem object
                newTokenItems.Add(new TokenItem(startPosition, endPosition, tokenTextTrimmed, tokenItem.Tag));

                #endregion

                position += tokenItem.Text.Length + 1;
            }

            return newTokenItems;
        }


        /// <summary>
        /// Updates the token display.
        /// </summary>
        /// <param name="tokenItem">The token item.</param>
        private void UpdateTokenDisplay(TokenItem tokenItem)
        {
            if (tokenItem == null)
                return;

            if (string.IsNullOrEmpty(tokenItem.Text))
                return;

            Select(tokenItem.StartPosition, tokenItem.Text.Length);
            SelectionFont = tokenItem.Tag != null ? _UnderlineFont : _RegularFont;
        }

        /// <summary>
        /// Bies the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private static Predicate<string> ByText(string text)
        {
            // Matches ignoring case (invariant culture) and surrounding blanks, so " Bob " matches
            // "bob".
            return tokenText => (tokenText.ToLowerInvariant().Trim() == text.ToLowerInvariant().Trim());
        }

        #endregion

        #region Keyboard Events

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Backspace or Delete inside a tagged token first selects the token plus the one
            // character after it, normally its separator, so the key removes the whole entry. This
            // is skipped when all the text is selected.
            if ((e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) &&
                  SelectionLength != Text.Length && TokenizeTextbox)
            {
                TokenItem tokenItem = TokenItems.Find(IsTokenItem);
                if (tokenItem != null && tokenItem.Tag != null) //chips with no tags in them aren't chips, treat them as chips
                {
                    SelectionStart = tokenItem.StartPosition;
                    Select(tokenItem.StartPosition, tokenItem.Text.Length + 1);
                }
            }

            base.OnKeyDown(e);
            if (e.Handled)
                return;

            if (AutoCompleteProvider == null)
                return;

            // Debounce: each qualifying key stops the pending timer and starts a new one, so a
            // lookup fires only KeyTimerDelay ms after the last key.
            if (_keyTimer != null)
            {
                _keyTimer.Stop();
                _keyTimer.Enabled = false;
            }

            //check for down arrow
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                return;
            }

            // Navigation, modifier, Tab and Space keys never start a lookup. They only cancel a
            // pending one.
            if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right &&
              e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu && e.KeyCode != Keys.Tab &&
              e.KeyCode != (Keys.LButton | Keys.Back | Keys.Shift) && e.KeyCode != Keys.ShiftKey &&
              e.KeyCode != Keys.End && e.KeyCode != Keys.Home && e.KeyCode != Keys.Prior &&
              e.KeyCode != Keys.Next && e.KeyCode != Keys.Insert && e.KeyCode != Keys.Space)
            {
                _keyTimer = new Timer();
                _keyTimer.Interval = _keyTimerDelay;
                _keyTimer.Tick += _keyTimer_Tick;
                _keyTimer.Enabled = true;
                _keyTimer.Start();
            }
        }

        //perform a substring search
        //if we're in tokenize mode look only for token matches:
        private void _keyTimer_Tick(object sender, EventArgs e)
        {
            if (AutoCompleteProvider == null)
                return;

            _keyTimer.Stop();
            _keyTimer.Enabled = false;

            string searchString = string.Empty;
            if (string.IsNullOrEmpty(Text))
            {
                HideDropDown();
                return;
            }

            if (TokenizeTextbox)
            {
                // In token mode only the text after the last separator is searched, trimmed. For
                // "Al; Bo" that is "Bo"; with no separator the whole text is used.
                int tokenPositionStart = Text.LastIndexOf(TokenSeparator);

                if (tokenPositionStart != -1)
                    searchString = Text.Substring(tokenPositionStart + 1).Trim();
                else //no token item, so search across the entire string
                    searchString = Text;

                AutoCompleteProvider.LookupEntry(searchString, _maxQueryLookupEntries);
            }
            else
                AutoCompleteProvider.LookupEntry(Text, _maxQueryLookupEntries);
        }

        /// <summary>
        /// Lookups the completed.
        /// </summary>
        private void LookupCompleted(object sender, CompletedListEventArgs e)
        {
            //just in case we get a TextChanged event
            if (this != null && InvokeRequired)
            {
                BeginInvoke(new EventHandler<CompletedListEventArgs>(LookupCompleted), new object[] { sender, e });
                return;
            }

            try
            {
                if (e == null)
                {
                    HideDropDown();
                    return;
                }

                if (e.CompletedList == null ||
                    e.CompletedList.Count == 0)
                {
                    HideDropDown();
                    return;
                }

                // Outside token mode, results are shown only if the text still equals the searched
                // string, ignoring case in the current culture. Stale results close the list.
                if (!(TokenizeTextbox))
                {
                    //check to make sure the textbox is equivilent to the original search parameter
                    if (string.Compare(e.OriginalSearchString, Text, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
                        HideDropDown();
                    else
                        PopulateDropDown(e);
                }
                else //we need to populate no matter what for token lookups since we don't know the text we pass in to lookup
                    PopulateDropDown(e);
            }
            catch (Exception ex)
            {
                // The exception is logged and the list closed, then rethrown to the caller.
                TraceTopics.PELMEDEXWindowsForms.exception(ex);
                HideDropDown();
                throw;
            }
        }



        /// <summary>
        /// Populates the drop down.
        /// </summary>
        /// <param name="e">The e.</param>
        private void PopulateDropDown(CompletedListEventArgs e)
        {
            // Old suggestions are always removed first, so the list holds exactly the latest
            // result.
            ClearItems();

            foreach (ReturnedValue entry in e.CompletedList)
            {
                ListViewItem item = new ListViewItem(entry.DisplayValue);
                item.Tag = entry.TagValue;
                _lvAutoComplete.Items.Add(item);
            }

            // The list is sized to its new content before it is shown.
            _lvAutoComplete.UseWaitCursor = false;

            RecalcDropDownSize();
            ShowDropDown(true);
        }

        private void ShowDropDown(bool autoSelect)
        {
            Point caretCoords = GetPositionFromCharIndex(SelectionStart);
            // The drop-down opens just below the control, horizontally at the caret.
            // Made visible rather than opened with Show, which under Mono hands the keyboard to
            // the drop-down and keeps the keys from the box and its list.
            _toolstripdropdown.Location = PointToScreen(new Point(caretCoords.X, Height + 1));
            _toolstripdropdown.Visible = true;
            _dropdownDisplayed = true;

            if (autoSelect)
            {
                //automatically select the first entry
                if (_lvAutoComplete.Items.Count > 0)
                {
                    // The first row is preselected so Return or Tab can commit it without any
                    // arrow key.
                    _lvAutoComplete.Items[0].Focused = true;
                    _lvAutoComplete.Items[0].Selected = true;
                }

                //have to call focus again to set focus to this control instead of the drop down list
                Focus();
            }
        }

        private void HideDropDown()
        {
            ClearItems();

            if (_toolstripdropdown != null)
                _toolstripdropdown.Close(ToolStripDropDownCloseReason.CloseCalled);
            _dropdownDisplayed = false;
        }

        private void ClearItems()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearItems));
                return;
            }

            _lvAutoComplete.Items.Clear();
        }

        private void RecalcDropDownSize()
        {
            // The column is fitted to its content first, then widened further if a measured item
            // is wider.
            _lvAutoComplete.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

            /* Figure out widths and heights of different drop down items.*/
            float maxItemWidth = 0;
            foreach (ListViewItem itm in _lvAutoComplete.Items)
            {
                // A Graphics is created and disposed for each item, since MeasureString needs one.
                using (Graphics g = _lvAutoComplete.CreateGraphics()) //creates drawing surface required for MeasureString
                {
                    maxItemWidth = Math.Max(maxItemWidth, g.MeasureString(itm.Text, _lvAutoComplete.Font).Width);
                }
            }

            /* Set column width to greater of original column width or max item width */
            _lvAutoComplete.Columns[0].Width = Math.Max(_lvAutoComplete.Columns[0].Width,
              Convert.ToInt32(maxItemWidth)) + 1;

            int itemCount = _lvAutoComplete.Items.Count;
            int scrollBarWidth = 0;

            /* Wee need to display a vertical scroll bar if we have more than the max number of items allowed */
            if (_lvAutoComplete.Items.Count > _dropDownMaxItems)
            {
                itemCount = _dropDownMaxItems;
                _lvAutoComplete.Scrollable = true;
                scrollBarWidth = 15;
            }
            else
                _lvAutoComplete.Scrollable = false;

            /* Set height of listview based on fonts and count of items displayed. */
            _lvAutoComplete.Height = (itemCount + 1) * (_lvAutoComplete.Font.Height + 2);

            /* Set width to container width unless overflow, then set width to container width. */
            _lvAutoComplete.Width = _lvAutoComplete.Columns[0].Width + 10 + scrollBarWidth;

            // A list at least twice as wide as the text box is cut to the text box width.
            if (_lvAutoComplete.Width >= Width * 2)
                _lvAutoComplete.Width = Width;
            _lvAutoComplete.Update();
        }

        private void _toolstripdropdown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _dropdownDisplayed = false;
        }

        #endregion

        #region LISTVIEW EVENTS

        private void _lvAutoComplete_Click(object sender, EventArgs e)
        {
            // Click and DoubleClick both commit the selected row. A click with no selection leaves
            // the list open.
            if (_lvAutoComplete.SelectedItems.Count > 0)
            {
                if (_lvAutoComplete.SelectedItems.Count > 0)
                {
                    //if it has a tokenListItem put a TokenListItem in there properties dictionary
                    if (TokenizeTextbox)
                        TokenizeText(_lvAutoComplete.SelectedItems[0].Text, _lvAutoComplete.SelectedItems[0].Tag);
                    else
                    {
                        // Outside token mode the row replaces the whole text, and its Tag goes to
                        // the control's Tag.
                        Text = _lvAutoComplete.SelectedItems[0].Text;
                        Tag = _lvAutoComplete.SelectedItems[0].Tag;
                    }
                }

                HideDropDown();
            }
        }

        public void AddToken(TokenItem token)
        {
            TokenizeText(token.Text, token.Tag);
        }

        private void TokenizeText(string selectedText, object tag)
        {
            // The choice is cached first, so the ParseText triggered by the Text assignment below
            // finds its Tag and underlines it.
            _CachedTokenEntries.Add(new TokenItem(selectedText, tag));

            string finalText = string.Empty;

            int tokenPosition = TokenPosition;
            int newSelectionStart = -1;

            // No separator yet: the text becomes "<choice>; ", replacing whatever was typed.
            if (tokenPosition == -1)
                finalText = string.Format("{0}{1} ", selectedText, TokenSeparator); //initial
            else //we're editing a token pulled from the result in the middle in the string
            {
                // Caret in the last entry: text after the last separator is replaced. "Al; Bo"
                // becomes "Al; <choice>; ".
                finalText = Text.Substring(0, tokenPosition);

                // Caret in an earlier entry: everything from that entry's start up to the caret is
                // replaced by "<choice>; ", and the rest of the text from the caret on is kept.
                if (SelectionStart < tokenPosition)
                {
                    string preText = Text.Substring(0, SelectionStart);
                    string postText = Text.Substring(SelectionStart, Text.Length - SelectionStart);

                    int idx = preText.LastIndexOf(TokenSeparator) + 1;

                    preText = preText.Substring(0, idx);
                    finalText = preText.Insert(idx, string.Format("{0}{1} ", selectedText, TokenSeparator));

                    newSelectionStart = finalText.Length;
                    finalText += postText;
                }
                else
                    finalText = string.Format("{0}{1} {2}{3} ", finalText, TokenSeparator, selectedText, TokenSeparator);
            }

            Text = finalText;
            SelectionLength = 0;
            // The caret goes just after the inserted choice and its separator.
            SelectionStart = newSelectionStart == -1 ? finalText.Length : newSelectionStart;
        }

        private void _toolstripdropdown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.CloseCalled && _bFromListViewKeyUp)
            {
                e.Cancel = false;
                _bFromListViewKeyUp = false;
            }
        }

        /// <summary>
        /// Keys are ignored while no row is selected, so the index reads below always have a row.
        /// </summary>
        private void _lvAutoComplete_KeyDown(object sender, KeyEventArgs e)
        {
            if (_lvAutoComplete.SelectedIndices.Count == 0)
                return;

            //check for escape button
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                e.Handled = true;
            }
            // Outside token mode, Up and Down copy the adjacent row into the text box as a
            // preview. At the first or last row, that row is copied again.
            if (e.KeyCode == Keys.Up)
            {
                if (_lvAutoComplete.SelectedIndices[0] == 0)
                {
                    if (!TokenizeTextbox)
                    {
                        Text = _lvAutoComplete.Items[0].Text;
                        Tag = _lvAutoComplete.Items[0].Tag;
                    }
                }
                else
                {
                    if (!TokenizeTextbox)
                    {
                        Text = _lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0] - 1].Text;
                        Tag = _lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0] - 1].Tag;
                    }
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (_lvAutoComplete.SelectedIndices[0] == _lvAutoComplete.Items.Count - 1)
                {
                    if (!TokenizeTextbox)
                    {
                        Text = _lvAutoComplete.Items[_lvAutoComplete.Items.Count - 1].Text;
                        Tag = _lvAutoComplete.Items[_lvAutoComplete.Items.Count - 1].Tag;
                    }
                }
                else
                {
                    if (!TokenizeTextbox)
                    {
                        Text = _lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0] + 1].Text;
                        Tag = _lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0] + 1].Tag;
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                // In token mode, Return commits the selected row. Outside token mode the text
                // already holds the row, so the list is only closed.
                if (_lvAutoComplete.SelectedIndices[0] == _lvAutoComplete.Items.Count - 1)
                {
                    if (TokenizeTextbox)
                        TokenizeText(_lvAutoComplete.Items[_lvAutoComplete.Items.Count - 1].Text,
                          _lvAutoComplete.Items[_lvAutoComplete.Items.Count - 1].Tag);
                }
                else
                {
                    if (TokenizeTextbox)
                        TokenizeText(_lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0]].Text,
                          _lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0]].Tag);
                }

                HideDropDown();
                Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab || e.KeyCode == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                //if it has a tokenListItem put a TokenListItem in there properties dictionary
                if (TokenizeTextbox)
                {
                    if (_lvAutoComplete.SelectedIndices[0] == _lvAutoComplete.Items.Count - 1)
                    {
                        TokenizeText(_lvAutoComplete.Items[_lvAutoComplete.Items.Count - 1].Text,
                          _lvAutoComplete.Items[_lvAutoComplete.Items.Count - 1].Tag);
                    }
                    else
                    {
                        TokenizeText(_lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0]].Text,
                          _lvAutoComplete.Items[_lvAutoComplete.SelectedIndices[0]].Tag);
                    }
                }
                else
                {
                    if (e.KeyCode == (Keys.LButton | Keys.Back | Keys.Shift))
                    {
                        TabKey(true);
                    }
                    else
                    {
                        TabKey(false);
                    }
                }

                HideDropDown();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete) //use can remove the item if possible
            {
                // Delete asks the provider to forget the selected suggestion and removes its row
                // from the list.
                if (_lvAutoComplete.SelectedItems != null &&
                    _lvAutoComplete.SelectedItems.Count == 1 &&
                    _lvAutoComplete.Visible)
                {
                    _autoCompleteProvider.RemoveEntry(new ReturnedValue(
                      _lvAutoComplete.SelectedItems[0].Text,
                      _lvAutoComplete.SelectedItems[0].Tag));

                    _lvAutoComplete.Items.Remove(_lvAutoComplete.SelectedItems[0]);
                    e.Handled = true;
                }
            }
        }

        private void AutoCompleteTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            //check for escape button
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                e.Handled = true;
            }

            //check for down arrow
            if (e.KeyCode == Keys.Down)
            {
                //ignore the down button if the search string is empty
                if (string.IsNullOrEmpty(Text.Trim()))
                    return;

                //set focus to the drop down list if nothing hs been set to that control yet
                if (!_dropdownDisplayed)
                {
                    // Down with no list shown runs the lookup at once instead of waiting for the
                    // timer.
                    _keyTimer_Tick(null, null);
                    e.Handled = true;
                    return;
                }

                // Moving focus to the list fires LostFocus on the text box. This flag makes that
                // one LostFocus keep the list open.
                _bFromTextBoxKeyDown = true;
                _lvAutoComplete.Select();
                _lvAutoComplete.Focus();
                if (_lvAutoComplete.Items.Count > 0)
                {
                    if (!TokenizeTextbox)
                    {
                        // Outside token mode, the first suggestion is previewed in the text box on
                        // entering the list.
                        Text = _lvAutoComplete.Items[0].Text; //automatically put the first item
                        Tag = _lvAutoComplete.Items[0].Tag;
                    }
                }

                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab ||
              e.KeyCode == (Keys.LButton | Keys.Back | Keys.Shift)) //press shift key to move backwards using tabe key
            {
                //if this string is empty just return since nothing really happened
                if (string.IsNullOrEmpty(Text))
                    return;

                if (_lvAutoComplete.Items.Count > 0 &&
                    _lvAutoComplete.SelectedItems != null &&
                    _lvAutoComplete.SelectedItems.Count == 1)
                {
                    //if it has a tokenListItem put a TokenListItem in there properties dictionary
                    if (_lvAutoComplete.SelectedItems.Count > 0)
                    {
                        if (TokenizeTextbox)
                            TokenizeText(_lvAutoComplete.SelectedItems[0].Text,
                              _lvAutoComplete.SelectedItems[0].Tag);
                        else
                        {
                            Text = _lvAutoComplete.SelectedItems[0].Text;
                            Tag = _lvAutoComplete.SelectedItems[0].Tag;
                        }
                    }

                    HideDropDown();
                    Focus(); //repaint the focus and move onto the next control in th tab order;
                }

                // Tab is marked handled here and focus is moved by a synthesized keystroke, so the
                // control moves focus the same way whether or not a row was committed.
                e.Handled = true;

                if (e.KeyCode == (Keys.LButton | Keys.Back | Keys.Shift))
                {
                    TabKey(true);
                }
                else
                {
                    TabKey(false);
                }
            }
        }

        private void AutoCompleteTextBox_LostFocus(object sender, EventArgs e)
        {
            // Focus passing to the list or drop-down keeps it open. Otherwise the list closes. The
            // flag is cleared in the same case.
            if (!_bFromTextBoxKeyDown && !_lvAutoComplete.Focused && !_toolstripdropdown.Focused)
                HideDropDown();
            else
                _bFromTextBoxKeyDown = false;
        }

        #endregion VIRTUAL

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnSubscribeFromParentForm();

                if (_toolstripdropdown != null)
                {
                    _toolstripdropdown.Dispose();
                    _toolstripdropdown = null;
                }

                // The provider keeps a reference to this control through the event until this
                // handler is removed.
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted -= LookupCompleted;

                if (_toolstripdropdown != null)
                    _toolstripdropdown.Closed -=
                      _toolstripdropdown_Closed;

                if (_lvAutoComplete != null)
                {
                    _lvAutoComplete.KeyDown -= _lvAutoComplete_KeyDown;
                    _lvAutoComplete.Click -= _lvAutoComplete_Click;
                    _lvAutoComplete.DoubleClick -= _lvAutoComplete_Click;
                    _lvAutoComplete.LostFocus -= _lvAutoComplete_LostFocus;
                }

                if (_keyTimer != null)
                    _keyTimer.Tick -= _keyTimer_Tick;
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// ParseText runs on every text change, including the Text assignments made by
        /// TokenizeText, SetTokenText and the list handlers, so tokens and fonts are always rebuilt
        /// from the current text.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ParseText();
            base.OnTextChanged(e);
        }

        #endregion Keyboard Events

        #region Full Screen Tab Shim

        /// <summary>
        /// Used to send down shift.
        /// </summary>
        /// <param name="bVk">The virtual key.</param>
        /// <param name="bScan">The scan code.</param>
        /// <param name="dwFlags">Flags controlling the behavior.</param>
        /// <param name="dwExtraInfo">Extra info.</param>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        private delegate TOutput Converter<TIn, TOutput>(TIn input);

        /// <summary>Called when [tab key].</summary>
        /// <param name="shift">if set to <c>true</c> [shift].</param>
        private void TabKey(bool shift)
        {
            const byte VK_TAB = 0x09;
            const byte VK_LSHIFT = 0xA0;
            const int KEYEVENTF_KEYUP = 0x0002;

            // Moves the focus on in the tab order, backwards for Shift+Tab, as the Tab key would.
            Control container = TopLevelControl ?? Parent;
            if (container != null)
            {
                container.SelectNextControl(this, !shift, true, true, true);
            }
        }

        #endregion
    }
}
