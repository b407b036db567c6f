/*
 * A single-line TextBox that fetches suggestions from a pluggable IAutoCompleteProvider and shows
 * them in a drop-down list. In tokenized mode it also treats its text as separator-delimited
 * entries, each of which may carry a tag object. Each typed key restarts a timer, and when the
 * timer fires the last entry (or the whole text) goes to the provider's LookupEntry. Results
 * return through the provider's LookupEntryCompleted event to LookupCompleted, which fills a
 * ListView hosted in a ToolStripDropDown under the caret. Picking an item by click, Enter or Tab
 * either replaces the text and Tag, or inserts the item as a token through TokenizeText. Every
 * text change reparses the text into TokenItems with character ranges, reusing tags cached from
 * earlier picks before asking the provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// A custom control class that represents a textbox with autocomplete drop down capabilities
    /// </summary>
    public class AutoCompleteTokenizedTextBox : TextBox
    {
        /// <summary>
        /// Windows virtual-key codes for Tab and left Shift, plus the key-up flag, in the byte and
        /// int forms the keybd_event import takes.
        /// </summary>
        private const byte VK_TAB = 0x9;
        private const byte VK_LSHIFT = 0xA0;  // left shift key 
        private const int KEYEVENTF_KEYUP = 0x0002;



        /// <summary>
        /// Single character that splits the text into entries; it defaults to a semicolon.
        /// </summary>
        private char _TokenSeparator = ';';
        /// <summary>
        /// Lock held by ParseText while it clears and refills _NonTokenItems and _TokenItems
        /// together.
        /// </summary>
        private readonly object _TokenItemsSyncObject = new object();        
        private IAutoCompleteProvider _autoCompleteProvider;
        private int _dropDownMaxItems = 15;
        private int _maxQueryLookupEntries = 50;
        private int _keyTimerDelay = 300;
        private bool _TokenizeTextbox;

        private readonly Font _UnderlineFont;
        private readonly Font _RegularFont;
        private Cursor _OriginalCursor;

        /// <summary>
        /// Entries of the current text that are non-empty after trimming, with inclusive start and
        /// end character indexes. ParseText rebuilds this on every text change, and only while a
        /// provider is set.
        /// </summary>
        private readonly List<TokenItem> _TokenItems;
        /// <summary>
        /// Raw pieces of the last Split of the text, including empty and space-padded ones, kept so
        /// ParseText can advance its position counter through them.
        /// </summary>
        private readonly List<string> _NonTokenItems;
        /// <summary>
        /// Tokens whose tags are known, added to by SetTokenText, TokenizeText and ParseText. They
        /// are found with Contains and IndexOf, so matching follows whatever equality TokenItem
        /// defines.
        /// </summary>
        private List<TokenItem> _CachedTokenEntries;
        /// <summary>
        /// Set when the Down arrow moves focus from the box into the list, so the box's next
        /// LostFocus keeps the drop-down open. That handler clears it again.
        /// </summary>
        private bool _bFromTextBoxKeyDown;
        /// <summary>
        /// Read and cleared by _toolstripdropdown_Closing when a close requested by code arrives.
        /// </summary>
        private bool _bFromListViewKeyUp;
        private readonly ToolStripControlHost _toolstriphostListView;
        private ToolStripDropDown _toolstripdropdown;
        private readonly ListView _lvAutoComplete;
        /// <summary>
        /// True between ShowDropDown and either HideDropDown or the drop-down's Closed event.
        /// IsInputKey and the Down-arrow handling depend on it.
        /// </summary>
        private bool _dropdownDisplayed;
        /// <summary>
        /// Replaced with a fresh Timer by OnKeyDown for each key that starts a lookup; the previous
        /// timer is stopped first.
        /// </summary>
        private Timer _keyTimer;
        private bool _caseSensitiveMatch;
        /// <summary>
        /// Raised by SetTag after Tag is assigned; it is a public delegate field, not an event.
        /// </summary>
        public EventHandler TagChanged;

        /// <summary>
        /// Raised by a mouse click in tokenized mode, and only for a token that has a non-null Tag.
        /// </summary>
        public event EventHandler<TokenItemClickEventArgs> TokenItemClicked;

        /// <summary>
        /// IsTokenItem predicate
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private bool IsTokenItem(TokenItem token)
        {
            // The caret counts as inside a token when it lies within its inclusive range. A token
            // "abc" at 0..2 matches caret positions 0, 1 and 2, but not 3.
            if (SelectionStart >= token.StartPosition && SelectionStart <= token.EndPosition)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets or sets the token seperator.
        /// </summary>
        /// <value>The token seperator.</value>
        public char TokenSeparator
        {
            get { return _TokenSeparator; }
            set { _TokenSeparator = value; }
        }

        /// <summary>
        /// Gets or sets the token text display.
        /// </summary>
        /// <value>The token text display.</value>
        public bool TokenizeTextbox
        {
            get { return _TokenizeTextbox; }
            set { _TokenizeTextbox = value; }
        }

        /// <summary>
        /// Gets the token position.
        /// </summary>
        /// <value>The token position.</value>
        private int TokenPosition
        {
            // Index of the last separator in the text, or -1 if there is none; TokenizeText uses
            // it to find where the entry being typed begins.
            get { return Text.LastIndexOf(TokenSeparator); }
        }



        /// <summary>
        /// Gets the token items.
        /// </summary>
        /// <value>The token items.</value>
        public List<TokenItem> TokenItems
        {
            get { return _TokenItems; }
        }

        /// <summary>
        /// Gets or sets the auto complete provider.
        /// </summary>
        /// <value>The auto complete provider.</value>
        public IAutoCompleteProvider AutoCompleteProvider
        {
            get { return _autoCompleteProvider; }
            set
            {
                // Detaches from the old provider before switching, so the old provider's
                // completions no longer reach LookupCompleted.
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted -= LookupCompleted;
                _autoCompleteProvider = value;
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted += LookupCompleted;
            }
        }

        /// <summary>
        /// Gets the drop down displayed.
        /// </summary>
        /// <value>The drop down displayed.</value>
        public bool DropDownDisplayed
        {
            get { return _dropdownDisplayed; }
        }

        /// <summary>
        /// Gets or sets the drop down max items.
        /// </summary>
        /// <value>The drop down max items.</value>
        public int DropDownMaxItems
        {
            // Number of rows RecalcDropDownSize shows before it turns on scrolling.
            get { return _dropDownMaxItems; }
            set { _dropDownMaxItems = value; }
        }

        /// <summary>
        /// Gets or sets the max query lookup entries.
        /// </summary>
        /// <value>The max query lookup entries.</value>
        public int MaxQueryLookupEntries
        {
            // Passed to the provider as the result limit on each LookupEntry call.
            get { return _maxQueryLookupEntries; }
            set { _maxQueryLookupEntries = value; }
        }

        /// <summary>
        /// Gets or sets the key timer delay.
        /// </summary>
        /// <value>The key timer delay.</value>
        public int KeyTimerDelay
        {
            // Milliseconds of keyboard quiet before a lookup runs. It is read only when a new
            // timer is created, so a change takes effect at the next key.
            get { return _keyTimerDelay; }
            set { _keyTimerDelay = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [case sensitive match].
        /// </summary>
        /// <value><c>true</c> if [case sensitive match]; otherwise, <c>false</c>.</value>
        public bool CaseSensitiveMatch
        {
            // Used only by the LostFocus handler, to decide whether the text must match the single
            // suggestion exactly or regardless of case.
            get { return _caseSensitiveMatch; }
            set { _caseSensitiveMatch = value; }
        }

        /// <summary>
        /// Represents the default constructor for AutoCompleteTokenizedTextBox
        /// </summary>
        public AutoCompleteTokenizedTextBox()
            : base()
        {


            // The constructor creates the lists, fonts, drop-down and initial timer before any
            // events can use them.
            _TokenItems = new List<TokenItem>();
            _NonTokenItems = new List<string>();
            _CachedTokenEntries = new List<TokenItem>();

            // Both fonts are copied from the box's font as it is at construction, so a later Font
            // change does not reach them.
            _UnderlineFont = new Font(Font.FontFamily, Font.Size, FontStyle.Underline);
            _RegularFont = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
            _OriginalCursor = Cursor;

            //We don't support multiline auto complete for performance reasons.
            Multiline = false;

            // The suggestion list is a one-column, headerless details view whose size
            // RecalcDropDownSize sets before each showing.
            _lvAutoComplete = new ListView();
            _lvAutoComplete.Columns.Insert(0, "header1", -1, HorizontalAlignment.Left);
            _lvAutoComplete.MultiSelect = false;
            _lvAutoComplete.Width = 0;
            _lvAutoComplete.Height = 0;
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
            // Ascending sort puts items in alphabetical order whatever order the provider returns,
            // so Items[0] is the alphabetically first suggestion.
            _lvAutoComplete.Sorting = SortOrder.Ascending;
            // The list is wrapped in a ToolStripControlHost so it can sit inside a
            // ToolStripDropDown that floats over other controls.
            _toolstriphostListView = new ToolStripControlHost(_lvAutoComplete);
            _toolstriphostListView.AutoSize = true;
            _toolstripdropdown = new ToolStripDropDown();
            _toolstripdropdown.Items.Add(_toolstriphostListView);
            // With AutoClose off, the drop-down does not close on outside clicks. It closes only
            // through HideDropDown, which the LostFocus handlers and the parent's Click and Move
            // call.
            _toolstripdropdown.AutoClose = false;
            _toolstripdropdown.Closed += _toolstripdropdown_Closed;

            _lvAutoComplete.TabStop = true;
            _lvAutoComplete.TabIndex = 50;
            _toolstripdropdown.TabStop = true;
            _toolstripdropdown.TabIndex = 51;

            //Register events
            LostFocus += AutoCompleteTextBox_LostFocus;
            // base.OnKeyDown raises this event, so this handler runs inside OnKeyDown before that
            // method checks e.Handled.
            KeyDown += AutoCompleteTextBox_KeyDown;
            _lvAutoComplete.KeyDown += _lvAutoComplete_KeyDown;
            _lvAutoComplete.Click += _lvAutoComplete_Click;
            // Double-click reuses the click handler, so either one picks the selected item.
            _lvAutoComplete.DoubleClick += _lvAutoComplete_Click;
            _lvAutoComplete.LostFocus += _lvAutoComplete_LostFocus;

            // This first timer has no Tick handler; the first key that starts a lookup replaces
            // it.
            _keyTimer = new Timer();



        }

        /// <summary>
        /// Gets the selected tokenized string.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        public string GetSelectedTokenizedString(Point point)
        {
            // Only meaningful when the text is split into tokens, so plain mode throws.
            if (!TokenizeTextbox)
                throw new NotSupportedException(
                    "GetSelectedTokenizedString is not supported since the TokenizeTextbox propert is set to false.");


            // For a point past the end of the text this gives the last character's index.
            int index = GetCharIndexFromPosition(point);
            if (index != -1)
            {
                // Searching backward and forward from the hit character finds the separators
                // around the entry. For "ab;cd;ef" with the point on 'd' (index 4), the previous
                // separator is 2, moved to 3, and the next is 5, so the result is "cd".
                int lastindexoftoken = Text.LastIndexOf(TokenSeparator, index);
                int firstindexoftoken = Text.IndexOf(TokenSeparator, index);
                if (lastindexoftoken == -1)
                    lastindexoftoken = 0;
                else if (lastindexoftoken != 0)
                    lastindexoftoken++;

                // The last entry, which has no separator after it, runs to the end of the text; a
                // point on a separator gives an empty string.
                if (firstindexoftoken >= lastindexoftoken)
                {

                    string str = Text.Substring(lastindexoftoken,
                                                firstindexoftoken - lastindexoftoken);
                    return str.Trim();
                }
                // With no separator after the point, the entry runs to the end: on 'f' (index 7)
                // in "ab;cd;ef", the start becomes 6 and the result is "ef".
                return firstindexoftoken == -1 ? Text.Substring(lastindexoftoken).Trim() : string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the token text.
        /// </summary>
        /// <param name="tokenList">The token list.</param>
        /// <param name="clearCachedTokens">if set to <c>true</c> [clear cached tokens].</param>
        public void SetTokenText(List<TokenItem> tokenList, bool clearCachedTokens)
        {
            // A null list leaves both text and cache as they are.
            if (tokenList == null)
                return;
            if (_CachedTokenEntries != null)
            {
                // Locks the cache list's own SyncRoot, which is separate from the lock ParseText
                // takes.
                lock (((ICollection)_CachedTokenEntries).SyncRoot)
                {
                    if (clearCachedTokens)
                        _CachedTokenEntries.Clear();
                    // New tokens are appended, after an optional clear. Positions are then
                    // recomputed as if all cached texts were joined with one separator character
                    // each.
                    _CachedTokenEntries.AddRange(tokenList);
                    _CachedTokenEntries = GetTokenPositions(_CachedTokenEntries);
                    // Joins with the bare separator and no space, e.g. "a;b".
                    string txt = Join(TokenSeparator.ToString(),
                                          tokenList, (token) => token.Text);
                    // Reading Handle forces the native window to be created, if it is not yet,
                    // before Text is assigned.
                    IntPtr ptr = Handle;
                    // Setting Text runs OnTextChanged and so ParseText, which rebuilds TokenItems
                    // and finds the tags in the cache just filled.
                    Text = txt;
                }
            }
        }

        /// <summary>
        /// Joins the specified delimiter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="items">A collection that contains the lines to join.</param>
        /// <param name="converter">The converter.</param>
        /// <returns></returns>
        private static string Join<T>(string delimiter, IEnumerable<T> items, Converter<T, string> converter)
        {
            // Each item is followed by the delimiter. For "a" and "b" with ";" the builder holds
            // "a;b;", and trimming one delimiter gives "a;b".
            var builder = new StringBuilder();
            foreach (T item in items)
            {
                builder.Append(converter(item));
                builder.Append(delimiter);
            }

            // trim off the end
            if (builder.Length > 0)
            {
                // An empty sequence leaves the builder empty, so nothing is trimmed and the result
                // is "".
                builder.Length = builder.Length - delimiter.Length;
            }

            return builder.ToString();
        }

        protected override void OnClick(EventArgs e)
        {
            // In tokenized mode base.OnClick is not called, so Click event subscribers are not
            // notified in that mode.
            if (TokenizeTextbox)
            {
                // Clicks that do not carry MouseEventArgs have no location and do nothing here.
                var eventArgs = e as MouseEventArgs;
                if (eventArgs != null)
                {
                    int index = GetCharIndexFromPosition(eventArgs.Location);

                    // A click on the final character, or past the end of the text (which maps to
                    // that same index), leaves the caret and raises nothing.
                    if (index == Text.Length - 1)
                        return;
                    // The caret is moved first because RaiseTokenItemClickedEvent finds the token
                    // by the caret position.
                    SelectionStart = index;
                    RaiseTokenItemClickedEvent();
                }
            }
            else
            {
                base.OnClick(e);
            }
        }

        /// <summary>
        /// Raises the token item clicked events.
        /// </summary>
        private void RaiseTokenItemClickedEvent()
        {
            // Finding the token also selects its text in the box as a side effect.
            var token = GetSelectedToken();
            // Untagged entries are plain text, so clicking them raises nothing.
            if (token == null || token.Tag == null)
                return;

            EventHandler<TokenItemClickEventArgs> handler = TokenItemClicked;
            EventsHelper.Raise(handler, this,
                            new TokenItemClickEventArgs(token));
        }

        /// <summary>
        /// Gets the currently selected token.
        /// </summary>
        /// <returns></returns>
        public TokenItem GetSelectedToken()
        {
            // Returns the first token whose inclusive range holds the caret, or null when the
            // caret is outside every token.
            var tokenItem = TokenItems.Find(IsTokenItem);

            if (tokenItem == null)
                return null;
            //Highlight the words
            SelectionStart = tokenItem.StartPosition;
            // Selects the whole token so it stands out to the user.
            Select(tokenItem.StartPosition, tokenItem.Text.Length);
            return tokenItem;
        }

        /// <summary>
        /// Parses the text.
        /// </summary>
        private void ParseText()
        {
            int currentPosition = SelectionStart;

            // In plain mode the token lists are left as they were.
            if (TokenizeTextbox)
            {
                lock (_TokenItemsSyncObject)
                {
                    _NonTokenItems.Clear();
                    _TokenItems.Clear();
                    // Split keeps empty pieces, so "a;;b" gives "a", "" and "b", and the position
                    // counter stays aligned with the text.
                    _NonTokenItems.AddRange(Text.Split(TokenSeparator));

                    // Without a provider no tags can be found, so TokenItems stays empty.
                    if (_autoCompleteProvider != null)
                    {
                        int position = 0;
                        foreach (string entry in _NonTokenItems)
                        {
                            string trimmed = entry.Trim();
                            if (!string.IsNullOrEmpty(trimmed))
                            {
                                //Trim spaces
                                //Find out how many spaces at the front of the text
                                int trimStartSpace = 0;
                                // Counts leading whitespace, which is 1 for " cd ".
                                for (;
                                     trimStartSpace < entry.Length;
                                     trimStartSpace++)
                                {
                                    if (!char.IsWhiteSpace(entry[trimStartSpace]))
                                        break;
                                }

                                //Find out how many spaces at the back of the text
                                int trimRearSpace = 0;
                                for (;
                                     trimRearSpace < entry.Length;
                                     trimRearSpace++)
                                {
                                    if (
                                        !char.
                                             IsWhiteSpace(entry[entry.Length -
                                                                   1 - trimRearSpace]))
                                        break;
                                }

                                // For the text "ab; cd", the piece " cd" starts at position 3 and
                                // has one leading space. Its range is therefore 4..5, with 5 = 4 +
                                // 2 - 1 because the end index is inclusive.
                                int startPosition = position + trimStartSpace;
                                int endPosition = startPosition + trimmed.Length -
                                                  1;

                                var nti = new TokenItem(startPosition, endPosition, trimmed);
                                object tag;


                                // Cached tokens keep their tag without asking the provider again.
                                if (!_CachedTokenEntries.Contains(nti))
                                {

                                    //Not in the cache, query the auto complete provider
                                    tag = _autoCompleteProvider.
                                        GetObjectForEntry(trimmed);


                                    // Only entries the provider resolves to a non-null object are
                                    // cached. Unresolved entries are asked about again on every
                                    // text change.
                                    if (tag != null)
                                    {
                                        //Found one, add it to the cache, we don't really need to do this, but just in case it is no longer available from the provider later, call it again to the cached token version
                                        nti.Tag = tag;

                                        _CachedTokenEntries.Add(nti);
                                    }

                                }
                                else
                                {
                                    //In the cache, use the cached one
                                    tag = _CachedTokenEntries[
                                        _CachedTokenEntries.IndexOf(nti)].Tag;
                                }
                                // The token is added whether or not it got a tag; a null Tag marks
                                // plain text.
                                nti.Text = trimmed;
                                nti.Tag = tag;
                                _TokenItems.Add(nti);
                            }
                            // The +1 steps over the separator that Split removed.
                            position += entry.Length + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the token positions.
        /// </summary>
        /// <param name="nonTokenItems">The non token items.</param>
        /// <returns></returns>
        private List<TokenItem> GetTokenPositions(List<TokenItem> nonTokenItems)
        {
            //Do trimming, the user might not have added the space after the separator

            var tokenItems = new List<TokenItem>();
            // Applies the same position arithmetic as ParseText to a list of TokenItems. It keeps
            // each entry's tag, drops blank entries, and assumes one separator character between
            // texts.
            int position = 0;
            foreach (var entry in nonTokenItems)
            {
                string trimmed = entry.Text.Trim();
                if (!string.IsNullOrEmpty(trimmed))
                {
                    //Fix spacing
                    int trimStartSpace = 0;
                    for (trimStartSpace = 0;
                         trimStartSpace < entry.Text.Length;
                         trimStartSpace++)
                    {
                        if (!char.IsWhiteSpace(entry.Text[trimStartSpace]))
                            break;
                    }

                    int trimRearSpace = 0;
                    for (trimRearSpace = 0;
                         trimRearSpace < entry.Text.Length;
                         trimRearSpace++)
                    {
                        if (
                            !char.
                                 IsWhiteSpace(entry.Text[entry.Text.Length -
                                                            1 - trimRearSpace]))
                            break;
                    }

                    int startPosition = position + trimStartSpace;
                    int endPosition = startPosition + trimmed.Length - 1;
                    // For texts "a" and " b": "a" gets 0..0, the position moves to 2, and " b"
                    // gets 3..3, matching "a; b".
                    tokenItems.Add(new TokenItem(startPosition, endPosition,
                                                 trimmed, entry.Tag));
                }
                position += entry.Text.Length + 1;
            }
            return tokenItems;
        }

        /// <summary>
        /// Finds the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private static Predicate<string> ByText(string text)
        {
            // Builds a case-insensitive, trimmed equality test, so ByText(" Foo") matches "foo ".
            return (tokenText) => tokenText.ToLowerInvariant().Trim() ==
                                  text.ToLowerInvariant().Trim();
        }

        private void _lvAutoComplete_LostFocus(object sender, EventArgs e)
        {
            // Whenever the list loses focus, the drop-down is closed and emptied.
            HideDropDown();
        }

        private void SetTag(object tag)
        {
            // Tag is set before TagChanged runs, so handlers read the new value.
            Tag = tag;
            if (TagChanged != null)
            {
                // Exceptions thrown by TagChanged subscribers are caught and dropped, so the
                // selection or lookup that called SetTag carries on.
                try
                {
                    TagChanged(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                }
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Tab and Shift+Tab count as input keys only while the drop-down is open and the text
            // is non-empty. They then reach KeyDown, which uses them to pick the selected
            // suggestion; otherwise default focus handling applies.
            if (string.IsNullOrEmpty(Text))
                return base.IsInputKey(keyData);

            if (!_dropdownDisplayed)
                return base.IsInputKey(keyData);

            if (keyData == Keys.Tab || keyData == (Keys.Shift | Keys.Tab))
                return true;
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Set the provider of the AutoCompleteTokenizedTextbox
        /// </summary>
        /// <param name="prov"></param>
        public void SetProvider(IAutoCompleteProvider prov, Control parentForm)
        {
            // A null provider is ignored and the current one stays.
            if (prov == null)
                return;
            // Sets the field directly rather than through AutoCompleteProvider. Removing and then
            // adding the handler keeps this provider subscribed exactly once, even if it was set
            // before.
            _autoCompleteProvider = prov;
            _autoCompleteProvider.LookupEntryCompleted -= LookupCompleted;
            _autoCompleteProvider.LookupEntryCompleted += LookupCompleted;
            if (parentForm != null)
            {
                // Clicking or moving the parent runs the same logic as the box losing focus, so
                // the drop-down closes.
                parentForm.Click += AutoCompleteTextBox_LostFocus;
                parentForm.Move += AutoCompleteTextBox_LostFocus;
            }
        }

        /// <summary>
        /// Is triggered when a key is pressed and released.
        /// This will be the Primary entry point for handling the autocomplete
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {

            // Backspace or Delete on a tagged token selects the token plus the character after it,
            // so the key removes the whole token. With "ab;cd" and the caret in "ab" (0..1), the
            // selection 0..2 takes out "ab;".
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                // When all the text is selected, the key clears everything as usual.
                if (SelectionLength != Text.Length && TokenizeTextbox)
                {

                    var currentText = TokenItems.Find(IsTokenItem);

                    if (currentText != null && currentText.Tag != null)
                    {
                        //Highlight the words
                        SelectionStart = currentText.StartPosition;
                        Select(currentText.StartPosition,
                               currentText.Text.Length + 1);
                    }
                }
            }
            // base.OnKeyDown raises KeyDown, so AutoCompleteTextBox_KeyDown has already run. If it
            // marked the key handled (Escape, Down, Enter, Tab), no lookup timer starts.
            base.OnKeyDown(e);
            if (e.Handled)
                return;

            //Don't do anything if we aren't using an auto complete provider
            if (AutoCompleteProvider == null)
                return;


            // Stopping the pending timer on every key means a lookup runs only after a pause of
            // KeyTimerDelay ms.
            if (_keyTimer != null)
            {
                _keyTimer.Stop();
                _keyTimer.Enabled = false;
            }

            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
            }

            else
            {
                // Navigation and modifier keys do not start a lookup. Characters, Backspace and
                // Delete do.
                if (!(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up
                    || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                    || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu
                    || e.KeyCode == Keys.Tab || e.KeyCode == (Keys.Shift | Keys.Tab)
                    || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.End
                    || e.KeyCode == Keys.Home || e.KeyCode == Keys.PageUp
                    || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Insert))
                {
                    //Timer to check if user  has completed typing new token
                    _keyTimer = new Timer() { Interval = _keyTimerDelay };
                    // Each new timer gets its own Tick subscription to _keyTimer_Tick.
                    _keyTimer.Tick += _keyTimer_Tick;
                    _keyTimer.Enabled = true;
                    _keyTimer.Start();
                }
            }
        }

        /// <summary>
        /// Handles the Tick event of the _keyTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _keyTimer_Tick(object sender, EventArgs e)
        {
            // The handler is also called directly, with null arguments, by the Down-arrow
            // handling, so it reads neither argument.
            if (AutoCompleteProvider == null)
                return;
            // Stops the timer so each pause triggers one lookup only.
            _keyTimer.Stop();
            _keyTimer.Enabled = false;


            //Get the text to look up, support tokenization, example:
            //tag1; tag2; search_text
            string textToLookup = string.Empty;

            // Empty text has nothing to look up, so the list is hidden and Tag cleared.
            if (string.IsNullOrEmpty(Text))
            {
                HideDropDown();
                SetTag(null);
                return;
            }
            if (TokenizeTextbox)
            {
                // Only the entry after the last separator is looked up. "tag1; tag2; sea" sends
                // "sea"; text without a separator is sent whole and untrimmed.
                int lastpos = Text.LastIndexOf(TokenSeparator);
                if (lastpos != -1)
                    textToLookup = Text.Substring(lastpos + 1).Trim();
                else
                    textToLookup = Text;

                // Results come back through the provider's LookupEntryCompleted event, handled by
                // LookupCompleted.
                AutoCompleteProvider.LookupEntry(textToLookup,
                                                 _maxQueryLookupEntries);
            }
            else
            {
                AutoCompleteProvider.LookupEntry(Text,
                                                 _maxQueryLookupEntries);
            }

        }

        /// <summary>
        /// Handles the LookupCompleted event of the provider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PELMEDEX.Windows.Forms.CompletedListEventArgs"/> instance containing the event data.</param>
        private void LookupCompleted(object sender, CompletedListEventArgs e)
        {
            // The provider may raise completion on another thread, so the call is re-posted to the
            // control's thread with the same arguments.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CompletedListEventArgs>(LookupCompleted), sender, e);
                return;
            }
            try
            {
                // Null arguments mean nothing was found, so the list is hidden and Tag is left
                // alone.
                if (e == null)
                {
                    //Hide the autocomplete textbox if nothing is found
                    HideDropDown();
                    return;
                }

                //Hide the autocomplete textbox if nothing is returned.
                if (e.CompletedList == null || e.CompletedList.Count == 0)
                {
                    HideDropDown();
                    SetTag(null);
                    return;
                }
                //If the lookup item returned is not the same as what is typed in the textbox do not populate the dropdown
                if (!TokenizeTextbox)
                {
                    if (string.Compare(e.OriginalSearchString, Text, true,
                                       CultureInfo.CurrentCulture) != 0)
                    {
                        HideDropDown();
                        return;
                    }
                }

                PopulateDropDown(e);
            }
            catch (Exception ex)
            {
                // Logs the error, resets the list and Tag, then rethrows to whoever raised the
                // completion.
                TraceTopics.PELMEDEXWindowsForms.exception(ex);                                
                HideDropDown();
                SetTag(null);
                throw;
            }

        }

        private void PopulateDropDown(CompletedListEventArgs e)
        {
            // Old suggestions are removed before the new ones are added.
            ClearItems();
            object currentTag = null;
            foreach (ReturnedValue val in e.CompletedList)
            {
                var lvi = new ListViewItem(val.DisplayValue);
                lvi.Tag = val.TagValue;
                _lvAutoComplete.Items.Add(lvi);
                // A suggestion that exactly equals the whole text, case-sensitively, supplies the
                // tag. In tokenized mode this happens only when the box holds that single value.
                if (Text == val.DisplayValue)
                    currentTag = val.TagValue;
            }
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _lvAutoComplete.UseWaitCursor = false;
            RecalcDropDownSize();
            ShowDropDown(true);
            // The comparison is by reference, so TagChanged fires only when a different object, or
            // null for no exact match, replaces the current Tag.
            if (currentTag != Tag)
            {
                SetTag(currentTag);
            }
        }

        private void ShowDropDown(bool autoSelect)
        {
            Point chrpos;
            // Anchors at the character before the caret, or at the first character, so the list's
            // left edge follows the text being typed.
            if (SelectionStart > 0)
            {
                chrpos = GetPositionFromCharIndex(SelectionStart - 1);
            }
            else
            {
                chrpos = GetPositionFromCharIndex(0);
            }

            // Create the actual dropdown menu

            // Made visible rather than opened with Show, which under Mono hands the keyboard to
            // the drop-down and keeps the keys from the box and its list.
            _toolstripdropdown.Location = PointToScreen(new Point(chrpos.X, Height + 1));
            // Y is the box's height plus one, so the list opens just below the box.
            _toolstripdropdown.Visible = true;
            _dropdownDisplayed = true;

            //Move focus to the dropdown but do not change cursor position in the actual textbox
            if (autoSelect)
            {
                if (_lvAutoComplete.Items.Count > 0)
                {
                    // The first item, alphabetically first because of the sort, is focused and
                    // selected so Enter or Tab can pick it without arrowing.
                    _lvAutoComplete.Items[0].Focused = true;
                    _lvAutoComplete.Items[0].Selected = true;
                }
                // Focus goes back to the box so typing continues while the list is shown.
                Focus();
            }
        }

        private void HideDropDown()
        {
            // Items are cleared on every hide, so Enter or Tab with the list closed finds nothing
            // to pick.
            ClearItems();
            // The null check covers calls after Dispose has released the drop-down.
            if (_toolstripdropdown != null)
            {
                _toolstripdropdown.Close(ToolStripDropDownCloseReason.
                                             CloseCalled);
            }
            // The flag is also reset here, on top of the Closed handler, because Close has no
            // effect when the drop-down is not showing.
            _dropdownDisplayed = false;
        }

        private void ClearItems()
        {
            // Uses a synchronous Invoke, so the items are gone by the time a call from another
            // thread returns.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)ClearItems);
                return;
            }
            _lvAutoComplete.Items.Clear();
        }

        private void RecalcDropDownSize()
        {
            // The column width is the larger of the auto-sized width and the widest measured item
            // text, plus one pixel.
            _lvAutoComplete.Columns[0].AutoResize(
                ColumnHeaderAutoResizeStyle.ColumnContent);
            float maxwidth = 0;
            _lvAutoComplete.Font = Font;
            using (Graphics graphics = _lvAutoComplete.CreateGraphics())
            {
                foreach (ListViewItem item in _lvAutoComplete.Items)
                {
                    maxwidth = Math.Max(maxwidth,
                                        graphics.MeasureString(item.Text,
                                                               _lvAutoComplete.
                                                                     Font).Width);
                }
            }
            _lvAutoComplete.Columns[0].Width = Math.Max(
                    _lvAutoComplete.Columns[0].Width,
                    Convert.ToInt32(maxwidth)) + 1;
            int numItemsToShow = _lvAutoComplete.Items.Count;
            int additionalwidth = 0;
            // For 20 items with the default maximum of 15, 15 rows show, scrolling is on, and 15
            // pixels are added for the scroll bar.
            if (_lvAutoComplete.Items.Count > _dropDownMaxItems)
            {
                numItemsToShow = _dropDownMaxItems;
                _lvAutoComplete.Scrollable = true;
                additionalwidth = 15;
            }
            else
            {
                _lvAutoComplete.Scrollable = false;
            }

            // One extra row of height is added. With a 13-pixel font and 15 rows, the height is 16
            // * 15 = 240.
            _lvAutoComplete.Height = (numItemsToShow + 1) *
                                     (_lvAutoComplete.Font.Height + 2);
            _lvAutoComplete.Width = _lvAutoComplete.Columns[0].Width + 10 +
                                    additionalwidth;
            // A list at least twice the box's width is cut to the box's width. For a 100-pixel
            // box, 230 becomes 100, while 190 stays.
            if (_lvAutoComplete.Width >= Width * 2)
            {

                _lvAutoComplete.Width = Width;
            }
            _lvAutoComplete.Update();
        }

        private void _toolstripdropdown_Closed(object sender,
                                              ToolStripDropDownClosedEventArgs
                                                  e)
        {
            // Keeps the flag correct however the drop-down was closed.
            _dropdownDisplayed = false;

        }

        private void _lvAutoComplete_Click(object sender, EventArgs e)
        {
            if (_lvAutoComplete.SelectedItems.Count > 0)
            {
                if (_lvAutoComplete.SelectedItems.Count > 0)
                {
                    // Tokenized mode inserts the pick as a token; plain mode replaces the text and
                    // sets Tag from the pick.
                    if (TokenizeTextbox)
                    {
                        TokenizeText(_lvAutoComplete.SelectedItems[0].Text,
                                     _lvAutoComplete.SelectedItems[0].Tag);
                    }
                    else
                    {
                        Text = _lvAutoComplete.SelectedItems[0].Text;
                        SetTag(_lvAutoComplete.SelectedItems[0].Tag);
                    }
                }
                HideDropDown();
            }
        }

        /// <summary>
        /// Inserts a token as if it had been picked from the list, using the current caret
        /// position.
        /// </summary>
        public void AddToken(TokenItem token)
        {
            TokenizeText(token.Text, token.Tag);
        }

        /// <summary>
        /// Tokenizes the textbox.
        /// </summary>
        private void TokenizeText(string selectedText, object tag)
        {
            // Cached before Text changes, so the ParseText that the assignment triggers can find
            // this tag.
            _CachedTokenEntries.Add(new TokenItem(selectedText, tag));
            string replacementText = string.Empty;
            int tokenpos = TokenPosition;
            int selectpos = -1;
            // With no separator yet, the whole text becomes the token followed by a separator and
            // a space. For example, "ab" picking "abc" gives "abc; ".
            if (tokenpos == -1)
            {
                replacementText = string.Format("{0}{1} ",
                                                selectedText,
                                                TokenSeparator);
            }
            else
            {
                // Everything before the last separator is kept.
                replacementText = Text.Substring(0, tokenpos);
                if (SelectionStart < tokenpos)
                {
                    // Caret before the last separator: an earlier entry is being edited. With "ab;
                    // cd", the caret at 1 and the token "xyz", strleft is "a" and strright is "b;
                    // cd".
                    string strleft = Text.Substring(0, SelectionStart);
                    string strright = Text.Substring(SelectionStart,
                                                     Text.Length -
                                                     SelectionStart);
                    // Cuts strleft back to just after its last separator, or to empty if it has
                    // none. The token is inserted there, so the example becomes "xyz; " with
                    // selectpos 5, and then "xyz; b; cd".
                    int tokenlastpos = strleft.LastIndexOf(TokenSeparator) + 1;
                    strleft = strleft.Substring(0, tokenlastpos);

                    replacementText = strleft.Insert(tokenlastpos, string.Format(
                                                         "{0}{1} ", selectedText,
                                                         TokenSeparator));
                    selectpos = replacementText.Length;
                    replacementText += strright;
                }
                else
                {
                    // Caret at or past the last separator: the partial entry after it is dropped.
                    // "ab; c" with "xyz" becomes "ab; xyz; ".
                    replacementText = string.Format("{0}{1} {2}{3} ",
                                                    replacementText,
                                                    TokenSeparator,
                                                    selectedText,
                                                    TokenSeparator);
                }
            }
            // The assignment runs ParseText before the caret is placed.
            Text = replacementText;
            SelectionLength = 0;
            // selectpos is set only when the token is inserted before the caret, and then already
            // counts the new token, so the caret lands right after it. Otherwise the caret goes to
            // the end of the new text. For "ab; c" with the token "xyz", the caret goes to 9.
            SelectionStart = selectpos >= 0 ? selectpos : replacementText.Length;
        }



        void _toolstripdropdown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Lets a close that code requested go ahead when the list-key flag is set, and clears
            // the flag.
            if (e.CloseReason == ToolStripDropDownCloseReason.CloseCalled)
            {
                if (_bFromListViewKeyUp)
                {
                    e.Cancel = false;
                    _bFromListViewKeyUp = false;
                }
            }
        }

        private void _lvAutoComplete_KeyDown(object sender, KeyEventArgs e)
        {
            // Without a selected item there is nothing to act on, so the key gets default list
            // handling.
            if (_lvAutoComplete.SelectedIndices.Count == 0)
                return;
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                e.Handled = true;
                return;
            }
            // In plain mode Up and Down copy the item above or below the selected one into the
            // box, staying on the first or last item at the ends. The list then moves its own
            // selection, since Handled stays false. In tokenized mode the arrows only move the
            // selection.
            if (e.KeyCode == Keys.Up)
            {
                if (_lvAutoComplete.SelectedIndices[0] == 0)
                {

                    if (!TokenizeTextbox)
                    {
                        Text = _lvAutoComplete.Items[0].Text;
                        SetTag(_lvAutoComplete.Items[0].Tag);
                    }
                }
                else
                {
                    if (!TokenizeTextbox)
                    {
                        Text =
                            _lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0] - 1].Text;

                        SetTag(_lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0] - 1].Tag);
                    }
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (_lvAutoComplete.SelectedIndices[0] ==
                    _lvAutoComplete.Items.Count - 1)
                {
                    if (!TokenizeTextbox)
                    {
                        Text =
                            _lvAutoComplete.Items[
                                _lvAutoComplete.Items.Count - 1].Text;

                        SetTag(_lvAutoComplete.Items[
                                _lvAutoComplete.Items.Count - 1].Tag);
                    }
                }
                else
                {
                    if (!TokenizeTextbox)
                    {
                        Text =
                            _lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0] + 1].Text;

                        SetTag(_lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0] + 1].Tag);
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                // In tokenized mode Enter inserts the selected item as a token. Both branches end
                // up using the selected item; plain mode changes no text here, since the arrows
                // already copied it.
                if (_lvAutoComplete.SelectedIndices[0] ==
                    _lvAutoComplete.Items.Count - 1)
                {
                    if (TokenizeTextbox)
                    {
                        TokenizeText(
                            _lvAutoComplete.Items[
                                _lvAutoComplete.Items.Count - 1].Text,
                            _lvAutoComplete.Items[
                                _lvAutoComplete.Items.Count - 1].Tag);
                    }
                }
                else
                {
                    if (TokenizeTextbox)
                    {
                        TokenizeText(
                            _lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0]].Text,
                            _lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0]].Tag);
                    }
                }
                // Closes the list, gives focus back to the box, and marks the key handled.
                HideDropDown();
                Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab || e.KeyCode == (Keys.Shift | Keys.Tab))
            {
                // KeyCode ignores modifiers, so Shift+Tab also arrives here. KeyData then tells
                // the two tab directions apart in plain mode.
                if (TokenizeTextbox)
                {
                    // Tab in tokenized mode inserts the selected item as a token.
                    if (_lvAutoComplete.SelectedIndices[0] ==
                        _lvAutoComplete.Items.Count - 1)
                    {
                        TokenizeText(
                            _lvAutoComplete.Items[
                                _lvAutoComplete.Items.Count - 1].Text,
                            _lvAutoComplete.Items[
                                _lvAutoComplete.Items.Count - 1].Tag);
                    }
                    else
                    {
                        TokenizeText(
                            _lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0]].Text,
                            _lvAutoComplete.Items[
                                _lvAutoComplete.SelectedIndices[0]].Tag);
                    }
                }
                else if (e.KeyData == (Keys.Shift | Keys.Tab))
                {
                    TabKey(true);

                }
                else
                {
                    TabKey(false);

                }
                HideDropDown();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete removes the selected suggestion from the provider and from the list; the
                // drop-down stays open.
                if (_lvAutoComplete.SelectedItems != null)
                {
                    if (_lvAutoComplete.SelectedItems.Count == 1 &&
                        _lvAutoComplete.Visible)
                    {

                        _autoCompleteProvider.RemoveEntry(
                            new ReturnedValue(
                                _lvAutoComplete.SelectedItems[0].Text,
                                _lvAutoComplete.SelectedItems[0].Tag));
                        _lvAutoComplete.Items.Remove(_lvAutoComplete.SelectedItems[0]);
                        e.Handled = true;
                    }
                }
            }
        }

        private void AutoCompleteTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the list and the key is marked handled, so OnKeyDown starts no lookup.
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                e.Handled = true;
                return;
            }
            // Down on blank text does nothing. With the list hidden, it runs the lookup at once
            // instead of waiting for the timer.
            if (e.KeyCode == Keys.Down)
            {
                if (String.IsNullOrEmpty(Text.Trim()))
                    return;

                if (!_dropdownDisplayed)
                {
                    _keyTimer_Tick(null, null);
                    e.Handled = true;
                    return;
                }

                // Marks the coming focus loss as deliberate, so the LostFocus handler keeps the
                // list open.
                _bFromTextBoxKeyDown = true;
                _lvAutoComplete.Select();
                _lvAutoComplete.Focus();
                // In plain mode the first suggestion is copied into the box as focus enters the
                // list.
                if (_lvAutoComplete.Items.Count > 0 && !TokenizeTextbox)
                {
                    Text = _lvAutoComplete.Items[0].Text;
                    SetTag(_lvAutoComplete.Items[0].Tag);
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab || e.KeyCode == (Keys.Shift | Keys.Tab))
            {

                // With empty text, Enter and Tab keep their default handling.
                if (String.IsNullOrEmpty(Text))
                    return;

                if (_lvAutoComplete.Items.Count > 0)
                {
                    if (_lvAutoComplete.SelectedItems != null)
                    {
                        // A pick needs exactly one selected item; otherwise the key is only
                        // swallowed and focus moved.
                        if (_lvAutoComplete.Items.Count > 0 && _lvAutoComplete.SelectedItems.Count == 1)
                        {
                            if (_lvAutoComplete.SelectedItems.Count > 0)
                            {
                                if (TokenizeTextbox)
                                {
                                    TokenizeText(
                                        _lvAutoComplete.SelectedItems[0]
                                                                 .Text,
                                        _lvAutoComplete.SelectedItems[0]
                                                                 .Tag);
                                }
                                else
                                {
                                    Text =
                                        _lvAutoComplete.SelectedItems[0].
                                            Text;
                                    SetTag(
                                        _lvAutoComplete.SelectedItems[0].Tag);
                                }
                            }
                            HideDropDown();
                            Focus();
                        }
                    }
                }

                // Enter and Tab are marked handled even when nothing was picked. Tab then moves
                // focus itself, while Enter just stays in the box.
                e.Handled = true;

                if (e.KeyData == (Keys.Shift | Keys.Tab))
                {
                    TabKey(true);

                }
                else if (e.KeyCode != Keys.Return)
                {
                    TabKey(false);

                }


            }
        }

        private void AutoCompleteTextBox_LostFocus(object sender, EventArgs e)
        {

            // When the Down arrow moved focus into the list, this focus loss is expected: the flag
            // is cleared and the list stays.
            if (!_bFromTextBoxKeyDown)
            {
                if (!_lvAutoComplete.Focused && !_toolstripdropdown.Focused)
                {
                    // If exactly one suggestion equals the text, by CaseSensitiveMatch rules, the
                    // box takes that item's exact text and tag. For example, "paris" becomes
                    // "Paris" when case is ignored.
                    if (_lvAutoComplete.Items.Count == 1)
                    {
                        if (_caseSensitiveMatch)
                        {
                            if (Text.Equals(_lvAutoComplete.Items[0].Text,
                                            StringComparison.Ordinal))
                            {
                                Text = _lvAutoComplete.Items[0].Text;
                                SetTag(_lvAutoComplete.Items[0].Tag);
                            }
                        }
                        else
                        {
                            if (Text.Equals(_lvAutoComplete.Items[0].Text,
                                            StringComparison.
                                                OrdinalIgnoreCase))
                            {
                                Text = _lvAutoComplete.Items[0].Text;
                                SetTag(_lvAutoComplete.Items[0].Tag);
                            }
                        }
                    }
                    // Focus went somewhere other than the list, so the drop-down closes.
                    HideDropDown();
                }
                else
                {
                    // Focus moved into the list or drop-down, so the list stays open and the flag
                    // is reset.
                    _bFromTextBoxKeyDown = false;
                }
            }
            else
            {
                _bFromTextBoxKeyDown = false;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            //We have to dispose of anything we created
            if (disposing)
            {

                // Detaches from the provider so later completions do not reach this disposed
                // control.
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted -= LookupCompleted;

                if (_toolstripdropdown != null)
                {
                    _toolstripdropdown.Closed -=
                        _toolstripdropdown_Closed;
                    _toolstripdropdown.Dispose();
                    // Set to null so later HideDropDown calls skip the drop-down.
                    _toolstripdropdown = null;
                }


                if (_lvAutoComplete != null)
                {
                    _lvAutoComplete.KeyDown -=
                        _lvAutoComplete_KeyDown;
                    _lvAutoComplete.Click -=
                        _lvAutoComplete_Click;
                    _lvAutoComplete.DoubleClick -=
_lvAutoComplete_Click;
                    _lvAutoComplete.LostFocus -=
                        _lvAutoComplete_LostFocus;
                }

                if (_keyTimer != null)
                {
                    // Detaches the current timer's Tick handler.
                    _keyTimer.Tick -= _keyTimer_Tick;

                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.TextChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // ParseText runs after base.OnTextChanged, so TextChanged subscribers still see the
            // token lists from before the change.
            ParseText();
        }

        #region P/Invoking wrappers

        private void TabKey(bool shift)
        {
            // Moves the focus on in the tab order, backwards for Shift+Tab, as the Tab key would.
            Control container = TopLevelControl ?? Parent;
            if (container != null)
            {
                // Moves forward, or backward for Shift+Tab, through tab-stop controls, including
                // nested ones, wrapping at the end.
                container.SelectNextControl(this, !shift, true, true, true);
            }
        }

        /// <summary>
        /// Win32 import that synthesizes a key press or release.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        internal static extern void keybd_event(
            byte bVk,
            byte bScan,
            int dwFlags,
            int dwExtraInfo);
        #endregion

        /// <summary>
        /// Just a quick helper function to determine if the mouse is hovering
        /// over text or the "dead space" to the right of the text.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool MouseIsOverText(MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
            {
                // Compares with the left edge of the last character, so a point over that
                // character's right half counts as past the text.
                Point oEndingTextLocation =
                    GetPositionFromCharIndex(Text.Length - 1);
                if (e.X <= oEndingTextLocation.X)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Shows a hand cursor over text and an I-beam past it, in both plain and tokenized
            // mode.
            if (MouseIsOverText(e))
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.IBeam;
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseEnter"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            //Save the original cursor
            _OriginalCursor = Cursor;
            // Saves the cursor as it is on entry, which OnMouseLeave restores.
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Undoes the hand or I-beam set by OnMouseMove.
            Cursor = _OriginalCursor;
            base.OnMouseLeave(e);
        }


        #region Nested type: Converter

        /// <summary>
        /// This nested delegate hides System.Converter inside the class, so Join and the lambda in
        /// SetTokenText use this type.
        /// </summary>
        private delegate TOutput Converter<TIn, TOutput>(TIn input);

        #endregion


    }

}
